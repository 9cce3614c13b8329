using System;
using System.Windows;
using SelroRex.ViewModel;

namespace SelroRex.Form
{
    /// <summary>
    /// frmDownLoad.xaml 的交互逻辑
    /// </summary>
    public partial class frmDownLoad : Window
    {
        /// <summary>
        /// Shared downloader; this window subscribes to its completion event.
        /// </summary>
        private csLoginToMain oDownObj;
        public frmDownLoad(csLoginToMain oDownLoad)
        {
            InitializeComponent();
            oDownObj = oDownLoad;
            // The handler is removed when the window closes, so the downloader keeps no
            // reference to it.
            oDownObj.EvtDownLoadCompleted += Done;
            this.Closed += (sender, e) => oDownObj.EvtDownLoadCompleted -= Done;

        }

        /// <summary>
        /// Cancel stops any running download and then closes the window; the catch makes sure it
        /// still closes if stopping throws.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (oDownObj != null)
                {
                    oDownObj.StopDownLoad();
                }
                this.Close();
            }
            catch (Exception)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Raised by the downloader when the download finishes. Calling Close from it assumes the
        /// event is raised on the UI thread.
        /// </summary>
        private void Done()
        {
            this.Close();
        }

        /// <summary>
        /// The progress bar is shown first so the downloader can report into it. An error from
        /// starting the download hides it again and is shown.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                pbProgress.Visibility = Visibility.Visible;
                oDownObj.DownLoad(pbProgress);
            }
            catch (Exception ex)
            {
                pbProgress.Visibility = Visibility.Hidden;
                MessageBox.Show(ex.Message);
            }
        }
    }
}
