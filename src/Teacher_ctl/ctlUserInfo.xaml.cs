/*
 * A panel that shows how much space the 国学诵读 cache folder under csStaticObject.strBufferPath uses,
 * and lets the user clear it. The constructor and the clear handler both measure the folder with
 * GetDirectoryLength and show whole megabytes. The clear handler first empties the folder with
 * DeleteDirectory, then measures it again and shows a notice window for a short time.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using SelroRex.Form;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// ctlUserInfo.xaml 的交互逻辑
    /// </summary>
    public partial class ctlUserInfo : UserControl
    {
        #region 初始化

        /// <summary>
        /// 初始化
        /// </summary>
        public ctlUserInfo()
        {
            InitializeComponent();
            lClear.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\清理1.png")));
            // Bytes become megabytes through two integer divisions. For example, 5,000,000 bytes
            // gives 4882 and then 4, shown as "4M"; anything under 1 MiB shows "0M".
            long iSize = GetDirectoryLength(csStaticObject.strBufferPath + "\\国学诵读");
            LSpace.Content = (iSize / 1024 / 1024) + "M";
        }
        #endregion 初始化

        #region 工具类

        /// <summary>
        /// 获取文件夹下大小
        /// </summary>
        /// <param name="dirPath">文件夹</param>
        /// <returns>大小</returns>
        public long GetDirectoryLength(string dirPath)
        {
            // A missing folder counts as zero, which also covers a subfolder that disappears
            // during the scan.
            if (!Directory.Exists(dirPath))
                return 0;

            long len = 0;
            DirectoryInfo di = new DirectoryInfo(dirPath);
            foreach (FileInfo fi in di.GetFiles())
            {
                // The match is case-sensitive and looks anywhere in the name, so "list.xml" is
                // skipped but "LIST.XML" is counted.
                if(!fi.Name.Contains("xml"))
                {
                    len += fi.Length;
                }
            }
            DirectoryInfo[] dis = di.GetDirectories();
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    // Each subfolder's total is added recursively, so the result covers the whole
                    // tree below dirPath.
                    len += GetDirectoryLength(dis[i].FullName);
                }
            }
            return len;
        }

        /// <summary>                      
        /// 清空文件夹下所有空间       
        /// </summary>                     
        /// <param name="dirPath">文件夹</param>                    
        public void DeleteDirectory(string dirPath)
        {
            // Files are removed at every depth, but the folder and its subfolders stay, so the
            // cache path still exists afterwards. Unlike the size count, xml files are deleted
            // too.
            if (!Directory.Exists(dirPath))
                return;

            DirectoryInfo di = new DirectoryInfo(dirPath);
            // A file that is open or locked is skipped and still counts in the size shown after.
            foreach (FileInfo fi in di.GetFiles())
            {
                try
                {
                    fi.Delete();
                }
                catch (Exception)
                {
                }
            }
            DirectoryInfo[] dis = di.GetDirectories();
            if (dis.Length > 0)
            {
                for (int i = 0; i < dis.Length; i++)
                {
                    DeleteDirectory(dis[i].FullName);
                }
            }
        }
        #endregion 工具类

        #region 窗体特效

        private void lClear_MouseEnter(object sender, MouseEventArgs e)
        {
            lClear.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\清理2.png")));
        }

        private void lClear_MouseLeave(object sender, MouseEventArgs e)
        {
            lClear.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\清理1.png")));
        }

        private void lClear_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DeleteDirectory(csStaticObject.strBufferPath + "\\国学诵读");
            // Measured after deletion, so the label shows only what could not be removed.
            long iSize = GetDirectoryLength(csStaticObject.strBufferPath + "\\国学诵读");
            LSpace.Content = (iSize / 1024 / 1024) + "M";

            frmWaiting ofrmLoad = new frmWaiting();
            ofrmLoad.lShow.Content = "缓存清理完成";
            ofrmLoad.Show();
            // The notice closes one second later without blocking the UI thread.
            System.Threading.Tasks.Task.Delay(1000).ContinueWith(t => ofrmLoad.Close(), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion
    }
}
