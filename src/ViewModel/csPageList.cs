/*
 * Shows a paged entPoetry list in a WrapPanel. A function supplied by the caller turns a page
 * number into a URL, and a background thread fetches that page through csHttpHelper. The UI
 * dispatcher then rebuilds the panel with one new element per item, each wired to the shared click
 * handler. Show stores that URL function and resets to page 1. GoNext and GoBack reuse the stored
 * function, so Show has to run before either of them.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelroRex.ViewModel
{
    /// <summary>
    /// 分页显示 entPoetry 列表（推荐篇目、诵读风采）：后台线程取一页，每项一个新控件放进 WrapPanel，
    /// 总页数限制在 1..10，"页/总页" 显示在 PageShow
    /// </summary>
    public class csPageList
    {
        private WrapPanel wpList;
        private Label PageShow;
        private Func<FrameworkElement> NewItem;
        private MouseButtonEventHandler ItemClick;
        /// <summary>
        /// 页码 -> 请求地址，在发请求的线程上调用
        /// </summary>
        private Func<int, string> GetUrl;
        private int npage = 1;
        private int nTotalPage = 1;

        public csPageList(WrapPanel wpShow, Label lPage, Func<FrameworkElement> oNewItem, MouseButtonEventHandler oItemClick)
        {
            wpList = wpShow;
            PageShow = lPage;
            NewItem = oNewItem;
            ItemClick = oItemClick;
        }

        /// <summary>
        /// 从第一页开始显示 oGetUrl 给出的列表；bIsFrst 时重算总页数
        /// </summary>
        public void Show(Func<int, string> oGetUrl, bool bIsFrst = true)
        {
            GetUrl = oGetUrl;
            npage = 1;
            GetList(bIsFrst);
        }

        private void GetList(bool bIsFrst)
        {
            // The URL is built on the calling thread before the worker starts, so it captures the
            // page number as it is at this moment.
            string strUrl = GetUrl(npage);
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                try
                {
                    entResponse oRes = new entResponse();
                    entAttestationResponse oErr = null;
                    oRes = csHttpHelper.GetEntityObject<entResponse>(strUrl, oRes, ref oErr);
                    if (oErr != null)
                    {
                        // On an error the message box comes from the worker thread, and the panel
                        // and label keep what they showed before.
                        MessageBox.Show(oErr.result);
                        return;
                    }
                    // When bIsFrst is false, nTotalPage and the label keep their previous values;
                    // only the items are replaced.
                    if (bIsFrst)
                    {
                        // The total is clamped to 1..10: 0 becomes 1 (an empty list shows 1/1), 25
                        // becomes 10 and 7 stays 7, so paging stops at ten even if the server
                        // reports more.
                        nTotalPage = (oRes.result.totalPage == 0) ? 1 : (oRes.result.totalPage > 10 ? 10 : oRes.result.totalPage);
                        // This runs on the worker thread, so controls are only touched through
                        // their Dispatcher.
                        PageShow.Dispatcher.BeginInvoke((Action)(() => { PageShow.Content = npage + "/" + nTotalPage; }));
                    }
                    wpList.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            // Old items are dropped. Each item gets a fresh control from NewItem
                            // with its entPoetry as DataContext, which is how the click handler
                            // reads the item back.
                            wpList.Children.Clear();
                            for (int i = 0; i < oRes.result.list.Count; i++)
                            {
                                FrameworkElement oItem = NewItem();
                                oItem.DataContext = oRes.result.list[i];
                                oItem.Cursor = Cursors.Hand;
                                oItem.MouseLeftButtonUp += ItemClick;
                                wpList.Children.Add(oItem);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }));
                }
                catch (Exception)
                {
                }
            });
            thTemp.Start();
        }

        public void GoNext()
        {
            // npage is moved first and pulled back if it passes the total. For example, on 3/3 it
            // becomes 4, is reset to 3, and nothing is fetched.
            npage++;
            if (nTotalPage < npage)
            {
                npage = nTotalPage;
                return;
            }
            // The label changes at once on the UI thread, before the new page has arrived.
            PageShow.Content = npage + "/" + nTotalPage;
            GetList(false);
        }

        public void GoBack()
        {
            // Same pattern at the lower end: on page 1 it drops to 0, is reset to 1, and no
            // request is made.
            npage--;
            if (npage < 1)
            {
                npage = 1;
                return;
            }
            PageShow.Content = npage + "/" + nTotalPage;
            GetList(false);
        }
    }
}
