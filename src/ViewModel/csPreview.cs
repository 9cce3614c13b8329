/*
 * Records a spoken explanation of up to one minute into a WAV file in the buffer folder. It then
 * uploads that file for an existing recitation and can also save the recitation. DoRecord starts
 * the recorder, a stopwatch and a 200 ms timer; the timer shows the elapsed mm:ss and calls DoStop
 * at dMaxLength. DoStop writes the file, and UploadAndBing sends it, passing on to Save when the
 * upload succeeds and ToSave is set. Every outcome of the upload or save ends in EvtSaveComplete,
 * raised through the browser's dispatcher, while GiveUp stops and deletes the file.
 */
using SelroRex.Entity;
using SelroRex.Helper;
using SelroRex.Tool;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Controls;
using System.Windows.Threading;

namespace SelroRex.ViewModel
{
    /// <summary>
    /// 诗词理解：录制一分钟以内的语音，上传并绑定到诵读上，保存给自己或家长
    /// </summary>
    public class csPreview
    {
        /// <summary>
        /// 诗词理解最长录制时间（毫秒）
        /// </summary>
        public const double dMaxLength = 60000;

        /// <summary>
        /// Arguments are the success flag, then a URL, then the recitation id. The URL is
        /// userPoetryUrl after Save, ideaUrl when the upload ends without saving, and "" on
        /// failure.
        /// </summary>
        public delegate void SaveComplete(bool bIsSuccess, string strUrl, string strID);
        /// <summary>
        /// 保存完成（在界面线程上触发）
        /// </summary>
        public event SaveComplete EvtSaveComplete;
        /// <summary>
        /// 上传诗词理解后是否接着保存
        /// </summary>
        public bool ToSave = true;

        private WebBrowser oBrowser;
        private TextBlock txtTime;
        private DispatcherTimer oTimer = new DispatcherTimer();
        private Stopwatch oWatch = new Stopwatch();
        /// <summary>
        /// True only between DoRecord and the first DoStop that follows it.
        /// </summary>
        private bool bIsRecording = false;
        private string strIdeaFile;

        public csPreview(WebBrowser oBrowser, TextBlock txtTime)
        {
            this.oBrowser = oBrowser;
            this.txtTime = txtTime;
            // The path is fixed, so each recording overwrites the previous idea.wav.
            strIdeaFile = Path.Combine(csStaticObject.strBufferPath, "国学诵读", "idea.wav");
            oTimer.Interval = TimeSpan.FromMilliseconds(200);
            oTimer.Tick += (s, e) =>
            {
                TimeSpan tsNow = oWatch.Elapsed;
                // Minutes come from TotalMinutes and seconds from Seconds, so 75.4 s shows as
                // 01:15.
                txtTime.Text = string.Format("{0:00}:{1:00}", (int)tsNow.TotalMinutes, tsNow.Seconds);
                // The limit is only checked on ticks, so a recording can run slightly past 60000
                // ms, by up to about one tick.
                if (tsNow.TotalMilliseconds >= dMaxLength)
                {
                    DoStop();
                }
            };
        }

        public void DoRecord(IntPtr hwnd)
        {
            // DoStop passes the same "srIdea" name to StopAndSave.
            csSoundRecordAndDrc.OpenAndRecord("srIdea", hwnd);
            bIsRecording = true;
            oWatch.Restart();
            oTimer.Start();
        }

        /// <summary>
        /// 停止录制并存成 WAV 文件
        /// </summary>
        public void DoStop()
        {
            oTimer.Stop();
            oWatch.Stop();
            // The flag keeps a second DoStop (the timer's and then the user's, or GiveUp after a
            // stop) from calling StopAndSave again.
            if (bIsRecording)
            {
                bIsRecording = false;
                csSoundRecordAndDrc.StopAndSave("srIdea", strIdeaFile);
            }
        }

        public void GiveUp()
        {
            DoStop();
            // The file is deleted even after a normal stop, so an upload after GiveUp has no file
            // to send.
            if (File.Exists(strIdeaFile))
            {
                File.Delete(strIdeaFile);
            }
        }

