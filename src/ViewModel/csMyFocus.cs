/*
 * Drives a paged list view inside one ScrollViewer that switches between four listings: the user's
 * classes, the readings of one chosen class, favorites, and family readings. InitMyClass,
 * InitNotMyClass and a click on a class item each reset the page to 1, swap a new panel into the
 * scroll viewer, and record the mode in nOperatortype. Each then starts a fetch with bIsFrist
 * true, so the page total and label are refreshed. Every fetch builds a URL from the static head,
 * user ID, keyword and page, calls csHttpHelper on a new thread, and posts the panel rebuild
 * through the Dispatcher. DoSearch, GoNext and GoBack reuse the stored mode, page, keyword and
 * class ID, so an Init method must run first to create the panel they draw into.
 */
using System; 
using System.Windows.Controls; 
using System.Threading; 
using System.Windows;

namespace SelroRex.ViewModel 
{ 
    /// <summary>  
    /// 我的关注处理类  
    /// </summary>  
    public class csMyFocus 
    { 
        /// <summary>
        /// Holds whichever panel the current mode shows; InitMyClass, StudentClick and
        /// InitNotMyClass each swap in a fresh panel.
        /// </summary>
        private ScrollViewer  oScrollView;
        /// <summary>
        /// Vertical panel shared by mode 3, favorites and family readings; StudentClick and
        /// InitNotMyClass each replace it with a new instance.
        /// </summary>
        private StackPanel spNotMyClass; 
        /// <summary>
        /// Current 1-based page; GoNext and GoBack clamp it to the range 1..nTotalPage, and every
        /// Init, class click and search resets it to 1.
        /// </summary>
        private int   npage = 1; 
        /// <summary>
        /// Page count from the last first-page fetch; a reported total of 0 is stored as 1, so the
        /// label never shows a total of 0.
        /// </summary>
        private int   nTotalPage = 1;
        /// <summary>
        /// Mode read by DoSearch, GoNext and GoBack: 0 is the class list, 3 is one class's
        /// readings, and any other value goes to GetParentAndCollectList, where 2 means favorites
        /// and the rest family readings.
        /// </summary>
        private int   nOperatortype;
        /// <summary>
        /// Panel for mode 0, created by InitMyClass with width 817.
        /// </summary>
        private WrapPanel   wpMyClass; 
        /// <summary>
        /// Tag text of the clicked class item, kept so search and paging in mode 3 query the same
        /// class.
        /// </summary>
        private string   strPoetryID = ""; 
        /// <summary>
        /// Escaped search text; each fetch copies it into its URL and then clears it, so it filters
        /// only the request right after DoSearch, and later page changes fetch unfiltered pages.
        /// </summary>
        private string   strKeyWord =""; 
        /// <summary>
        /// Shows the page as "page/total", e.g. "2/5".
        /// </summary>
        private Label   PageShow;

        /// <summary> 
        /// 构造函数 
        /// </summary> 
        /// <param name="oView">当前滚动条对象</param> 
        /// <param name="lPage">展示当前页码对象</param> 
        public csMyFocus(ScrollViewer oView,Label  lPage) 
        { 
            this.oScrollView = oView; 
             this.PageShow = lPage; 
        } 

