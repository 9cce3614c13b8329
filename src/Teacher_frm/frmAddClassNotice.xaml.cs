/*
 * Window for writing a class notice. When the rich text box gets focus, it is emptied if it still
 * holds only the placeholder prompt.
 */
using System.Windows;
using System.Windows.Documents;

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

        /// <summary>
        /// 编辑框得到焦点时去掉提示文字“请输入班级公告内容...”
        /// </summary>
        private void rtbNotice_GotFocus(object sender, RoutedEventArgs e)
        {
            // Only an exact match with the trimmed placeholder clears the box, so any text the
            // user has typed is kept.
            if (new TextRange(rtbNotice.Document.ContentStart, rtbNotice.Document.ContentEnd).Text.Trim() == "请输入班级公告内容...")
            {
                rtbNotice.Document = new FlowDocument();
            }
        }
    }
}
