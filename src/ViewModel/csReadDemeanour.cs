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
    /// 诵读风采：区县风采、学校特色和名家诵读的视频列表，每页 10 个，总页数限制在 1..10
    /// </summary>
    public class csReadDemeanour
    {
        private WrapPanel wpList;
        private Label PageShow;
        private int npage = 1;
        private int nTotalPage = 1;
        /// <summary>
        /// 当前列表地址（不含分页参数），翻页时沿用
        /// </summary>
        private string strListUrl = "";

        public csReadDemeanour(WrapPanel oPanel, Label lPage)
        {
            wpList = oPanel;
            PageShow = lPage;
        }

        /// <summary>
        /// 某个风采类别（区县 1-17，8 为首页，9 为学校特色）的视频
        /// </summary>
        public void InitSchoolTop(int nID)
        {
            strListUrl = csStaticObject.strTopListHead + csStaticObject.strUserID + "/demeanour/video.do?id=" + nID;
            npage = 1;
            GetVideoList(true);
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
            strListUrl = csStaticObject.strTopListHead + csStaticObject.strUserID + "/demeanour/famous.do?id=0";
            npage = 1;
            GetVideoList(bIsFrst);
        }

        /// <summary>
        /// 展示联系方式（二维码）
        /// </summary>
        public void ShowConnectInfi()
        {
            wpList.Children.Clear();
            wpList.Children.Add(new ctlSourceConstruct());
            PageShow.Content = "";
        }

        private void GetVideoList(bool bIsFrst)
        {
            string strUrl = strListUrl + "&page=" + npage + "&size=10";
            System.Threading.Thread thTemp = new System.Threading.Thread(() =>
            {
                try
                {
                    entResponse oRes = new entResponse();
                    entAttestationResponse oErr = null;
                    oRes = csHttpHelper.GetEntityObject<entResponse>(strUrl, oRes, ref oErr);
                    if (oErr != null)
                    {
                        MessageBox.Show(oErr.result);
                        return;
                    }
                    if (bIsFrst)
                    {
                        nTotalPage = (oRes.result.totalPage == 0) ? 1 : (oRes.result.totalPage > 10 ? 10 : oRes.result.totalPage);
                        PageShow.Dispatcher.BeginInvoke((Action)(() => { PageShow.Content = npage + "/" + nTotalPage; }));
                    }
                    wpList.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        try
                        {
                            wpList.Children.Clear();
                            for (int i = 0; i < oRes.result.list.Count; i++)
                            {
                                ctlVideoItem oItem = new ctlVideoItem();
                                oItem.DataContext = oRes.result.list[i];
                                oItem.Cursor = Cursors.Hand;
                                oItem.MouseLeftButtonUp += VideoItemClick;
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

        private void VideoItemClick(object sender, MouseButtonEventArgs e)
        {
            frmPlaySong frmPlay = new frmPlaySong();
            frmPlay.PlayPath = ((entPoetry)((ctlVideoItem)sender).DataContext).poetryUrl;
            frmPlay.ShowDialog();
        }

        public void GoNext()
        {
            npage++;
            if (nTotalPage < npage)
            {
                npage = nTotalPage;
                return;
            }
            PageShow.Content = npage + "/" + nTotalPage;
            GetVideoList(false);
        }

        public void GoBack()
        {
            npage--;
            if (npage < 1)
            {
                npage = 1;
                return;
            }
            PageShow.Content = npage + "/" + nTotalPage;
            GetVideoList(false);
        }
    }
}
