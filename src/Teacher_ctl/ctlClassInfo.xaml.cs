/*
 * WPF user control code-behind that loads its XAML layout and gives hover feedback by recoloring
 * labels.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// 班级首页
    /// </summary>
    public partial class ctlClassInfo : UserControl
    {

        public ctlClassInfo()
        {
            InitializeComponent();

        }

        #region 鼠标悬停变色

        /// <summary>
        /// Casts sender to Label, so attaching this handler to any other element type throws on
        /// hover.
        /// </summary>
        void lReadMore_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Label)sender).Foreground = Brushes.OrangeRed;
        }

        void lReadMore_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Label)sender).Foreground = Brushes.Black;
        }

        #endregion

    }
}
