/*
 * Lets a teacher switch between a school view and a class view whose content goes into spReadList.
 * On every Loaded, Init marks the school tab active, builds a vmSchoolCalss over the list panel
 * and search controls, styles both tabs and loads the school view. Clicking a tab moves the IsDo
 * highlight to it. When ShowType is 0, the click also closes any open csStaticObject.oReadStudent
 * and reloads the list for that tab. The arrow buttons swap images on hover.
 */
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using SelroRex.Control;
using SelroRex.Teacher_vm;

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// ctlSchoolClass.xaml 的交互逻辑
    /// </summary>
    public partial class ctlSchoolClass : UserControl
    {
        /// <summary>
        /// The tab currently marked with IsDo. It is null until Init runs, so a tab click before
        /// Loaded throws in itmChance_Click and is swallowed.
        /// </summary>
        ctlItem oCurrent;
        /// <summary>
        /// Backing value of ShowType. Only 0 lets a tab click reload the list; any other value just
        /// moves the highlight.
        /// </summary>
        int bType = 0;
        /// <summary>
        /// Rebuilt on every Init, so a second Loaded drops the earlier view model and starts a
        /// fresh one over the same controls.
        /// </summary>
        vmSchoolCalss oList;

        public ctlSchoolClass()
        {
            InitializeComponent();


        }
        /// <summary>
        /// 显示类型
        /// </summary>
        public int ShowType
        {
            get { return bType; }
            set { bType = value; }
        }
        private void Init()
        {
            try
            {
                // The school tab starts active, matching the initMySchool call at the end of Init.
                // A tab left active by an earlier Init is cleared first.
                if (oCurrent != null)
                {
                    oCurrent.IsDo = false;
                }
                oCurrent = this.itmChance;
                oCurrent.IsDo = true;
                // Must exist before initMySchool at the end of Init and before any tab click,
                // since both call into it.
                oList = new vmSchoolCalss(this.spReadList, this.lSearch, this.btnSearch);
                this.itmMust.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\我的班级.png";
                this.itmMust.BottomBG = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#7FBC00")));

                this.itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\我的学校.png";
                this.itmChance.BottomBG = new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#F19049")));
                oList.initMySchool();

            }
            catch (Exception)
            {


            }

        }
        /// <summary>
        /// 状态切换控制项
        /// </summary>
        /// <param name="Sender"></param>
        /// <param name="e"></param>
        private void itmChance_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                {
                    // The old tab is cleared before oCurrent moves. Clicking the active tab again
                    // therefore clears it, sets it again and still reloads its list.
                    oCurrent.IsDo = false;
                    ((ctlItem)Sender).IsDo = true;
                    oCurrent = (ctlItem)Sender;

                    ctlItem oData = (ctlItem)Sender;
                    if (bType == 0)
                    {
                        // The panel is cleared before the name is checked, so a sender named
                        // neither itmChance nor itmMust leaves the list empty.
                        this.spReadList.Children.Clear();
                        if (oData.Name == "itmChance")
                        {
                            if (csStaticObject.oReadStudent != null)
                            {
                                csStaticObject.oReadStudent.Close();
                            }

                            oList.initMySchool();
                        }
                        else if (oData.Name == "itmMust")
                        {
                            if (csStaticObject.oReadStudent != null)
                            {
                                csStaticObject.oReadStudent.Close();
                            }

                            oList.initMyClass();
                        }
                    }


                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 加载控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Init();
        }

        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // One handler serves both arrows. A sender named btnLeft gets the left hover image
                // and any other TextBlock gets the right one. A sender that is not a TextBlock
                // throws on the cast and is ignored.
                TextBlock oData = (TextBlock)sender;
                if (oData.Name == "btnLeft")
                {
                    oData.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\左2.png")));
                }
                else
                {
                    oData.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\右2.png")));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Leave puts back the normal images that enter replaced.
        /// </summary>
        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Uses the same name test as btnLeft_MouseEnter, so the two arrows must keep these
                // names for enter and leave to match.
                TextBlock oData = (TextBlock)sender;
                if (oData.Name == "btnLeft")
                {
                    oData.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\左1.png")));
                }
                else
                {
                    oData.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\右1.png")));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The arrow clicks, the search hover and click, and the lSearch focus handlers have empty
        /// bodies here. lSearch and btnSearch are also handed to vmSchoolCalss in Init.
        /// </summary>
        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void btnSearch_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        private void btnSearch_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void lSearch_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void btnSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }


    }
}
