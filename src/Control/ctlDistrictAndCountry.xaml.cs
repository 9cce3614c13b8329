/*
 * A drop-down picker of districts: lShowList toggles the spCountry panel of labels. Clicking a
 * label highlights it, stores its position in nIndex, hides the panel and raises evtSelectDistrict
 * with the id held in the label's Tag. nIndex is the only shared state, and -1 means nothing is
 * selected. Every handler that restyles a label uses nIndex as a position in spCountry.Children,
 * so the order of those children must match the switch. The Index setter, a label click and a
 * title click each clear the old highlight before nIndex changes, and reopening the list draws the
 * highlight again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlDistrictAndCountry.xaml 的交互逻辑
    /// </summary>
    public partial class ctlDistrictAndCountry : UserControl
    {
        /// <summary>
        /// Raised with the Tag id of the clicked label, or with 8 from the title; nothing is raised
        /// while no handler is attached.
        /// </summary>
        public event SelectDistrict evtSelectDistrict;


        /// <summary>
        /// Position in spCountry.Children of the highlighted label, or -1 when nothing is selected.
        /// </summary>
        int nIndex = -1;
        public ctlDistrictAndCountry()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only and not bounds-checked: it removes the old label's style and stores the new
        /// value, but the new label only turns red when lShowList next opens the panel.
        /// </summary>
        public int Index
        {
            set
            {
                if (nIndex != -1)
                {
                    ((Label)spCountry.Children[nIndex]).Foreground = Brushes.Black;
                    ((Label)spCountry.Children[nIndex]).FontWeight = FontWeights.Normal;
                }

                nIndex = value;
            }
        }

        private void lShowList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The highlight is applied on every toggle, which is how a position set through Index
            // becomes visible.
            spCountry.Visibility = spCountry.Visibility == Visibility.Hidden ? Visibility.Visible : Visibility.Hidden;
            if (nIndex != -1)
            {
                ((Label)spCountry.Children[nIndex]).Foreground = Brushes.Red;
                ((Label)spCountry.Children[nIndex]).FontWeight = FontWeights.Bold;
            }

        }

        private void Label_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            // sender is cast directly, so this handler may only be attached to Label elements.
            Label lb = (Label)sender;
            lb.Foreground = Brushes.Red;
            lb.FontWeight = FontWeights.Bold;
            if (nIndex != -1)
            {
                ((Label)spCountry.Children[nIndex]).Foreground = Brushes.Black;
                ((Label)spCountry.Children[nIndex]).FontWeight = FontWeights.Normal;
            }
            // Maps the label text to its child position; for example, 海淀区 gives 5, the sixth
            // child. Text that is not listed leaves nIndex as it was.
            switch (lb.Content.ToString())
            {
                case "东城区":
                    nIndex = 0;
                    break;
                case "西城区":
                    nIndex = 1;
                    break;
                case "朝阳区":
                    nIndex = 2;
                    break;
                case "丰台区":
                    nIndex = 3;
                    break;
                case "石景山区":
                    nIndex = 4;
                    break;
                case "海淀区":
                    nIndex = 5;
                    break;
                case "门头沟区":
                    nIndex = 6;
                    break;
                case "房山区":
                    nIndex = 7;
                    break;
                case "通州区":
                    nIndex = 8;
                    break;
                case "顺义区":
                    nIndex = 9;
                    break;
                case "昌平区":
                    nIndex = 10;
                    break;
                case "大兴区":
                    nIndex = 11;
                    break;
                case "怀柔区":
                    nIndex = 12;
                    break;
                case "平谷区":
                    nIndex = 13;
                    break;
                case "燕山区":
                    nIndex = 14;
                    break;
                case "密云县":
                    nIndex = 15;
                    break;
                case "延庆县":
                    nIndex = 16;
                    break;

            }
            // The panel closes after each pick, so the next open goes through lShowList and draws
            // the highlight again.
            spCountry.Visibility = Visibility.Hidden;

            if (evtSelectDistrict != null)
            {
                // The event carries the Tag, not nIndex, so the reported id need not equal the
                // position. A Tag that is not an integer string makes Int32.Parse throw after the
                // panel is already hidden.
                evtSelectDistrict(Int32.Parse(lb.Tag.ToString()));
            }
        }



        /// <summary>
        /// Handler signature for evtSelectDistrict; nId is the district id, not a child position.
        /// </summary>
        public delegate void SelectDistrict(int nId);

        /// <summary>
        /// Clicking the title clears the selection, with the old label's highlight, and reports id
        /// 8, the same id as 房山区's Tag.
        /// </summary>
        private void hwTitle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (nIndex != -1)
            {
                ((Label)spCountry.Children[nIndex]).Foreground = Brushes.Black;
                ((Label)spCountry.Children[nIndex]).FontWeight = FontWeights.Normal;
            }
            nIndex = -1;
            spCountry.Visibility = Visibility.Hidden;
            if (evtSelectDistrict != null)
            {
                evtSelectDistrict(8);
            }
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The drop-down arrow image is read from Image\Login beside the executable each time
            // the control loads.
            lShowList.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\小三角.png")));
        }

        /// <summary>
        /// Leaving the grid closes the list without changing the selection or raising the event.
        /// </summary>
        private void Grid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            spCountry.Visibility = Visibility.Hidden;
        }




    }
}