        //初始化我的班级数据 
        /// <summary> 
        /// 获取我的班级数据 
        /// </summary> 
        /// <param name="bIsFrist">判断当前是否是刚进入时获取数据</param> 
        private void GetMyClass(bool  bIsFrist) 
        { 
            // The request runs on a new thread so the HTTP call does not block the caller; every
            // change to controls is posted back through the control's Dispatcher.
            Thread   oThread = new Thread(() =>
            { 
                try 
                { 
                    /// 构建获取我的班级数据地址 
                    string   strurl = Tool.csStaticObject.strTopListHead +Tool.csStaticObject.strUserID+ "/class/user.do?search="+strKeyWord 
                     + "&page=" + npage + "&size=20"; 
                    // The keyword is consumed here, after it has been copied into strurl.
                    strKeyWord = ""; 
                    Entity.entResponse oRes = new Entity.entResponse(); 
                    Entity.entAttestationResponse oAttesRes = null; 
                    // 通过httpget请求当前地址 获取返回结果（JSON对象） 
                    oRes = Tool.csHttpHelper.GetEntityObject<SelroRex.Entity.entResponse>(strurl, oRes, ref oAttesRes); 
                    // When the helper fills oAttesRes, its result text is shown and the thread
                    // returns before any panel is touched.
                    if (oAttesRes != null) 
                    { 
                        MessageBox.Show(oAttesRes.result); 
                        return; 
                    } 

                    // Only first-page loads refresh the total; paging calls pass false and keep
                    // the earlier total. Example: totalPage 4 with npage 1 shows "1/4"; totalPage
                    // 0 shows "1/1".
                    if (bIsFrist) 
                    { 
                        // 更新下一页(跳转到下一页隐藏,下一页可用)  
                        int  nleng = oRes.result.totalPage == 0 ? 1 : oRes.result.totalPage; 
                        this.nTotalPage = nleng;
                        this.PageShow.Dispatcher.BeginInvoke(new Action(() => 
                        { 
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }), null); 
                    } 
                    // The lambda reads wpMyClass when it runs on the UI thread, so it draws into
                    // whichever panel is current at that moment.
                    this.wpMyClass.Dispatcher.BeginInvoke(new Action(() => 
                    { 
                        try
                        { 
                        //解析返回结果数据  创建label  img    模仿ctlJoinClassItem 类 
                        wpMyClass.Children.Clear();
                        // 绘制当前用户 
                        Label   LUserName = new Label(); 
                        // A width of 815 in the 817-wide panel leaves no room beside the header,
                        // so the class items wrap onto the rows below it.
                        LUserName.Width = 815; 
                        LUserName.HorizontalContentAlignment = HorizontalAlignment.Center; 
                        LUserName.VerticalContentAlignment = VerticalAlignment.Center; 
                        LUserName.FontSize = 16; 
                        LUserName.Foreground = System.Windows.Media.Brushes.Gray;
                        // The header text is the first item's school and class names plus the
                        // overall total in parentheses; with an empty list the label is still
                        // added but stays blank.
                        if (oRes.result.list.Count > 0)
                        { 
                             LUserName.Content = oRes.result.list[0].schoolName + oRes.result.list[0].className + "(" 
                                         + oRes.result.total + ")"; 
                        }
                         this.wpMyClass.Children.Add(LUserName); 
                        //循环绘制可以点击的班级括号中 为亲子诵读条数 
                        for (int   nLoop = 0; nLoop < oRes.result.list.Count; nLoop++)
                        { 
                             // Each ctlStudentObj is bound to one list entry; a click on its
                             // txtTop label opens that class's readings through StudentClick,
                             // which reads the label's Tag.
                             Control.ctlStudentObj oCtl = new Control.ctlStudentObj(); 
                             oCtl.DataContext = oRes.result.list[nLoop]; 
                             oCtl.txtTop.MouseLeftButtonUp += StudentClick ; 
                             this.wpMyClass.Children.Add(oCtl ); 
                        } 
                    } 
                    catch(Exception)
                        { 
                        } 
                    }), null); 

                }
                catch (Exception)
                { 
                    }  
                }
                ); 
                // 开启Thread 
                oThread.Start(); 
        }

