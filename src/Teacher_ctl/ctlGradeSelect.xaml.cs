/*
 * WPF user control whose code-behind only loads its XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// 年级选择
    /// </summary>
    public partial class ctlGradeSelect : UserControl
    {

        public ctlGradeSelect()
        {
            InitializeComponent();

        }

    }
}
