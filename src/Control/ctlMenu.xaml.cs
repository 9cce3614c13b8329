/*
 * A menu entry whose overlay text block, txtTop, shows a hover highlight, a stronger fixed
 * highlight while IsDo marks the entry selected, and raises Click when the left button is released
 * over it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlMenu.xaml 的交互逻辑
    /// </summary>
    public partial class ctlMenu : UserControl
    {
        public delegate void OnClick(object Sender,MouseEventArgs e);
        public event OnClick Click;
        /// <summary>
        /// Backing value for IsDo; false means not selected, so the overlay starts fully
        /// transparent.
        /// </summary>
        private bool bIsDo = false;

        public ctlMenu()
        {
            InitializeComponent();
            this.txtTop.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Setting true fixes the overlay at opacity 0.15 and setting false clears it to 0,
        /// whatever the hover state is at that moment.
        /// </summary>
        public bool IsDo
        {
            set
            {
                bIsDo = value;
                if (value == false)
                    txtTop.Opacity = 0;
                else
                    txtTop.Opacity = 0.15;
            }

            get { return bIsDo; }
        }

        private void txtTop_MouseEnter(object sender, MouseEventArgs e)
        {
            // A selected entry keeps its 0.15 highlight, so the lighter 0.1 hover shade is applied
            // only to unselected entries.
            if (bIsDo == true)
                return;
            this.txtTop.Opacity = 0.1;
        }

        private void txtTop_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving a selected entry must not remove its selection highlight, so only an
            // unselected entry is reset to 0.
            if (bIsDo == false)
                txtTop.Opacity = 0;
        }

        private void txtTop_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Click != null)
            {
                // The sender passed on is this control, not txtTop, so subscribers can tell
                // entries apart.
                Click(this, e);
            }
        }
    }
}
