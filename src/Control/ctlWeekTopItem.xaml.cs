/*
 * A weekly ranking row control; its code only loads the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Control
{
    public partial class ctlWeekTopItem : UserControl
    {
        public ctlWeekTopItem()
        {
            InitializeComponent();
        }
    }
}
