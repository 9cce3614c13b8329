/*
 * Fills a recommendation row from its DataContext, which must be an entPoetry, when the control
 * loads. It shows the thumbs-up count and the avatar from userAvatar, or a bundled default image
 * when userAvatar is empty. A rank label showing 1 to 3 is replaced by a medal image. Hovering
 * over txtTop darkens it and shows a close icon on lClose, and leaving clears both backgrounds.
 */
using Newtonsoft.Json;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SelroRex.Entity;
namespace SelroRex.Control
{
    /// <summary>
    /// ctlRecommendItem.xaml 的交互逻辑
    /// </summary>
    public partial class ctlRecommendItem : UserControl
    {
        public ctlRecommendItem()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Any failure here is swallowed and skips every later step, so the row keeps whatever
            // it had before. Examples are a DataContext that is null or not an entPoetry, or an
            // lNum with null content.
            try
            {
                lUpCount.Content = ((entPoetry)this.DataContext).thumbsUpTimes;
                if (((entPoetry)this.DataContext).userAvatar == null || ((entPoetry)this.DataContext).userAvatar == "")
                {

                    imgIcon.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\TX.png")));

                }
                else
                {
                    // The worker thread only queues the load back onto imgIcon's dispatcher, so
                    // the BitmapImage is built and decoded on the UI thread after Loaded has
                    // returned.
                    System.Threading.ThreadStart threadStart = new System.Threading.ThreadStart(() =>
                    {
                        imgIcon.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // This runs after Loaded has returned, so it has its own catch: an
                            // avatar that is no absolute URI leaves the icon empty.
                            try
                            {
                                BitmapImage bitmap = new BitmapImage();
                                bitmap.BeginInit();
                                bitmap.UriSource = new Uri(((entPoetry)this.DataContext).userAvatar);
                                // OnLoad reads the whole image during EndInit, so the bitmap does
                                // not keep the source stream open afterwards.
                                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                                bitmap.EndInit();
                                imgIcon.Background = new ImageBrush(bitmap);
                            }
                            catch (Exception)
                            {
                            }
                        }));
                    });
                    new System.Threading.Thread(threadStart).Start();

                }

                // Ranks 1, 2 and 3 become a 20 by 20 medal with the text cleared. Any other
                // content, for example "4", keeps its text and only gets font size 16.
                if (lNum.Content.ToString() == "1")
                {
                
                    lNum.Height = lNum.Width = 20d;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\Top1.png")));
                }
                else if (lNum.Content.ToString() == "2")
                {
                    lNum.Height = lNum.Width = 20d;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\Top2.png")));
                }
                else if (lNum.Content.ToString() == "3")
                {
                    lNum.Height = lNum.Width = 20d;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\Top3.png")));
                }
                else
                {
                    lNum.FontSize = 16d;
                }


            }
            catch (Exception)
            {

               
            }
        }

        private void txtTop_MouseEnter(object sender, MouseEventArgs e)
        {
            txtTop.Background = Brushes.DarkGray;
            txtTop.Opacity = 0.2;
            // The close icon is only present while the pointer is over txtTop, because
            // txtTop_MouseLeave sets lClose back to no background.
            lClose.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\read\关闭.png")));
        }

        private void txtTop_MouseLeave(object sender, MouseEventArgs e)
        {
            txtTop.Background = Brushes.Transparent;
            lClose.Background = null;
        }
    }
}
