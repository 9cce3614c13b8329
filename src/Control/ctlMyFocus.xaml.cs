/*
 * A user control that shows a paged list in three categories, chosen by three menu items, with
 * previous and next page buttons and a search box. One csMyFocus object does all the loading,
 * paging and searching. Init creates it when the control's Loaded event fires and hands it the
 * content container svContent and the page label lPage. oCurrent holds the highlighted menu item
 * so that a click can clear it before it marks the new one. The paging and search handlers need
 * Init to have run first, because oFocus is created there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.ViewModel;

namespace SelroRex.Control
{
    /// <summary>
    /// 个人关注列表
    /// </summary>
    public partial class ctlMyFocus : UserControl
    {
        /// <summary>
        /// The menu item whose IsDo is true. It starts as itmChance and is replaced on each
        /// successful menu click.
        /// </summary>
        private ctlItem oCurrent;
        /// <summary>
        /// Null until Init runs, so clicking a page or search button before Loaded would
        /// dereference null.
        /// </summary>
        private csMyFocus oFocus;

        public ctlMyFocus()
        {
            InitializeComponent();

            // Images are built from paths under the application base directory, so the Image
            // folders must sit beside the executable.
            btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnRight.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        // 初始化
        private void Init()
        {
            try
            {
                // itmChance is marked first to match the InitMyClass call at the end of this
                // method, so the highlight agrees with the list first shown.
                oCurrent = itmChance;
                oCurrent.IsDo = true;

                itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\班级.png";
                itmChance.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));

                itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\亲子.png";
                itmMust.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FBC00"));

                itmCollect.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\我的收藏.png";
                itmCollect.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5398DD"));

                // 初始化课程对象
                oFocus = new csMyFocus(svContent, lPage);
                // Any exception in this try block is caught and dropped, so the steps after the
                // failing one are skipped without notice.
                oFocus.InitMyClass();
            }
            catch (Exception ex)
            {

            }
        }

        // 功能菜单点击事件
        private void itmChance_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                ctlItem oItem = (ctlItem)Sender;

                // The branch is chosen by the sender's XAML Name. Any item other than itmChance
                // and itmMust, for example itmCollect, falls to the last branch and passes 2.
                if (oItem.Name == "itmChance")
                {
                    // 班级
                    oFocus.InitMyClass();
                }
                else if (oItem.Name == "itmMust")
                {
                    // 亲子
                    oFocus.InitNotMyClass(1);
                }
                else
                {
                    oFocus.InitNotMyClass(2);
                }

                // The highlight moves only after the list call returns. If that call throws, the
                // catch leaves the old item marked.
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;

            }
            catch (Exception ex)
            {

            }
        }

        // 控件加载事件
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control is re-added to the tree, and each time
            // this builds a fresh csMyFocus.
            Init();
        }     

        // 按钮Over
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            // One handler serves both arrow buttons. The sender must be a TextBlock, and any name
            // other than btnLeft gets the right-arrow image.
            TextBlock lText = (TextBlock)sender;

            if (lText.Name == "btnLeft")
            {
                lText.Background = new ImageBrush((new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左2.png"))));
            }
            else
            {
                lText.Background = new ImageBrush((new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右2.png"))));
            }
        }

        // 按钮Out
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the images the constructor set, undoing MouseEnter.
            TextBlock lText = (TextBlock)sender;
            if (lText.Name == "btnLeft")
            {
                lText.Background = new ImageBrush((new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png"))));
            }
            else
            {
                lText.Background = new ImageBrush((new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png"))));
            }
        }

        // 下页
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.oFocus.GoNext();
        }

        // 上页
        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.oFocus.GoBack();
        }

        // 搜索框Over
        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        // 搜索框Out
        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        // 搜索框焦点
        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus clears the placeholder, but it also wipes any typed text if the box is focused
            // again.
            lSearch.Text = "";
        }

        // 搜索
        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The text is trimmed before it is passed on, then the box goes back to its
            // placeholder text, which lSearch_GotFocus clears on the next focus.
            this.oFocus.DoSearch(lSearch.Text.Trim());
            lSearch.Text = "搜索";
        }

    }
}
