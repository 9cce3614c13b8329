/*
 * Sets up a user control whose constructor loads two image files from the application's base
 * directory and uses them as the backgrounds of gMain and lNext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Teacher_ctl {
    /// <summary>
    /// ctlAddClass.xaml 的交互逻辑
    /// </summary>
    public partial class ctlAddClass : UserControl {
        public ctlAddClass() {
            InitializeComponent();
            gMain.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\矩形-9.png")));
            lNext.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\shape-57.png")));
        }
    }
}
