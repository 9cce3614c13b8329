/*
 * Shows a reading list for one of three categories and a chosen grade, with tabs, paging arrows
 * and a search box. Init runs in the constructor and sets the tab images and colours, the arrow
 * and search images and one csLoginToMain helper. The list is first requested when Loaded fires.
 * Tab clicks set nType, grade changes reuse the current nType, and both pass cmbGrade's
 * SelectedIndex, the item panel wpItems and the page label to GetReadListByType. Paging and search
 * go through the same helper instance.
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
    /// ctlReadHomeWork.xaml 的交互逻辑
    /// </summary>
    public partial class ctlReadHomeWork : UserControl
    {
        /// <summary>
        /// Init runs right after InitializeComponent, so oShowList already exists before Loaded and
        /// before any tab or grade handler can use it.
        /// </summary>
        public ctlReadHomeWork()
        {
            InitializeComponent();
            Init();
        }
        /// <summary>
        /// 当前被选中的
        /// </summary>
        private ctlItem oCurrent;
        /// <summary>
        /// The single helper created in Init; all list, paging and search calls go through it.
        /// </summary>
        private csLoginToMain oShowList;

        #region 初始化
        private void Init()
        {
            try
            {
              

                // oCurrent must be set before any tab click, because itmChance_Click clears its
                // flag first.
                oCurrent = itmMust;
                oCurrent.IsDo = true;
                 // The helper is created before the image setup, so it already exists even if one
                 // of the later image loads throws.
                 oShowList = new csLoginToMain();
                //选读
                itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\选读.png";
                itmChance.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F19049"));
                //必读
                itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\必读.png";
                itmMust.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#7FBC00"));
                itmExtra.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\课外延伸.png";
                itmExtra.BottomBG = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#5398DD"));

                this.btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
                this.btnRight.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));

                this.btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region 点击不同的类型显示相应的类容
        /// <summary>
        /// 3 means required reading, 4 optional and 5 extension. The default of 3 matches itmMust
        /// being selected in Init; Loaded loads the type last picked.
        /// </summary>
        private int nType =3;
        /// <summary>
        /// The type is chosen by the sender's Name; any name other than itmChance or itmMust, such
        /// as itmExtra, gives type 5.
        /// </summary>
        private void itmChance_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                // Clearing the old flag before setting the new one leaves one tab with IsDo true;
                // clicking the selected tab clears and sets the same item.
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;
                //3必读 4 选读 5 课外延伸
                if (oCurrent.Name == "itmChance")
                {
                    nType = 4;
                }
                else if (oCurrent.Name == "itmMust")
                {
                    nType = 3;
                }
                else
                {
                    nType = 5;
                }
                // The grade is cmbGrade.SelectedIndex, a zero-based position; choosing the second
                // entry passes 1, and with nothing selected -1 is passed.
                this.oShowList.GetReadListByType(nType, cmbGrade.SelectedIndex, this.wpItems, lPage);
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region user控件加载完毕
        /// <summary>
        /// On each Loaded, including a later one after the control rejoins the visual tree, the
        /// grade stored in csStaticObject.nGrade is reapplied while nType keeps the last tab
        /// picked.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // If this index differs from the current one, setting it raises SelectionChanged,
                // which already loads the list with nType. The next line then loads nType again.
                this.cmbGrade.SelectedIndex = csStaticObject.nGrade;
                this.oShowList.GetReadListByType(nType, cmbGrade.SelectedIndex, this.wpItems, lPage);
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region 翻页按钮的事件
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
            {
            }
        }

        /// <summary>
        /// Restores the images Init set, undoing btnLeft_MouseEnter.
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
            {
            }
        }

        /// <summary>
        /// oShowList is created in the constructor, so it is already set when an arrow can be
        /// clicked.
        /// </summary>
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            oShowList.GoNext();
        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            oShowList.GoBack();
        }

        private void cmbGrade_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check covers a SelectionChanged raised during InitializeComponent, before
            // Init has created the helper.
            if (oShowList != null)
            {
                // Only the grade changes here: with type 4 current and grade index 2 picked, the
                // list reloads as type 4, grade 2.
                this.oShowList.GetReadListByType(nType, cmbGrade.SelectedIndex, this.wpItems, lPage);
            }
        }
        #endregion

        #region 课外延伸类选项加载完成
        private void itmExtra_Loaded(object sender, RoutedEventArgs e)
        {

        } 
        #endregion
        #region 搜索按钮的事件
        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            // btnSearch_MouseLeave puts back 搜索1, the image Init set.
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
            // The box is cleared only while it holds the placeholder 搜索, so text the user typed is
            // kept when focus returns.
            if (this.lSearch.Text == "搜索")
                this.lSearch.Text = "";
        }

        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Trim removes surrounding spaces, so a box of only spaces searches for an empty
            // string, and a box never focused still passes the placeholder 搜索.
            this.oShowList.DoSearch(this.lSearch.Text.Trim());
            // Put the placeholder back so the box reads "搜索" again, unless the box still has
            // the keyboard focus and no GotFocus would clear it.
            if (!this.lSearch.IsKeyboardFocused)
                this.lSearch.Text = "搜索";
        }
        #endregion

    }
}
