/*
 * Window where a teacher reviews a student's recitation; its playback and close handlers come from
 * frmShowRecitation, and this class only loads its XAML.
 */
using SelroRex.Form;

namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// 老师查看学生的诵读：诗词、诵读人、老师姓名和学校，并播放诵读
    /// </summary>
    public partial class frmShowRead : frmShowRecitation
    {
        public frmShowRead()
        {
            InitializeComponent();
        }
    }
}
