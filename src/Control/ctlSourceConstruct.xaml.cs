/*
 * At construction it loads an image from Image\Read under the application base directory into
 * imgPhone, and then does nothing else.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SelroRex.ViewModel;

namespace SelroRex.Control
{
    /// <summary>
    /// 诵读源构建
    /// </summary>
    public partial class ctlSourceConstruct : UserControl
    {
        public ctlSourceConstruct()
        {
            InitializeComponent();

            // 下载二维码
            BitmapImage bit = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\二维码.png"));
            this.imgPhone.Source = bit;
        }


    }
}
