/*
 * Runs a save dialog for the entPoetry in DataContext, using the csPreview handed in through
 * objRecord before the window loads. Clicking lMy saves at once with a true flag. Clicking lParent
 * enlarges the window and adds a text box and a submit label, which save with a false flag and the
 * entered text. SaveLocal picks UploadAndBing, which receives the progress bar, over Save. When
 * the record raises its completion event, the window closes and passes the success value on
 * through EvtSaveComplete.
 */
using SelroRex.Entity;
using SelroRex.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Form
{
    /// <summary>
    /// frmSaveIdea.xaml 的交互逻辑
    /// </summary>
    public partial class frmSaveIdea : Window
    {
        public frmSaveIdea()
        {
            InitializeComponent();
            //设置关闭按钮图片
            txtClose.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\read\关闭.png")));
        }
        #region 定义事件
        //定义委托
        public delegate void SaveComplete(bool bIsSuccess);
        //定义事件
        public event SaveComplete EvtSaveComplete;
        #endregion;
        #region 字段
        /// <summary>
        /// When true, both save paths call UploadAndBing; when false, they call Save.
        /// </summary>
        private bool bSaveLocal;
        /// <summary>
        /// Copied into csRecordUnderstand in Window_Loaded, so it must be assigned before the
        /// window is shown.
        /// </summary>
        private SelroRex.ViewModel.csPreview oobjRecord;
        private SelroRex.ViewModel.csPreview csRecordUnderstand;
        /// <summary>
        /// Becomes true when a save starts. It is reset only in the catch blocks; on a normal
        /// finish the completion handler closes the window instead.
        /// </summary>
        private bool bIsSaveing;
        /// <summary>
        /// Both controls stay null until lParent is first clicked, so SaveParent cannot run before
        /// then.
        /// </summary>
        private Label oInfo;
        private TextBox oExtra;
        #endregion
        #region 属性
        /// <summary>
        /// 是否保存到本地
        /// </summary>
        public bool SaveLocal
        {
            get { return bSaveLocal; }
            set { bSaveLocal = value; }
        }
        public SelroRex.ViewModel.csPreview objRecord
        {
            get { return oobjRecord; }
            set { oobjRecord = value; }
        }
        #endregion
        #region 方法
        /// <summary>
        /// One hover handler serves lMy, lParent and the runtime oInfo label, told apart by Name.
        /// Any other name falls through to lParent.
        /// </summary>
        private void lMy_MouseEnter(object sender, MouseEventArgs e)
        {
            Label oControl = (Label)sender;
            if (oControl.Name == "lMy")
            {
                lMy.Foreground = Brushes.OrangeRed;
            }
            else if (oControl.Name == "oInfo")
            {
                oControl.Foreground = Brushes.OrangeRed;
            }
            else
            {
                lParent.Foreground = Brushes.OrangeRed;
            }
        }

        private void lMy_MouseLeave(object sender, MouseEventArgs e)
        {
            Label oControl = (Label)sender;
            if (oControl.Name == "lMy")
            {
                lMy.Foreground = Brushes.Black;
            }
            else if (oControl.Name == "oInfo")
            {
                oControl.Foreground = Brushes.Black;
            }
            else
            {
                lParent.Foreground = Brushes.Black;
            }
        }

        private void lMy_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Shrinks the window back to 152, hiding the area that lParent_MouseLeftButtonUp
                // opened up at height 200.
                this.Height = 152;
                if (!this.bIsSaveing)
                {
                    this.pbProgress.Visibility = Visibility.Visible;
                    this.lParent.IsEnabled = false;
                    // The cast throws if DataContext is not an entPoetry. The catch below then
                    // reports it as a failed save.
                    entPoetry oentPoetry = (entPoetry)this.DataContext;
                    this.txtClose.Visibility = Visibility.Hidden;
                    this.bIsSaveing = true;
                    if (this.bSaveLocal)
                    {
                        this.csRecordUnderstand.UploadAndBing(oentPoetry.originalPoetryId, oentPoetry.id, true, false, this.pbProgress, "");
                    }
                    else
                    {
                        this.csRecordUnderstand.Save(oentPoetry.originalPoetryId, oentPoetry.id, true, "");
                    }
                }
                else
                {
                    MessageBox.Show("正在努力保存。。。。");
                }
            }
            catch (Exception ex)
            {
                this.bIsSaveing = false;
                this.pbProgress.Visibility = Visibility.Hidden;
                this.lParent.IsEnabled = true;
                this.txtClose.Visibility = Visibility.Visible;
                MessageBox.Show("保存失败：" + ex.Message);
            }
        }
        /// <summary>
        /// 提交保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveParent(object sender, MouseButtonEventArgs e)
        {
            string strExtra = "";
            if (bIsSaveing) { MessageBox.Show("正在努力保存。。。。"); return; }
            // The length check runs on trimmed text before the default is applied. For example,
            // "abc  " trims to length 3 and passes, while six characters are rejected.
            if (oExtra.Text.Trim().Length > 5)
            {
                MessageBox.Show("不能超过5个字（比如：爸爸，妈妈）");
                return;
            }
            if (oExtra.Text.Trim() == "")
            { strExtra = "妈妈"; }
            else
            { strExtra = oExtra.Text.Trim(); }
            try
            {
                entPoetry oentPoetry = (entPoetry)this.DataContext;
                // Disables the other save path while this save runs.
                lMy.IsEnabled = false;
                this.pbProgress.Visibility = Visibility.Visible;
                this.txtClose.Visibility = Visibility.Hidden;
                this.bIsSaveing = true;
                if (this.bSaveLocal)
                {
                    this.csRecordUnderstand.UploadAndBing(oentPoetry.originalPoetryId, oentPoetry.id, false, false, this.pbProgress, strExtra);
                }
                else
                {
                    this.csRecordUnderstand.Save(oentPoetry.originalPoetryId, oentPoetry.id, false, strExtra);
                }
            }
            catch (Exception ex)
            {
                this.bIsSaveing = false;
                this.pbProgress.Visibility = Visibility.Hidden;
                this.lMy.IsEnabled = true;
                this.txtClose.Visibility = Visibility.Visible;
                MessageBox.Show("保存失败：" + ex.Message);
            }
        }

        private void lParent_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Height = 200;
            // The guard makes later clicks only resize the window, so the controls are never added
            // twice.
            if (oInfo != null) return;
            oInfo = new Label();
            oInfo.Content = "提交";
            oInfo.Cursor = System.Windows.Input.Cursors.Hand;
            oInfo.Name = "oInfo";
            oInfo.Width = 50;
            oInfo.Height = 30;
            oInfo.FontSize = 16;
            oInfo.MouseEnter += lMy_MouseEnter;
            oInfo.MouseLeave += lMy_MouseLeave;
            // The margin places the label inside gMain, in the strip exposed by the new height of
            // 200.
            oInfo.Margin = new Thickness(212, 156, 38, 14);
            oInfo.MouseLeftButtonUp += SaveParent;
            gMain.Children.Add(oInfo);
            //额外信息
            oExtra = new TextBox();
            oExtra.Foreground = Brushes.DarkGray;
            oExtra.Text = "妈妈";
            oExtra.Width = 148;
            oExtra.Height = 25;
            // The focus handlers clear the default text on entry and put it back if the box is
            // left empty.
            oExtra.GotFocus +=SetExtraInfo;
            oExtra.LostFocus += ReSetExtraInfo;
            oExtra.FontSize = 16;
            oExtra.Margin = new Thickness(47,160,103,15);
            gMain.Children.Add(oExtra);
        }

        private void SetExtraInfo(object sender, RoutedEventArgs e)
        {
            TextBox oTxt = (TextBox)sender;
            if(oTxt.Text=="妈妈")
            oTxt.Text = "";
        }

        private void ReSetExtraInfo(object sender, RoutedEventArgs e)
        {
            TextBox oTxt = (TextBox)sender;
            if (oTxt.Text == "")
                oTxt.Text = "妈妈";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.csRecordUnderstand = oobjRecord;
            // Subscription happens here, so objRecord must be set before load or this line throws.
            csRecordUnderstand.EvtSaveComplete += SaveCompleteDo;

        }

        /// <summary>
        /// strUrl and strOrginalID are not read. The window closes before EvtSaveComplete fires, so
        /// subscribers run after it has closed.
        /// </summary>
        private void SaveCompleteDo(bool bSuccess, string strUrl, string strOrginalID)
        {
            if (bSuccess)
            {
                MessageBox.Show("保存成功！");
            }
            this.Close();
            if (EvtSaveComplete != null)
                EvtSaveComplete(bSuccess);
        }


        private void txtClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Detaches from the record before closing. Setting DialogResult requires the window to
            // have been opened with ShowDialog.
            csRecordUnderstand.EvtSaveComplete -= SaveCompleteDo;
            this.DialogResult = new bool?(false);
            this.Close();
        }
        #endregion
    }
}
