/*
 * Hosts a paged reading list with three selectable category items, a search box and previous and
 * next arrow buttons. On Loaded, Init creates one csTeacherReadList that is given spReadList and
 * lPage, selects itmChance and loads that item's list. Clicking an item moves the selection held
 * in oCurrent and reloads the matching list. Paging, search and the list's EvtSearchHide event all
 * work through that single oList, so every handler that uses it relies on Loaded having run. Hover
 * handlers swap each button's background between its "1" and "2" image files.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.Control;
using SelroRex.Teacher_vm;

namespace SelroRex.Teacher_ctl {
    /// <summary>
    /// ctlReadList.xaml 的交互逻辑
    /// </summary>
    public partial class ctlReadList : UserControl {
        /// <summary>
        /// The category item whose IsDo flag is currently set; Init starts it at itmChance.
        /// </summary>
        private ctlItem oCurrent;

        /// <summary>
        /// Set through ShowType; item clicks reload the list only while it is 0.
        /// </summary>
        private int bType;
        private csTeacherReadList oList;

        public ctlReadList() {
            InitializeComponent();
            btnLeft.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
            btnRight.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
        }

        public int ShowType {
            get {
                return bType;
            }
            set {
                this.bType = value;
            }
        }

        private void Init() {
            try {
                oCurrent = itmChance;
                oCurrent.IsDo = true;
                // oList is created only here, so it does not exist until the control has loaded.
                oList = new csTeacherReadList(spReadList, lPage);
                // When the list raises EvtSearchHide, the search text is reset to its placeholder
                // and both the box and its button are hidden.
                oList.EvtSearchHide += delegate {
                    lSearch.Text = "搜索";
                    lSearch.Visibility = Visibility.Hidden;
                    btnSearch.Visibility = Visibility.Hidden;
                };
                itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\周冠军.png";
                itmMust.BottomBG = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#7FBC00")));
                itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\诵读精选.png";
                itmChance.BottomBG = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#F19049")));
                itmNewest.ImagePath = AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\最新.png";
                itmNewest.BottomBG = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#5398DD")));
                // The first load matches the preselected itmChance; any exception during setup is
                // caught and ignored.
                oList.InitValueableList();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Shared click handler for the three category items, told apart by Name; it moves the IsDo
        /// flag from the previously held item to the clicked one.
        /// </summary>
        private void itmChance_Click(object Sender, MouseEventArgs e) {
            try {
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;
                oCurrent = (ctlItem)Sender;
                var temp = (ctlItem)Sender;
                // The keyword is cleared before any list is reloaded.
                oList.strKeyWord = "";
                // With any other ShowType a click only moves the selection and loads nothing.
                if (bType == 0) {
                    spReadList.Children.Clear();
                    if (temp.Name == "itmChance") {
                        lSearch.Text = "搜索";
                        lSearch.Visibility = Visibility.Visible;
                        btnSearch.Visibility = Visibility.Visible;
                        oList.InitValueableList();
                    } else if (temp.Name == "itmMust") {
                        lSearch.Text = "搜索";
                        lSearch.Visibility = Visibility.Visible;
                        btnSearch.Visibility = Visibility.Visible;
                        oList.InitWeekTop();
                    } else {
                        lSearch.Text = "";
                        lSearch.Visibility = Visibility.Hidden;
                        btnSearch.Visibility = Visibility.Hidden;
                        oList.InitPoetryList();
                    }
                    svContent.ScrollToTop();
                }
            } catch (Exception) {
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            Init();
        }

        /// <summary>
        /// Shared by both arrow buttons: the sender is cast to TextBlock, and any name other than
        /// btnLeft gets the right-arrow hover image.
        /// </summary>
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e) {
            try {
                var temp = (TextBlock)sender;
                if (temp.Name == "btnLeft") {
                    temp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左2.png")));
                } else {
                    temp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右2.png")));
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Restores the non-hover arrow images that the constructor sets.
        /// </summary>
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e) {
            try {
                var temp = (TextBlock)sender;
                if (temp.Name == "btnLeft") {
                    temp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
                } else {
                    temp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
                }
            } catch (Exception) {
            }
        }

        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                if (bType == 0) {
                    oList.GoNext();
                } else {
                    oList.GoNext();
                }
                // Returns the scroll view to the top after paging so the new page is shown from
                // its first entry.
                svContent.ScrollToTop();
            } catch (Exception) {
            }
        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                if (bType == 0) {
                    oList.GoBack();
                } else {
                    oList.GoBack();
                }
                svContent.ScrollToTop();
            } catch (Exception) {
            }
        }

        private void btnSearch_MouseEnter(object sender, MouseEventArgs e) {
            // Hover image; MouseLeave restores the "1" image set in the constructor.
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        private void btnSearch_MouseLeave(object sender, MouseEventArgs e) {
            btnSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        /// <summary>
        /// Focusing the box clears whatever it holds, including the placeholder text set by the
        /// other handlers.
        /// </summary>
        private void lSearch_GotFocus(object sender, RoutedEventArgs e) {
            lSearch.Text = "";
        }

        /// <summary>
        /// The search text is trimmed first, so "  abc " is sent as "abc"; exceptions from DoSearch
        /// are not caught here.
        /// </summary>
        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (bType == 0) {
                oList.DoSearch(lSearch.Text.Trim());
            } else {
                oList.DoSearch(lSearch.Text.Trim());
            }
        }
    }
}
