/*
 * A reading-list container; its code only loads the XAML layout.
 */
using SelroRex.Entity;
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Control
{
    public partial class ctlUserReadList : UserControl
    {
        public ctlUserReadList()
        {
            InitializeComponent();
        }

    }
}