        //当选择某个班级的时候 
        private void GetListByID(bool  bIsFrist, string strID) 
        { 
            // Unlike the other fetches, the URL is built and the keyword cleared on the calling
            // thread before the worker starts; strID is the class user ID taken from the clicked
            // item's Tag.
            string strurl = Tool.csStaticObject.strTopListHead +Tool.csStaticObject.strUserID + "/class/userPoetry.do?classUserId="+strID+ "&search="+strKeyWord 
                     + "&page=" + npage + "&size=10";
            strKeyWord = ""; 
            Thread   oThread = new Thread(() => 
            { 
                try 
                {
                Entity.entResponse oRes = new Entity.entResponse(); 
                Entity.entAttestationResponse oAttesRes = null; 
            
                oRes = Tool.csHttpHelper.GetEntityObject<SelroRex.Entity.entResponse>(strurl, oRes, ref oAttesRes); 
                if (oAttesRes != null) 
                { 
                    MessageBox.Show(oAttesRes.result); 
                    return; 
                } 

                if (bIsFrist) 
                { 
                    // 更新下一页(跳转到下一页隐藏,下一页可用)  
                    int  nleng = oRes.result.totalPage == 0 ? 1 : oRes.result.totalPage; 
                    // The page total is stored only on the first load of this class, as in
                    // GetMyClass.
                    this.nTotalPage = nleng; 
                    this.PageShow.Dispatcher.BeginInvoke(new Action(() =>
                    { 
                        this.PageShow.Content = npage + "/" + nTotalPage; 
                    }), null); 
                } 
                // Clears and redraws the panel on the UI thread; an exception while drawing is
                // swallowed and stops the remaining items.
                this.spNotMyClass.Dispatcher.BeginInvoke(new Action(() =>
                { 
                    try 
                    {
                        //解析返回结果数据》》直接循环绘制 
                        spNotMyClass.Children.Clear();
                        for (int   nLoop = 0; nLoop < oRes.result.list.Count; nLoop++) 
                        { 
                             // Class readings reuse ctlMyCollectItem without a close button; a
                             // click on the title opens the full poem through CityTopItemClick.
                             Control.ctlMyCollectItem   oCtl = new Control.ctlMyCollectItem();
                             oCtl.DataContext = oRes.result.list[nLoop]; 
                             oCtl.txtTop.MouseLeftButtonUp += CityTopItemClick; 
                             this.spNotMyClass.Children.Add(oCtl ); 
                        }
            } 
            catch (Exception) 
            {
                }
            }), null); 
                 } 
                catch (Exception)
                {
                } 
            } 
                );
            // 开启Thread 
            oThread.Start(); 
        }

