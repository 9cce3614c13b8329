/*
 * Handles startup, login and the personal pages. LoginGetData checks the server for a newer
 * version and can open the download window, which drives DownLoad and StopDownLoad. Login calls
 * the server, copies the user into csStaticObject and replaces the saved user in users.xml.
 * GetUserAndPWD reads that saved user back for automatic login. The remaining methods build
 * user-specific URLs from csStaticObject.strUserID, so they assume a successful Login. The
 * recommended-reading list keeps its type, grade and keyword in fields, so paging and search reuse
 * the same query through GetReadUrl.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Form;
using SelroRex.Function;
using SelroRex.Tool;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;

namespace SelroRex.ViewModel
{
    /// <summary>
    /// 启动、登录、个人信息和推荐篇目列表
    /// </summary>
    public class csLoginToMain
    {
        #region 事件
        public delegate void UploadComplete(bool bIsSuccess, string strImage);
        /// <summary>
        /// 头像上传完成（在界面线程上触发）
        /// </summary>
        public event UploadComplete EvtUploadComplete;
        public delegate void DownLoadCompleted();
        /// <summary>
        /// 新版本下载结束（在界面线程上触发）
        /// </summary>
        public event DownLoadCompleted EvtDownLoadCompleted;
        #endregion

        /// <summary>
        /// Kept in a field so StopDownLoad can cancel the download that DownLoad started.
        /// </summary>
        private WebClient oDownLoadClient;

        /// <summary>
        /// 当前用户 id
        /// </summary>
        public static string UserID
        {
            // Reads and writes the same shared field as csStaticObject.strUserID.
            get { return csStaticObject.strUserID; }
            set { csStaticObject.strUserID = value; }
        }

        #region 启动
        /// <summary>
        /// 启动时：建缓存目录，检查新版本，有新版本时打开下载窗口
        /// </summary>
        public void LoginGetData()
        {
            // Every failure in the version check is swallowed, so startup continues without an
            // update prompt.
            try
            {
                // 当前客户端版本
                csStaticObject.strVersion = "1.0.1";
                // Newest starts equal to current, so no update is offered unless the server
                // reports a different version.
                csStaticObject.strNewestVersion = csStaticObject.strVersion;
                Directory.CreateDirectory(Path.Combine(csStaticObject.strBufferPath, "国学诵读", "pic"));
                string strUrl = csStaticObject.strAttestationHead + "app/update.do?deviceType=windows&versionName=" + csStaticObject.strVersion;
                entVersionResponse oVersion = new entVersionResponse();
                entAttestationResponse oErr = null;
                oVersion = csHttpHelper.GetEntityObject<entVersionResponse>(strUrl, oVersion, ref oErr);
                // A server error or a reply without a result ends the check quietly.
                if (oErr != null || oVersion.result == null)
                {
                    return;
                }
                csStaticObject.strNewestVersion = oVersion.result.versionName;
                csStaticObject.strNewestVersionUrl = oVersion.result.appUrl ?? "";
                // Any difference from the current version triggers the prompt, not only a higher
                // one, but a download URL is also required.
                if (csStaticObject.strNewestVersion != csStaticObject.strVersion && csStaticObject.strNewestVersionUrl != "")
                {
                    // Modal, so startup waits until the download window closes.
                    new frmDownLoad(this).ShowDialog();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 下载新版本到缓存目录，进度显示在 pbProgress
        /// </summary>
        public void DownLoad(ProgressBar pbProgress)
        {
            // The file name comes from the URL path without its query. For example,
            // ".../files/setup.exe?v=2" saves as setup.exe in the cache folder.
            string strFile = Path.Combine(csStaticObject.strBufferPath, "国学诵读", Path.GetFileName(new Uri(csStaticObject.strNewestVersionUrl).LocalPath));
            oDownLoadClient = new WebClient();
            oDownLoadClient.DownloadProgressChanged += (s, e) => { pbProgress.Value = e.ProgressPercentage; };
            oDownLoadClient.DownloadFileCompleted += (s, e) =>
            {
                // The completed event also fires after a cancel or an error, so subscribers cannot
                // treat it as proof of success.
                if (EvtDownLoadCompleted != null)
                {
                    EvtDownLoadCompleted();
                }
            };
            pbProgress.Maximum = 100;
            oDownLoadClient.DownloadFileAsync(new Uri(csStaticObject.strNewestVersionUrl), strFile);
        }

        public void StopDownLoad()
        {
            if (oDownLoadClient != null)
            {
                // Does nothing if DownLoad was never called.
                oDownLoadClient.CancelAsync();
            }
        }
        #endregion

        #region 登录
        /// <summary>
        /// 取本地记录的最后一个用户，没有时返回 false
        /// </summary>
        public bool GetUserAndPWD(ref string strUser, ref string strPWD)
        {
            XmlElement oUser = new XMLOperator().GetLastElement("users");
            // A missing file, no user element or an empty name all return false and leave the ref
            // arguments unchanged.
            if (oUser == null || oUser.GetAttribute("name") == "")
            {
                return false;
            }
            strUser = oUser.GetAttribute("name");
            strPWD = oUser.GetAttribute("pwd");
            return true;
        }

        /// <summary>
        /// 登录，成功时填好 csStaticObject 并记录用户，失败返回 null
        /// </summary>
        public entResponse Login(string strUser, string strPWD)
        {
            // Both values are escaped so that characters like & or spaces cannot break the query
            // string.
            string strUrl = csStaticObject.strAttestationHead + "user/login.do?userName=" + Uri.EscapeDataString(strUser) + "&password=" + Uri.EscapeDataString(strPWD);
            entResponse oRes = new entResponse();
            entAttestationResponse oErr = null;
            oRes = csHttpHelper.GetEntityObject<entResponse>(strUrl, oRes, ref oErr);
            // A server failure, an exception or an empty result all return null and leave
            // csStaticObject unchanged.
            if (oErr != null || oRes == null || oRes.result == null)
            {
                return null;
            }
            entLisDistract oUser = oRes.result;
            csStaticObject.strUserID = oUser.userId;
            csStaticObject.strSchoolID = oUser.schoolId;
            csStaticObject.strSchoolName = oUser.schoolName;
            csStaticObject.strUserName = oUser.name;
            // Converts the 1-based grade to a dropdown index: gradeNo 3 becomes 2, and 0 or
            // negative becomes 0.
            csStaticObject.nGrade = oUser.gradeNo > 0 ? oUser.gradeNo - 1 : 0;
            csStaticObject.bIsStudents = oUser.userType != "teacher";
            // 只记录最后登录的用户，退出登录删掉它后下次启动就不再自动登录
            XMLOperator oXml = new XMLOperator();
            // Removes every saved user before adding the new one, so the file always ends up with
            // exactly one.
            while (oXml.GetLastElement("users") != null)
            {
                oXml.DeleteLastElement("users");
            }
            oXml.AddElement("users", "user", "name", strUser, "pwd", strPWD);
            oXml.Save();
            return oRes;
        }

        /// <summary>
        /// 按姓名、生日和学校验证身份，成功时带回账号
        /// </summary>
        public bool Attestation(string strName, string strBirthday, string strDistrictID, string strSchoolID, ref string strUserName)
        {
            string strUrl = csStaticObject.strAttestationHead + "user/attestation.do?name=" + Uri.EscapeDataString(strName) + "&birthday=" + Uri.EscapeDataString(strBirthday)
                + "&districtId=" + strDistrictID + "&schoolId=" + strSchoolID;
            entAttestationResponse oRes = new entAttestationResponse();
            entAttestationResponse oErr = null;
            oRes = csHttpHelper.GetEntityObject<entAttestationResponse>(strUrl, oRes, ref oErr);
            // Success requires a non-empty result, which is handed back as the account name.
            if (oErr != null || oRes == null || !oRes.success || string.IsNullOrEmpty(oRes.result))
            {
                return false;
            }
            strUserName = oRes.result;
            return true;
        }

        /// <summary>
        /// 按关键字查学校
        /// </summary>
        public static entResponse GetSchoolBySearch(string strKey)
        {
            entResponse oRes = new entResponse();
            // On failure this returns the passed oRes when the server says success false, and null
            // after an exception, so callers must handle both.
            return csHttpHelper.GetEntityObject<entResponse>(csStaticObject.strAttestationHead + "school/search.do?search=" + Uri.EscapeDataString(strKey), oRes);
        }
        #endregion

        #region 积分、消息、反馈
        public static int GetScore()
        {
            entResponse oRes = new entResponse();
            oRes = csHttpHelper.GetEntityObject<entResponse>(csStaticObject.strAttestationHead + "user/" + csStaticObject.strUserID + "/score.do", oRes);
            int nScore = 0;
            if (oRes != null && oRes.result != null)
            {
                // A missing or non-numeric score leaves nScore at 0, so every failure reads as a
                // score of 0.
                int.TryParse(oRes.result.score, out nScore);
            }
            return nScore;
        }

        public static entWeekTop GetMessage()
        {
            entWeekTop oRes = new entWeekTop();
            entAttestationResponse oErr = null;
            oRes = csHttpHelper.GetEntityObject<entWeekTop>(csStaticObject.strAttestationHead + "user/" + csStaticObject.strUserID + "/message.do", oRes, ref oErr);
            // Any failure returns null, not a partly filled object.
            if (oErr != null || oRes == null || oRes.result == null)
            {
                return null;
            }
            return oRes;
        }

        public static void FeedBack(string strContent)
        {
            try
            {
                using (WebClient oClient = new WebClient())
                {
                    oClient.Encoding = Encoding.UTF8;
                    // The body is sent as a URL-encoded form with a single content field.
                    oClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    string strReply = oClient.UploadString(csStaticObject.strAttestationHead + "user/" + csStaticObject.strUserID + "/feedback.do", "content=" + Uri.EscapeDataString(strContent));
                    // The reply decides which message is shown. A reply that cannot be read ends
                    // in the catch below, which shows the failure text.
                    MessageBox.Show(Newtonsoft.Json.JsonConvert.DeserializeObject<entAttestationResponse>(strReply).success ? "感谢您的反馈！" : "反馈提交失败");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("反馈提交失败");
            }
        }
        #endregion

        #region 个人中心
        /// <summary>
        /// 取用户信息，在 gPart 中显示个人中心，头像更换时刷新 imgIncom
        /// </summary>
        public void GetPersonalInfo(Grid gPart, Border imgIncom)
        {
            entResponse oRes = new entResponse();
            entAttestationResponse oErr = null;
            oRes = csHttpHelper.GetEntityObject<entResponse>(csStaticObject.strAttestationHead + "user/" + csStaticObject.strUserID + "/info.do", oRes, ref oErr);
            // oErr.result holds either the server's text or the connection-failure text from
            // csHttpHelper, so the user sees the reason.
            if (oErr != null)
            {
                MessageBox.Show(oErr.result);
                return;
            }
            ctlPersonalInfo oInfo = new ctlPersonalInfo();
            oInfo.DataContext = oRes.result;
            // When the personal-info control reports a new avatar URL, the main window's avatar
            // border is repainted from it.
            oInfo.EvtIconChanged += (strImage) =>
            {
                imgIncom.Background = new ImageBrush(new BitmapImage(new Uri(strImage)));
            };
            // Replaces whatever panel gPart was showing before.
            gPart.Children.Clear();
            gPart.Children.Add(oInfo);
        }

        /// <summary>
        /// 异步上传头像，进度显示在 pbProgress，结束时触发 EvtUploadComplete
        /// </summary>
        public void UpLoadIcon(string strFile, ProgressBar pbProgress)
        {
            WebClient oClient = new WebClient();
            oClient.UploadProgressChanged += (s, e) => { pbProgress.Value = e.ProgressPercentage; };
            oClient.UploadFileCompleted += (s, e) =>
            {
                entResponse oRes = csHttpHelper.GetUploadReply(e);
                if (EvtUploadComplete != null)
                {
                    // On failure, subscribers get an empty avatar string.
                    EvtUploadComplete(oRes != null, oRes != null ? oRes.result.avatar : "");
                }
                // The client is disposed only after the upload has finished.
                oClient.Dispose();
            };
            pbProgress.Maximum = 100;
            oClient.UploadFileAsync(new Uri(csStaticObject.strAttestationHead + "user/" + csStaticObject.strUserID + "/avatar.do"), strFile);
        }
        #endregion

        #region 推荐篇目
        private csPageList oReadList;
        /// <summary>
        /// The default type 3 is the required-reading list.
        /// </summary>
        private int nType = 3;
        private int nGradeIndex = 0;
        private string strKeyWord = "";

        /// <summary>
        /// 按类型（3 必读 4 选读 5 课外延伸）和年级索引取推荐篇目
        /// </summary>
        public void GetReadListByType(int nReadType, int nGrade, WrapPanel wpShow, Label lPage)
        {
            nType = nReadType;
            // A negative index, such as an unselected dropdown, is clamped to the first grade.
            nGradeIndex = nGrade < 0 ? 0 : nGrade;
            // Switching type or grade clears any earlier search keyword.
            strKeyWord = "";
            // A new pager is built for each type or grade change, with a factory for ctlItemToRead
            // controls and the click handler below.
            oReadList = new csPageList(wpShow, lPage, () => new ctlItemToRead(), ReadItemClick);
            oReadList.Show(GetReadUrl);
        }

        /// <summary>
        /// 推荐篇目某一页的地址；关键字保留到换类型、年级或重新搜索
        /// </summary>
        private string GetReadUrl(int nPage)
        {
            // Index 0 is sent as grade=1. For example, type 3, index 0, no keyword and page 1 give
            // ".../type/poetry.do?typeId=3&grade=1&search=&page=1&size=10".
            string strUrl = csStaticObject.strTopListHead + csStaticObject.strUserID + "/type/poetry.do?typeId=" + nType + "&grade=" + (nGradeIndex + 1)
                + "&search=" + Uri.EscapeDataString(strKeyWord) + "&page=" + nPage + "&size=10";
            return strUrl;
        }

        private void ReadItemClick(object sender, MouseButtonEventArgs e)
        {
            frmReadAndRecord frmRead = new frmReadAndRecord();
            // The clicked item's data context becomes the record window's data, so the item must
            // be a ctlItemToRead.
            frmRead.DataContext = ((ctlItemToRead)sender).DataContext;
            frmRead.ShowDialog();
        }

        public void GoNext()
        {
            // GetReadListByType must have run first, or oReadList is null.
            oReadList.GoNext();
        }

        public void GoBack()
        {
            oReadList.GoBack();
        }

        public void DoSearch(string strKey)
        {
            // The keyword is combined with the current type and grade, and it stays in use for
            // paging until the type or grade changes.
            strKeyWord = strKey;
            oReadList.Show(GetReadUrl);
        }
        #endregion
    }
}
