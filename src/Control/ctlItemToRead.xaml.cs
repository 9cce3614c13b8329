/*
 * Shows a poem entry's picture in imgIcon when the control loads. If a file named after the last
 * segment of the pic URL already sits in the buffer folder's pic directory, that file is used.
 * Otherwise the picture is fetched on a background thread and its bytes are handed to the UI
 * thread through the dispatcher, because WPF objects may only be touched on the thread that owns
 * them. A failure at any step is swallowed and leaves the image empty.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SelroRex.Entity;
using SelroRex.Tool;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlItemToRead.xaml 的交互逻辑
    /// </summary>
    public partial class ctlItemToRead : UserControl
    {
        public ctlItemToRead()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                entPoetry entSource = (entPoetry)DataContext;
                // Takes the text after the last slash as the file name, so "a/b/c.jpg" gives
                // "c.jpg"; with no slash, LastIndexOf gives -1 and the whole pic string is used.
                string strPicName = entSource.pic.Substring(entSource.pic.LastIndexOf("/") + 1);
                if (File.Exists(csStaticObject.strBufferPath + "\\国学诵读\\pic\\" + strPicName))
                {
                    imgIcon.Source = new BitmapImage(new Uri(csStaticObject.strBufferPath + "\\国学诵读\\pic\\" + strPicName));
                }
                else
                {
                    // The download runs off the UI thread so loading does not block rendering.
                    new Thread(() => {
                        MemoryStream ms=null;
                        try
                        {
                            ms = csHttpHelper.PicIsOk(entSource.pic);
                            if (ms != null)
                            {
                                imgIcon.Dispatcher.BeginInvoke((Action)(() =>
                                {
                                    try
                                    {
                                        BitmapImage bi = new BitmapImage();
                                        bi.BeginInit();
                                        // Copies the bytes into a fresh stream so the bitmap does
                                        // not depend on ms, which is closed right after.
                                        bi.StreamSource = new MemoryStream(ms.ToArray());
                                        bi.EndInit();
                                        // Freezing makes the bitmap read-only and usable from any
                                        // thread.
                                        if (bi.CanFreeze) bi.Freeze();
                                        imgIcon.Source = bi;
                                        ms.Close();
                                    }
                                    catch (Exception ex)
                                    {
                                        ms.Close();
                                    }
                                }));
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ms != null) ms.Close();
                        }
                    }).Start();
                }
                    
            }
            catch(Exception ex)
            {
            }
        }
    }
}
