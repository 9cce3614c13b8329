/*
 * A teacher area panel with three tabs (itmChance, itmMust, itmNewest), a search box and left and
 * right paging arrows above the spReadList panel. When the control loads, Init highlights
 * itmChance, builds one vmTeacherSpace around the list panel, search box, search button and page
 * label, styles the tabs and loads the recommendation list. From then on, the tab clicks, the
 * arrows and the search button all go through that vmTeacherSpace, while oCurrent tracks which tab
 * is highlighted.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using SelroRex.Control;
using SelroRex.Teacher_vm;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// ctlTeacherSpace.xaml 的交互逻辑
    /// </summary>
    public partial class ctlTeacherSpace : UserControl
    {
        #region 属性
        /// <summary>
        /// The highlighted tab, which is null until Init runs. The tab handler clears IsDo on this
        /// one before setting it on the new tab, so only one tab shows as active.
        /// </summary>
        private ctlItem oCurrent;

        /// <summary>
        /// Created in Init and called by the tab, arrow and search handlers, so those handlers rely
        /// on Loaded having run first.
        /// </summary>
        private vmTeacherSpace oList;
        #endregion 属性

        #region 初始化
        public ctlTeacherSpace()
        {
            InitializeComponent();
            btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
            btnRight.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));

        }

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // The recommendation tab starts selected, matching the list loaded at the end of
                // Init. A tab left active by an earlier Init is cleared first.
                if (oCurrent != null)
                {
                    oCurrent.IsDo = false;
                }
                oCurrent = itmChance;
                oCurrent.IsDo = true;
                // A new view model is built on every Init, so if Loaded fires again the earlier
                // instance is replaced.
                oList = new vmTeacherSpace(spReadList, lSearch, btnSearch, lPage);

                itmMust.ImagePath = System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\点赞记录.png";
                itmMust.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FBC00"));
               
                itmChance.ImagePath = System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\推荐记录.png";
                itmChance.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));

                itmNewest.ImagePath = System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\班级数据.png";
                itmNewest.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5398DD"));

                oList.initRecommendList(true);
            }
            catch (Exception e)
            {

            }
        }
        #endregion 初始化

        #region 窗体特效

        /// <summary>
        /// 切换查询项
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itmChance_Click(object Sender, MouseEventArgs e)
        {
            // Shared by all three tabs. The highlight moves from oCurrent to the sender, then the
            // keyword is reset and the list emptied before the chosen list loads, so no earlier
            // search or rows carry over to the new tab.
            try
            {
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;

                ctlItem oItem = (ctlItem)Sender;
                oList.strKeyWord = "";
                spReadList.Children.Clear();

                // The tab is chosen by its x:Name string, so a tab renamed in XAML falls through
                // to the last branch.
                if (oItem.Name == "itmChance")
                {
                    btnLeft.Visibility = System.Windows.Visibility.Visible;
                    btnRight.Visibility = System.Windows.Visibility.Visible;
                    lPage.Visibility = System.Windows.Visibility.Visible;
                    oList.initRecommendList(true);
                }
                else if (oItem.Name == "itmMust")
                {
                    btnLeft.Visibility = Visibility.Visible;
                    btnRight.Visibility = System.Windows.Visibility.Visible;
                    lPage.Visibility = System.Windows.Visibility.Visible;
                    oList.initZanList(true);
                }
                else
                {
                    // Any other tab (itmNewest here) loads the class list with no paging. The
                    // arrows and page label are Hidden rather than Collapsed, so the layout keeps
                    // their space.
                    btnLeft.Visibility = System.Windows.Visibility.Hidden;
                    btnRight.Visibility = System.Windows.Visibility.Hidden;
                    lPage.Visibility = System.Windows.Visibility.Hidden;
                    oList.initMyClass();
                }
            }
            catch (Exception e1)
            {

            }
        }

        /// <summary>
        /// Init runs on Loaded rather than in the constructor, and WPF can raise Loaded again when
        /// the control is re-added to the tree.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Init();
        }

        /// <summary>
        /// One hover handler serves both arrows. A sender named btnLeft gets the left hover picture
        /// and any other sender gets the right one; the cast expects a TextBlock.
        /// </summary>
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock lblBack = (TextBlock)sender;
                if(lblBack.Name == "btnLeft")
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左2.png")));
                }
                else
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右2.png")));
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Restores the same resting pictures the constructor sets, so each arrow ends up as it
        /// started.
        /// </summary>
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock lblBack = (TextBlock)sender;
                if(lblBack.Name == "btnLeft")
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
                }
                else
                {
                    lblBack.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                oList.GoNext();
            }
            catch (Exception ex)
            {

            }
        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                oList.GoBack();
            }
            catch (Exception ex)
            {

            }
        }

        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        /// <summary>
        /// The box is wiped every time it gains focus, including a keyword typed earlier, so going
        /// back to it starts an empty query.
        /// </summary>
        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            lSearch.Text = "";
        }

        /// <summary>
        /// Surrounding spaces are trimmed first, so "  abc " searches for "abc" and an all-space
        /// entry arrives as an empty string.
        /// </summary>
        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            oList.DoSearch(lSearch.Text.Trim());
        }
        #endregion 窗体特效
    }
}
