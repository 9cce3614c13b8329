/*
 * Builds the personal-centre page: a row of tab items picks what fills the gPersonal panel, which
 * is the account panel, an about page, a help page, or a separate score window. Init sets up the
 * tabs in the constructor and marks itmChance as selected, and InitUser fills gPersonal with the
 * account panel when itmHelp loads and again each time itmChance is clicked. Which account panel
 * and which tabs appear depends on csStaticObject.bIsStudents. csStaticObject.oCore holds the one
 * extra window. Each tab switch closes that window first, so at most one is open at a time. The
 * account panel's log-out button returns to a Login page. For students, its avatar area uploads a
 * new picture and reports the new path through EvtIconChanged.
 */
using SelroRex.Entity;
using SelroRex.Function;
using SelroRex.Tool;
using SelroRex.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace SelroRex.Control
{
    public partial class ctlPersonalInfo : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Both the student and the teacher account panels are created up front, but only the one
        /// that matches bIsStudents is ever added to gPersonal.
        /// </summary>
        public ctlUserInfo ouser = new ctlUserInfo();
        public SelroRex.Teacher_ctl.ctlUserInfo oTea_user = new SelroRex.Teacher_ctl.ctlUserInfo();
        /// <summary>
        /// Carries the path or URI of a newly uploaded avatar to subscribers once the upload
        /// succeeds.
        /// </summary>
        public delegate void IconChanged(String strImage);
        public event IconChanged EvtIconChanged;
        public ctlPersonalInfo()
        {
            this.InitializeComponent();
            this.Init();
        }

        /// <summary>
        /// Any exception while building brushes or paths is swallowed, so a bad colour string or
        /// failed assignment leaves the remaining tabs unconfigured without any error.
        /// </summary>
        private void Init()
        {
            try
            {
                // oCurrent must be set before any click arrives, because itmChance_Click clears
                // the previous selection without a null check.
                oCurrent = itmChance;
                oCurrent.IsDo = true;
                itmChance.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\" + "1" + ".png";
                itmChance.BottomBG = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#F19049"));
                itmHelp.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\" + "帮助" + ".png";
                itmHelp.BottomBG = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#7FBC00"));
                itmAbout.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\" + "关于" + ".png";
                itmAbout.BottomBG = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#5398DD"));
                if (csStaticObject.bIsStudents)
                {
                    itmScore.ImagePath = AppDomain.CurrentDomain.BaseDirectory + @"Image\HomeWork\" + "积分" + ".png";
                    itmScore.BottomBG = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#f36e5d"));
                }
                else
                {
                    // Teachers have no score tab. It is hidden, and Help and About are moved left
                    // to x 261 and 431 to close the gap.
                    itmScore.Visibility = System.Windows.Visibility.Hidden;
                    Canvas.SetLeft(itmHelp, 261);
                    Canvas.SetLeft(itmAbout, 431);
                }
            }
            catch (Exception)
            {
                
            }
           
        }

        /// <summary>
        /// gPersonal must be empty, or at least not already hold the chosen panel, before this
        /// runs. A WPF element can have only one parent, and the same instance is added each time.
        /// </summary>
        private  void  InitUser()
        {
            if (csStaticObject.bIsStudents)
            {
               
                // The same ouser instance is reused on every account click, so each pass removes
                // the handlers below before adding them again.
                ouser.DataContext = this.DataContext;
                ouser.btnLogOut.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\退出1.png")));
                ouser.btnLogOut.MouseEnter -= btnLogOut_MouseEnter;
                ouser.btnLogOut.MouseLeave -= btnLogOut_MouseLeave;
                ouser.btnLogOut.MouseLeftButtonUp -= btnLogOut_MouseLeftButtonUp;
                ouser.lShowUp.MouseEnter -= lShowUp_MouseEnter;
                ouser.lShowUp.MouseLeave -= lShowUp_MouseLeave;
                ouser.lShowUp.MouseLeftButtonUp -= Image_MouseLeftButtonUp;
                ouser.btnLogOut.MouseEnter += new System.Windows.Input.MouseEventHandler(btnLogOut_MouseEnter);
                ouser.btnLogOut.MouseLeave += new System.Windows.Input.MouseEventHandler(btnLogOut_MouseLeave);
                ouser.btnLogOut.MouseLeftButtonUp += new MouseButtonEventHandler(btnLogOut_MouseLeftButtonUp);
                ouser.lShowUp.MouseEnter += new System.Windows.Input.MouseEventHandler(lShowUp_MouseEnter);
                ouser.lShowUp.MouseLeave += new System.Windows.Input.MouseEventHandler(lShowUp_MouseLeave);
                ouser.lShowUp.MouseLeftButtonUp += new MouseButtonEventHandler(Image_MouseLeftButtonUp);
                gPersonal.Children.Add(ouser);
            }
            else
            {
                // The teacher panel gets only the log-out handlers; no avatar upload is wired
                // here.
                oTea_user.DataContext = this.DataContext;
                oTea_user.btnLogOut.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\退出1.png")));
                oTea_user.btnLogOut.MouseEnter -= btnLogOut_MouseEnter;
                oTea_user.btnLogOut.MouseLeave -= btnLogOut_MouseLeave;
                oTea_user.btnLogOut.MouseLeftButtonUp -= btnLogOut_MouseLeftButtonUp;
                oTea_user.btnLogOut.MouseEnter += new System.Windows.Input.MouseEventHandler(btnLogOut_MouseEnter);
                oTea_user.btnLogOut.MouseLeave += new System.Windows.Input.MouseEventHandler(btnLogOut_MouseLeave);
                oTea_user.btnLogOut.MouseLeftButtonUp += new MouseButtonEventHandler(btnLogOut_MouseLeftButtonUp);
                gPersonal.Children.Add(oTea_user);
            }
            
        }

        /// <summary>
        /// The tab item that is currently selected; only one tab has IsDo true at a time.
        /// </summary>
        ctlItem oCurrent;

        /// <summary>
        /// Shared Click handler for every tab. It moves the selection from the old tab to the
        /// sender, then chooses the content by the sender's Name.
        /// </summary>
        private void itmChance_Click(object Sender, System.Windows.Input.MouseEventArgs e)
        {
            try
            {
                oCurrent.IsDo = false;
                ((ctlItem)Sender).IsDo = true;   
                oCurrent = ((ctlItem)Sender);
                if (oCurrent.Name == "itmChance")
                {
                    if (csStaticObject.oCore != null)
                    {
                        csStaticObject.oCore.Close();
                    }
                    gPersonal.Children.Clear();
                    this.InitUser();
                   

                }
                else if (oCurrent.Name == "itmAbout")
                {
                    if (csStaticObject.oCore != null)
                    {
                        csStaticObject.oCore.Close();
                    }
                    gPersonal.Children.Clear();
                    ctlAbout oAbout = new ctlAbout();
                    oAbout.DataContext = this.DataContext;
                    gPersonal.Children.Add(oAbout);
                }
                else if(oCurrent.Name =="itmScore")
                {
                    // The score view is its own window, so gPersonal is left empty while that tab
                    // is selected.
                    gPersonal.Children.Clear();
                    if (csStaticObject.oCore != null)
                    {
                        csStaticObject.oCore.Close(); 
                    }
                    csStaticObject.oCore = new SelroRex.Form.frmScore();
                    // Keeps the score window fixed relative to the main window as it moves. For
                    // example, with the main window at (100, 50), the score window sits at (305,
                    // 132).
                    csStaticObject.oWin.LocationChanged += delegate(object oo, EventArgs ee)
                    {
                        csStaticObject.oCore.Left = csStaticObject.oWin.Left + 205;
                        csStaticObject.oCore.Top = csStaticObject.oWin.Top + 82;
                    };
                    // Making the main window the owner keeps the score window above it. The
                    // position is set before Show, with Manual startup location, so it opens at
                    // that offset.
                    csStaticObject.oCore.Owner = csStaticObject.oWin;                    
                    csStaticObject.oCore.Left = csStaticObject.oWin.Left + 205;
                    csStaticObject.oCore.Top = csStaticObject.oWin.Top + 82;
                    csStaticObject.oCore.WindowStartupLocation = WindowStartupLocation.Manual;
                    csStaticObject.oCore.Show();
                }
                else
                {
                    // Any name other than the three above, in practice itmHelp, shows the help
                    // view that matches the user's role.
                    if (csStaticObject.oCore != null)
                    {
                        csStaticObject.oCore.Close();
                    }
                    gPersonal.Children.Clear();
                    if (csStaticObject.bIsStudents)
                    {
                        ctlHelp oCtlHelp = new ctlHelp();
                        gPersonal.Children.Add(oCtlHelp);
                    }
                    else
                    {
                        SelroRex.Control.ctlTeacherHelp oCtlTeacherHelp = new ctlTeacherHelp();
                        gPersonal.Children.Add(oCtlTeacherHelp);
                    }
                }         
                
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Swaps the log-out background to the hover image, and MouseLeave restores the normal one.
        /// </summary>
        private void btnLogOut_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The button under the pointer changes, in the student or the teacher control.
            ((TextBlock)sender).Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\退出2.png")));
        }
        private void btnLogOut_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ((TextBlock)sender).Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\退出1.png")));
        }

        /// <summary>
        /// If this page is not hosted in a navigation container, nav is null. The resulting
        /// exception is swallowed and the XML entry below is left in place. The "users" entry is
        /// removed only after navigation has been requested.
        /// </summary>
        private void btnLogOut_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {               
                NavigationService nav = NavigationService.GetNavigationService(this);
                Login n = new Login();
                n.Logout = true;
                nav.Navigate(n);
                XMLOperator oCore = new XMLOperator();
                oCore.DeleteLastElement("users");
                oCore.Save();
            }
            catch (Exception)
            {
                
            }
           
        }

     

       
        /// <summary>
        /// 上传头像
        /// </summary>
        private void Image_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.Multiselect = false;
            ofDialog.Filter = "图片文件|*.png;*.jpg;*.jpeg";
            // Only one png, jpg or jpeg file can be chosen. Cancelling the dialog does nothing.
            if (ofDialog.ShowDialog() == DialogResult.OK)
            {
                csLoginToMain oCore = new csLoginToMain();
                //show progressbar
                ouser.pbUpLoad.Visibility = Visibility.Visible;
                // The progress bar is passed to the uploader, and the completion handler below
                // hides it whether or not the upload succeeded.
                oCore.UpLoadIcon(ofDialog.FileName, ouser.pbUpLoad);
                oCore.EvtUploadComplete += delegate(bool bIsSuccess, string strImage)
                {
                    //disappear progressbar
                    ouser.pbUpLoad.Visibility = Visibility.Hidden;
                    // On failure, only the progress bar is hidden, and the old avatar and data
                    // stay unchanged.
                    if (bIsSuccess)
                    {
                        BitmapImage oImageControl = new BitmapImage(new Uri(strImage));
                        ouser.imgIcon.Source = oImageControl;
                        //个人中心中的头像更换
                        ((entLisDistract)gPersonal.DataContext).avatar = strImage;
                        if (EvtIconChanged != null)
                        {
                            EvtIconChanged(strImage);
                        }
                    }
                   
                };
            }
        }

        /// <summary>
        /// On hover, the avatar overlay shows a hint text over a translucent grey background.
        /// </summary>
        private void lShowUp_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ouser.lShowUp.Background = System.Windows.Media.Brushes.LightGray;
            ouser.lShowUp.Content = "点击上传头像";
            ouser.lShowUp.Opacity = 0.4;
        }
        private void lShowUp_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Clearing the background and text hides the hint. Opacity stays at 0.4, but with
            // nothing to draw the overlay is invisible.
            ouser.lShowUp.Background = System.Windows.Media.Brushes.Transparent;
            ouser.lShowUp.Content = "";
        }

        /// <summary>
        /// Builds the initial account panel once the tabs are loaded, to match itmChance being
        /// selected in Init.
        /// </summary>
        private void itmHelp_Loaded(object sender, RoutedEventArgs e)
        {
            InitUser();
        }
    }
}
