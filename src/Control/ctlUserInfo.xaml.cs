using SelroRex.Entity;
using SelroRex.Form;
using SelroRex.Tool;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlUserInfo.xaml 的交互逻辑
    /// </summary>
    public partial class ctlUserInfo : UserControl
    {
        public ctlUserInfo()
        {
            this.InitializeComponent();


            this.lClear.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\清理1.png")));

            long len = GetDirectoryLength(SelroRex.Tool.csStaticObject.strBufferPath + "\\国学诵读");

            // Integer division truncates, so anything under 1 MB shows as "0M"; for example
            // 5,500,000 bytes gives 5 after two divisions by 1024.
            this.LSpace.Content = (len / 1024 / 1024).ToString() + "M";
        }

        /// <summary>
        /// 计算目录大小,xml文件不计入
        /// </summary>
        /// <param name="dirPath"></param>
        public long GetDirectoryLength(string dirPath)
        {
            try
            {
                //判断给定的路径是否存在,如果不存在则退出
                if (!Directory.Exists(dirPath))
                    return 0;
                long len = 0;

                //定义一个DirectoryInfo对象
                DirectoryInfo di = new DirectoryInfo(dirPath);

                //通过GetFiles方法,获取di目录中的所有文件的大小
                foreach (FileInfo fi in di.GetFiles())
                {
                    // The test is a substring match on the whole name, so any file with "xml"
                    // anywhere in its name is left out, not only the .xml extension.
                    if (!fi.Name.Contains("xml"))
                    {
                        len += fi.Length;
                    }
                }

                //获取di中所有的文件夹,并存到一个新的对象数组中,以进行递归
                DirectoryInfo[] dis = di.GetDirectories();
                if (dis.Length > 0)
                {
                    for (int i = 0; i < dis.Length; i++)
                    {
                        len += GetDirectoryLength(dis[i].FullName);
                    }
                }
                return len;
            }
            catch (Exception ex)
            {
                // Any error while walking the tree yields 0 for this whole branch, not a partial
                // sum.
                return 0;
            }
        }

        /// <summary>
        /// Deletes the files at every level but keeps the folders themselves, so the tree structure
        /// survives. A file that cannot be deleted is skipped; any other error stops the walk.
        /// </summary>
        public void DeleteDirectory(string dirPath)
        {
            try
            {
                //判断给定的路径是否存在,如果不存在则退出
                if (!Directory.Exists(dirPath))
                    return;

                //定义一个DirectoryInfo对象
                DirectoryInfo di = new DirectoryInfo(dirPath);

                //通过GetFiles方法,删除di目录中的所有文件
                foreach (FileInfo fi in di.GetFiles())
                {
                    // A file that is open or locked is skipped, and the walk goes on.
                    try
                    {
                        fi.Delete();
                    }
                    catch (Exception)
                    {
                    }
                }

                //获取di中所有的文件夹,并存到一个新的对象数组中,以进行递归
                DirectoryInfo[] dis = di.GetDirectories();
                if (dis.Length > 0)
                {
                    for (int i = 0; i < dis.Length; i++)
                    {
                        DeleteDirectory(dis[i].FullName);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void lClear_MouseEnter(object sender, MouseEventArgs e)
        {
            this.lClear.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\清理2.png")));
        }

        private void lClear_MouseLeave(object sender, MouseEventArgs e)
        {
            this.lClear.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\清理1.png")));
        }

        private void lClear_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.DeleteDirectory(SelroRex.Tool.csStaticObject.strBufferPath + "\\国学诵读");
                // The size is measured again after deleting, so files that could not be removed
                // still show up in the total.
                long len = GetDirectoryLength(SelroRex.Tool.csStaticObject.strBufferPath + "\\国学诵读");
                this.LSpace.Content = (len / 1024 / 1024).ToString() + "M";

                frmWaiting frm = new frmWaiting();
                frm.lShow.Content = "缓存清理完成";
                frm.Show();

                // The confirmation closes one second later without blocking the UI thread.
                System.Threading.Tasks.Task.Delay(1000).ContinueWith(t => frm.Close(), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception)
            {
                
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // DataContext must already be an entLisDistract with an avatar address when Loaded
                // fires; otherwise the exception is swallowed and no avatar is shown.
                // The avatar is written into the same folder the cleanup empties, so a cleanup
                // removes it until the next load. PicIsOk releases the connection, and the image
                // is released once it is saved.
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(SelroRex.Tool.csHttpHelper.PicIsOk(((entLisDistract)this.DataContext).avatar))) // 指定URL链接的地址
                {
                    image.Save(SelroRex.Tool.csStaticObject.strBufferPath + "\\国学诵读\\My.png");
                }
                this.imgIcon.Source = new BitmapImage(new Uri(SelroRex.Tool.csStaticObject.strBufferPath + "\\国学诵读\\My.png"));
            }
            catch (Exception)
            {
                
            }
        }
    }
}
