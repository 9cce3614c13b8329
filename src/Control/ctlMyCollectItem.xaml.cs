/*
 * Displays one collected poem in a ranked list. On load, ranks 1 to 3 shown in the lNum label are
 * replaced by a 24-pixel medal image from the application's Image folder. The poem picture is then
 * taken from the local buffer folder, or else loaded from its URL. Hovering over txtTop dims it
 * and shows a close icon on lClose, and leaving restores a transparent background and removes the
 * icon. Errors during loading are swallowed, leaving the default content.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.Tool;
using SelroRex.Entity;
using System.Windows.Threading;

namespace SelroRex.Control
{
    public partial class ctlMyCollectItem : UserControl
    {
        public ctlMyCollectItem()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Content is compared as text, so only a label reading exactly "1", "2" or "3"
                // gets a medal; any other value keeps its number and normal size.
                if (lNum.Content.ToString() == "1")
                {
                    lNum.Width = lNum.Height = 24;
                    // Clearing the text lets the medal, set as the background, show without the
                    // digit on top.
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\Top1.png")));
                }
                else if (lNum.Content.ToString() == "2")
                {
                    lNum.Width = lNum.Height = 24;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\Top2.png")));
                }
                else if (lNum.Content.ToString() == "3")
                {
                    lNum.Width = lNum.Height = 24;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\Top3.png")));
                }
                entPoetry entSource = (entPoetry)DataContext;
                string strPicName = entSource.pic.Substring(entSource.pic.LastIndexOf("/") + 1);
                if (File.Exists(csStaticObject.strBufferPath + "\\国学诵读\\pic\\" + strPicName))
                {
                    imgIcon.Source = new BitmapImage(new Uri(csStaticObject.strBufferPath + "\\国学诵读\\pic\\" + strPicName));
                }
                else
                {
                    // The new thread only queues work back onto the UI thread; the bitmap is
                    // created there and WPF fetches the image from the URI itself.
                    new Thread(delegate ()
                    {
                        this.imgIcon.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            // This runs after Loaded has returned, so it has its own catch: a pic
                            // that is no absolute URI leaves the image empty.
                            try
                            {
                                BitmapImage bi = new BitmapImage();
                                bi.BeginInit();
                                bi.UriSource = new Uri(entSource.pic);
                                // OnLoad caches the whole image into memory at load time rather
                                // than reading it on demand.
                                bi.CacheOption = BitmapCacheOption.OnLoad;
                                bi.EndInit();
                                imgIcon.Source = bi;
                            }
                            catch (Exception)
                            {
                            }
                        }));
                    }).Start();
                }
            }
            catch (Exception ex)
            {
            }
        }
        private void txtTop_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            txtTop.Background = System.Windows.Media.Brushes.DarkGray;
            // Opacity 0.2 applies to the whole txtTop element, so the dark gray shows as a light
            // overlay.
            txtTop.Opacity = .2;
            lClose.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\关闭.png")));
        }
        private void txtTop_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            txtTop.Background = System.Windows.Media.Brushes.Transparent;
            // Null removes the close icon; MouseEnter builds a new brush on each hover.
            lClose.Background = null;
        }
    }
}
