/*
 * Plays one media file in a window: the caller sets PlayPath, and when the window loads a
 * vlcPlayer is built from that path with the video image, timer text and progress slider. The
 * button handlers swap hover images and pass play and close on to the player. The slider handlers
 * pause position updates during a drag and seek when it ends. Each handler that uses the player
 * either checks it for null or catches the error, because a failed construction leaves it unset.
 */
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Form
{
    /// <summary>
    /// frmPlaySong.xaml 的交互逻辑
    /// </summary>
    public partial class frmPlaySong : Window
    {
        #region 参数定义
        /// <summary>
        /// Stays null until Window_Loaded builds the player successfully.
        /// </summary>
        private vlcPlayer oPlay = null;
        string strPlayPath = "";
        #endregion

        #region 变量
        /// <summary>
        /// Must be set before the window loads, because Window_Loaded reads it once to build the
        /// player; later changes do not reach playback.
        /// </summary>
        public string PlayPath
        {
            get
            {
                return strPlayPath;
            }
            set
            {
                strPlayPath = value;
            }
        }
        #endregion

        #region 构造
        public frmPlaySong()
        {
            InitializeComponent();
            // The images load from an Image\Preview folder under the application base directory; a
            // missing file throws here, outside any catch.
            this.btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\暂停.png")));
            this.btnCollect.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\赞.png")));
        }
        #endregion

        #region 事件
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void btnBack_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Any sender not named btnPasue is treated as the collect button; a sender that is
                // not a TextBlock fails the cast, and the catch swallows the exception.
                if (((TextBlock)sender).Name == "btnPasue")
                {
                    this.btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\暂停2.png")));
                }
                else
                {
                    this.btnCollect.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\赞2.png")));
                }
            }
            catch (Exception)
            { }
        }

        private void btnBack_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Restores the same normal images the constructor sets.
                if (((TextBlock)sender).Name == "btnPasue")
                {
                    this.btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\暂停.png")));
                }
                else
                {
                    this.btnCollect.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\赞.png")));
                }
            }
            catch (Exception)
            { }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the player was never created this throws, and the catch still closes the
                // window.
                this.oPlay.Stop();
                this.Close();
            }
            catch (Exception)
            {
                this.Close();
            }
        }


        private void txtMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A failure here is shown in a message box and leaves oPlay null, so the window
                // stays open with no playback.
                this.oPlay = new vlcPlayer(this.PlayPath, false, this.imgVideo, this.txtTimer, this.sProgress);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnPasue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.oPlay != null)
            {
                this.oPlay.Play();
            }
        }

        private void sProgress_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.oPlay == null)
                    return;
                // Sets the flag and unhooks position updates first, so the player's progress
                // reporting does not move the slider while the user drags it.
                this.oPlay.bIsSliderIsMoveing = true;
                this.oPlay.UnLoadPositionEvent();
            }
            catch (Exception)
            { }
        }

        private void sProgress_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.oPlay == null)
                    return;
                // Seeks to the released value before hooking updates back up, then clears the
                // flag, reversing the order used on press.
                this.oPlay.SetPosition(this.sProgress.Value);
                this.oPlay.LoadPositionEvent();
                this.oPlay.bIsSliderIsMoveing = false;
            }
            catch (Exception)
            { }
        }

        private void sProgress_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (this.oPlay == null)
                    return;
                // Runs on every value change, drags included, and passes the new value to
                // JustSetTime.
                this.oPlay.JustSetTime(e.NewValue);

            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
