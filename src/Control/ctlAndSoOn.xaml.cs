/*
 * Code-behind for a WPF user control that builds its markup and leaves its Loaded handler empty.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlAndSoOn.xaml 的交互逻辑
    /// </summary>
    public partial class ctlAndSoOn : UserControl
    {
        public ctlAndSoOn()
        {
            // Builds the XAML-defined content, so child elements exist only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the control is loaded; its body does nothing.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
