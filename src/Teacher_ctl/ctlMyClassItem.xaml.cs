/*
 * A user control whose constructor, right after InitializeComponent, paints the gMain background
 * with a picture from Image\HomeWork under the application folder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// ctlMyClassItem.xaml 的交互逻辑
    /// </summary>
    public partial class ctlMyClassItem : UserControl
    {
        public ctlMyClassItem()
        {
            InitializeComponent();
            this.gMain.Background =new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory+"Image\\HomeWork\\矩形-9.png")));
        }
    }
}
