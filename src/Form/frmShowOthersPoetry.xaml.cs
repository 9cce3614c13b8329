/*
 * Window for someone else's recitation; its playback and close handlers come from
 * frmShowRecitation, and this class only loads its XAML.
 */
using SelroRex.Form;

namespace SelroRex.Form
{
    /// <summary>
    /// 显示别人的诵读：诗词、诵读人，并播放诵读
    /// </summary>
    public partial class frmShowOthersPoetry : frmShowRecitation
    {
        public frmShowOthersPoetry()
        {
            InitializeComponent();
        }
    }
}
