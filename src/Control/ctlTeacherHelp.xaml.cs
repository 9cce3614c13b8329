/*
 * A help panel. Clicking a topic TextBlock reads the XmlNode in its Tag and shows the matching
 * numbered picture from the Image\help folder. The picture is placed inside a new ScrollViewer
 * that replaces everything in gMain. Hovering over a topic turns its text orange-red, and leaving
 * turns it black.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace SelroRex.Control
{
    public partial class ctlTeacherHelp : UserControl
    {
        private int nIndex = 0;
        private int nCount = 0;
        public ctlTeacherHelp()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The sender must be a TextBlock and its Tag an XmlNode; otherwise the cast throws,
            // and nothing in this handler catches it.
            TextBlock txtTop = (TextBlock)sender;
            XmlNode xNode = (XmlNode)txtTop.Tag;
            ScrollViewer svImg = new ScrollViewer();//滚动画面
            StackPanel spImg = new StackPanel();//Panel插入图片
            // GetFiles throws if the help folder does not exist. An existing but empty folder
            // returns here and leaves gMain as it was.
            string[] strFile = System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "Image\\help");
            if (strFile.Length < 1) { return; }
            // The node's Value picks the picture, so "3" loads 3T.png. A value outside "1" to "6",
            // including the null that element nodes return, falls to default, and an empty panel
            // still replaces gMain.
            switch (xNode.Value)
            {
                case "1":
                    Image image1 = new Image();
                    image1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\1T.png", UriKind.Absolute));
                    spImg.Children.Add(image1);
                    break;
                case "2":
                    Image image2 = new Image();
                    image2.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\2T.png", UriKind.Absolute));
                    spImg.Children.Add(image2);
                    break;
                case "3":
                    Image image3 = new Image();
                    image3.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\3T.png", UriKind.Absolute));
                    spImg.Children.Add(image3);
                    break;
                case "4":
                    Image image4 = new Image();
                    image4.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\4T.png", UriKind.Absolute));
                    spImg.Children.Add(image4);
                    break;
                case "5":
                    Image image5 = new Image();
                    image5.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\5T.png", UriKind.Absolute));
                    spImg.Children.Add(image5);
                    break;
                case "6":
                    Image image6 = new Image();
                    image6.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\6T.png", UriKind.Absolute));
                    spImg.Children.Add(image6);
                    break;
                default:
            break;
            }
            // The ScrollViewer lets a tall picture scroll. Clearing gMain first means only one
            // help page is shown at a time.
            svImg.Content = spImg;
            gMain.Children.Clear();
            gMain.Children.Add(svImg);
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)//鼠标滑入变为红色
        {
            TextBlock txtTop = (TextBlock)sender;
            txtTop.Foreground = new SolidColorBrush(Colors.OrangeRed);
        }
        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)//鼠标滑出恢复黑色
        {
            TextBlock txtTop = (TextBlock)sender;
            // Leave always sets black, whatever colour the text had before the mouse entered.
            txtTop.Foreground = new SolidColorBrush(Colors.Black);
        }
    }
}