        //获取亲子诵读列表和我的收藏 
        private void GetParentAndCollectList( bool bIsFrist, int nType)
        { 
            Thread  oThread = new Thread(() => 
            { 
                try
                {
                    // nType 2 selects favorites from favorite.do; any other value loads family
                    // readings from family.do.
                    if (nType == 2)
                    { 
                        //我的收藏
                        string  strurl = Tool.csStaticObject.strTopListHead + Tool.csStaticObject.strUserID + "/personal/favorite.do?search="+strKeyWord 
                            + "&page=" + npage + "&size=10"; 
                        strKeyWord = ""; 
                        Entity.entResponse  oRes = new Entity.entResponse(); 
                        Entity.entAttestationResponse  oAttesRes = null; 
                        oRes = Tool.csHttpHelper.GetEntityObject<SelroRex.Entity.entResponse>(strurl, oRes, ref oAttesRes); 
                        if (oAttesRes != null) 
                        { 
                             MessageBox.Show(oAttesRes.result); 
                             return; 
                        } 
                        if (bIsFrist) 
                        { 
                             // 更新下一页(跳转到下一页隐藏,下一页可用)  
                             int  nleng = oRes.result.totalPage == 0 ? 1 : oRes.result.totalPage; 
                             this.nTotalPage = nleng; 
                             this.PageShow.Dispatcher.BeginInvoke(new Action(() => 
                             {
                                PageShow.Content = npage + "/" + nTotalPage; 
                            }), null); 
                        } 
                        this.spNotMyClass.Dispatcher.BeginInvoke(new Action(() => 
                        { 
                            try 
                            { 
                                spNotMyClass.Children.Clear();
                                //解析返回结果数据》》直接循环绘制 
                                for (int nLoop = 0; nLoop < oRes.result.list.Count; nLoop++) 
                                { 
                                    Control.ctlMyCollectItem   oCtl = new Control.ctlMyCollectItem();
                                    // Favorites get a visible close label that deletes through
                                    // DeleteCollect.
                                    oCtl.lClose.MouseLeftButtonUp += DeleteCollect;
                                    oCtl.lClose.Visibility = Visibility.Visible;
                                    oCtl.DataContext = oRes.result.list[nLoop];
                                    oCtl.txtTop.MouseLeftButtonUp += CityTopItemClick;
                                    this.spNotMyClass.Children.Add(oCtl );
                                 } 
                            } 
                            catch(Exception)
                            { 
                            } 
                            }), null); 
                    } 
                    else 
                    { //亲子诵读  家长风采 
                        string   strurl = Tool.csStaticObject.strTopListHead +Tool.csStaticObject.strUserID 
                            + "/personal/family.do?search="+strKeyWord 
                            + "&page=" + npage + "&size=10"; 
                        strKeyWord = ""; 
                        Entity.entResponse oRes = new Entity.entResponse(); 
                        Entity.entAttestationResponse oAttesRes = null; 
                        oRes = Tool.csHttpHelper.GetEntityObject<SelroRex.Entity.entResponse>(strurl, oRes, ref oAttesRes); 
                        if (oAttesRes != null) 
                        { 
                            MessageBox.Show(oAttesRes.result); 
                            return; 
                        } 

                        if (bIsFrist) 
                        { 
                            // 更新下一页(跳转到下一页隐藏,下一页可用)  
                            int nleng = oRes.result.totalPage == 0 ? 1 : oRes.result.totalPage; 
                            this.nTotalPage = nleng; 
                            this.PageShow.Dispatcher.BeginInvoke(new Action(() => 
                            {
                                this.PageShow.Content = npage + "/" + nTotalPage; 
                            }), null); 
                        } 
                        this.spNotMyClass.Dispatcher.BeginInvoke(new Action(() => 
                        { 
                            try 
                            { 
                                spNotMyClass.Children.Clear();
                                //解析返回结果数据》》直接循环绘制 
                                for (int   nLoop = 0; nLoop < oRes.result.list.Count; nLoop++)
                                { 
                                     Control.ctlMyCollectItem   oCtl = new Control.ctlMyCollectItem(); 
                                     // Family readings hide the like and count labels and reuse
                                     // lStudent and lSchool for the reading info and its time.
                                     oCtl.lZan.Visibility = Visibility.Hidden;
                                     oCtl.lCount.Visibility = Visibility.Hidden;
                                     oCtl.lStudent.Content = "诵读：" + oRes.result.list[nLoop].info;
                                     // The time is cut at its last colon, so "10:15:30" becomes
                                     // "10:15"; a value with no colon makes Substring throw, and
                                     // the catch ends the loop so later items are not added.
                                     oCtl.lSchool.Content = oRes.result.list[nLoop].chantTime.Substring(0, oRes.result.list[nLoop].chantTime.LastIndexOf(":"));
                                     oCtl.DataContext = oRes.result.list[nLoop];
                                     oCtl.txtTop.MouseLeftButtonUp += CityTopItemClick;
                                     // This close label deletes through DeleteChant instead of
                                     // DeleteCollect.
                                     oCtl.lClose.MouseLeftButtonUp += DeleteChant;
                                     oCtl.lClose.Visibility = Visibility.Visible;
                                        this.spNotMyClass.Children.Add(oCtl);
                                    } 
                                    }
                                    catch(Exception)
                                    { 
                                    } 
                                }), null);
                        
                    } 
                }
                catch(Exception)
                { 
                } 
            } 
                );
            // 开启Thread 
            oThread.Start();
        } 
        #region //删除事件 
        /// <summary> 
        /// 删除亲子诵读 
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void  DeleteChant(object  sender, System.Windows.Input.MouseButtonEventArgs e)
        { 
            try 
            { 
                // The sender Label sits in a Grid whose parent is the ctlMyCollectItem, so two
                // Parent hops reach the item and its bound entPoetry; any other layout makes a
                // cast throw, and the catch ignores the click.
                Control.ctlMyCollectItem cObj = (Control.ctlMyCollectItem)(((System.Windows.Controls.Label)sender).Parent as System.Windows.Controls.Grid).Parent; 
                Entity.entPoetry oPoetry = (Entity.entPoetry)cObj.DataContext; 
                // Uses the Windows Forms message box; only OK goes on to the request.
                if (System.Windows.Forms.MessageBox.Show("确定删除亲子诵读吗？", "删除确认", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK) 
                { 
                    // The delete request runs on the calling thread and uses strBingHead, not
                    // strTopListHead.
                    string strurl = Tool.csStaticObject.strBingHead + Tool.csStaticObject.strUserID + "/delete.do?chantId=" + oPoetry.id; 
                    Entity.entResponse oRes = new Entity.entResponse(); 
                    Entity.entAttestationResponse oAttesRes = null; 
                    oRes = Tool.csHttpHelper.GetEntityObject<SelroRex.Entity.entResponse>(strurl, oRes, ref oAttesRes); 
                    if (oAttesRes != null) 
                    { 
                        MessageBox.Show(oAttesRes.result); 
                        return; 
                    } 
                    // On success the item is only collapsed; the page is not fetched again, so the
                    // page label and the other items stay as they were loaded.
                    cObj.Visibility = Visibility.Collapsed; 
                } 
            } 
            catch (Exception)
            {} 
        } 

        private void DeleteCollect(object sender, System.Windows.Input.MouseButtonEventArgs e)
        { 
            try
            { 
                Control.ctlMyCollectItem cObj = (Control.ctlMyCollectItem)(((System.Windows.Controls.Label)sender).Parent as System.Windows.Controls.Grid).Parent; 
                Entity.entPoetry oPoetry = (Entity.entPoetry)cObj.DataContext; 
                if (System.Windows.Forms.MessageBox.Show("确定删除我的收藏吗？", "删除确认", System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                { 
                    // The favorites delete uses strFavoriteHead and the chant ID of the bound
                    // entry.
                    string   strurl = Tool.csStaticObject.strFavoriteHead + Tool.csStaticObject.strUserID + "/favorite/delete.do?chantId=" + oPoetry.id; 
                    Entity.entResponse oRes = new Entity.entResponse(); 
                    Entity.entAttestationResponse oAttesRes = null; 
                    oRes = Tool.csHttpHelper.GetEntityObject<SelroRex.Entity.entResponse>(strurl, oRes, ref oAttesRes); 
                    if (oAttesRes != null)
                    { 
                         MessageBox.Show(oAttesRes.result); 
                         return; 
                    } 
                    cObj.Visibility = System.Windows.Visibility.Collapsed;
                } 
            } 
            catch(Exception) 
            {} 
        } 
        #endregion

                //初始化我的班级主页面 
        /// <summary> 
        /// 初始化我的班级 
        /// </summary> 
        public void InitMyClass() 
        { 
            try 
            { 
                // Mode 0; the new WrapPanel replaces whatever the scroll viewer showed, and
                // GetMyClass(true) recounts the total.
                this.nOperatortype = 0; 
                this.npage = 1; 
                this.wpMyClass = new WrapPanel(); 
                this.wpMyClass.Width = 817; 
                this.wpMyClass.Background = System.Windows.Media.Brushes.White; 
                this.oScrollView.Content = this.wpMyClass; 
                GetMyClass(true); 
            } 
            catch (Exception)
                 {} 
        } 

        /// <summary> 
        /// 选中班级 班级下所有亲子诵读列表 
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void StudentClick(object  sender, System.Windows.Input.MouseButtonEventArgs e) 
        {
         try
                 { 
                    // Mode 3; the class user ID from the clicked label's Tag is stored so later
                    // searches and page changes can reuse it.
                    this.nOperatortype = 3; 
                    this.npage = 1; 
                    this.spNotMyClass = new StackPanel();
                    this.spNotMyClass.Background = System.Windows.Media.Brushes.White; 
                    this.oScrollView.Content = this.spNotMyClass; 
                    strPoetryID = ((System.Windows.Controls.Label)sender).Tag.ToString(); 
                    GetListByID(true, strPoetryID); 
                 } 
            catch (Exception) { } 
        } 

        /// <summary> 
        /// 初始化亲子诵读和我的收藏 
        /// </summary> 
        /// <param name="nType"></param> 
        public void InitNotMyClass(int  nType)
        { 
            try 
            { 
                // nType becomes the mode, so callers pass 2 for favorites and a value other than 0
                // or 3 for family readings, because 0 and 3 would send later searches and paging
                // to the class paths.
                this.nOperatortype = nType; 
                this.npage = 1; 
                this.spNotMyClass = new StackPanel(); 
                this.spNotMyClass.Background = System.Windows.Media.Brushes.White; 
                this.oScrollView.Content = this.spNotMyClass; 
                GetParentAndCollectList(true, nType); 
             } 
            catch (Exception) { } 
        }

        /// <summary> 
        /// 查询方法 
        /// </summary> 
        /// <param name="KeyWord">关键字</param>
        public void  DoSearch(string KeyWord) 
        { 
            try 
            {
                // A search restarts at page 1 and passes true so the total is recounted for the
                // filtered results.
                this.npage = 1;
                // EscapeDataString percent-encodes the keyword for the query string; a null
                // keyword throws, and the catch silently drops the search.
                this.strKeyWord = Uri.EscapeDataString(KeyWord);
                // Re-runs the fetch for the current mode, with the class ID kept from StudentClick
                // in mode 3.
                if (nOperatortype == 0) 
                {
                    // 班级
                    GetMyClass(true);
                } else if (nOperatortype == 3) 
                {
                    // 亲子诵读
                    GetListByID(true, strPoetryID);
                } else {
                    // 我的收藏，我的亲子诵读
                    GetParentAndCollectList(true, nOperatortype);
                }
            } 
            catch (Exception)
            {}
        } 
        #region 前进后退处理
        /// <summary>
        /// 前进方法
        /// </summary>
        public void GoNext()
        {
        try
        {
        // Example: on page 3 of 3, npage becomes 4, exceeds the total, is set back to 3, and
        // nothing is fetched.
        npage++; 
        if (nTotalPage < npage) 
        { 
                                npage = nTotalPage; 
                                return; 
        }
        // The label changes before the fetch starts and uses the total stored by the last
        // first-page load.
        PageShow.Content = npage +"/"+ nTotalPage;
        if (nOperatortype == 0) 
        {
        // 班级 
        GetMyClass(false);

        } 
        else  if (nOperatortype == 3) 
        { 
                    //亲子诵读 
                    GetListByID(false, strPoetryID); 
        } 
        else
        { 
                    //我的收藏，我的亲子诵读 
                    GetParentAndCollectList(false, nOperatortype); 
        } 
        } 
        catch(Exception)
        {} 
        } 

        /// <summary> 
        /// 后退方法 
        /// </summary> 
        public void GoBack()
        { 
        try
        {
        // Example: on page 1, npage drops to 0, is reset to 1, and nothing is fetched.
        npage--; 
        if (npage <1)
        { 
                    npage = 1; 
                    return; 
        } 
        // The label changes before the fetch starts; the fetch passes false, so the total stays as
        // stored.
        PageShow.Content = npage + "/" + nTotalPage;
        if (nOperatortype == 0) 
        {
            // 班级
            GetMyClass(false);
        } 
        else  if (nOperatortype == 3)
        { 
                    //亲子诵读 
                    GetListByID(false, strPoetryID);
        }
        else
        { 
                    //我的收藏，我的亲子诵读 
                    GetParentAndCollectList(false, nOperatortype); 
        } 
        } 
        catch(Exception)
        {} 
        }
        
        #endregion
        

        /// <summary> 
        /// 完整显示古诗信息 
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private  void  CityTopItemClick(object  sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try 
            {
                Form.frmShowPoetry   oForm = new Form.frmShowPoetry(); 
                // Same two-hop Parent walk as the delete handlers; the dialog gets the item's
                // DataContext, and ShowDialog blocks until it closes.
                Control.ctlMyCollectItem   cObj = (Control.ctlMyCollectItem)(((System.Windows.Controls.Label)sender).Parent as System.Windows.Controls.Grid).Parent; 
                oForm.DataContext = cObj.DataContext; 
                oForm.ShowDialog(); 
            } 
            catch (Exception) { } 
        } 
    } 
} 
