/*
 * A ranking-row control. When it loads, it fills imgIcon from the URI in its Tag, or from a local
 * TX.png when the Tag is empty. It also turns ranks 1 to 3 in lNum into medal pictures. The Tag
 * and the Content must be set before Loaded fires, because they are read only then. Moving the
 * mouse onto txtTop darkens it and shows the lClose picture; moving off clears both backgrounds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Control
{
    public partial class ctlScoreTopItem : UserControl
    {
        public ctlScoreTopItem()
        {
            InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Any exception is swallowed, and every later step of the handler is skipped. A null
            // Tag, a null Content or a missing local image all do this; for example, a null Tag
            // leaves lNum unchanged.
            try
            {
                //图片设定
                if (imgIcon.Tag.ToString() == "")
                {
                    imgIcon.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\TX.png")));
                }
                else
                {
                    // The new thread only queues work back onto imgIcon's dispatcher, so the
                    // bitmap is still built on the UI thread, after this handler has finished.
                    new System.Threading.Thread(new System.Threading.ThreadStart(() =>
                    {
                        imgIcon.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // This runs after Loaded has returned, so it has its own catch: a Tag
                            // that is no absolute URI leaves the icon empty.
                            try
                            {
                                BitmapImage ibs = new BitmapImage();
                                ibs.BeginInit();
                                ibs.UriSource = new Uri(imgIcon.Tag.ToString());
                                // OnLoad reads the whole image into memory at load time instead of
                                // going back to the source when it is needed.
                                ibs.CacheOption = BitmapCacheOption.OnLoad;
                                ibs.EndInit();
                                imgIcon.Background = new ImageBrush(ibs);
                            }
                            catch (Exception)
                            {
                            }
                        }));
                    })).Start();
                }
                //等级设定
                if (lNum.Content.ToString() == "1")
                {
                    // Ranks 1 to 3 become a 20 by 20 badge: the text is cleared and the matching
                    // picture is shown, so Content "2" shows Top2.png.
                    lNum.Height = lNum.Width = 20;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\Top1.png")));
                }
                else if (lNum.Content.ToString() == "2")
                {
                    lNum.Height = lNum.Width = 20;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\Top2.png")));
                }
                else if (lNum.Content.ToString() == "3")
                {
                    lNum.Height = lNum.Width = 20;
                    lNum.Content = "";
                    lNum.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\Top3.png")));
                }
                else
                {
                    // Every other rank keeps its number as text at font size 16.
                    lNum.FontSize = 16;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void txtTop_MouseEnter(object sender, MouseEventArgs e)
        {
            // Opacity is set to 0.2 here and is never put back on leave; leaving resets only the
            // background.
            txtTop.Background = Brushes.DarkGray;
            txtTop.Opacity = 0.2;
            //将关闭按键调亮
            lClose.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\关闭.png")));
        }

        private void txtTop_MouseLeave(object sender, MouseEventArgs e)
        {
            txtTop.Background = Brushes.Transparent;
            //将关闭按键调暗
            lClose.Background = null;
        }
    }
}
