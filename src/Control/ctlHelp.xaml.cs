/*
 * Shows help pages as pictures. Each topic is a TextBlock whose Tag holds an XmlNode. Clicking a
 * topic loads that topic's PNG files from the Image\help folder under the application base
 * directory. It stacks them in a scrolling view, which replaces whatever gMain held before.
 * Hovering a topic turns its text orange-red, and leaving it turns the text back to black.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlHelp.xaml 的交互逻辑
    /// </summary>
    public partial class ctlHelp : UserControl
    {
        public ctlHelp()
        {
            InitializeComponent();
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Builds a fresh ScrollViewer and StackPanel on every click, so no earlier page is reused.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Both casts throw if the click comes from anything but a TextBlock tagged with an
            // XmlNode.
            TextBlock htbSender = (TextBlock)sender;
            XmlNode xnSender = (XmlNode)htbSender.Tag;
            ScrollViewer svMine = new ScrollViewer();
            StackPanel spMine = new StackPanel();
            // If the help folder holds no files, the method returns before gMain is touched, so
            // the current page stays on screen.
            string[] saExits = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "Image\\help");
            if (saExits.Length < 1)
                return;
            // Topic "1" has three pictures, stacked top to bottom as 11.png, 12.png, 13.png.
            // Topics "2" to "5" each show a single picture named after the topic. Any other value,
            // including a null Value, matches no case. An empty StackPanel then replaces gMain.
            switch (xnSender.Value)
            {
                case "1":
                    System.Windows.Controls.Image iFirst = new System.Windows.Controls.Image();
                    iFirst.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\11.png"));
                    System.Windows.Controls.Image iTwo = new System.Windows.Controls.Image();
                    iTwo.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\12.png"));
                    System.Windows.Controls.Image iThree = new System.Windows.Controls.Image();
                    iThree.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\13.png"));
                    spMine.Children.Add(iFirst);
                    spMine.Children.Add(iTwo);
                    spMine.Children.Add(iThree);
                    break;
                case "2":
                    System.Windows.Controls.Image iOne = new System.Windows.Controls.Image();
                    iOne.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\2.png"));
                    spMine.Children.Add(iOne);
                    break;
                case "3":
                    System.Windows.Controls.Image iCount = new System.Windows.Controls.Image();
                    iCount.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\3.png"));
                    spMine.Children.Add(iCount);
                    break;
                case "4":
                    System.Windows.Controls.Image iFour = new System.Windows.Controls.Image();
                    iFour.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\4.png"));
                    spMine.Children.Add(iFour);
                    break;
                case "5":
                    System.Windows.Controls.Image iFive = new System.Windows.Controls.Image();
                    iFive.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\help\\5.png"));
                    spMine.Children.Add(iFive);
                    break;
            }
            svMine.Content = spMine;
            // Clearing first keeps gMain down to the one page just built.
            gMain.Children.Clear();
            gMain.Children.Add(svMine);
        }

        int nIndex = 0;
        int nCount = 0;

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            TextBlock htbSender = (TextBlock)sender;
            htbSender.Foreground = Brushes.OrangeRed;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock htbSender = (TextBlock)sender;
            htbSender.Foreground = Brushes.Black;
        }
    }
}
