/*
 * A selectable class entry. A fixed background sits behind the class name, and the lNext label
 * shows a toggle image. Each left-button release on lNext switches that image between the chosen
 * and unchosen pictures, and bIsSelected records which one is showing.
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

namespace SelroRex.Teacher_ctl
{
    /// <summary>
    /// ctlAddClassItem.xaml 的交互逻辑
    /// </summary>
    public partial class ctlAddClassItem : UserControl
    {
        #region 属性
        /// <summary>
        /// Starts false to match the unchosen picture set in the constructor. The click handler
        /// flips it only after swapping the image, so its test reads the state from before the
        /// click.
        /// </summary>
        private bool bIsSelected = false;

        public bool IsSelected
        {
            get { return bIsSelected; }
            set { bIsSelected = value; }
        }

        #endregion

        #region 初始化
        public ctlAddClassItem()
        {
            InitializeComponent();
            lClassName.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\矩形-9.png")));
            lNext.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\未选择.png")));
        }
        #endregion

        #region 窗体特效
        private void lClassName_Loaded(object sender, RoutedEventArgs e)
        {

        }
        #endregion 窗体特效

        #region 单击事件
        private void lNext_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Example: the first click sees false, shows 选中.png, then sets true. A second click
            // sees true, restores 未选择.png and sets false.
            if (!bIsSelected)
            {
                lNext.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\选中.png")));
            }
            else
            {
                lNext.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\未选择.png")));
            }
            bIsSelected = !bIsSelected;
        }

        #endregion

    }
}
