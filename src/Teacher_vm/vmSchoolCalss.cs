/*
 * Builds the class-management screens inside one caller-owned StackPanel. The school view keeps a
 * grade selector at the top and shows that grade's classes. The "my class" view lists the
 * teacher's own classes with delete and add controls. Class lists are fetched on a new background
 * thread through Tool.csHttpHelper.GetEntityObject, and the item controls are then built on the
 * panel's dispatcher. Clicking a class calls ClassClick, which replaces the panel content with a
 * class detail control driven by a vmClassInfo object. nType records which view was opened last,
 * and ClassClick reads it to decide whether notices can be posted and which view the back link
 * reloads.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace SelroRex.Teacher_vm
{
    /// <summary>
    /// 班级相关功能
    /// </summary>
    public class vmSchoolCalss
    {
        /// <summary>
        /// Panel whose children are replaced wholesale by every view in this class; the caller owns
        /// it and its dispatcher is used to marshal results back from worker threads.
        /// </summary>
        StackPanel spMain;
        /// <summary>
        /// 0 after initMySchool and 1 after initMyClass; ClassClick copies it into
        /// vmClassInfo.SchoolOrClass and its back link reads it when clicked, not when wired.
        /// </summary>
        int nType = 0;
        /// <summary>
        /// Detail control from the most recent ClassClick; AddClassNotice writes the posted text
        /// into it when it is not null.
        /// </summary>
        Teacher_ctl.ctlClassInfo oInfo;
        /// <summary>
        /// Helper for the class opened last; its "more" lists and back event act on spMain.
        /// </summary>
        vmClassInfo oMore;
        TextBox SearchContent;
        Label lSearch;
        /// <summary>
        /// Only keeps references and loads nothing; call initMySchool or initMyClass to fill the
        /// panel.
        /// </summary>
        public vmSchoolCalss(StackPanel spParent, TextBox txtSearch, Label btnSearch)
        {
            this.spMain = spParent;
            this.SearchContent = txtSearch;
            this.lSearch = btnSearch;
        }
        /// <summary>
        /// 初始化班级管理界面
        /// </summary>
        public void initMySchool()
        {
            nType = 0;
            // The grade selector must end up as child 0, because SetGrade hides every child from
            // index 1 on when switching grades.
            spMain.Children.Clear();
            Teacher_ctl.ctlGradeSelect ctlSelect = new Teacher_ctl.ctlGradeSelect();//年级选择
            // Each change of the combo reloads classes through GradeSelection.
            ctlSelect.cmbGrade.SelectionChanged += new SelectionChangedEventHandler(GradeSelection);
            spMain.Children.Add(ctlSelect);
            // Grade 1 loads first. Later grade choices come from GradeSelection as the combo index
            // plus one.
            SetGrade(1);
        }
        /// <summary>
        /// 我的班级
        /// </summary>
        public void initMyClass()
        {
            // Set before the list loads so that ClassClick on any item in this view treats it as
            // the teacher's own class.
            nType = 1;
            spMain.Children.Clear();
            // SetMyClass clears the panel again on the UI thread once data arrives, so this Clear
            // only blanks it while the request runs.
            SetMyClass();
        }
        /// <summary>
        /// 点击后加载班级信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClassClick(object sender, MouseButtonEventArgs e)
        {
            // The sender must be a TextBlock in a Grid that sits directly inside a ctlClassItem;
            // the class data is that control's DataContext, set by SetGrade or SetMyClass. Any
            // other nesting throws InvalidCastException.
            Entity.entWeekTopItem oitem = (Entity.entWeekTopItem)((Teacher_ctl.ctlClassItem)((Grid)((TextBlock)sender).Parent).Parent).DataContext;
            // A fresh detail control on every click; assigning the field makes later notice posts
            // update this control.
            oInfo = new Teacher_ctl.ctlClassInfo();
            oInfo.lShoolName.Content = Tool.csStaticObject.strSchoolName;
            // School view hides the notice link, so notices can only be posted from the teacher's
            // own class list.
            if (nType == 0)
            {
                oInfo.lNotice.Visibility = Visibility.Hidden;
            }
            else
            {
                oInfo.lNotice.MouseLeftButtonUp += (sender1, e1) =>
                {
                    Teacher_frm.frmAddClassNotice oNitice = new Teacher_frm.frmAddClassNotice();
                    // The placeholder is inserted only when the class has no notice yet; otherwise
                    // the editor opens with whatever document the form itself provides.
                    if (oitem.noticeContent == null || oitem.noticeContent == "")
                    {
                        oNitice.rtbNotice.Document = new System.Windows.Documents.FlowDocument(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run("请输入班级公告内容...")));
                    }
                    oNitice.lDoNotice.MouseLeftButtonUp += (sender2, e2) =>
                    {
                        System.Windows.Documents.TextRange oRange = new System.Windows.Documents.TextRange(oNitice.rtbNotice.Document.ContentStart, oNitice.rtbNotice.Document.ContentEnd);
                        // Blank text and the unchanged placeholder are both rejected before any
                        // request is sent.
                        if (oRange.Text.Trim() == "" || oRange.Text.Trim() == "请输入班级公告内容...")
                        {
                            MessageBox.Show("请输入班级公告的内容。");
                            return;
                        }
                        // The dialog closes only on a true result, so a failed post leaves the
                        // editor open with its text for another try.
                        if (AddClassNotice(oitem.gradeNo, oitem.classNo, oRange.Text))
                        {
                            oNitice.Close();
                        }
                    };
                    // Modal, so the detail view waits until the notice editor closes.
                    oNitice.ShowDialog();
                };
            }
            // One vmClassInfo per opened class, keyed by the item's grade and class numbers.
            oMore = new vmClassInfo(oitem.gradeNo, oitem.classNo);
            oMore.SchoolOrClass = nType;
            oInfo.lClassName.Content = oitem.gradeName + oitem.className;
            // A null notice is shown as an empty box.
            oInfo.txtClassNotice.Text = (oitem.noticeContent == null ? "" : oitem.noticeContent.ToString());
            // Both previews are drawn into the detail control's own panels; the "more" links below
            // repeat these calls on spMain with both flags true.
            oMore.initClassReadList(oInfo.spReadList, false,false);
            oMore.initStudentsList(oInfo.spStudents, false,false);
            // Returning from a "more" list re-adds the same oInfo instead of rebuilding it, so the
            // previews and notice text stay as they were.
            oMore.EvtBackToClassInfo += delegate(int n)
            {
                spMain.Children.Clear();
                spMain.Children.Add(oInfo);
            };
            // Reloads either the school view or the teacher's class view according to nType at the
            // moment of the click.
            oInfo.lBack.MouseLeftButtonUp += (sender1, e1) =>
            {
                if (nType == 0)
                {
                    initMySchool();
                }
                else
                {
                    initMyClass();
                }
            };
            oInfo.lReadMore.MouseLeftButtonUp += (sender1, e1) =>
            {
                // Paging restarts at page 1 each time the full list is opened.
                oMore.Page = 1;
                oMore.initClassReadList(spMain,true,true);
            };
            oInfo.lNoticeMore.MouseLeftButtonUp += (sender1, e1) =>
            {
                // int.Parse throws FormatException if gradeNo or classNo is not a plain integer
                // string.
                oMore.InitNoticeList(int.Parse(oitem.gradeNo), int.Parse(oitem.classNo));
            };
            oInfo.lStudentMore.MouseLeftButtonUp += (sender1, e1) =>
            {
                // A fixed 814-wide WrapPanel lets the full student list flow into rows instead of
                // one column.
                WrapPanel wpMain = new WrapPanel();
                wpMain.Width = 814;
                spMain.Children.Clear();
                spMain.Children.Add(wpMain);

                oMore.Page = 1;
                oMore.initStudentsList(wpMain, true, true);
            };
            oInfo.DataContext = oitem;
            spMain.Children.Clear();
            spMain.Children.Add(oInfo);
        }
        /// <summary>
        /// 添加我的班级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void AddMyClass(object sender, MouseButtonEventArgs e)
        {
            // The class list is reloaded only when the add dialog reports true.
            Teacher_frm.frmAddClass oAdd = new Teacher_frm.frmAddClass();
            if (oAdd.ShowDialog() == true)
            {
                initMyClass();
            }
        }
        /// <summary>
        /// 添加班级公告
        /// </summary>
        /// <param name="GradeNo"></param>
        /// <param name="classNo"></param>
        /// <param name="strContent"></param>
        /// <returns>false when the notice was not added, so the editor stays open</returns>
        public bool AddClassNotice(string GradeNo, string classNo, string strContent)
        {
            // Returns true exactly when no error object comes back, e.g. a reply with success
            // false but no error still returns true, which closes the editor without updating the
            // detail text.
            try
            {
                // The request is a GET built by plain concatenation, and the notice text is
                // escaped into the query.
                string url = Tool.csStaticObject.strclassHead + Tool.csStaticObject.strUserID + "/notice/add.do?schoolId=" +
                   Tool.csStaticObject.strSchoolID + "&gradeNo=" + GradeNo + "&classNo=" + classNo
                   + "&content=" + Uri.EscapeDataString(strContent);
                Entity.entWeekTop oEntity = new Entity.entWeekTop();
                Entity.entAttestationResponse oerr = null;
                // Synchronous GET on the caller's thread; GetEntityObject reports a server-side
                // error through oerr.
                oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entWeekTop>(url, oEntity, ref oerr);
                if (oerr != null)
                {
                    MessageBox.Show(oerr.result);
                }
                else if (oEntity.success && oInfo != null)
                {
                    // The detail view shows the new text only after a successful reply and only if
                    // a detail control has been opened.
                    oInfo.txtClassNotice.Text = strContent;
                }
                return oerr == null;
            }
            catch (Exception oex)
            {
                // Any exception during the request or parsing ends here and counts as a failure.
                MessageBox.Show("班级公告发布失败,请检查网络连接.");
                return false;
            }
        }
        /// <summary>
        /// 加载添加班级界面
        /// </summary>
        public void InitAddClassItem(int nIndex)
        {
            // Queries the same grade list as SetGrade, but fills the panel with ctlAddClassItem
            // controls that get no click handlers here.
            Thread oThFirst = new Thread(new ThreadStart(() =>
            {
                try
                {
                    string url = Tool.csStaticObject.strclassHead + Tool.csStaticObject.strUserID + "/list.do?schoolId=" +
                    Tool.csStaticObject.strSchoolID + "&gradeNo=" + nIndex;
                    Entity.entWeekTop oEntity = new Entity.entWeekTop();
                    Entity.entAttestationResponse oerr = null;
                    oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entWeekTop>(url, oEntity, ref oerr);
                    if (oerr != null)
                    {
                        MessageBox.Show(oerr.result);
                    }
                    else
                    {
                        // UI elements must be created and added on the panel's thread, so the
                        // result is queued to its dispatcher.
                        spMain.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                // Unlike SetGrade this clears every child, including any grade
                                // selector.
                                spMain.Children.Clear();
                                for (int i = 0; i < oEntity.result.Count; i++)
                                {
                                    Teacher_ctl.ctlAddClassItem cio = new Teacher_ctl.ctlAddClassItem();
                                    cio.DataContext = oEntity.result[i];
                                    cio.lClassName.Content = oEntity.result[i].gradeName + oEntity.result[i].className;
                                    spMain.Children.Add(cio);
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
        /// 添加班级
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strClassNo"></param>
        public void DoAddClass(int nIndex, string strClassNo)
        {
            try
            {
                // Runs synchronously; the reply's success flag is not read, so only an error
                // object produces a message.
                string url = Tool.csStaticObject.strclassHead + Tool.csStaticObject.strUserID + "/add.do?schoolId=" +
                    Tool.csStaticObject.strSchoolID + "&gradeNo=" + nIndex + "&classNo=" + strClassNo;
                Entity.entWeekTop oEntity = new Entity.entWeekTop();
                Entity.entAttestationResponse oerr = null;
                oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entWeekTop>(url, oEntity, ref oerr);
                if (oerr != null)
                {
                    MessageBox.Show(oerr.result);
                }
            }
            catch (Exception oex)
            {
            }
        }
        /// <summary>
        /// 删除班级
        /// </summary>
        /// <param name="nIndex"></param>
        /// <param name="strClassNo"></param>
        /// <returns></returns>
        public bool DeleteClass(string nIndex, string strClassNo)
        {
            try
            {
                // Synchronous GET; returns false on an error object or exception, otherwise the
                // server's success flag.
                string url = Tool.csStaticObject.strclassHead + Tool.csStaticObject.strUserID + "/delete.do?schoolId=" +
                    Tool.csStaticObject.strSchoolID + "&gradeNo=" + nIndex + "&classNo=" + strClassNo;
                Entity.entWeekTop oEntity = new Entity.entWeekTop();
                Entity.entAttestationResponse oerr = null;
                oEntity = Tool.csHttpHelper.GetEntityObject<Entity.entWeekTop>(url, oEntity, ref oerr);
                if (oerr != null)
                {
                    MessageBox.Show(oerr.result);
                    return false;
                }
                return oEntity.success;
            }
            catch (Exception oex)
            {
                return false;
            }

        }
        /// <summary>
        /// 设置年级
        /// </summary>
        /// <param name="nNum"></param>
        private void SetGrade(int nNum)
        {
            // Fetches the classes of grade nNum on a new background thread each time it is called.
            Thread oThFirst = new Thread(new ThreadStart(() =>
            {
                try
                {
                    string url = Tool.csStaticObject.strclassHead + Tool.csStaticObject.strUserID + "/list.do?schoolId=" +
                    Tool.csStaticObject.strSchoolID + "&gradeNo=" + nNum;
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
                                // Starting at 1 keeps the grade selector visible. Earlier grades'
                                // items are only collapsed, not removed, so every grade switch
                                // leaves the old items in the panel, hidden.
                                for (int i = 1; i < spMain.Children.Count; i++)
                                {
                                    spMain.Children[i].Visibility = Visibility.Collapsed;
                                }
                                for (int i = 0; i < oEntity.result.Count; i++)
                                {
                                    Teacher_ctl.ctlClassItem ctlItem = new Teacher_ctl.ctlClassItem();
                                    ctlItem.DataContext = oEntity.result[i];
                                    ctlItem.lClassName.Content = oEntity.result[i].gradeName + oEntity.result[i].className;
                                    // In the school view only the top text opens the class; no
                                    // delete or hover handlers are attached.
                                    ctlItem.lTop.MouseLeftButtonUp += new MouseButtonEventHandler(ClassClick);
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
        /// 设置我的班级
        /// </summary>
        private void SetMyClass()
        {
            // The personal list URL carries no school or grade, only the user ID in the path.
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
                                // Replaces the whole panel, including items from a previous load,
                                // once the data arrives.
                                spMain.Children.Clear();
                                for (int i = 0; i < oEntity.result.Count; i++)
                                {
                                    Teacher_ctl.ctlClassItem ctlItem = new Teacher_ctl.ctlClassItem();
                                    ctlItem.DataContext = oEntity.result[i];
                                    ctlItem.lClassName.Content = oEntity.result[i].gradeName + oEntity.result[i].className;
                                    ctlItem.lTop.MouseLeftButtonUp += new MouseButtonEventHandler(ClassClick);
                                    // The close label deletes the class; the hover handlers below
                                    // swap between the arrow and the close label.
                                    ctlItem.lClose.MouseLeftButtonUp += new MouseButtonEventHandler(DeleteClick);
                                    ctlItem.lTop.MouseEnter += new MouseEventHandler(My_MouseEnter);
                                    ctlItem.lClose.MouseEnter += new MouseEventHandler(My_MouseEnter);
                                    ctlItem.lClose.MouseLeave += new MouseEventHandler(My_MouseLeave);
                                    ctlItem.lTop.MouseLeave += new MouseEventHandler(My_MouseLeave);
                                    spMain.Children.Add(ctlItem);
                                }
                                // The add tile always goes last, after all class items, and is
                                // added even when the list is empty.
                                Teacher_ctl.ctlAddClass ctlAdd = new Teacher_ctl.ctlAddClass();
                                ctlAdd.lTop.MouseLeftButtonUp += new MouseButtonEventHandler(AddMyClass);
                                spMain.Children.Add(ctlAdd);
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
        /// 删除班级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void DeleteClick(object sender, MouseButtonEventArgs e)
        {
            // Here the sender is the close Label, which sits in the same Grid as the top text, so
            // the same parent chain reaches the ctlClassItem.
            Entity.entWeekTopItem oitem = (Entity.entWeekTopItem)((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).DataContext;
            // On Yes a successful delete reloads the list through SetMyClass, leaving nType
            // unchanged; on No the item is put back to its resting look, with the arrow shown and
            // the close label hidden.
            if (MessageBox.Show("确定要删除" + oitem.gradeNo + "年级" + oitem.classNo + "班吗？", "删除确认", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                if (DeleteClass(oitem.gradeNo, oitem.classNo))
                {
                    SetMyClass();
                }
            }
            else
            {
                ((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).lNext.Visibility = System.Windows.Visibility.Visible;
                ((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).lClose.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// 设置显示删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void My_MouseEnter(object sender, MouseEventArgs e)
        {
            // Both the top TextBlock and the close Label use this handler; any sender that is not
            // a TextBlock is cast as a Label. Entering either one shows the close label in place
            // of the arrow.
            if (sender.GetType() == typeof(TextBlock))
            {
                ((Teacher_ctl.ctlClassItem)((Grid)((TextBlock)sender).Parent).Parent).lNext.Visibility = System.Windows.Visibility.Hidden;
                ((Teacher_ctl.ctlClassItem)((Grid)((TextBlock)sender).Parent).Parent).lClose.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                ((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).lNext.Visibility = System.Windows.Visibility.Hidden;
                ((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).lClose.Visibility = System.Windows.Visibility.Visible;
            }
        }
        /// <summary>
        /// 设置显示删除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void My_MouseLeave(object sender, MouseEventArgs e)
        {
            // Mirror of My_MouseEnter: leaving either element shows the arrow again and hides the
            // close label.
            if (sender.GetType() == typeof(TextBlock))
            {
                ((Teacher_ctl.ctlClassItem)((Grid)((TextBlock)sender).Parent).Parent).lNext.Visibility = System.Windows.Visibility.Visible;
                ((Teacher_ctl.ctlClassItem)((Grid)((TextBlock)sender).Parent).Parent).lClose.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                ((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).lNext.Visibility = System.Windows.Visibility.Visible;
                ((Teacher_ctl.ctlClassItem)((Grid)((Label)sender).Parent).Parent).lClose.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// 年级选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void GradeSelection(object sender, SelectionChangedEventArgs e)
        {
            // Combo positions are 0-based and grades 1-based, e.g. index 2 loads grade 3; a
            // cleared selection (-1) requests grade 0.
            int nIndex = ((ComboBox)sender).SelectedIndex + 1;
            SetGrade(nIndex);
        }
    }

}
