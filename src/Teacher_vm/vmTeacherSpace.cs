/*
 * Fills a shared StackPanel for the teacher space with either the teacher's classes or a paged
 * list of poems, recommended or liked. Each list is fetched on a new background thread, and its
 * controls are then built through the panel's dispatcher. npage, nTotalPage and nType are shared
 * paging state. GoNext and GoBack change the page, update the page label and reload whichever list
 * nType names. strKeyWord is put into both poem queries. Clicking a poem opens frmShowOthersPoetry
 * modally with that item's data bound.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Form;
using SelroRex.Teacher_ctl;
using SelroRex.Tool;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelroRex.Teacher_vm
{
    public class vmTeacherSpace
    {
        StackPanel spMain;
        /// <summary>
        /// 0 for the recommend list, 1 for the liked list and 2 for the class list; only 0 and 1
        /// are reloaded by paging.
        /// </summary>
        int nType = 0;
        TextBox SearchContent;
        Label lSearch;
        Label PageShow;
        /// <summary>
        /// Set by the caller and inserted into the search query as is.
        /// </summary>
        public string strKeyWord = "";
        /// <summary>
        /// Kept between 1 and 10 by the list loaders.
        /// </summary>
        int nTotalPage = 1;
        /// <summary>
        /// 1-based current page. The loaders never reset it, so a new list opens at whatever page
        /// was last reached.
        /// </summary>
        int npage = 1;
        /// <summary>
        /// lPageShow may be null for the loaders, which check it, but GoNext and GoBack write to it
        /// directly.
        /// </summary>
        public vmTeacherSpace(StackPanel spParent, TextBox txtSearch, Label btnSearch, Label lPageShow)
        {
            this.spMain = spParent;
            this.SearchContent = txtSearch;
            this.lSearch = btnSearch;
            this.PageShow = lPageShow;
        }
        /// <summary>
        /// 初始化班务相关界面
        /// </summary>
        public void initMyClass()
        {
            // Marks the class list so paging calls that follow reload nothing.
            nType = 2;
            spMain.Children.Clear();
            SetMyClass();
        }

        /// <summary>
        /// 加载我的班级
        /// </summary>
        private void SetMyClass()
        {
            // Same personal class endpoint as the school view, shown with ctlMyClassItem controls
            // that get no handlers here.
            Thread oThFirst = new Thread(new ThreadStart(() =>
            {
                try
                {
                    string url = Tool.csStaticObject.strclassHead + Tool.csStaticObject.strUserID + "/personal/list.do";
                    Entity.entWeekTop oEntity = new Entity.entWeekTop();
                    Entity.entAttestationResponse oerr = null;
                    oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entWeekTop>(url, oEntity, ref oerr);
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                    }
                    else
                    {
                        spMain.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                spMain.Children.Clear();
                                for (int i = 0; i < oEntity.result.Count; i++)
                                {
                                    ctlMyClassItem ctlItem = new ctlMyClassItem();
                                    ctlItem.DataContext = oEntity.result[i];
                                    ctlItem.lClassName.Content = oEntity.result[i].gradeName + oEntity.result[i].className;
                                    spMain.Children.Add(ctlItem);
                                }
                            }
                            catch (Exception oex)
                            {

                            }
                        }));
                    }
                }
                catch (Exception oex)
                {

                }
            }));
            oThFirst.Start();
        }

        /// <summary>
        /// 加载推荐列表
        /// </summary>
        /// <param name="bIsFrst"></param>
        public void initRecommendList(bool bIsFrst)
        {
            nType = 0;
            Thread oThFirst = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // Requests page npage with 10 items per page.
                    string url = Tool.csStaticObject.strTopListHead + Tool.csStaticObject.strUserID + "/personal/recommend.do?search=" + strKeyWord + "&page=" + npage + "&size=10";
                    Entity.entResponse oEntity = new Entity.entResponse();
                    Entity.entAttestationResponse oerr = null;
                    oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entResponse>(url, oEntity, ref oerr);
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                    }
                    else
                    {
                        spMain.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                spMain.Children.Clear();
                                // Zero pages becomes 1 and anything above 10 is capped, e.g. 0 ->
                                // 1, 7 -> 7, 25 -> 10, so at most ten pages are reachable.
                                nTotalPage = oEntity.result.totalPage == 0 ? 1 : (oEntity.result.totalPage > 10)? 10: oEntity.result.totalPage;
                                // Only the first load writes the label; GoNext and GoBack set it
                                // themselves before reloading.
                                if (bIsFrst)
                                {
                                    if (PageShow != null)
                                    {
                                        PageShow.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            PageShow.Content = npage + "/" + nTotalPage;
                                        }));
                                    }
                                }
                                // An empty page shows a single placeholder label instead of items.
                                if (oEntity.result.list.Count == 0)
                                {
                                    Label lNull = new Label();
                                    lNull.Content = "没有推荐记录.....";
                                    spMain.Children.Add(lNull);
                                }
                                for (int i = 0; i < oEntity.result.list.Count; i++)
                                {
                                    ctlRecommendItem ctlItem = new ctlRecommendItem();
                                    // The item binds to the entry's userPoetry, while the teacher
                                    // name comes from its teacherInfo, so the clicked item's
                                    // DataContext is the poem alone.
                                    ctlItem.DataContext = oEntity.result.list[i].userPoetry;
                                    ctlItem.lTeacher.Content = oEntity.result.list[i].teacherInfo.name;
                                    ctlItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(RecommendItemClick);
                                    spMain.Children.Add(ctlItem);
                                }
                            }
                            catch (Exception oex)
                            {
                                
                            }
                        }));
                    }
                }
                catch (Exception oex)
                {
                }
            }));
            oThFirst.Start();
        }
        /// <summary>
        /// 加载后辈点赞诗词
        /// </summary>
        /// <param name="bIsFrst"></param>
        public void initZanList(bool bIsFrst)
        {
            nType = 1;
            Thread oThFirst = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // Same paging parameters as the recommend list, against the thumbs endpoint.
                    string url = Tool.csStaticObject.strTopListHead + Tool.csStaticObject.strUserID + "/personal/thumbs.do?search=" + strKeyWord + "&page=" + npage + "&size=10";
                    Entity.entResponse oEntity = new Entity.entResponse();
                    Entity.entAttestationResponse oerr = null;
                    oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entResponse>(url, oEntity, ref oerr);
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                    }
                    else
                    {
                        spMain.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                spMain.Children.Clear();
                                nTotalPage = oEntity.result.totalPage == 0 ? 1 : (oEntity.result.totalPage > 10) ? 10 : oEntity.result.totalPage;
                                if (bIsFrst)
                                {
                                    if (PageShow != null)
                                    {
                                        PageShow.Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            PageShow.Content = npage + "/" + nTotalPage;
                                        }));
                                    }
                                }
                                if (oEntity.result.list.Count == 0)
                                {
                                    Label lNull = new Label();
                                    lNull.Content = "没有推荐记录.....";
                                    spMain.Children.Add(lNull);
                                }
                                for (int i = 0; i < oEntity.result.list.Count; i++)
                                {
                                    ctlMyCollectItem ctlItem = new ctlMyCollectItem();
                                    // Unlike the recommend list, the whole list entry is bound,
                                    // and that is what ReadItemClick passes on.
                                    ctlItem.DataContext = oEntity.result.list[i];
                                    ctlItem.txtTop.MouseLeftButtonUp += new MouseButtonEventHandler(ReadItemClick);
                                    spMain.Children.Add(ctlItem);
                                }
                            }
                            catch (Exception oex)
                            {

                            }
                        }));
                    }
                }
                catch (Exception oex)
                {
                }
            }));
            oThFirst.Start();
        }


        /// <summary>
        /// 点击查看推荐诗词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void RecommendItemClick(object sender, MouseButtonEventArgs e)
        {
            frmShowOthersPoetry ofrm = new frmShowOthersPoetry();
            // The cast expects txtTop to be a Label in a Grid placed directly inside
            // ctlRecommendItem; the dialog receives that item's userPoetry.
            ofrm.DataContext = ((ctlRecommendItem)((Grid)((Label)sender).Parent).Parent).DataContext;
            ofrm.ShowDialog();
        }
        /// <summary>
        /// 点击进入诗词硬阅读界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ReadItemClick(object sender, MouseButtonEventArgs e)
        {
            frmShowOthersPoetry ofrm = new frmShowOthersPoetry();
            // Passes the whole liked-list entry bound in initZanList to the dialog.
            ofrm.DataContext = ((ctlMyCollectItem)((Grid)((Label)sender).Parent).Parent).DataContext;
            ofrm.ShowDialog();
        }
        /// <summary>
        /// 进入下一页
        /// </summary>
        public void GoNext()
        {
            try
            {
                // Increment then clamp, e.g. with 3 pages on page 3: npage becomes 4, is set back
                // to 3, and nothing reloads.
                npage++;
                if (nTotalPage < npage)
                {
                    npage = nTotalPage;
                    return;
                }
                // The label shows the new page before the request returns.
                PageShow.Content = npage + "/" + nTotalPage;
                if (nType == 0)
                {
                    initRecommendList(false);
                }
                if (nType == 1)
                {
                    initZanList(false);
                }
            }
            catch (Exception oex)
            {
               
            }
        }
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="KeyWord"></param>
        public void DoSearch(string KeyWord)
        {
        }
        /// <summary>
        /// 返回上一页
        /// </summary>
        public void GoBack()
        {
            try
            {
                // On page 1 the decrement gives 0, which is reset to 1 with no reload.
                npage--;
                if (npage < 1)
                {
                    npage = 1;
                    return;
                }
                PageShow.Content = npage + "/" + nTotalPage;
                if (nType == 0)
                {
                    initRecommendList(false);
                }
                if (nType == 1)
                {
                    initZanList(false);
                }
            }
            catch (Exception oex)
            {

            }
        }
    }
}
