/*
 * Shows the About panel: it loads arrow and logo images from the Image folder beside the
 * executable, shows the running version, and opens the about and advice dialogs on click. There
 * are two separate version checks. When the grid loads, CheckVersion queries the server and writes
 * the outcome into txtUpdate. Clicking lCheckVersion only compares values already held in
 * csStaticObject, and it may open the download URL in Internet Explorer before ending the process.
 */
using SelroRex.Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlAbout.xaml 的交互逻辑
    /// </summary>
    public partial class ctlAbout : UserControl
    {
        public ctlAbout()
        {
            InitializeComponent();

            // The paths are built from the application base directory, so these images must be
            // deployed under Image\HomeWork next to the executable.
            lAboutRead.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\进入.png")));
            lCheckVersion.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\进入.png")));
            lAdvice.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\进入.png")));

            imagLogo.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\logo.png")));

            // Shows the locally held version string, not the one the server reports.
            lVersion.Content = "版本：" + Tool.csStaticObject.strVersion;
        }

        /// <summary>
        /// No request is made here; any difference between strNewestVersion and strVersion counts
        /// as an update, whether the stored newest value is higher or lower.
        /// </summary>
        private void lCheckVersion_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Tool.csStaticObject.strNewestVersion != Tool.csStaticObject.strVersion)
            {
                string strContent = "亲爱的用户：\r\n     您好，国学诵读客户端版本升级啦，是否体验最新客户端。\r\n ";
                // With no download URL stored, the click ends silently, without any message.
                if (Tool.csStaticObject.strNewestVersionUrl == "")
                { return; }
                if (MessageBox.Show(strContent, "版本升级1.0.2", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The browser is started maximized with the URL as its argument before the
                    // kill loop, so it keeps running after this application ends.
                    System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("IExplore.exe")
                    {
                        WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized,

                        Arguments = Tool.csStaticObject.strNewestVersionUrl
                    };

                    System.Diagnostics.Process.Start(info);

                    // This kills every process named SelroRex, the current one included, so nothing
                    // after this loop runs once a match is found.
                    foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcessesByName("SelroRex"))
                    {
                        p.Kill();
                    }
                }


            }
            else
            {

                MessageBox.Show("您使用的已是最新版本");

            }
        }

        private void lAboutRead_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelroRex.Form.frmAbout frmAbout = new Form.frmAbout();
            frmAbout.ShowDialog();
        }

        private void lAdvice_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelroRex.Form.frmAdvice frmAdvice = new Form.frmAdvice();
            frmAdvice.ShowDialog();
        }

        private void CheckVersion()
        {
            // Students send deviceType windows and everyone else sends windows_teacher; for
            // example, a student on 1.0.1 requests strAttestationHead followed by
            // app/update.do?deviceType=windows&versionName=1.0.1.
            string strType = Tool.csStaticObject.bIsStudents ? "windows" : "windows_teacher";
            string strUrl = Tool.csStaticObject.strAttestationHead + "app/update.do?deviceType=" + strType + "&versionName=" + Tool.csStaticObject.strVersion;

            entVersionResponse entVersion = new entVersionResponse();
            entAttestationResponse entAttestation = null;
            entVersion = Tool.csHttpHelper.GetEntityObject<entVersionResponse>(strUrl, entVersion, ref entAttestation);

            // A non-null entAttestation after the call ends the check and leaves txtUpdate
            // unchanged; a null result below does the same.
            if (entAttestation != null)
            {
                return;
            }

            if (entVersion.result != null)
            {
                // Any mismatch with the server's versionName, not only a newer one, turns the
                // notice red.
                if (entVersion.result.versionName != Tool.csStaticObject.strVersion)
                {
                    txtUpdate.Text = "有新版本,请更新";
                    txtUpdate.Foreground = Brushes.Red;
                }
                else
                { txtUpdate.Text = "您使用的已是最新版本"; }
            }
        }

        /// <summary>
        /// The server is queried again every time the grid raises Loaded.
        /// </summary>
        private void Grid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {

            CheckVersion();
        }


    }
}
