/*
 * Shows a class notice list that is requested ten entries per page, with arrow labels to page
 * through it. Before the window loads, the caller sets oData to the first page and sets nGrade and
 * nClass. Window_Loaded renders that page and takes the total page count from it. The arrows keep
 * npage between 1 and nTotalPage and call InitNoticeList, which fetches that page, replaces oData
 * and rebuilds the ctlMessage rows.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace SelroRex.Form
{
    /// <summary>
    /// frmMessage.xaml 的交互逻辑
    /// </summary>
    public partial class frmMessage : Window
    {

        /// <summary>
        /// Current page, starting at 1. nTotalPage is set only in Window_Loaded, and later requests
        /// do not refresh it.
        /// </summary>
        int npage = 1;
        int nTotalPage = 1;


        public frmMessage()
        {
            InitializeComponent();

            lClose.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\关闭.png")));
            btnLeft.Background = new System.Windows.Media.ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
            btnRight.Background = new System.Windows.Media.ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
        }
        private void lClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Serves either arrow, using the sender's Name to pick the left or right hover picture. A
        /// sender that is not a TextBlock throws in the cast, and the exception is ignored.
        /// </summary>
        private void btnLeft_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock tbCommit = (TextBlock)sender;
                if (tbCommit.Name == "btnLeft")
                {
                    tbCommit.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左2.png")));
                }
                else
                {
                    tbCommit.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右2.png")));
                }
            }
            catch (Exception)
            {

            }
        }
        public void InitNoticeList()
        {
            try
            {
                // Example: with user u, school s, grade 2, class 3 and page 2, the text after
                // strclassHead is
                // u/notice/list.do?schoolId=s&gradeNo=2&classNo=3&page=2&size=10&search=
                string strmodelURL = csStaticObject.strclassHead + csStaticObject.strUserID + "/notice/list.do?schoolId=" + csStaticObject.strSchoolID + "&gradeNo=" + nGrade + "&classNo=" + nClass + "&page=" + npage + "&size=10&search=";
                entResponse vo = new entResponse();
                entAttestationResponse oERR = null;
                vo = csHttpHelper.GetEntityObject<entResponse>(strmodelURL, vo, ref oERR);
                // A non-null oERR means the request failed. Its text is shown, and the current
                // rows and oData stay as they were.
                if (oERR != null)
                {
                    MessageBox.Show(oERR.result);
                    return;
                }
                oData = vo;
                // Rows are cleared only after a successful reply, so pages do not pile up. If
                // result or its list is null, the loop throws after the clear and the panel is
                // left empty.
                spSongText.Children.Clear();
                for (int i = 0; i < oData.result.list.Count; i++)
                {
                    ctlMessage oBlock = new ctlMessage();
                    oBlock.DataContext = oData.result.list[i];
                    // A null sender shows no name; otherwise the name is followed by a full-width
                    // colon.
                    oBlock.tbName.Text = oData.result.list[i].senderName == null ? "" : oData.result.list[i].senderName + "：";
                    spSongText.Children.Add(oBlock);
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnLeft_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock tbCommit = (TextBlock)sender;
                if (tbCommit.Name == "btnLeft")
                {
                    tbCommit.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\左1.png")));
                }
                else
                {
                    tbCommit.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\右1.png")));
                }
            }
            catch (Exception)
            {

            }
        }
        public entResponse oData;
        public int nGrade = 1;
        public int nClass = 1;

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // For students, or for a reply with no result, the title, page label and rows keep
            // their initial content and nTotalPage stays 1, so neither arrow then does anything.
            if (csStaticObject.bIsStudents || oData.result == null)
            {
                return;
            }
            lTop.Content = "班级公告";
            nTotalPage = oData.result.totalPage;
            lPage.Content = npage + "/" + nTotalPage;
            for (int i = 0; i < oData.result.list.Count; i++)
            {
                ctlMessage oBlock = new ctlMessage();
                oBlock.DataContext = oData.result.list[i];
                oBlock.tbName.Text = oData.result.list[i].senderName == null ? "" : oData.result.list[i].senderName + "：";
                spSongText.Children.Add(oBlock);
            }
        }

        private void btnLeft_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Example: on page 1 a left click makes npage 0, which is reset to 1, and the method
            // returns without a request.
            npage--;
            if (npage<1)
            {
                npage = 1;
                return;
            }
            lPage.Content = npage + "/" + nTotalPage;
            InitNoticeList();
        }

        private void btnRight_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            npage++;
            // Example: with 3 pages, a right click on page 3 makes npage 4, which is reset to 3.
            // The label is updated before the request, so it shows the new page even if the fetch
            // fails.
            if (nTotalPage < npage)
            {
                npage = nTotalPage;
                return;
            }
            lPage.Content = npage + "/" + nTotalPage;
            InitNoticeList();
        }
    }
}
