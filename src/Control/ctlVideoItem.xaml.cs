/*
 * A video item that, once loaded, reads an entPoetry from its DataContext and shows the picture at
 * its pic URI in imgIcon.
 */
using SelroRex.Entity;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace SelroRex.Control
{
    public partial class ctlVideoItem : UserControl
    {
        public ctlVideoItem()
        {
            InitializeComponent();
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the DataContext is another type, or pic is null, this throws and the outer
                // catch swallows it.
                entPoetry o = (entPoetry)this.DataContext;
                string strPath = o.pic.Substring(o.pic.LastIndexOf("/") + 1);//考虑多线程显示图片问题
                // The queued call runs after Loaded returns, so it needs its own catch; a pic that
                // is not an absolute URI leaves the icon empty.
                imgIcon.Dispatcher.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        imgIcon.Source = new BitmapImage(new Uri(o.pic));
                    }
                    catch (Exception ex)
                    {
                    }
                }));

            }
            catch (Exception ex)
            {
            }
        }
    }
}
