/*
 * A reading-list row whose txtTop turns black at 0.2 opacity while the mouse is over it and goes
 * transparent on leave. Releasing a click calls a handler with an empty body.
 */
using SelroRex.Entity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelroRex.Control
{
    public partial class ctlUserReadListItem : UserControl
    {
        public ctlUserReadListItem()
        {
            InitializeComponent();
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            txtTop.Background = Brushes.Black;
            txtTop.Opacity = 0.2;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            // Opacity stays at 0.2; only the background is reset.
            txtTop.Background = Brushes.Transparent;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
