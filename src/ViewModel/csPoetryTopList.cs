/*
 * Loads paged lists of poetry entries and rankings from a web service and shows them as item
 * controls in a WPF StackPanel, with a Label showing "page/total". Each loader builds a query URL
 * from shared fields: the page number, the URL-escaped keyword and, in two modes, an id. It
 * fetches the response on a new background thread, then posts the control-building work to the
 * panel's Dispatcher. The public Init methods and the item click handlers choose a mode in
 * nOperatortype and reset the page to 1, and GoNext, GoBack and DoSearch read that mode to call
 * the matching loader again. Clicking an entry opens a dialog, while clicking a score-ranking row
 * or a poem in the GetPoetryList view loads that user's entries or that poem's ranking into the
 * same panel.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Form;
using SelroRex.Tool;
using SelroRex.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace SelroRex.ViewModel
{
    /// <summary>
    /// One instance drives one panel, and its fields carry the mode, page, keyword and id between
    /// calls. GoNext and GoBack write PageShow.Content directly, so they must be called on the UI
    /// thread.
    /// </summary>
    public class csPoetryTopList
    {
        private ScrollViewer oViewer;
        private WrapPanel oShowEveryPeotry;
        /// <summary>
        /// Target panel. Every loader clears it and refills it with one control per returned item,
        /// and does so only inside a Dispatcher callback.
        /// </summary>
        private StackPanel oTopList;
        /// <summary>
        /// Shows the current page and the total, for example "2/7". First-page loads write it
        /// through the dispatcher, and GoNext and GoBack write it directly.
        /// </summary>
        private Label PageShow;
        /// <summary>
        /// Selects which loader paging and search repeat, using values 0 to 5. It is 0 until a mode
        /// is set, so paging before any Init call repeats the recommended list.
        /// </summary>
        private int nOperatortype;

        /// <summary>
        /// 搜索框隐藏事件委托
        /// </summary>
        public event SearchHide EvtSearchHide;
        /// <summary>
        /// Raised only by ScoreClick, just before it switches the panel to one user's entries. It
        /// carries no arguments.
        /// </summary>
        public delegate void SearchHide();

        /// <summary>
        /// 1-based page sent as page=. GoNext and GoBack keep it between 1 and nTotalPage, and each
        /// mode change or search resets it to 1.
        /// </summary>
        private int npage = 1;
        /// <summary>
        /// DoSearch stores it already URL-escaped. Most loaders clear it right after building their
        /// URL, so a keyword reaches one request only. getCityTop leaves it set.
        /// </summary>
        public string strKeyWord = "";
        /// <summary>
        /// Set only by first-page loads, from the server's totalPage limited to the range 1 to 10.
        /// GoNext stops at this value.
        /// </summary>
        private int nTotalPage = 1;//总页数
        /// <summary>
        /// Holds the id the current mode is scoped to: a user id in mode 3 (from ScoreClick or
        /// InitUserPoetry) or a poem id in mode 5 (from OnePoetryTopListClick).
        /// </summary>
        private string strPoetryID = "";
        /// <summary>
        /// Only the list panel and the page label are wired here. Nothing is loaded until an Init
        /// method, ScoreTopList or GetPoetryList runs.
        /// </summary>
        public csPoetryTopList(StackPanel oPanel, Label txtPage)
        {
            oTopList = oPanel;
            PageShow = txtPage;
        }

        /// <summary>
        /// 获取作品列表
        /// </summary>
        /// <param name="bIsFrst">是否第一页 true</param>
        private void getCityTop(bool bIsFrst,bool ShowTop=true)
        {

            // Each call starts a new thread and returns at once. If two calls overlap, both
            // render, and the page from the callback that runs last stays in the panel.
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取排名
                try
                {
                    // Recommended-entries URL. strKeyWord is read but not cleared here, so after a
                    // search in mode 0 the keyword stays in effect for GoNext and GoBack, and is
                    // also sent by whichever loader runs next.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/recommend/userPoetry.do?search="
                       + strKeyWord + "&page=" + npage + "&size=10";

                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    // The helper reports failure through outErrRes, which is checked before the
                    // response is used.
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    // On an error the server message is shown and the method returns before the
                    // label or panel is touched, so the panel keeps the previous page.
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    if (bIsFrst == true)
                    {
                        // Limits the page count to 1..10: a totalPage of 0 gives 1, 25 gives 10,
                        // and 7 stays 7. With size=10, paging reaches at most the first 100
                        // entries.
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        // The label belongs to the UI thread, so it is updated through its
                        // Dispatcher and not from this worker thread.
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    // The controls must be created and added on the UI thread, so this work is
                    // wrapped in a lambda that captures the response and reads it there.
                    xx = () =>
                    {
                        try
                        {
                            // Cleared first so the panel holds only the current page's items.
                            oTopList.Children.Clear();
                            ctlRecommendItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                oNewItem = new ctlRecommendItem();
                                // These items bind to the nested userPoetry object, while the
                                // other loaders bind the whole list element. The teacher name is
                                // set on the label directly.
                                oNewItem.DataContext = oentattRes.result.list[i].userPoetry;

                                //label对象
                                oNewItem.lTeacher.Content = oentattRes.result.list[i].teacherInfo.name;

                                // Clicking the title opens the bound entry in a modal dialog
                                // through valueableItemClick.
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(valueableItemClick);
                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    };


                    // Queued rather than run here. An exception inside the lambda is caught by its
                    // own catch, and any items already added stay in the panel.
                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }


        /// <summary>
        /// 获取单个作品排行榜
        /// </summary>
        /// <param name="bIsFrst"></param>
        /// <param name="strID"></param>
        private void GetOnePoetryTop(bool bIsFrst, string strID)
        {
            // The mode is set before the thread starts. Paging in mode 5 calls this method again
            // for the same poem.
            nOperatortype = 5;
            // Same fetch-then-dispatch pattern as getCityTop, for the ranking of one original
            // poem.
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取排名
                try
                {
                    // The poem id is sent as originalPoetryId, and the keyword filters within that
                    // poem's ranking.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/ranking/userPoetry.do?originalPoetryId=" + strID
                    + "&search="
                        + strKeyWord + "&page=" + npage + "&size=10";
                    // Cleared right after use, so the keyword applies to this request only. The
                    // next GoNext or GoBack fetches without it.
                    strKeyWord = "";

                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    if (bIsFrst == true)
                    {
                        // Uses the same 1..10 limit; it applies only on first-page loads from
                        // OnePoetryTopListClick or DoSearch.
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    xx = () =>
                    {
                        try
                        {
                            oTopList.Children.Clear();
                            ctlMyCollectItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                // The rank continues across pages: on page 3, i = 0 gives
                                // (3-1)*10+1 = 21.
                                oNewItem = new ctlMyCollectItem();

                                //排行
                                oNewItem.lNum.Content = (npage - 1) * 10 + (i + 1);
                                //label对象
                                oNewItem.DataContext = oentattRes.result.list[i];
                                // These rows are ctlMyCollectItem controls, so CityTopItemClick
                                // opens the entry dialog.
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(CityTopItemClick);

                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    };


                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }

        /// <summary>
        /// 获取学校的排名 
        /// </summary>
        public void InitProvinceTop()
        {
            // Mode 0 with a first-page load, so the page count and label are reset. The try covers
            // only the call that starts the thread; failures in the request are caught on that
            // thread.
            nOperatortype = 0;
            try
            {
                npage = 1;
                getCityTop(true);
            }
            catch (Exception ex)
            {

            }


        }

        /// <summary>
        /// 初始化市排名
        /// </summary>
        public void InitCityTop()
        {
            // Mode 2 loads the all.do ranking from page 1.
            nOperatortype = 2;
            try
            {
                npage = 1;
                GetCityTopList(true);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Shared by every ctlMyCollectItem row. It walks up from the clicked txtTop label, so the
        /// label's parent must be a Grid whose parent is the item control, or the casts throw;
        /// there is no catch here. The modal dialog gets the row's DataContext, so it shows the
        /// same object the row is bound to.
        /// </summary>
        private void CityTopItemClick(object sender, MouseButtonEventArgs e)
        {
            Label temp = (Label)sender;
            ctlMyCollectItem tmp = (ctlMyCollectItem)((Grid)(temp.Parent)).Parent;
            frmShowOthersPoetry frmTemp = new frmShowOthersPoetry();
            frmTemp.DataContext = tmp.DataContext;
            frmTemp.ShowDialog();
        }

        /// <summary>
        /// Same parent walk as CityTopItemClick, for ctlRecommendItem rows. Their DataContext is
        /// the nested userPoetry object set in getCityTop.
        /// </summary>
        private void valueableItemClick(object sender, MouseButtonEventArgs e)
        {
            Label temp = (Label)sender;
            ctlRecommendItem tmp = (ctlRecommendItem)((Grid)(temp.Parent)).Parent;
            frmShowOthersPoetry frmTemp = new frmShowOthersPoetry();
            frmTemp.DataContext = tmp.DataContext;
            frmTemp.ShowDialog();
        }

        /// <summary>
        /// 获取最新列表
        /// </summary>
        /// <param name="bIsFrst">是否第一页 true</param>
        public void GetPoetryList(bool bIsFrst)
        {

            // Public and sets no mode, so GoNext and GoBack afterwards repeat whatever mode was
            // set before, not this list. Picking an entry here switches to mode 5 through
            // OnePoetryTopListClick.
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取排名
                try
                {
                    // grade and typeId are sent empty; only the keyword and the page filter the
                    // poem list.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/ranking/poetry.do?grade=&typeId=&search=" + strKeyWord + "&page=" + npage + "&size=10";
                    strKeyWord = "";

                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    if (bIsFrst == true)
                    {
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    xx = () =>
                    {
                        try
                        {
                            oTopList.Children.Clear();
                            ctlMyCollectItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                oNewItem = new ctlMyCollectItem();

                                // This view hides the count and like labels of each row.
                                oNewItem.lCount.Visibility = Visibility.Hidden;
                                oNewItem.lZan.Visibility = Visibility.Hidden;
                                //label对象
                                oNewItem.DataContext = oentattRes.result.list[i];
                                // A click here opens no dialog. It loads that poem's ranking into
                                // this same panel.
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(OnePoetryTopListClick);

                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    };


                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }

        private void GetCityTopList(bool bIsFrst)
        {

            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取城市排名
                try
                {
                    // The all.do ranking for mode 2. Like most loaders, it clears the keyword
                    // after building the URL.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/ranking/all.do?search="
                       + strKeyWord + "&page=" + npage + "&size=10";
                    strKeyWord = "";

                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    if (bIsFrst == true)
                    {
                        // This uses the same 1..10 limit on the page count. It applies only when
                        // bIsFrst is true.
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    xx = () =>
                    {
                        try
                        {
                            oTopList.Children.Clear();
                            ctlMyCollectItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                oNewItem = new ctlMyCollectItem();

                                //label对象
                                oNewItem.lSchool.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left; 

                                oNewItem.DataContext = oentattRes.result.list[i];
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(CityTopItemClick);

                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    };


                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }

        private void GetNewestList(bool bIsFrst)
        {

            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取排名
                try
                {
                    // Newest entries for mode 1, loaded first by InitPoetryList.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/new/userPoetry.do?search="
                        + strKeyWord + "&page=" + npage + "&size=10";
                    strKeyWord = "";

                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    if (bIsFrst == true)
                    {
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    xx = () =>
                    {
                        try
                        {
                            oTopList.Children.Clear();
                            ctlMyCollectItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                // Rendering matches GetCityTopList: left-aligned school label,
                                // whole element as DataContext, and a click opens the dialog.
                                oNewItem = new ctlMyCollectItem();
                                //label对象
                                oNewItem.lSchool.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left; 

                                oNewItem.DataContext = oentattRes.result.list[i];
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(CityTopItemClick);

                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    };


                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }

        /// <summary>
        /// 获取积分排行榜
        /// </summary>
        /// <param name="bIsFrst">是否第一页 true</param>
        private void GetScoreTopList(bool bIsFrst,bool ShowTop = true, int nWeekType= 0)
        {

            // GoNext, GoBack and DoSearch call this with only bIsFrst, so ShowTop takes its
            // default of true and the rows are numbered.
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取排名
                try
                {
                    // Score ranking URL. The keyword is cleared after use, as in most loaders.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/ranking/score.do?search="
                        + strKeyWord + "&page=" + npage + "&size=10";
                    strKeyWord = "";

                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    //总页数
                    if (bIsFrst == true)
                    {
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    xx = () =>
                    {
                        try
                        {
                            oTopList.Children.Clear();
                            ctlScoreTopItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                oNewItem = new ctlScoreTopItem();

                                // With ShowTop the rank continues across pages (page 2, i = 4
                                // gives 15). Otherwise the rank label is hidden, which keeps its
                                // space in the layout.
                                if (ShowTop)
                                {
                                    //排行
                                    oNewItem.lNum.Content = (npage - 1) * 10 + (i + 1);
                                }
                                else
                                {
                                    oNewItem.lNum.Visibility = Visibility.Hidden;
                                }

                                // Each row binds the whole list element. ScoreClick later reads it
                                // back as entPoetry to get userId.
                                oNewItem.DataContext = oentattRes.result.list[i];

                                //积分
                                oNewItem.lCount.Content = oentattRes.result.list[i].score;

                                //教师点击事件
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(ScoreClick);


                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {

                        }
                    };


                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }

        /// <summary>
        /// 作品积分选择更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void WeekTopChange(object sender, SelectionChangedEventArgs e)
        {
            // The sender must be a ComboBox. This reloads the score ranking at the current npage
            // and keyword with bIsFrst false, so nTotalPage, the label and nOperatortype stay
            // unchanged.
            ComboBox temp = (ComboBox)sender;
            GetScoreTopList(false, true, temp.SelectedIndex);
        }
        /// <summary>
        /// 获取教师作品列表
        /// </summary>
        /// <param name="bIsFrst"></param>
        /// <param name="strID"></param>
        private void GetScoreItemInfo(bool bIsFrst, string strID)
        {
            // Loads one user's entries for mode 3. The id comes from strPoetryID in every caller.
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                #region 获取单个教师作品
                try
                {
                    // The user id is sent as targetUserId, so search and paging stay within that
                    // user's entries.
                    string strser = csStaticObject.strTopListHead + csStaticObject.strUserID + "/user/userPoetry.do"
                   + "?targetUserId=" + strID +
                    "&search=" + strKeyWord + "&page=" + npage + "&size=10";
                    strKeyWord = "";
                    entResponse oentattRes = new entResponse();
                    entAttestationResponse outErrRes = null;
                    oentattRes = csHttpHelper.GetEntityObject<entResponse>(strser, oentattRes, ref outErrRes);
                    #region http错误处理
                    if (outErrRes != null)
                    {
                        MessageBox.Show(outErrRes.result);
                        return;
                    }

                    #endregion

                    Action xx;
                    if (bIsFrst == true)
                    {
                        nTotalPage = (oentattRes.result.totalPage == 0) ? 1 : (oentattRes.result.totalPage > 10 ? 10 : oentattRes.result.totalPage);
                        this.PageShow.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.PageShow.Content = npage + "/" + nTotalPage;
                        }));
                    }



                    xx = () =>
                    {
                        try
                        {
                            oTopList.Children.Clear();
                            ctlMyCollectItem oNewItem;
                            for (int i = 0; i < oentattRes.result.list.Count; i++)
                            {
                                oNewItem = new ctlMyCollectItem();

                                //label对象
                                oNewItem.DataContext = oentattRes.result.list[i];

                                // The count and like labels are hidden for a single user's list.
                                oNewItem.lCount.Visibility = Visibility.Hidden;
                                oNewItem.lZan.Visibility = Visibility.Hidden;
                                // Rows open the entry dialog on click, like the other
                                // ctlMyCollectItem lists.
                                oNewItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(CityTopItemClick);

                                oTopList.Children.Add(oNewItem);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    };


                    oTopList.Dispatcher.BeginInvoke(xx);

                }
                catch (Exception ex)
                {

                }

                #endregion
            });

            thTemp.Start();
        }

        /// <summary>
        /// 获取作品列表
        /// </summary>
        public void InitPoetryList()
        {
            // Mode 1: newest entries, starting from page 1.
            nOperatortype = 1;
            try
            {
                npage = 1;
                GetNewestList(true);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 获取某个用户的作品列表，翻页和搜索都在这个用户的作品中进行
        /// </summary>
        /// <param name="strID">用户id</param>
        protected void InitUserPoetry(string strID)
        {
            // Mode 3 for the given user, with strPoetryID keeping the id for paging and search.
            // There is no try here, so an exception from starting the load reaches the caller.
            nOperatortype = 3;
            npage = 1;
            strPoetryID = strID;
            GetScoreItemInfo(true, strPoetryID);
        }

        public void ScoreTopList()
        {
            // Mode 4, first page, with numbered rows; 0 is passed as nWeekType.
            nOperatortype = 4;
            try
            {
                npage = 1;
                GetScoreTopList(true, true, 0);
            }
            catch (Exception ex)
            {

            }
        }

        private void ScoreClick(object sender, MouseButtonEventArgs e)
        {
            // The mode, page and strPoetryID change before the id is checked, so a row with an
            // empty userId leaves mode 3 set with an empty id and loads nothing.
            nOperatortype = 3;
            try
            {
                npage = 1;
                Label temp = (Label)sender;
                // Same Label-to-Grid-to-item walk as the other handlers. A different tree shape
                // throws here and is caught below.
                ctlScoreTopItem tmp = (ctlScoreTopItem)((Grid)(temp.Parent)).Parent;
                entPoetry model = (entPoetry)tmp.DataContext;
                strPoetryID = model.userId;
                if (strPoetryID != "")
                {
                    if (EvtSearchHide != null)
                    {
                        // Listeners are notified before the load starts. With no subscriber, the
                        // event is skipped.
                        EvtSearchHide();
                    }
                    GetScoreItemInfo(true, strPoetryID);
                }

            }
            catch (Exception ex)
            {

            }
        }

        private void OnePoetryTopListClick(object sender, MouseButtonEventArgs e)
        {
            // Mode 5 makes later paging load this poem's ranking.
            nOperatortype = 5;
            try
            {
                npage = 1;

                #region 被选中的作品列表
                Label temp = (Label)sender;
                ctlMyCollectItem tmp = (ctlMyCollectItem)((Grid)(temp.Parent)).Parent;
                entPoetry model = (entPoetry)tmp.DataContext;
                // Takes the entry's own id, while ScoreClick takes userId. An empty id leaves mode
                // 5 and page 1 set without loading anything.
                strPoetryID = model.id;
                if (strPoetryID != "")
                {
                    GetOnePoetryTop(true, strPoetryID);
                }
                #endregion
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// 下一页
        /// </summary>
        public void GoNext()
        {
            try
            {
                // Incremented first and undone on overflow. With nTotalPage 3 and npage 3, npage
                // becomes 4, fails the check, is set back to 3, and nothing reloads.
                npage++;

                if (nTotalPage<npage)
                {
                    npage = nTotalPage;
                    return;
                }

                // Set here on the caller's thread, because the loaders below get bIsFrst false and
                // do not touch the label.
                this.PageShow.Content = npage + "/" + nTotalPage;

                // 0 is the recommended list, 1 the newest list, 2 the all.do ranking, 3 one
                // user's entries, 4 the score ranking and 5 one poem's ranking.
                if (nOperatortype == 0)
                {
                    getCityTop(false);
                }
                if (nOperatortype == 1)
                {
                    GetNewestList(false);
                }
                if (nOperatortype == 2)
                {
                    GetCityTopList(false);
                }
                // Modes 3 and 5 page within the id stored in strPoetryID when the mode was
                // entered.
                if (nOperatortype == 3)
                {
                   
                    GetScoreItemInfo(false, strPoetryID);
                }
                if (nOperatortype == 4)
                {
                    GetScoreTopList(false);
                }
                if (nOperatortype == 5)
                {
                    GetOnePoetryTop(false, strPoetryID);
                }


            }
            catch (Exception ex)
            {
                
                
            }
        }

        public void DoSearch(string KeyWord)
        {
            try
            {
                // A search restarts at page 1 in the current mode.
                npage = 1;
                // Escaped once here, because the loaders put strKeyWord into the URL as it is. A
                // null keyword makes EscapeDataString throw; the catch below absorbs it after
                // npage has already been reset, and nothing loads.
                strKeyWord = Uri.EscapeDataString(KeyWord);

                if (nOperatortype == 0)
                {
                    // Mode 0 is the only branch that passes ShowTop false.
                    getCityTop(true,false);
                }
                if (nOperatortype == 1)
                {
                    GetNewestList(true);
                }
                if (nOperatortype == 2)
                {
                    // A search counts as a first-page load, so the total page count and the label
                    // follow the search results.
                    GetCityTopList(true);
                }
                // Searches in modes 3 and 5 stay within the user or poem stored in strPoetryID.
                if (nOperatortype == 3)
                {
                    GetScoreItemInfo(true, strPoetryID);
                }
                if (nOperatortype == 4)
                {
                    GetScoreTopList(true);
                }
                if (nOperatortype == 5)
                {
                    GetOnePoetryTop(true, strPoetryID);
                }

            }
            catch (Exception ex)
            {


            }
        }

        public void GoBack()
        {
            try
            {
                // Mirrors GoNext: going below 1 restores 1 and returns without reloading, so going
                // back from page 1 does nothing.
                npage--;

                if (npage < 1)
                {
                    npage = 1;
                    return;
                }
               
                // The total is not fetched again here; the label shows the value from the last
                // first-page load.
                this.PageShow.Content = npage + "/" + nTotalPage;

                if (nOperatortype == 0)
                {
                    getCityTop(false);
                }
                if (nOperatortype == 1)
                {
                    GetNewestList(false);
                }
                if (nOperatortype == 2)
                {
                    GetCityTopList(false);
                }
                if (nOperatortype == 3)
                {
                    
                    GetScoreItemInfo(false, strPoetryID);
                }
                if (nOperatortype == 4)
                {
                    GetScoreTopList(false);
                }
                if (nOperatortype == 5)
                {
                    GetOnePoetryTop(false, strPoetryID);
                }

            }
            catch (Exception ex)
            {


            }
        }
    }
}
