/*
 * Hosts either a ranking view or a personal record list, chosen by ShowType before the control
 * loads. Mode 0 builds a csPoetryTopList with three menu categories and a search box that the list
 * can hide through its EvtSearchHide event. Mode 1 builds a csMyPoetryList and restyles only
 * itmChance. Both list objects draw rows into spReadList and page info into lPage. The paging and
 * search buttons go to whichever list bType selects. Menu switching and the refresh label act only
 * on the ranking list, and oCurrent holds the highlighted menu item.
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
    /// 诵读备课排行
    /// </summary>
    public partial class ctlReadTopList : UserControl
    {
        /// <summary>
        /// The menu item whose IsDo is true. It starts as itmChance in Init.
        /// </summary>
        private ctlItem oCurrent;
        /// <summary>
        /// The mode flag, read by Init and by most handlers. In Init, a value other than 0 or 1
        /// builds neither list.
        /// </summary>
        private int bType;
        /// <summary>
        /// Init creates at most one of otopLis and oMyList, depending on bType, and the other stays
        /// null.
        /// </summary>
        private csPoetryTopList otopLis = null;                         // 题目排行对象
        private csMyPoetryList oMyList = null;                          // 个人备课记录对象

        public ctlReadTopList()
        {
            InitializeComponent();

            btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
            btnRight.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
            // lFresh is shown only in the itmMust category, through the menu handler.
            lFresh.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Preview\\刷新按钮.png")));
        }

        /// <summary>
        /// 控件类型
        /// </summary>
        public int ShowType
        {
            // Must be set before Loaded fires, since Init reads bType only then. Changing it later
            // leaves the list that was already built.
            set { bType = value; }
            get { return bType; }
        }

        // 初始化
        private void Init()
        {
            try
            {
                oCurrent = itmChance;
                oCurrent.IsDo = true;

                if (bType == 0)
                {
                    otopLis = new csPoetryTopList(spReadList, lPage);
                    // When the list raises EvtSearchHide, the search box is reset to its
                    // placeholder and both search controls are hidden. The handler is an anonymous
                    // delegate, so it cannot be detached later.
                    otopLis.EvtSearchHide += delegate
                        {
                            lSearch.Text = "搜索";
                            lSearch.Visibility = Visibility.Hidden;
                            btnSearch.Visibility = Visibility.Hidden;
                        };

                    itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\最新诵读.png";
                    itmMust.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FBC00"));

                    itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\诗词理解.png";
                    itmChance.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));

                    itmCollect.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\点赞榜.png";
                    itmCollect.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5398DD"));

                    // The first load is InitProvinceTop, which matches itmChance being highlighted
                    // above.
                    otopLis.InitProvinceTop();
                }
                else if (bType == 1)
                {
                    oMyList = new csMyPoetryList(spReadList, lPage);

                    itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\我的诵读.png";
                    itmChance.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));

                    // In this mode only itmChance is styled here. itmMust and itmCollect keep
                    // whatever the XAML gives them.
                    oMyList.Init();
                }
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
                // The highlight moves before the list reloads, so it changes even when the reload
                // throws.
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;

                ctlItem oItem = (ctlItem)Sender;

                // Clears any earlier search keyword, so the newly chosen category loads without a
                // filter.
                otopLis.strKeyWord = "";

                if (bType == 0)
                {
                    // Existing rows are removed before each category loads.
                    spReadList.Children.Clear();
                    // itmChance and itmCollect show the search box and hide refresh. itmMust does
                    // the reverse: it empties and hides the search box and shows refresh.
                    if (oItem.Name == "itmChance")
                    {
                        // 诗词理解 省排名
                        lSearch.Text = "搜索";
                        lSearch.Visibility = Visibility.Visible;
                        btnSearch.Visibility = Visibility.Visible;
                        lFresh.Visibility = Visibility.Hidden;

                        otopLis.InitProvinceTop();
                    }
                    else if (oItem.Name == "itmMust")
                    {
                        // 最新诵读
                        lSearch.Text = "";
                        lSearch.Visibility = Visibility.Hidden;
                        btnSearch.Visibility = Visibility.Hidden;

                        otopLis.InitPoetryList();
                        // This is the only place lFresh is made visible, so the refresh handler
                        // reruns this same list.
                        lFresh.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // 点赞榜
                        lSearch.Text = "搜索";
                        lSearch.Visibility = Visibility.Visible;
                        btnSearch.Visibility = Visibility.Visible;
                        lFresh.Visibility = Visibility.Hidden;
                        otopLis.InitCityTop();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        // 控件加载事件
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Init reads bType here, so any ShowType set after this point has no effect.
            Init();
        }

        // 按钮Over 
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // The sender must be a TextBlock. A failed cast is caught and ignored, which
                // leaves the background unchanged.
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
            catch (Exception ex)
            {
            }
        }

        // 按钮Out
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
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
            catch (Exception ex)
            {
            }
        }

        // 下页
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Any bType other than 0 goes to oMyList, including values for which Init built no
                // list. The catch then absorbs the error.
                if (bType == 0)
                {
                    // 诵读排行榜
                    otopLis.GoNext();
                }
                else
                {
                    // 我的备课记录
                    oMyList.GoNext();
                }
            }
            catch (Exception ex)
            {
            }
        }

        // 上页
        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (bType == 0)
                {
                    // 诵读排行榜
                    otopLis.GoBack();
                }
                else
                {
                    // 我的备课记录
                    oMyList.GoBack();
                }
            }
            catch (Exception ex)
            {
            }
        }

        // 搜索Over
        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        // 搜索Out
        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        // 输入框获得焦点
        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            // Focus clears the placeholder, but it also wipes typed text on a later focus.
            lSearch.Text = "";
        }

        // 搜索结果
        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The same trimmed text goes to whichever list the mode selects. Unlike ctlMyFocus,
            // the box is not reset to its placeholder afterwards.
            if (bType == 0)
            {
                // 题目排行榜
                otopLis.DoSearch(lSearch.Text.Trim());
            }
            else
            {
                // 个人备课记录
                oMyList.DoSearch(lSearch.Text.Trim());
            }
        }

        // 刷新Click
        private void lFresh_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Reloads the latest list, the same call the itmMust branch makes.
            otopLis.InitPoetryList();
        }
    }
}
