/*
 * Signs a user in, either automatically or by verifying a student's details, and then navigates to
 * a main page. When the page loads, a DispatcherTimer fires once: unless Logout was set, it asks
 * csLoginToMain for stored credentials and logs in with them, and otherwise it loads the district
 * list into txtCity. For a manual sign-in, the user picks a district and school (or searches for a
 * school), enters a name and picks a birthday on a calendar, and GoNextClick calls Attestation to
 * obtain a user name, which it then logs in with the default password. A successful login stores
 * the user id in csLoginToMain.UserID and opens either the student Main or Teacher_frm.Main,
 * depending on csStaticObject.bIsStudents. Choosing a school also selects its district, and the
 * hover handlers swap button images.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using SelroRex.Tool;
using SelroRex.Entity;
using SelroRex.ViewModel;
using SelroRex.Form;
namespace SelroRex
{
    /// <summary>
    /// Login.xaml 的交互逻辑
    /// </summary>
    public partial class Login : System.Windows.Controls.Page
    {
        /// <summary>
        /// Shared by the automatic path and GoNextClick; it supplies the stored credentials, the
        /// Login call and the Attestation check.
        /// </summary>
        private csLoginToMain oLeft = new csLoginToMain();
        /// <summary>
        /// Defers the automatic login until after Loaded has returned; it is stopped in the tick's
        /// finally block, so each Start gives one tick.
        /// </summary>
        private DispatcherTimer oLogin = new DispatcherTimer();
        /// <summary>
        /// Waiting window shown during network calls. GoNextClick creates a fresh instance before
        /// each Show, because a WPF window that has been closed cannot be shown again.
        /// </summary>
        frmWaiting oWait = new frmWaiting();
        public Login()
        {
            InitializeComponent();
            this.txtTitle.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\国学诵读.png")));
            this.txtGoNext.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\登录1.png")));
            this.lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Read\搜索1.png")));
            this.txtTitle_Copy1.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\教委.png")));
        }

        /// <summary>
        /// Read only inside the timer tick, so it must be set before the page loads to skip the
        /// automatic login and just list districts.
        /// </summary>
        private bool bLogout = false;
        public bool Logout
        {
            set { bLogout = value; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The 10 ms interval only pushes the login work to a later dispatcher pass; the
                // timer is not meant to repeat.
                oLogin.Interval = new TimeSpan(0, 0, 0, 0, 10);
                oLogin.Tick += new EventHandler((object sender1, EventArgs e2) => {
                    try
                    {
                        // Returning here still runs the finally block, which closes the waiting
                        // window and stops the timer.
                        if (bLogout) { GetSchool(); return; }//如果是退出登录，就不执行本方法.
                        string strUser = "";
                        string strPWD = "";
                        oWait.Show();
                        // Fills both strings by reference; false means there are no stored
                        // credentials, so the page falls back to manual entry.
                        if (this.oLeft.GetUserAndPWD(ref strUser, ref strPWD))
                        {
                            this.txtGoNext.Cursor = Cursors.Wait;
                            lStatus.Visibility = System.Windows.Visibility.Visible;
                            // A null response means the login failed; the district list is then
                            // loaded so the user can sign in manually.
                            entResponse oLR = oLeft.Login(strUser, strPWD);
                            if (oLR != null)
                            {
                                // Set before navigating so that the next page can read the
                                // logged-in user's id from the static field.
                                csLoginToMain.UserID = oLR.result.userId;
                                NavigationService nav = NavigationService.GetNavigationService(this);
                                // Both main pages receive the same login result as the DataContext
                                // of their cpLeft element.
                                if (csStaticObject.bIsStudents)
                                {
                                    Main oMain = new Main();
                                    oMain.cpLeft.DataContext = oLR.result;
                                    nav.Navigate(oMain);
                                }
                                else
                                {
                                    Teacher_frm.Main oMain = new Teacher_frm.Main();
                                    oMain.cpLeft.DataContext = oLR.result;
                                    nav.Navigate(oMain);
                                }
                            }
                            else
                            {
                                GetSchool();
                            }
                        }
                        else
                        {
                            //显示区县,学校.
                            GetSchool();
                        }
                    }
                    catch (Exception)
                    {
                        this.txtGoNext.Cursor = Cursors.Arrow;
                        MessageBox.Show("区县,学校信息获取失败,请检查网络连接.");
                    }
                    finally
                    {
                        // Runs on success, failure and the logout return alike, so the cursor,
                        // waiting window and status label are always reset and the timer never
                        // fires a second time.
                        this.txtGoNext.Cursor = Cursors.Arrow;
                        this.oWait.Close();
                        this.lStatus.Visibility = System.Windows.Visibility.Hidden;
                        this.oLogin.Stop();
                    }
                });
                this.oLogin.Start();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Downloads every district from the strGetAllSchool address and binds them to txtCity; a
        /// null response or null result shows a network error instead.
        /// </summary>
        private void GetSchool()
        {
            entResponse oLeft = new entResponse();
            oLeft = csHttpHelper.GetEntityObject<entResponse>(csStaticObject.strGetAllSchool, oLeft);
            if (oLeft != null && oLeft.result != null)
            {
                this.txtCity.ItemsSource = oLeft.result.districts;
            }
            else
            {
                MessageBox.Show("区县,学校信息获取失败,请检查网络连接.");
            }
        }

        /// <summary>
        /// Shared by txtID and txtName, told apart by control name; it clears the placeholder text
        /// when the box gains focus, and the LostFocus handler below puts it back if the box is
        /// left empty.
        /// </summary>
        private void txtName_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (txt.Name == "txtID")
                {
                    if (txt.Text == "ID") { txt.Text = ""; }
                }
                else if (txt.Name == "txtName")
                {
                    if (txt.Text == "姓名") { txt.Text = ""; }
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void txtName_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (txt.Name == "txtID")
                {
                    if (txt.Text == "") { txt.Text = "ID"; }
                }
                else if (txt.Name == "txtName")
                {
                    if (txt.Text == "") { txt.Text = "姓名"; }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Manual sign-in: it checks that a district and school are selected, verifies the entered
        /// details, then logs in with the returned user name.
        /// </summary>
        private void GoNextClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                lStatus.Visibility = System.Windows.Visibility.Visible;
                string strUserName = "";
                if (txtCity.SelectedItem == null) 
                {
                    MessageBox.Show("请选择区县。");
                    this.txtGoNext.Cursor = Cursors.Arrow;
                    return;
                }
                if (txtSchool.SelectedItem == null)
                {
                    MessageBox.Show("请选择学校。");
                    this.txtGoNext.Cursor = Cursors.Arrow;
                    return;
                }
                oWait = new frmWaiting();
                oWait.Show();
                // Passes the name, the birthday text as written by the calendar handlers, and the
                // selected district and school ids; on success Attestation writes the account name
                // into strUserName.
                if (oLeft.Attestation(txtName.Text, txtBirthday.Text, ((entDistricts)txtCity.SelectedItem).id,
                    ((entSchool)txtSchool.SelectedItem).id, ref strUserName))
                {
                    // Every account verified this way signs in with the same configured default
                    // password.
                    entResponse oLR = oLeft.Login(strUserName, csStaticObject.strDefaultPassword);//默认登录密码，来自 App.config 的 DefaultPassword
                    // If the login returns null, nothing is shown and the user stays on this page.
                    if (oLR != null)
                    {
                        csLoginToMain.UserID = oLR.result.userId;

                        NavigationService nav = NavigationService.GetNavigationService(this);
                        if (csStaticObject.bIsStudents)
                        {
                            Main oMain = new Main();
                            oMain.cpLeft.DataContext = oLR.result;
                            nav.Navigate(oMain);
                        }
                        else
                        {
                            Teacher_frm.Main oMain = new Teacher_frm.Main();
                            oMain.cpLeft.DataContext = oLR.result;
                            nav.Navigate(oMain);
                        }
                    }
                }
                else 
                {
                    MessageBox.Show("验证失败，请输入真实信息.");
                }
                this.txtGoNext.Cursor = Cursors.Arrow;
            }
            catch (Exception)
            {
                this.txtGoNext.Cursor = Cursors.Arrow;
                MessageBox.Show("登录失败,请检查网络连接.");
            }
            finally
            {
                // Also runs after the early returns for a missing district or school.
                oWait.Close();
                lStatus.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void txtTitle_Copy_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Hovering over the sign-in button swaps its image; MouseLeave restores the
                // original.
                this.txtGoNext.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\登录2.png")));
            }
            catch (Exception)
            {
                
            }
        }

        private void txtTitle_Copy_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                this.txtGoNext.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Login\登录1.png")));
            }
            catch (Exception)
            {
                
            }
        }

        private void txtDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection after a pick raises this again with no date.
            if (txtDate.SelectedDate == null) { return; }
            // Builds a year-month-day string without zero padding; for example, 5 March 2010
            // becomes "2010-3-5".
            txtBirthday.Text = txtDate.SelectedDate.Value.Date.Year.ToString() + "-" + txtDate.SelectedDate.Value.Date.Month.ToString() + "-" + txtDate.SelectedDate.Value.Date.Day.ToString();
        }

        private void Calendar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Copies the picked date on mouse-up, then hides the calendar and clears its selection
            // so that the next pick raises a new change.
            if (txtDate.SelectedDates.Count > 0)
            {   
                txtBirthday.Text = txtDate.SelectedDate.Value.Date.Year.ToString() + "-" + txtDate.SelectedDate.Value.Date.Month.ToString() + "-" + txtDate.SelectedDate.Value.Date.Day.ToString();
                txtDate.Visibility = System.Windows.Visibility.Hidden;
                txtDate.SelectedDates.Clear();
            }
        }

        /// <summary>
        /// Clicking the birthday label toggles the calendar's visibility.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (txtDate.Visibility == System.Windows.Visibility.Visible)
            {
                txtDate.Visibility = System.Windows.Visibility.Hidden;
            }
            else { txtDate.Visibility = System.Windows.Visibility.Visible; }
        }

        private void lSearch_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                this.lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Read\搜索2.png")));
            }
            catch (Exception)
            {
                
            }
        }

        private void lSearch_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                this.lSearch.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + @"Image\Read\搜索1.png")));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Works in two steps: the first click reveals an empty search box and focuses it; a second
        /// click runs the search with its text.
        /// </summary>
        private void lSearch_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (txtSearch.Visibility == System.Windows.Visibility.Hidden)
            {
                this.txtSearch.Visibility = System.Windows.Visibility.Visible;
                this.txtSearch.Text = "";
                this.txtSearch.Focus();
            }
            else
            {
                if (txtSearch.Text.Trim() == "")
                {
                    MessageBox.Show("请输入搜索信息。");
                    return;
                }
                // Searches schools by the trimmed text across all districts; the results are
                // narrowed below.
                entResponse oLT = csLoginToMain.GetSchoolBySearch(txtSearch.Text.Trim());
                entDistricts oDistricts = (entDistricts)this.txtCity.SelectedItem;//记录原有县区信息.
                if (oLT != null)
                {
                    if (oLT.result != null)
                    {
                        // Walks backwards so that RemoveAt does not shift entries not yet visited.
                        // For example, with district 3 selected, every school whose district is
                        // not 3 is removed.
                        for (int i = oLT.result.schools.Count - 1; i >= 0; i--)
                        {
                            //未选区县时保留所有搜索结果,选中学校后区县随之选中.
                            if (oDistricts != null && oLT.result.schools[i].district != oDistricts.id) { oLT.result.schools.RemoveAt(i); }
                        }
                        // The filtered list replaces txtSchool's items even if it is empty.
                        this.txtSchool.ItemsSource = oLT.result.schools;
                        if (this.txtSchool.Items.Count > 0)
                        {
                            // Selecting the first result raises txtSchool_SelectionChanged, which
                            // selects that school's district in txtCity.
                            txtSchool.SelectedIndex = 0;
                        }
                    }
                }
                // The search box is hidden after any search, whether or not results came back.
                this.txtSearch.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void txtSchool_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //通过学校对区县进行选择.
            entSchool oSchool = (entSchool)txtSchool.SelectedItem;
            // SelectedItem is null when the school list is replaced or nothing is selected, so the
            // district is then left as it is.
            if (oSchool == null) { return; }
            // Scans the loaded districts for the first one whose id matches the school's district;
            // if none matches, the district selection stays unchanged.
            for (int i = 0; i < this.txtCity.Items.Count; i++)
            {
                entDistricts oDistricts = (entDistricts)this.txtCity.Items[i];
                if (oDistricts != null)
                {
                    if (oDistricts.id == oSchool.district)
                    {
                        txtCity.SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        private void txtCity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
        }
    }
}
