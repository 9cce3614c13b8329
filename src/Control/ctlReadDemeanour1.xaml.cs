/*
 * A WPF user control that shows a paged reading list in spReadList, with three category tiles
 * (itmChance.ctlAll, itmMust, itmCollect) and left and right paging buttons. When the control
 * loads, Init styles the tiles, wires their events and creates the csReadDemeanour helper, which
 * fills spReadList and lPage and loads list 8. Clicking a tile or choosing a district moves the
 * highlight through oCurrent and asks the helper for a different list. The paging buttons call
 * GoNext and GoBack, and the hover handlers swap button images between the "1" and "2" files under
 * the application base directory.
 */
using SelroRex.Entity;
using SelroRex.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SelroRex.Control
{
    public partial class ctlReadDemeanour1 : UserControl
    {
        /// <summary>
        /// The tile that is highlighted now (IsDo true). Every switch clears it before highlighting
        /// the new tile, so only one tile stays lit. It is null until Init runs.
        /// </summary>
        ctlItem oCurrent = null;
        /// <summary>
        /// Created in Init from the list panel and the page label. The handlers use it, and if it
        /// is still null their exceptions are swallowed by their empty catch blocks.
        /// </summary>
        csReadDemeanour otopLis;
        public ctlReadDemeanour1()
        {
            InitializeComponent();
            btnLeft.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\左1.png")));
            btnRight.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\右1.png")));
            btnSearch.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Read\搜索1.png")));
        }
        void Init()
        {
            try
            {
                // ctlAll is the selected tile when the control starts.
                oCurrent = itmChance.ctlAll;
                oCurrent.IsDo = true;
                // The lambda reads otopLis when the event is raised, not when it is subscribed, so
                // it sees the helper created further down in Init.
                itmChance.evtSelectDistrict += (nID) =>
                {
                    // Choosing a district always moves the highlight back to ctlAll and then loads
                    // the list for that district's id.
                    oCurrent.IsDo = false;
                    itmChance.ctlAll.IsDo = true;
                    oCurrent = itmChance.ctlAll;
                    otopLis.InitSchoolTop(nID);
                };
                itmChance.ctlAll.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\区县风采.png";
                itmChance.ctlAll.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));
                // In this code only ctlAll gets the click handler attached.
                itmChance.ctlAll.MouseLeftButtonUp += itmChance_Click;
                itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\学校特色.png";
                itmMust.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FBC00"));
                itmCollect.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\3.png";
                itmCollect.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5398DD"));
                otopLis = new csReadDemeanour(spReadList, lPage);
                // 8 is the starting list, the same one the ctlAll branch of itmChance_Click
                // reloads.
                otopLis.InitSchoolTop(8);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Branches on the sender's Name: "ctlAll" reloads list 8 and resets itmChance.Index to -1,
        /// "itmMust" loads list 9, and any other name calls ShowAppreciation(true). If the sender
        /// is not a ctlItem, the cast throws and the click does nothing.
        /// </summary>
        private void itmChance_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                itmChance.spCountry.Visibility = Visibility.Hidden;
                // The old tile is cleared before the sender is set, so clicking the tile that is
                // already selected leaves it highlighted.
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;
                var oStudentItem = (ctlItem)Sender;
                // Old rows are removed before any branch loads new ones, so lists from different
                // tiles never mix.
                spReadList.Children.Clear();
                if (oStudentItem.Name == "ctlAll")
                {
                    itmChance.Index = -1;
                    // All three branches pass false, which keeps the paging buttons and page label
                    // visible.
                    SetVisibility(false);
                    otopLis.InitSchoolTop(8);
                }
                else if (oStudentItem.Name == "itmMust")
                {
                    SetVisibility(false);
                    otopLis.InitSchoolTop(9);
                }
                else
                {
                    SetVisibility(false);
                    otopLis.ShowAppreciation(true);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 设置左右按钮及页码是否隐藏
        /// </summary>
        /// <param name="bValue"></param>
        void SetVisibility(bool bValue)
        {
            // The flag is inverted: true hides the controls and false shows them.
            btnLeft.Visibility = bValue ? Visibility.Hidden : Visibility.Visible;
            btnRight.Visibility = bValue ? Visibility.Hidden : Visibility.Visible;
            lPage.Visibility = bValue ? Visibility.Hidden : Visibility.Visible;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Init runs on every Loaded event, so its event subscriptions are added each time
            // Loaded fires.
            Init();
        }

        /// <summary>
        /// 鼠标进入时 左右按钮图片变为悬浮状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // btnLeft and btnRight share this handler. The name "btnLeft" picks the left hover
                // image, and any other name gets the right one.
                var oText = (TextBlock)sender;
                if (oText.Name == "btnLeft")
                {
                    oText.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\左2.png")));
                }
                else
                {
                    oText.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\右2.png")));
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 鼠标离开时 左右按钮恢复原图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try {
                // Puts back the same "1" images the constructor sets, undoing the hover swap.
                var oText = (TextBlock)sender;
                if (oText.Name == "btnLeft")
                {
                    oText.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\左1.png")));
                }
                else
                {
                    oText.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\右1.png")));
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Paging state is held by the helper, and any exception it throws is discarded.
                otopLis.GoNext();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try {
                otopLis.GoBack();
            }
            catch (Exception)
            {
            }
        }

        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Read\搜索2.png")));
        }

        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Read\搜索1.png")));
        }

        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            // The box is emptied every time it gains focus, so text typed earlier is lost when
            // focus returns.
            lSearch.Text = "";
        }

        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
