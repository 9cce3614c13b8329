/*
 * Loads pages of notices for a grade and class from a web endpoint, fills a StackPanel with one
 * ctlMessage per entry, and shows "page/total" in a Label. InitNoticeList makes the request on a
 * new thread and passes all UI changes through the controls' Dispatchers. GoNext and GoBack move
 * the shared page counter within 1..nTotalPage and reload the list. Only the first load, called
 * with bIsFrst true, sets nTotalPage, so until that load has finished, paging stays at page 1.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Form;
using SelroRex.Tool;
using System;

namespace SelroRex.ViewModel
{
    public class csMessage
    {
        private System.Windows.Controls.Label lPageShow;
        private System.Windows.Controls.StackPanel spNoticeList;
        /// <summary>
        /// A 1-based page number shared by the paging methods and the request thread.
        /// </summary>
        private int nPage = 1;
        private int nGradeNo = 1;
        private int nClassNo = 1;
        /// <summary>
        /// Set only by a first load and clamped there to at most 10.
        /// </summary>
        private int nTotalPage = 1;
        public csMessage()
        {
        }
        public csMessage(System.Windows.Controls.StackPanel spList, System.Windows.Controls.Label lPage)
        {
            spNoticeList = spList;
            lPageShow = lPage;
        }
        public void InitNoticeList(bool bIsFrst,int nGrade,int nClass)
        {

            // The grade and class are kept so that GoNext and GoBack can reload the same list.
            nGradeNo = nGrade;
            nClassNo = nClass;
            // Each call starts its own thread, so when the user pages quickly, overlapping
            // requests can finish in any order, and the last one to finish decides which list is
            // shown.
            System.Threading.Thread th = new System.Threading.Thread(() =>
            {
                try
                {
                    // The page size is fixed at 10 with an empty search, and nPage is read when
                    // the thread runs, not when the method is called.
                    string strGetValueUrl = csStaticObject.strclassHead + csStaticObject.strUserID + "/notice/list.do?schoolId="+csStaticObject.strSchoolID+"&gradeNo=" + nGrade.ToString() + "&classNo=" + nClass.ToString() + "&page="+nPage.ToString()+"&size=10&search=";
                    entResponse entResp = new entResponse();
                    entAttestationResponse entReqPone = null;
                    entResp = csHttpHelper.GetEntityObject<entResponse>(strGetValueUrl, entResp,ref entReqPone);
                    // A non-null entReqPone is treated as an error reply: its result text is shown
                    // and the list is left unchanged.
                    if (entReqPone != null)
                    {
                        System.Windows.MessageBox.Show(entReqPone.result); 
                        return;
                    }
                    if (bIsFrst)
                    {
                        // Clamps the page count to 1..10: 0 gives 1, 25 gives 10, and 4 stays 4.
                        nTotalPage = (entResp.result.totalPage == 0 ? 1 :( entResp.result.totalPage > 10 ? 10 : entResp.result.totalPage));
                        
                        this.lPageShow.Dispatcher.BeginInvoke(new Action(() => {
                            lPageShow.Content = nPage.ToString() + "/" + nTotalPage;
                        }));
                    }
                    
                    this.spNoticeList.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            // The panel is rebuilt from scratch on the UI thread each time a page
                            // loads.
                            spNoticeList.Children.Clear();

                            ctlMessage oItem = null;
                            for (int i = 0; i < entResp.result.list.Count; i++)
                            {
                                oItem = new ctlMessage();
                                oItem.DataContext = entResp.result.list[i];
                                spNoticeList.Children.Add(oItem);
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
            th.Start();
        }
        public void GoNext ()
        {
            try
            {
                // For example, with 3 pages and page 3 shown, nPage goes to 4, is set back to 3,
                // and nothing reloads; otherwise the label is updated before the request starts.
                nPage++;
                if (nTotalPage < nPage)
                {
                    nPage = nTotalPage;
                    return;
                }
                lPageShow.Content = nPage.ToString() + "/" + nTotalPage;
                InitNoticeList(false, nGradeNo, nClassNo);
            }
            catch(Exception)
            {
            }
        }
        public void GoBack()
        {
            try
            {
                // Below page 1, the counter is restored to 1 and no reload happens.
                nPage--;
                if (nPage< 1)
                {
                    nPage = 1;
                    return; 
                }
                lPageShow.Content = nPage.ToString() + "/" + nTotalPage;
                InitNoticeList(false, nGradeNo, nClassNo);
            }
            catch (Exception)
            {
            }
        }
    }
}
