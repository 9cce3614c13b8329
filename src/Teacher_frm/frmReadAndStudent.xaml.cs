/*
 * A window with a scrollable svContent area and left and right arrow labels. The arrows get their
 * resting pictures in the constructor, switch to hover pictures on mouse enter and switch back on
 * leave. Releasing the left button on either arrow scrolls svContent back to its top.
 */
using SelroRex.Control;
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// frmReadAndStudent.xaml 的交互逻辑
    /// </summary>
    public partial class frmReadAndStudent : Window
    {
        #region 初始化
        public frmReadAndStudent()
        {
            InitializeComponent();
            btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnRight.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
        }

        #endregion 初始化

        #region 窗体特效

        /// <summary>
        /// Shared by both arrows, with the sender's Name choosing the picture: btnLeft gets the
        /// left image and any other sender the right one. A sender that is not a TextBlock fails
        /// the cast, the exception is caught and the background stays as it was.
        /// </summary>
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock lblBack = (TextBlock)sender;
                if (lblBack.Name == "btnLeft")
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左2.png")));
                }
                else
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右2.png")));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Mirrors the enter handler with the resting pictures the constructor sets, so after the
        /// pointer leaves, each arrow looks as it did when the window opened.
        /// </summary>
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock lblBack = (TextBlock)sender;
                if (lblBack.Name == "btnLeft")
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
                }
                else
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Both arrows scroll to the top rather than by a step, so after either click svContent
        /// shows its start.
        /// </summary>
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                svContent.ScrollToTop();
            }
            catch (Exception ex)
            {

            }
        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                svContent.ScrollToTop();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion 窗体特效
    }
}
