using System.Windows;

namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// 发布班级公告：公告内容在 rtbNotice，lDoNotice 发布（由 vmSchoolCalss 处理）
    /// </summary>
    public partial class frmAddClassNotice : Window
    {
        public frmAddClassNotice()
        {
            InitializeComponent();
        }
    }
}
