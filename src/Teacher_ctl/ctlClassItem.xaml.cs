/*
 * A class entry that only paints itself. Once its XAML is built, the gMain grid and the lNext and
 * lClose labels get pictures from the Image folder under the application's base directory. It
 * holds no state or event handlers of its own.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// ctlClassItem.xaml 的交互逻辑
    /// </summary>
    public partial class ctlClassItem : UserControl
    {
        #region 初始化
        public ctlClassItem()
        {
            InitializeComponent();
            gMain.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\矩形-9.png")));
            lNext.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\shape-11.png")));
            lClose.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\关闭1.png")));
        }
        #endregion

    }
}
