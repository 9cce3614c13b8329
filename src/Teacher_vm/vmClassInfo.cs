/*
 * Loads a class's recitation records, its student roster, one student's recitations and class
 * notices from the web service, and draws them as item controls in WPF panels. The three list
 * loaders build a query URL from the shared page number, keyword, grade and class. They fetch on a
 * background thread and then fill the panel through its Dispatcher. In form mode ShowMore opens a
 * single detail window, held in csStaticObject.oReadStudent, and wires its back and paging
 * buttons. nOperatorType and StrUserID record which list is shown, so GoNext and GoBack reload
 * that same list at the new page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SelroRex.Tool;

namespace SelroRex.Teacher_vm
{
    /// <summary>
    /// Holds the paging and view state that every loader and button handler reads and writes; one
    /// instance serves one grade and class.
    /// </summary>
    public class vmClassInfo
    {
        /// <summary>
        /// Current 1-based page, sent as page= in every list URL. ShowMore, DoSearch and the click
        /// handlers reset it to 1, and GoBack and GoNext keep it within 1..nTotalPage.
        /// </summary>
        private int npage = 1;

        /// <summary>
        /// Write-only; lets callers choose the page before the next load.
        /// </summary>
        public int Page
        {
            set { npage = value; }
        }

        /// <summary>
        /// Decides what the detail window's back label does: true closes the window and raises
        /// EvtBackToClassInfo, false switches the window to the class roster.
        /// </summary>
        private bool bIsReturnClassInfo = true;

        /// <summary>
        /// Pasted as is into the list URLs; DoSearch stores it percent-encoded. initUserReadList
        /// clears it after one request, while the class lists keep using it.
        /// </summary>
        public string strKeyWord = "";

        /// <summary>
        /// nType receives the list type ShowMore was opened with: 0 class recitations, 1 class
        /// students, 2 one student's recitations.
        /// </summary>
        public delegate void BackToClassInfo(int nType);

        //定义事件
        public event BackToClassInfo EvtBackToClassInfo;

        /// <summary>
        /// Grade, class and selected student ids are kept as strings and concatenated straight into
        /// query strings.
        /// </summary>
        private String GradeNo = "1";
        private string StrUserID = "";
        private String ClassNo = "1";

        /// <summary>
        /// Page count from the last reply. Every loader turns 0 into 1, and the two class lists
        /// also cap it at 10.
        /// </summary>
        private int nTotalPage = 1;
        /// <summary>
        /// Page label of the detail window. It stays null until ShowMore runs, so loaders skip
        /// label updates before then.
        /// </summary>
        Label PageShow = null;

        /// <summary>
        /// The value 1 makes ReadItemClick open frmShowRead with the teacher's name and school; any
        /// other value opens frmShowOthersPoetry.
        /// </summary>
        private int nSchoolOrClass = 0;

        /// <summary>
        /// Which list the paging buttons reload: 0 class recitations, 1 class students, 2 the
        /// recitations of StrUserID.
        /// </summary>
        private int nOperatorType = 0;

        public int SchoolOrClass
        {
            set { nSchoolOrClass = value; }
        }
        /// <summary>
        /// Panels the last lists were drawn into; GoNext and GoBack reload into these, and ShowMore
        /// replaces them with fresh ones.
        /// </summary>
        StackPanel oReadPabel = null;
        WrapPanel oStudentPanel = null;


        /// <summary>
        /// Only grade and class are set here; the page starts at 1 and the keyword is empty.
        /// </summary>
        public vmClassInfo(String nGradeNo, String nClassNo)
        {
            GradeNo = nGradeNo;
            ClassNo = nClassNo;
        }



        /// <param name="bIsFrst">是否是首页 </param>
        public void initClassReadList(StackPanel spMain, bool bIsFrst, bool bIsSignalForm)
        {
            // Stored so that paging and ShowMore can later reuse or replace the target panel.
            oReadPabel = spMain;

            // The request runs off the UI thread; only the Dispatcher callback touches controls.
            Thread t = new Thread(delegate()
            {
                try
                {

                    string strURL = csStaticObject.strTopListHead + csStaticObject.strUserID + "/class/classPoetry.do?search=" + strKeyWord + "&page=" + npage + "&size=10&schoolId=" + csStaticObject.strSchoolID + "&gradeNo=" + GradeNo + "&classNo=" + ClassNo;

                    Entity.entResponse oEnp = new Entity.entResponse();

                    Entity.entAttestationResponse oerr = null;

                    oEnp = Tool.csHttpHelper.GetEntityObject<Entity.entResponse>(strURL, oEnp, ref oerr);
                    // A non-null oerr means the service returned an authentication result
                    // instead of data. Its message is shown and nothing on screen changes.
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                        return;
                    }

                    spMain.Dispatcher.BeginInvoke(new Action(delegate
                    {

                        try
                        {

                            spMain.Children.Clear();

                            // Clamps the count to 1..10, for example totalPage 0 gives 1, 25 gives
                            // 10 and 4 stays 4.
                            nTotalPage = oEnp.result.totalPage == 0 ? 1 : oEnp.result.totalPage > 10 ? 10 : oEnp.result.totalPage;

                            // Only first loads set the label here; GoNext and GoBack write it
                            // themselves.
                            if (bIsFrst && PageShow != null)
                            {
                                PageShow.Dispatcher.BeginInvoke(new Action(delegate
                                {
                                    PageShow.Content = npage + "/" + nTotalPage;
                                }), null);


                            }


                            // Placeholder for an empty page. The branches below still run, so in
                            // form mode ShowMore may open a window with no items.
                            if (oEnp.result.list.Count == 0)
                            {
                                Label lb = new Label();
                                lb.Content = "没有诵读信息.....";
                                oReadPabel.Children.Add(lb);
                            }

                            // Form mode: the items go into a newly opened detail window rather
                            // than into spMain, and the window's back label returns to the class
                            // view.
                            if (bIsSignalForm)
                            {

                                bIsReturnClassInfo = true;
                                nOperatorType = 0;

                                ShowMore(0, oEnp.result.list);

                            }
                            else
                            {

                                // Inline mode: each record becomes a ctlMyCollectItem whose title
                                // opens that record when clicked.
                                for (int i = 0; i < oEnp.result.list.Count; i++)
                                {
                                    Control.ctlMyCollectItem oPG = new Control.ctlMyCollectItem();
                                    oPG.DataContext = oEnp.result.list[i];

                                    oPG.txtTop.MouseLeftButtonUp += ReadItemClick;

                                    oReadPabel.Children.Add(oPG);

                                }

                            }

                        }
                        catch (Exception e)
                        {

                        }


                    }), null);


                }
                catch (Exception eee)
                {

                }



            }
                );
            // Returns at once; the panel is filled later on the UI thread.
            t.Start();

        }

        /// <summary>
        /// 初始化班级公告，并显示出来,用一个表单显示
        /// </summary>
        public void InitNoticeList(int nGrade,int nClass)
        {
            // Unlike the list loaders, this runs synchronously on the caller's thread and always
            // asks for page 1 of ten notices. Any exception ends the method without a message.
            try
            {

                string strURL = csStaticObject.strclassHead + csStaticObject.strUserID + "/notice/list.do?schoolId=" + csStaticObject.strSchoolID + "&gradeNo=" + nGrade + "&classNo=" + nClass + "&page=" + 1 + "&size=10&search=";

                Entity.entResponse oEnp = new Entity.entResponse();

                Entity.entAttestationResponse oerr = null;

                oEnp = Tool.csHttpHelper.GetEntityObject<Entity.entResponse>(strURL, oEnp, ref oerr);
                if (oerr != null)
                {
                    MessageBox.Show(oerr.result);
                    return;
                }

                // A reply without a result shows nothing at all.
                if (oEnp.result == null)
                {
                    return;
                }

                if (oEnp.result.list.Count == 0)
                {
                    MessageBox.Show("没有更多的班级公告");
                    return;
                }

                // Opens the notice form modally with its paging controls visible, and hands it the
                // grade, the class and the first-page reply.
                Form.frmMessage oMessageFrm = new Form.frmMessage();

                oMessageFrm.btnLeft.Visibility = System.Windows.Visibility.Visible;

                oMessageFrm.btnRight.Visibility = System.Windows.Visibility.Visible;

                oMessageFrm.lPage.Visibility = System.Windows.Visibility.Visible ;

                oMessageFrm.nGrade = nGrade;

                oMessageFrm.nClass = nClass;

                oMessageFrm.oData = oEnp;

                oMessageFrm.ShowDialog();

            }
            catch (Exception e)
            {

            }


        }


        /// <summary>
        /// Same flow as initClassReadList, but for the class roster, drawn as ctlStudentObj items
        /// in a WrapPanel.
        /// </summary>
        public void initStudentsList(WrapPanel spMain, bool bIsFrst, bool bIsSignalForm)
        {
            oStudentPanel = spMain;

            Thread t = new Thread(delegate()
            {
                try
                {
                    string strURL = csStaticObject.strTopListHead + csStaticObject.strUserID + "/class/classUser.do?search=" + strKeyWord + "&page=" + npage + "&size=10&schoolId=" + csStaticObject.strSchoolID + "&gradeNo=" + GradeNo + "&classNo=" + ClassNo;

                    Entity.entResponse oEnp = new Entity.entResponse();

                    Entity.entAttestationResponse oerr = null;

                    oEnp = Tool.csHttpHelper.GetEntityObject<Entity.entResponse>(strURL, oEnp, ref oerr);
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                        return;
                    }

                    oStudentPanel.Dispatcher.BeginInvoke(new Action(delegate
                    {

                        try
                        {

                            oStudentPanel.Children.Clear();

                            // Same 1..10 clamp as the class recitation list.
                            nTotalPage = oEnp.result.totalPage == 0 ? 1 : oEnp.result.totalPage > 10 ? 10 : oEnp.result.totalPage;

                            if (bIsFrst && PageShow != null)
                            {
                                PageShow.Dispatcher.BeginInvoke(new Action(delegate
                                {
                                    PageShow.Content = npage + "/" + nTotalPage;
                                }), null);


                            }


                            if (oEnp.result.list.Count == 0)
                            {
                                Label lb = new Label();
                                lb.Content = "没有学生信息.....";
                                oStudentPanel.Children.Add(lb);
                            }

                            // Form mode sets the back label to return to the class view and
                            // records list type 1 for paging.
                            if (bIsSignalForm)
                            {

                                bIsReturnClassInfo = true;
                                nOperatorType = 1;

                                ShowMore(1, oEnp.result.list);

                            }
                            else
                            {

                                for (int i = 0; i < oEnp.result.list.Count; i++)
                                {
                                    Control.ctlStudentObj oPG = new Control.ctlStudentObj();
                                    oPG.DataContext = oEnp.result.list[i];

                                    // Clicking a student's title opens that student's recitations
                                    // through StudentItemClick.
                                    oPG.txtTop.MouseLeftButtonUp += StudentItemClick;


                                    oStudentPanel.Children.Add(oPG);

                                }

                            }

                        }
                        catch (Exception e)
                        {

                        }


                    }), null);


                }
                catch (Exception eee)
                {

                }



            }
                );
            t.Start();

        }


        /// <summary>
        /// 鼠标点击学生项目中的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void StudentItemClick(object sender, MouseButtonEventArgs e)
        {

            // The clicked label sits in a Grid inside the ctlStudentObj, whose DataContext is the
            // entPoetry record; its userId identifies the student.
            Entity.entPoetry oPoetry = (Entity.entPoetry)((Control.ctlStudentObj)((Grid)((Label)sender).Parent).Parent).DataContext;

            String strID = oPoetry.userId;



            // With no open or active detail window, the list loads in form mode. That opens a new
            // window whose back label returns to the class view.
            if (csStaticObject.oReadStudent == null || !csStaticObject.oReadStudent.IsActive)
            {
                npage = 1;
                initUserReadList(new StackPanel(), strID, true, true, true);

                return;

            }
            // If a window is already open, the list is shown inline in a fresh panel there.
            // bisReturnToClass stays false, so back then reloads the roster.
            oReadPabel = new StackPanel();
            npage = 1;

            csStaticObject.oReadStudent.svContent.Content = oReadPabel;

            initUserReadList(oReadPabel, strID, true, false);


        }

        /// <summary>
        /// 初始化个人诵读列表 列表类型为 viewModel
        /// </summary>
        /// <param name="spMain"></param>
        public void initUserReadList(StackPanel spMain, String strID, bool bIsFrist, bool bIsSignalForm, bool bisReturnToClass = false)
        {
            oReadPabel = spMain;

            StrUserID = strID;

            // The URL is built on the calling thread before strKeyWord is cleared, so the keyword
            // applies to this request only.
            String strURL = csStaticObject.strTopListHead + csStaticObject.strUserID + "/class/userPoetry.do?classUserId=" + strID + "&search=" + strKeyWord + "&page=" + npage + "&size=10";


            strKeyWord = "";

            Thread t = new Thread(delegate()
            {
                try
                {
                    Entity.entResponse oEnp = new Entity.entResponse();

                    Entity.entAttestationResponse oerr = null;

                    oEnp = Tool.csHttpHelper.GetEntityObject<Entity.entResponse>(strURL, oEnp, ref oerr);
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                        return;
                    }
                    // A reply without a result leaves the list as it is.
                    if (oEnp.result == null)
                    {
                        return;
                    }

                    oReadPabel.Dispatcher.BeginInvoke(new Action(delegate
                    {
                        // Unlike the class lists there is no upper cap, so totalPage 15 gives 15
                        // pages.
                        nTotalPage = oEnp.result.totalPage == 0 ? 1 : oEnp.result.totalPage;

                        if (bIsFrist && PageShow != null)
                        {
                            PageShow.Dispatcher.BeginInvoke(new Action(delegate
                            {
                                PageShow.Content = npage + "/" + nTotalPage;
                            }), null);

                        }

                        // Set on every load, so the flag the caller passed decides what the back
                        // label does next.
                        bIsReturnClassInfo = bisReturnToClass;
                        nOperatorType = 2;
                        if (bIsSignalForm)
                        {

                            ShowMore(2, oEnp.result.list);
                        }
                        else
                        {

                            try
                            {
                                // Inline mode replaces the panel's contents with the new page.
                                oReadPabel.Children.Clear();

                                for (int i = 0; i < oEnp.result.list.Count; i++)
                                {
                                    Control.ctlMyCollectItem oPG = new Control.ctlMyCollectItem();
                                    oPG.DataContext = oEnp.result.list[i];


                                    oPG.txtTop.MouseLeftButtonUp += ReadItemClick;


                                    oReadPabel.Children.Add(oPG);

                                }


                            }
                            catch (Exception e)
                            {

                            }

                        }


                    }), null);





                }
                catch (Exception e)
                {
                    // Failures in this loader are only written to the console.
                    Console.WriteLine(e.Message);
                }



            }
                );
            t.Start();



        }


        /// <summary>
        /// 鼠标点击班级诵读项目中的
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ReadItemClick(object sender, MouseButtonEventArgs e)
        {
    

            // Either way the clicked item's record becomes the form's DataContext and the form
            // opens modally.
            if (nSchoolOrClass == 1)
            {
                Teacher_frm.frmShowRead oShow = new Teacher_frm.frmShowRead();


                oShow.TeacherName.Content = csStaticObject.strUserName;
                oShow.TeacherSchool.Text = csStaticObject.strSchoolName;

                oShow.DataContext = ((Control.ctlMyCollectItem)((Grid)((Label)sender).Parent).Parent).DataContext;

                oShow.ShowDialog();

            }
            else
            {

                Form.frmShowOthersPoetry oForm = new Form.frmShowOthersPoetry();

                oForm.DataContext = ((Control.ctlMyCollectItem)((Grid)((Label)sender).Parent).Parent).DataContext;

                oForm.ShowDialog();

            }




        }




        /// <summary>
        /// 显示表单方式列出所有记录
        /// </summary>
        /// <param name="nType">0 班级诵读 1班级学生 2个人诵读</param>
        /// <param name="oList"></param>
        private void ShowMore(int nType, List<Entity.entPoetry> oList)
        {
            // The detail window always opens on page 1.
            npage = 1;

            // Only one detail window is kept; a previous one is closed and replaced.
            if (csStaticObject.oReadStudent != null)
            {
                csStaticObject.oReadStudent.Close();
            }


            csStaticObject.oReadStudent = new Teacher_frm.frmReadAndStudent();

            // The handler reads csStaticObject.oReadStudent when the event fires, so it moves
            // whichever window is current and keeps it 205 px right of and 82 px below the main
            // window's corner. Each ShowMore call adds another such handler.
            csStaticObject.oWin.LocationChanged += new EventHandler(delegate(object oo, EventArgs ee)
            {
                csStaticObject.oReadStudent.Left = csStaticObject.oWin.Left + 205;
                csStaticObject.oReadStudent.Top = csStaticObject.oWin.Top + 82;
            });

            // Making the main window the owner keeps this window above it and closes it together
            // with its owner.
            csStaticObject.oReadStudent.Owner = csStaticObject.oWin;



            // Type 1 draws students in a fixed-width WrapPanel; types 0 and 2 draw recitations in
            // a StackPanel. The new panel replaces the field, so paging reloads into it.
            if (nType == 1)
            {
                oStudentPanel = new WrapPanel();
                oStudentPanel.Width = 814;

                for (int i = 0; i < oList.Count; i++)
                {
                    Control.ctlStudentObj oPG = new Control.ctlStudentObj();
                    oPG.DataContext = oList[i];

                    oPG.txtTop.MouseLeftButtonUp += StudentItemClick;

                    oStudentPanel.Children.Add(oPG);

                }

                csStaticObject.oReadStudent.svContent.Content = oStudentPanel;
            }
            else
            {
                oReadPabel = new StackPanel();

                for (int i = 0; i < oList.Count; i++)
                {
                    Control.ctlMyCollectItem oPG = new Control.ctlMyCollectItem();
                    oPG.DataContext = oList[i];

                    oPG.txtTop.MouseLeftButtonUp += ReadItemClick;

                    oReadPabel.Children.Add(oPG);

                }

                csStaticObject.oReadStudent.svContent.Content = oReadPabel;

            }

            // From here on the loaders and paging methods update this window's label; the calling
            // loader has already set nTotalPage.
            PageShow = csStaticObject.oReadStudent.lPage;

            PageShow.Dispatcher.BeginInvoke(new Action(delegate
            {
                PageShow.Content = npage + "/" + nTotalPage;
            }), null);

            // The first placement uses the same offset as the LocationChanged handler.
            csStaticObject.oReadStudent.Left = csStaticObject.oWin.Left + 205;
            csStaticObject.oReadStudent.Top = csStaticObject.oWin.Top + 82;

            csStaticObject.oReadStudent.WindowStartupLocation = WindowStartupLocation.Manual;


            // nType is captured here, so the event reports the type the window was opened with,
            // even after the window has switched between lists.
            csStaticObject.oReadStudent.lBack.MouseLeftButtonUp += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e)
            {
                if (bIsReturnClassInfo)
                {
                    if (csStaticObject.oReadStudent != null)
                    {
                        csStaticObject.oReadStudent.Close();
                    }
                    if (EvtBackToClassInfo != null)
                    {
                        EvtBackToClassInfo(nType);
                    }

                }
                else
                {
                    // Inside the window, back first switches to the roster at page 1; the flag set
                    // above makes the next back press return to the class view.
                    bIsReturnClassInfo = true;
                    nOperatorType = 1;

                    oStudentPanel = new WrapPanel();
                    oStudentPanel.Width = 814;
                    csStaticObject.oReadStudent.svContent.Content = oStudentPanel;
                    npage = 1;
                    initStudentsList(oStudentPanel, true, false);

                }




            });

            // Both paging buttons act on whichever list nOperatorType currently names.
            csStaticObject.oReadStudent.btnLeft.MouseLeftButtonUp += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e)
            {
                GoBack();
            });

            csStaticObject.oReadStudent.btnRight.MouseLeftButtonUp += new MouseButtonEventHandler(delegate(object sender, MouseButtonEventArgs e)
            {
                GoNext();
            });





            // Show is modeless, so the main window stays usable while the detail window is open.
            csStaticObject.oReadStudent.Show();

        }

        /// <summary>
        /// 下一页
        /// </summary>
        public void GoNext()
        {
            try
            {
                // Example: with nTotalPage 3 and npage 3, npage becomes 4, is set back to 3 and
                // nothing reloads.
                npage = npage + 1;

                if (nTotalPage < npage)
                {
                    npage = nTotalPage;
                    return;
                }

                // Reloads run in the background with bIsFrst false, so the label below is written
                // right away, using nTotalPage from the previous reply.
                if (nOperatorType == 0)
                {
                    initClassReadList(oReadPabel, false, false);
                }
                else if (nOperatorType == 1)
                {
                    initStudentsList(oStudentPanel, false, false);
                }
                else
                {
                    initUserReadList(oReadPabel, StrUserID, false, false, bIsReturnClassInfo);
                }



                PageShow.Content = npage + "/" + nTotalPage;

            }
            catch (Exception e)
            {

            }
        }

        public void DoSearch(String KeyWord)
        {
            try
            {
                npage = 1;
                // Only state changes here. The keyword takes effect on the next loader call,
                // starting from page 1.
                strKeyWord = Uri.EscapeDataString(KeyWord); 

            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// 上一页
        /// </summary>
        public void GoBack()
        {

            try
            {

                // At page 1 the decrement gives 0, which is set back to 1, and nothing reloads.
                npage = npage - 1;

                if (npage < 1)
                {
                    npage = 1;

                    return;
                }

                if (nOperatorType == 0)
                {
                    initClassReadList(oReadPabel, false, false);
                }
                else if (nOperatorType == 1)
                {
                    initStudentsList(oStudentPanel, false, false);
                }
                else
                {
                    initUserReadList(oReadPabel, StrUserID, false, false,bIsReturnClassInfo);
                }



                // As in GoNext, the label is set before the new page arrives.
                PageShow.Content = npage + "/" + nTotalPage;

            }
            catch (Exception e)
            {

            }

        }
    }
}
