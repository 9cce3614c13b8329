/*
 * Code-behind for a user control whose only logic is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlPoetryTrans.xaml 的交互逻辑
    /// </summary>
    public partial class ctlPoetryTrans : UserControl
    {
        public ctlPoetryTrans()
        {
            InitializeComponent();
        }
    }
}
