/*
 * Runs the main page: a menu of ctlMenu items decides which control fills gPart, a timer polls
 * csLoginToMain for a score and a message list, and the avatar border is loaded from the server or
 * replaced by an upload. Init sets each menu item's icon and title, and mnHomeWork_Click later
 * picks the content by that same title text, so the two sets of strings must match exactly.
 * oCurrent holds the highlighted menu item and is shared by Init and the click handler. The two
 * value converters turn an image address into an ImageBrush or a BitmapImage, falling back to a
 * local default picture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.Tool;
using SelroRex.Control;
using SelroRex.ViewModel;
using SelroRex.Entity;
using SelroRex.Form;

namespace SelroRex
{
    public partial class Main : Page
    {
        /// <summary>
        /// The menu item marked with IsDo; mnHomeWork_Click compares the sender against it to
        /// ignore repeat clicks and clears its mark when another item is chosen.
        /// </summary>
        private Control.ctlMenu oCurrent;
        /// <summary>
        /// Polling timer created in Init; as a System.Threading.Timer it calls MessageCallBack on a
        /// thread-pool thread.
        /// </summary>
        private System.Threading.Timer oTimer;

        public Main()
        {
            InitializeComponent();
            Init();
        }

        #region 初始化
        private void Init()
        {
            // Any failure, such as a missing image file, jumps to the empty catch and skips every
            // later step, including starting the timer.
            try
            {
                // The first menu item starts selected and its control is shown, so oCurrent is set
                // before any click handler reads it.
                oCurrent = this.mnHomeWork;
                this.oCurrent.IsDo = true;
                ctlReadHomeWork oHome = new ctlReadHomeWork();
                this.gPart.Children.Add(oHome);
                this.mnHomeWork.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\诵读作业.png"));
                // The title strings set here are the exact case labels that mnHomeWork_Click
                // switches on.
                this.mnHomeWork.lTitle.Content = "推荐篇目";

                this.mnTopList.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\排行.png"));
                this.mnTopList.lTitle.Content = "诵读排行";

                this.mnMySong.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\我的诵读.png"));
                this.mnMySong.lTitle.Content = "我的诵读";

                this.mnMyFocus.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\我的关注.png"));
                this.mnMyFocus.lTitle.Content = "我的关注";

                this.mnSetting.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\个人中心.png"));
                this.mnSetting.lTitle.Content = "个人中心";

                this.mnReadCharacter.imgIcon.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Login\\诵读风采.png"));
                this.mnReadCharacter.lTitle.Content = "诵读风采";

                this.lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
                // Due time 0 runs the first poll at once, and the period of 30000 ms repeats it
                // every 30 seconds.
                oTimer = new System.Threading.Timer(MessageCallBack, null, 0, 30000);
            }
            catch (Exception)
            { }
        }

        private void MessageCallBack(object o)
        {
            try
            {
                // The callback is not on the UI thread: GetScore and GetMessage run here, and
                // only the display is marshalled to the Dispatcher.
                int nScore = csLoginToMain.GetScore();
                entWeekTop oWeek = csLoginToMain.GetMessage();
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // A score of 0 leaves whatever was shown before rather than writing 0.
                    if (nScore != 0)
                        this.txtScore.Text = nScore.ToString();

                    if (oWeek != null)
                    {
                        // The Tag keeps the whole entWeekTop so txtNotice_MouseLeftButtonUp can
                        // list its results later, while the text only shows how many there are.
                        this.txtNotice.Tag = oWeek;
                       
                        this.txtNotice.Text = oWeek.result.Count.ToString();
                    }
                    else
                        this.txtNotice.Text = "0";
                }));
            }
            catch (Exception)
            { }
        }
        #endregion

        #region 切换
        /// <summary>
        /// This is a shared click handler, and the sender is cast to ctlMenu, so only menu items
        /// may raise it. It moves the IsDo mark from oCurrent to the sender, empties gPart and adds
        /// a new control chosen by the sender's title. For example, the third title set in Init
        /// adds a ctlReadTopList with ShowType 1 and its search hidden.
        /// </summary>
        private void mnHomeWork_Click(object Sender, MouseEventArgs e)
        {
            try
            {
                // Clicking the item that is already selected returns before anything is cleared,
                // so its content is kept.
                if (this.oCurrent == (Control.ctlMenu)Sender)
                    return;

                this.oCurrent.IsDo = false;
                ((Control.ctlMenu)Sender).IsDo = true;
                oCurrent = (Control.ctlMenu)Sender;
                string strTitle = ((Control.ctlMenu)Sender).lTitle.Content.ToString();
                // The area is cleared before the switch, so a title that matches no case leaves it
                // empty.
                this.gPart.Children.Clear();
                switch (strTitle)
                {
                    case "推荐篇目":
                        {
                            // Every case first closes csStaticObject.oCore when it exists, before
                            // the new content is created.
                            if (csStaticObject.oCore != null)
                                csStaticObject.oCore.Close();
                        }
                        ctlReadHomeWork oHome = new ctlReadHomeWork();
                        this.gPart.Children.Add(oHome);
                        break;
                    case "诵读排行":
                        {
                            if (csStaticObject.oCore != null)
                                csStaticObject.oCore.Close();
                        }
                        ctlReadTopList oReTop = new ctlReadTopList();
                        // The same control serves two entries, told apart by ShowType; the
                        // ShowType 1 case below also hides its search label and button.
                        oReTop.ShowType = 0;
                        this.gPart.Children.Add(oReTop);
                        break;
                    case "我的诵读":
                        {
                            if (csStaticObject.oCore != null)
                                csStaticObject.oCore.Close();
                        }
                        ctlReadTopList oMyTop = new ctlReadTopList();
                        oMyTop.lSearch.Visibility = Visibility.Hidden;
                        oMyTop.btnSearch.Visibility = Visibility.Hidden;
                        oMyTop.ShowType = 1;
                        this.gPart.Children.Add(oMyTop);
                        break;
                    case "我的关注":
                        {
                            if (csStaticObject.oCore != null)
                                csStaticObject.oCore.Close();
                        }
                        ctlMyFocus oFocus = new ctlMyFocus();
                        this.gPart.Children.Add(oFocus);
                        break;
                    case "个人中心":
                        {
                            if (csStaticObject.oCore != null)
                                csStaticObject.oCore.Close();
                        }
                        csLoginToMain oMain = new csLoginToMain();
                        // This case adds no control itself; GetPersonalInfo is handed gPart and
                        // the avatar border to fill.
                        oMain.GetPersonalInfo(gPart, imgIncom);
                        break;
                    case "诵读风采":
                        {
                            if (csStaticObject.oCore != null)
                                csStaticObject.oCore.Close();
                        }
                        ctlReadDemeanour1 oDe = new ctlReadDemeanour1();
                        this.gPart.Children.Add(oDe);
                        break;
                }
            }
            catch (Exception oE)
            { }
        }
        #endregion

        #region 搜索
        private void lSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            this.lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索2.png")));
        }

        private void lSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            this.lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\Read\\搜索1.png")));
        }

        private void lSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only stores the keyword in csStaticObject.strSearch; nothing on this page reads it
            // back.
            csStaticObject.strSearch = this.txtKeyWord.Text;
        }
        #endregion

        #region 上传同学工牌 
        /// <summary>
        /// 上传同学工牌
        /// </summary>
        private void imgIncom_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Lets the user pick a single png, jpg or jpeg image; cancelling the dialog does
            // nothing.
            System.Windows.Forms.OpenFileDialog opnDlg = new System.Windows.Forms.OpenFileDialog();
            opnDlg.Multiselect = false;
            opnDlg.Filter = "图片文件|*.png;*.jpg;*.jpeg";
            if (opnDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                csLoginToMain oMain = new csLoginToMain();
                // The progress bar is shown before the upload starts and is passed to UpLoadIcon,
                // and the completion handler hides it again whether or not the upload succeeded.
                this.pbUp.Visibility = Visibility.Visible;
                oMain.UpLoadIcon(opnDlg.FileName, this.pbUp);
                oMain.EvtUploadComplete += new csLoginToMain.UploadComplete((bool bIsSuccess, string strImage) =>
                {
                    this.pbUp.Visibility = Visibility.Hidden;
                    if (bIsSuccess)
                    { 
                        System.Threading.Thread.Sleep(100);
                        // On success the avatar is set from the image address the upload reports,
                        // after a 100 ms pause.
                        this.imgIncom.Background= new ImageBrush(new BitmapImage(new Uri(strImage)));
                    }
                });
            }
        }
        #endregion

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                 // The avatar URL comes from cpLeft's DataContext, which must be an
                 // entLisDistract. If it is null, of another type, or the download fails, the
                 // exception is swallowed and the avatar border stays as it was.
                 // Every load writes to the same temp.png under strBufferPath, replacing the
                 // previous file. The "国学诵读" folder must already exist. PicIsOk releases the
                 // connection, and the image is released once it is saved.
                 using (System.Drawing.Image bitmap = System.Drawing.Image.FromStream(csHttpHelper.PicIsOk(((entLisDistract)this.cpLeft.DataContext).avatar)))
                 {
                     bitmap.Save(csStaticObject.strBufferPath + "\\国学诵读\\temp.png");
                 }
                 // The brush is built from the saved file rather than from the stream, and only
                 // runs if the save above succeeded.
                 this.imgIncom.Background = new ImageBrush(new BitmapImage(new Uri(csStaticObject.strBufferPath + "\\国学诵读\\temp.png")));
            }
            catch (Exception)
            { }
        }

        private void txtNotice_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The Tag is empty until MessageCallBack has received a non-null message list.
            if (this.txtNotice.Tag == null) return;
            entWeekTop oMs = (entWeekTop)this.txtNotice.Tag;
            if (oMs == null || oMs.result == null) return;
            // One ctlMessage per result is stacked in the form's spSongText panel, each with that
            // result as DataContext and its senderName followed by a full-width colon; ShowDialog
            // blocks until the form closes.
            frmMessage oForm = new frmMessage();
            for (int i = 0; i < oMs.result.Count; i++)
            {
                ctlMessage oCts = new ctlMessage();
                oCts.DataContext = oMs.result[i];
                oCts.tbName.Text =oMs.result[i].senderName +"：";
                oForm.spSongText.Children.Add(oCts);
            }
            oForm.ShowDialog();
        }
    }

    /// <summary>
    /// Converts an image address for a binding into an ImageBrush. A null or empty value, or an
    /// address that RemoteFileExists rejects, is replaced by Image\TX.png under the application
    /// folder. The remote check runs on every conversion.
    /// </summary>
    public class HeadConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value.ToString() == "" || !csHttpHelper.RemoteFileExists(value.ToString()))
                value = AppDomain.CurrentDomain.BaseDirectory + "Image\\TX.png";
            return new ImageBrush(new BitmapImage(new Uri(value.ToString())));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reads the address back from the brush's BitmapImage; for the fallback picture this
            // gives the file URI of TX.png, not the original value.
            return ((BitmapImage)((ImageBrush)value).ImageSource).UriSource.AbsoluteUri;
        }
    }

    /// <summary>
    /// Uses the same check and fallback as HeadConverter, but returns the BitmapImage itself for
    /// bindings that expect an image source.
    /// </summary>
    public class IconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || value.ToString() == "" || !csHttpHelper.RemoteFileExists(value.ToString()))
                value = AppDomain.CurrentDomain.BaseDirectory + "Image\\TX.png";
            return new BitmapImage(new Uri(value.ToString()));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((BitmapImage)value).UriSource.AbsoluteUri;
        }
    }

}
