/*
 * Drives the showcase screen. One csPageList fills the shared WrapPanel with ctlVideoItem controls
 * for a chosen video category, and clicking an item opens frmPlaySong modally on its poetryUrl.
 * ShowConnectInfo replaces the list with a single ctlSourceConstruct and clears the page label.
 * GoNext and GoBack only forward to the paged list.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Form;
using SelroRex.Tool;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelroRex.ViewModel
{
    /// <summary>
    /// 诵读风采：区县风采、学校特色和名家诵读的视频列表
    /// </summary>
    public class csReadDemeanour
    {
        private WrapPanel wpList;
        private Label PageShow;
        private csPageList oVideoList;

        public csReadDemeanour(WrapPanel oPanel, Label lPage)
        {
            wpList = oPanel;
            PageShow = lPage;
            oVideoList = new csPageList(oPanel, lPage, () => new ctlVideoItem(), VideoItemClick);
        }

        /// <summary>
        /// 某个风采类别（区县 1-17，8 为首页，9 为学校特色）的视频
        /// </summary>
        public void InitSchoolTop(int nID)
        {
            // nID is captured once, and the lambda only varies the page. Each page asks for ten
            // items of that category.
            oVideoList.Show(nPage => csStaticObject.strTopListHead + csStaticObject.strUserID + "/demeanour/video.do?id=" + nID + "&page=" + nPage + "&size=10");
        }

        /// <summary>
        /// 学校的特色
        /// </summary>
        public void InitCharacterList()
        {
            InitSchoolTop(9);
        }

        /// <summary>
        /// 欣赏名家诵读
        /// </summary>
        public void ShowAppreciation(bool bIsFrst)
        {
            // With bIsFrst false, the earlier total page count and label are kept.
            oVideoList.Show(nPage => csStaticObject.strTopListHead + csStaticObject.strUserID + "/demeanour/famous.do?id=0&page=" + nPage + "&size=10", bIsFrst);
        }

        /// <summary>
        /// 展示联系方式（二维码）
        /// </summary>
        public void ShowConnectInfo()
        {
            // The paged list keeps its state, so a later GoNext or GoBack can fetch the last list
            // again and replace this panel.
            wpList.Children.Clear();
            wpList.Children.Add(new ctlSourceConstruct());
            PageShow.Content = "";
        }

        private void VideoItemClick(object sender, MouseButtonEventArgs e)
        {
            frmPlaySong frmPlay = new frmPlaySong();
            // The casts rely on csPageList having made the sender a ctlVideoItem with an entPoetry
            // as its DataContext.
            frmPlay.PlayPath = ((entPoetry)((ctlVideoItem)sender).DataContext).poetryUrl;
            frmPlay.ShowDialog();
        }

        public void GoNext()
        {
            oVideoList.GoNext();
        }

        public void GoBack()
        {
            oVideoList.GoBack();
        }
    }
}
