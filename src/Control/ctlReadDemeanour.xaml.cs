/*
 * Drives a panel with three selectable ctlItem tabs, a list area, paging arrows and a search box.
 * The tab images and colours and the csReadDemeanour helper are only created when Loaded runs
 * Init, so otopLis is null before then. Clicking a tab moves the IsDo flag from the previous tab
 * to the clicked one, empties the list, shows or hides the paging controls and asks the helper for
 * that tab's content. The arrows and the search button swap between two images while the mouse is
 * over them.
 */
using SelroRex.Tool;
using SelroRex.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlReadDemeanour.xaml 的交互逻辑
    /// </summary>
    public partial class ctlReadDemeanour : UserControl
    {
        /// <summary>
        /// Only the button images are set here; the tabs and the helper are set up when Loaded runs
        /// Init.
        /// </summary>
        public ctlReadDemeanour()
        {
            InitializeComponent();
            // BaseDirectory gives an absolute folder, so the joined string is a full file path
            // that new Uri accepts; a relative string alone would make the constructor throw
            // UriFormatException.
            btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnRight.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }
        #region 变量
        /// <summary>
        /// 当前被选中的
        /// </summary>
        private ctlItem oCurrent;
        /// <summary>
        /// Created in Init with the list panel and page label; every tab and paging handler calls
        /// this one instance.
        /// </summary>
        private csReadDemeanour otopLis;
        #endregion
        #region 初始化
        private void Init()
        {
            try
            {
                // itmChance starts selected, matching the school list loaded at the end of Init;
                // itmChance_Click needs oCurrent set, because it clears the old tab's flag first.
                oCurrent = itmChance;
                oCurrent.IsDo = true;
                itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\学校.png";
                itmChance.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));
                itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\特色.png";
                itmMust.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FBC00"));
                itmCollect.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\资源建设.png";
                itmCollect.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5398DD"));
                // The helper is given spReadList and lPage, the same controls that itmChance_Click
                // clears and SetVisibility hides.
                otopLis = new csReadDemeanour(spReadList, lPage);
                otopLis.InitSchoolTop(6);//初始化为学校类型

            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region 点击不同的类型显示相应的类容
        /// <summary>
        /// One handler serves all three tabs, and the branch is chosen by the sender's Name, so any
        /// name other than itmChance or itmMust takes the last branch.
        /// </summary>
        private void itmChance_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                // Clearing the old flag before setting the new one leaves one tab with IsDo true;
                // clicking the tab that is already selected clears and sets the same item.
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;
                ctlItem cItem = (ctlItem)Sender;
                // The list is emptied for every branch, the contact view included, before the
                // helper is called.
                this.spReadList.Children.Clear();
                if (cItem.Name == "itmChance")
                {
                    this.SetVisibility(false);
                    otopLis.InitSchoolTop(6);//初始化为学校类型
                }
                else if (cItem.Name == "itmMust")
                {
                    this.SetVisibility(false);
                    otopLis.InitCharacterList();//学校的特色
                }
                else
                {
                    // true hides the arrows and page label for this view; the other two branches
                    // pass false and show them again.
                    this.SetVisibility(true);
                    otopLis.ShowConnectInfo();//展示联系方式
                }

            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region 切换类型显示与隐藏翻页按钮
        /// <summary>
        /// 切换类型显示与隐藏翻页按钮
        /// </summary>
        /// <param name="bValue"></param>
        private void SetVisibility(bool bValue)
        {
            // The flag is inverted: true gives Hidden, false gives Visible. Hidden keeps the
            // layout space, unlike Collapsed, so nearby controls stay put when the tabs change.
            this.btnLeft.Visibility = bValue ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            this.btnRight.Visibility = bValue ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
            this.lPage.Visibility = bValue ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
        }
        #endregion
        #region user加载完成
        /// <summary>
        /// WPF can raise Loaded again when the control re-enters the visual tree; Init then builds
        /// a new helper and selects itmChance again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Init();
        }
        #endregion

        #region 翻页按钮的鼠标滑过效果
        /// <summary>
        /// Both arrows share this handler, and the image is chosen by the sender's Name, so any
        /// sender not named btnLeft gets 右2.
        /// </summary>
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock tb = (TextBlock)sender;
                if (tb.Name == "btnLeft")
                {
                    tb.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左2.png")));
                }
                else
                {
                    tb.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右2.png")));
                }
            }
            catch (Exception ex)
            { }
           
            
        }

        /// <summary>
        /// Restores the images the constructor set, undoing btnLeft_MouseEnter.
        /// </summary>
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock tb = (TextBlock)sender;
                if (tb.Name == "btnLeft")
                {
                    tb.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
                }
                else
                {
                    tb.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
                }
            }
            catch (Exception ex)
            { }
        }
        #endregion

        #region 翻页按钮的点击事件
        /// <summary>
        /// Paging goes through otopLis, so it only has effect after Loaded has run Init.
        /// </summary>
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                otopLis.GoNext();
            }
            catch (Exception)
            { }
        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                otopLis.GoBack();
            }
            catch (Exception)
            { }
        }
        #endregion

        #region 搜索按钮的事件
        /// <summary>
        /// btnSearch_MouseLeave puts back 搜索1, the image the constructor set.
        /// </summary>
        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        /// <summary>
        /// The box is cleared only while it holds the placeholder 搜索, so text the user typed is
        /// kept when focus returns.
        /// </summary>
        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.lSearch.Text == "搜索")
                this.lSearch.Text = "";
        }

        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
           
        }
        #endregion
    }
}
