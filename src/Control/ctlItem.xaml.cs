/*
 * A clickable item with a title image and a bottom bar. The custom Click event is raised when
 * txtTop gets a left-button release. The bottom bar shows the BottomBG brush only while IsDo is
 * true and is transparent otherwise. BottomBG and IsDo share scBottomBG and bIsDo, so they may be
 * set in either order with the same result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlItem.xaml 的交互逻辑
    /// </summary>
    public partial class ctlItem : UserControl
    {
        /// <summary>
        /// Backing delegate for Click; null while nothing is subscribed.
        /// </summary>
        private OnClick di;
        public delegate void OnClick(Object Sender, MouseEventArgs e);

        public ctlItem()
        {
            InitializeComponent();
        }

        public event OnClick Click
        {
            add
            {
                // Lock-free add: read the current delegate, combine it with the new handler, and
                // swap only if the field still holds what was read. If another thread changed it
                // meanwhile, retry with the newer value.
                OnClick onclickDelegate, tmp = this.di;
                do
                {
                    onclickDelegate = tmp;
                    OnClick newDelegate = (OnClick)Delegate.Combine(onclickDelegate, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref this.di, newDelegate, onclickDelegate);
                }
                while (tmp != onclickDelegate);
            }
            remove 
            {
                OnClick onclickDelegate, tmp = this.di;
                do
                {
                    onclickDelegate = tmp;
                    // Same retry loop as add, removing the handler instead.
                    OnClick newDelegate = (OnClick)Delegate.Remove(onclickDelegate, value);
                    tmp = System.Threading.Interlocked.CompareExchange(ref this.di, newDelegate, onclickDelegate);
                }
                while (tmp != onclickDelegate);
            }
        }

        SolidColorBrush scBottomBG = null;
        public SolidColorBrush BottomBG
        {
            set 
            {
                scBottomBG = value;
                // While IsDo is false the brush is only stored, and IsDo applies it later when set
                // to true.
                if (bIsDo)
                {
                    hwBottom.Background = scBottomBG;
                }
            }
        }

        bool bIsDo = false;
        public bool IsDo
        {
            get { return bIsDo; }
            set 
            {
                bIsDo = value;
                // Any exception while setting the background is caught and ignored, so this setter
                // never throws.
                try
                {
                    if (value == false)
                    {
                        hwBottom.Background = Brushes.Transparent;
                    }
                    else
                    {
                        hwBottom.Background = scBottomBG;
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        public string ImagePath
        {
            set 
            {
                try
                {
                    // value must be an absolute URI. The title is then made as wide as the image,
                    // and any failure leaves the title unchanged.
                    ImageBrush brush = new ImageBrush(new BitmapImage(new Uri(value)));
                    hwTitle.Width = brush.ImageSource.Width;
                    hwTitle.Background = brush;
                }
                catch (Exception ex)
                {
                }
            }
        }

        private void txtTop_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (di != null)
            {
                // Handlers receive this control as sender, not txtTop.
                di(this, e);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
