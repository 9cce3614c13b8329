/*
 * Hosts the teacher's main page, where a row of ctlMenu items switches which teacher panel fills
 * the gPart grid, and a clickable avatar element shows and uploads the teacher's picture. oCurrent
 * holds the highlighted menu and is set to the first one in Init. Each click moves the IsDo
 * highlight, closes the shared csStaticObject.oReadStudent window if one is open, and rebuilds
 * gPart from scratch. The avatar is loaded from the left canvas's data when the page loads and
 * replaced after a successful upload.
 */
using System;
using System.Dynamic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.Entity;
using SelroRex.ViewModel;
using SelroRex.Tool;


namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// Main.xaml 的交互逻辑
    /// </summary>
    public partial class Main : Page
    {
        #region 变量
        //当前操作的菜单
        SelroRex.Control.ctlMenu oCurrent;
        #endregion
        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public Main()
        {
            // Init must follow InitializeComponent because it reads the named menu controls and
            // gPart that InitializeComponent creates.
            InitializeComponent();
            Init();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            // Any exception, for instance from loading an icon, is swallowed and leaves the later
            // menus without an icon or title.
            try
            {
                oCurrent = mnHomeWork;
                oCurrent.IsDo = true;
                // The initial panel matches the menu marked current above, so a first click on
                // that menu changes nothing.
                SelroRex.Teacher_ctl.ctlReadList c = new SelroRex.Teacher_ctl.ctlReadList();
                gPart.Children.Add(c);
                mnHomeWork.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\诵读作业.png"));
                mnHomeWork.lTitle.Content = "诵读";
                mnTopList.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\学校班级.png"));
                mnTopList.lTitle.Content = "学校班级";
                mnMySong.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\老师空间.png"));
                mnMySong.lTitle.Content = "老师空间";
                mnSetting.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\设置.png"));
                mnSetting.lTitle.Content = "设 置";
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 事件
        #region 菜单点击事件
        /// <summary>
        /// 菜单点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnHomeWork_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                // Clicking the menu that is already active returns early, so its panel is not
                // rebuilt and keeps its state.
                if (oCurrent == Sender as SelroRex.Control.ctlMenu)
                {
                    return;
                }
                // oCurrent is never null here because Init assigns it first; the old menu loses
                // its highlight before the clicked one gains it.
                oCurrent.IsDo = false;
                (Sender as SelroRex.Control.ctlMenu).IsDo = true;
                oCurrent = Sender as SelroRex.Control.ctlMenu;

                // The panel is chosen by the title text set in Init, so each case must match it
                // exactly: the settings title is "设 置" with a space, and a title with no matching
                // case falls to default, leaving gPart empty after the Clear below.
                string strType = (Sender as SelroRex.Control.ctlMenu).lTitle.Content.ToString();
                gPart.Children.Clear();
                switch (strType)
                {
                    case "诵读":
                        if (csStaticObject.oReadStudent != null)
                        {
                            SelroRex.Tool.csStaticObject.oReadStudent.Close();
                        }
                        SelroRex.Teacher_ctl.ctlReadList c = new SelroRex.Teacher_ctl.ctlReadList();
                        gPart.Children.Add(c);
                        break;
                    case "学校班级":
                        if (csStaticObject.oReadStudent != null)
                        {
                            SelroRex.Tool.csStaticObject.oReadStudent.Close();
                        }
                        SelroRex.Teacher_ctl.ctlSchoolClass cc = new SelroRex.Teacher_ctl.ctlSchoolClass();
                          cc.ShowType = 0;
                        gPart.Children.Add(cc);
                        break;
                    case "老师空间":
                        if (csStaticObject.oReadStudent != null)
                        {
                            SelroRex.Tool.csStaticObject.oReadStudent.Close();
                        }
                        SelroRex.Teacher_ctl.ctlTeacherSpace c1 = new SelroRex.Teacher_ctl.ctlTeacherSpace();
                        // The teacher-space panel opens with its search label and button hidden.
                        c1.lSearch.Visibility = System.Windows.Visibility.Hidden;
                        c1.btnSearch.Visibility = System.Windows.Visibility.Hidden;
                        gPart.Children.Add(c1);
                        break;
                    case "设 置":
                        if (csStaticObject.oReadStudent != null)
                        {
                            SelroRex.Tool.csStaticObject.oReadStudent.Close();
                        }
                        // The settings branch builds nothing itself; GetPersonalInfo receives
                        // gPart and the avatar element and fills them.
                        csLoginToMain oInfo = new csLoginToMain();
                        oInfo.GetPersonalInfo(gPart, imgIncom);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region 搜索按钮转换
        /// <summary>
        /// 搜索按钮转换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each hover change decodes a fresh image from the Image\Read folder, and MouseLeave
            // restores the other image.
            lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        private void lSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }
        #endregion
        #region 上传图片
        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgIncom_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only one png, jpg or jpeg file can be picked; cancelling leaves the picture and the
            // progress bar unchanged.
            System.Windows.Forms.OpenFileDialog of = new System.Windows.Forms.OpenFileDialog();
            of.Multiselect = false;
            of.Filter = "图片文件|*.png;*.jpg;*.jpeg";
            if (of.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                csLoginToMain oInfo = new csLoginToMain();
                // The progress bar is shown before the upload and hidden by the completion handler
                // whether or not the upload succeeded.
                pbUp.Visibility = Visibility.Visible;
                oInfo.UpLoadIcon(of.FileName, pbUp);
                oInfo.EvtUploadComplete += delegate(bool bIsSuccess, string strImage)
                {
                    pbUp.Visibility = Visibility.Hidden;
                    if (bIsSuccess)
                    {
                        // On success the avatar is reloaded from the address returned by the
                        // upload, not from the chosen local file.
                        imgIncom.Background = new ImageBrush(new BitmapImage(new Uri(strImage)));
                    }
                };

            }
        }
        #endregion
        #region 搜索帖文
        /// <summary>
        /// 搜索帖文
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The search only stores the keyword in the shared csStaticObject.strSearch; nothing
            // on this page reads it back.
            csStaticObject.strSearch = txtKeyWord.Text;
        }
        #endregion
        #region 加载老师信息
        /// <summary>
        /// 加载老师信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The avatar address comes from the left canvas's DataContext, which must already
                // be an entLisDistract when the page loads; otherwise the cast yields null and the
                // catch leaves the default picture.
                // The image is downloaded synchronously on the UI thread and written to a fixed
                // temp.png, overwriting any earlier copy; the folder must already exist. PicIsOk
                // releases the connection, and the image is released once it is saved.
                using (System.Drawing.Image img = System.Drawing.Image.FromStream(csHttpHelper.PicIsOk((cpLeft.DataContext as entLisDistract).avatar)))
                {
                    img.Save(csStaticObject.strBufferPath + "\\国学诵读\\temp.png");
                }
                // The background is built from the saved temp file, not from the remote address.
                imgIncom.Background = new ImageBrush(new BitmapImage(new Uri(csStaticObject.strBufferPath + "\\国学诵读\\temp.png")));
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #endregion
    }
}
