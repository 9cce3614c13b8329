/*
 * Window for a followed recitation; its playback and close handlers come from frmShowRecitation,
 * and this class only loads its XAML.
 */
using SelroRex.Form;

namespace SelroRex.Form
{
    /// <summary>
    /// 完整显示我关注的诵读：诗词、诵读人（亲子诵读显示称呼），并播放诵读
    /// </summary>
    public partial class frmShowPoetry : frmShowRecitation
    {
        public frmShowPoetry()
        {
            InitializeComponent();
        }
    }
}