        /// <summary>
        /// 上传诗词理解并绑定到诵读 strRecordID；ToSave 时接着保存
        /// </summary>
        public void UploadAndBing(string strRecordID, string strPoetryID, bool bIsSelf, bool bIsLocal, ProgressBar pbProgress, string strRelation)
        {
            WebClient oClient = new WebClient();
            pbProgress.Maximum = 100;
            // WebClient raises its async events on the context that started the upload, so setting
            // pbProgress directly works when this is called from the UI thread.
            oClient.UploadProgressChanged += (s, e) => { pbProgress.Value = e.ProgressPercentage; };
            oClient.UploadFileCompleted += (s, e) =>
            {
                // A null reply from GetUploadReply counts as failure. The client is disposed here,
                // once the upload has finished.
                entResponse oRes = csHttpHelper.GetUploadReply(e);
                oClient.Dispose();
                bool bIsSuccess = oRes != null;
                if (bIsSuccess && ToSave)
                {
                    Save(strRecordID, strPoetryID, bIsSelf, strRelation);
                }
                else
                {
                    // On failure, or when ToSave is false, the save step is skipped and the idea
                    // URL (or "") is reported directly.
                    RaiseSaveComplete(bIsSuccess, bIsSuccess ? oRes.result.ideaUrl : "", strRecordID);
                }
            };
            // The recitation and poem ids go in the query string of record/idea.do, and the WAV is
            // the uploaded file.
            oClient.UploadFileAsync(new Uri(csStaticObject.strTopListHead + csStaticObject.strUserID + "/record/idea.do?userPoetryId=" + strRecordID + "&poetryId=" + strPoetryID), strIdeaFile);
        }

        /// <summary>
        /// 保存诵读：给自己（我的诵读）或给家长（亲子诵读，strRelation 为称呼）
        /// </summary>
        public void Save(string strRecordID, string strPoetryID, bool bIsSelf, string strRelation)
        {
            // Only relation is escaped, and bIsSelf becomes self=1 or self=0. For a family
            // recording with relation 妈妈, the query ends &self=0&relation=%E5%A6%88%E5%A6%88.
            string strUrl = csStaticObject.strTopListHead + csStaticObject.strUserID + "/record/save.do?userPoetryId=" + strRecordID + "&poetryId=" + strPoetryID
                + "&self=" + (bIsSelf ? "1" : "0") + "&relation=" + Uri.EscapeDataString(strRelation);
            WebClient oClient = new WebClient();
            // UTF-8 makes the Chinese text in the JSON reply decode correctly.
            oClient.Encoding = Encoding.UTF8;
            oClient.DownloadStringCompleted += (s, e) =>
            {
                entResponse oRes = null;
                try
                {
                    // A network error, a cancellation or unparseable JSON all leave oRes null,
                    // which is then reported as failure.
                    if (e.Error == null && !e.Cancelled)
                    {
                        oRes = Newtonsoft.Json.JsonConvert.DeserializeObject<entResponse>(e.Result);
                    }
                }
                catch (Exception)
                {
                }
                oClient.Dispose();
                // Success needs both success true and a non-null result, whose userPoetryUrl is
                // passed on.
                bool bIsSuccess = oRes != null && oRes.success && oRes.result != null;
                RaiseSaveComplete(bIsSuccess, bIsSuccess ? oRes.result.userPoetryUrl : "", strRecordID);
            };
            oClient.DownloadStringAsync(new Uri(strUrl));
        }

        private void RaiseSaveComplete(bool bIsSuccess, string strUrl, string strID)
        {
            // Both WebClient callbacks end here. The event goes through oBrowser's Dispatcher so
            // that subscribers run on the UI thread.
            oBrowser.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (EvtSaveComplete != null)
                {
                    EvtSaveComplete(bIsSuccess, strUrl, strID);
                }
            }));
        }
    }
}
