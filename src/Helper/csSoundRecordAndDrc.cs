/*
 * Drives one recitation recording. The constructor downloads the poem's drc lyrics, builds one
 * ctlSongText per timed line linked to the line before it, and prepares the accompaniment. Start
 * begins MCI microphone recording, the accompaniment and a stopwatch together. A 50 ms
 * DispatcherTimer then lights each line when the stopwatch passes its start time and scrolls it to
 * the middle. Pause and ReStart freeze and resume all three. When the last line completes, or on
 * Stop, the recording is saved to record.wav, which UploadAndBing then posts to the server.
 */
using SelroRex.Control;
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace SelroRex.Helper
{
    /// <summary>
    /// 诵读录音：加载诗词的 drc 歌词，播放伴奏，用 winmm 的 MCI 录下麦克风，按时间点亮歌词
    /// </summary>
    public class csSoundRecordAndDrc
    {
        /// <summary>
        /// MCI string commands from winmm; every device is addressed by its alias.
        /// </summary>
        [DllImport("winmm.dll", CharSet = CharSet.Unicode)]
        private static extern int mciSendString(string strCommand, StringBuilder sbReturn, int nReturnLength, IntPtr hwndCallback);

        /// <summary>
        /// 用别名 strAlias 打开一个新的 MCI 录音设备并开始录音（先关掉同名的旧设备）
        /// </summary>
        internal static void OpenAndRecord(string strAlias, IntPtr hwnd)
        {
            // Closing first means a device left open under the same alias cannot block the new
            // open.
            mciSendString("close " + strAlias, null, 0, IntPtr.Zero);
            // hwnd is passed as the MCI callback window for the open and record commands.
            mciSendString("open new type waveaudio alias " + strAlias, null, 0, hwnd);
            mciSendString("record " + strAlias, null, 0, hwnd);
        }

        /// <summary>
        /// 停止 MCI 录音设备 strAlias，把录音存成 WAV 文件 strFile 并关闭设备
        /// </summary>
        internal static void StopAndSave(string strAlias, string strFile)
        {
            mciSendString("stop " + strAlias, null, 0, IntPtr.Zero);
            // The file name is quoted so paths with spaces reach MCI as one argument.
            mciSendString("save " + strAlias + " \"" + strFile + "\"", null, 0, IntPtr.Zero);
            mciSendString("close " + strAlias, null, 0, IntPtr.Zero);
        }

        /// <summary>
        /// 倒计时 3、2、1 的总时长（frmReadAndRecord 每 800 毫秒走一步，共三步）
        /// </summary>
        public const double dCountDownLength = 2400;

        public delegate void RecordDone();
        /// <summary>
        /// 最后一句歌词结束，录音完成
        /// </summary>
        public event RecordDone EvtRecordDone;
        public delegate void UploadAndBingComplete(bool bIsSuccess, string strPath, string strID);
        public event UploadAndBingComplete EvtUploadAndBingComplete;

        /// <summary>
        /// 开始录音后多少毫秒开始倒计时，负数表示立刻开始
        /// </summary>
        public double dCountDown = -1;
        /// <summary>
        /// 已经录到内容，可以保存
        /// </summary>
        public bool bIsCanSave = false;

        /// <summary>
        /// lTime, spSongText and svSongText are the caller's controls; this class writes the
        /// elapsed time and scroll position into them.
        /// </summary>
        private Label lTime;
        private StackPanel spSongText;
        private ScrollViewer svSongText;
        private List<ctlSongText> lisLines = new List<ctlSongText>();
        private AudioPlay oAccompany;
        private DispatcherTimer oTimer = new DispatcherTimer();
        private Stopwatch oWatch = new Stopwatch();
        /// <summary>
        /// Index of the first line not yet lit; it only increases while recording.
        /// </summary>
        private int nNextLine = 0;
        /// <summary>
        /// Guards StopAndSave so that repeated Stop calls save and close the device only once.
        /// </summary>
        private bool bIsRecording = false;
        private string strRecordFile;

        public csSoundRecordAndDrc(TextBlock btnDone, Label lActor, Label lTime, StackPanel spSongText, ScrollViewer svSongText, entPoetry oPoetry, Label label, Storyboard oStory)
        {
            this.lTime = lTime;
            this.spSongText = spSongText;
            this.svSongText = svSongText;
            lActor.Content = oPoetry.title;
            // Every recording goes to the same record.wav in the cache folder, so each new
            // recording overwrites the last one.
            strRecordFile = Path.Combine(csStaticObject.strBufferPath, "国学诵读", "record.wav");
            spSongText.Children.Clear();
            ctlSongText oPrevious = null;
            // The drc text is downloaded synchronously, so a network failure throws out of the
            // constructor.
            foreach (string strLine in GetDrcLines(csHttpHelper.GetString(oPoetry.drc)))
            {
                ctlSongText oLine = new ctlSongText();
                oLine.Init(strLine);
                // Each line gets a link to the line before it, which ctlSongText can use.
                oLine.Previous = oPrevious;
                spSongText.Children.Add(oLine);
                lisLines.Add(oLine);
                oPrevious = oLine;
            }
            if (oPrevious != null)
            {
                oPrevious.IsLast = true;
                // Completion of the last line is queued onto the UI dispatcher, and Finish then
                // stops the recording and raises EvtRecordDone.
                oPrevious.EventCompleted += () => svSongText.Dispatcher.BeginInvoke(new Action(Finish));
            }
            // With no lyric lines the first start is taken as 0, giving a countdown value of
            // -2400.
            dCountDown = GetCountDown(lisLines.Count > 0 ? lisLines[0].StartTime : 0);
            oAccompany = new AudioPlay(oPoetry.banzouSound);
            // At 50 ms ticks, a line lights at most about 50 ms after its start time.
            oTimer.Interval = TimeSpan.FromMilliseconds(50);
            oTimer.Tick += Timer_Tick;
        }

        /// <summary>
        /// drc 文本中的歌词行（形如 [mm:ss.ff]&lt;毫秒&gt;字&lt;毫秒&gt;字）
        /// </summary>
        public static List<string> GetDrcLines(string strDrc)
        {
            List<string> lisLine = new List<string>();
            // Removes carriage returns so that both \r\n and \n line endings split cleanly.
            foreach (string strLine in strDrc.Replace("\r", "").Split('\n'))
            {
                // Keeps only timed word lines such as "[00:01.00]<200>字"; lines without "<", such
                // as header tags, are dropped.
                if (strLine.Trim().StartsWith("[") && strLine.Contains("<"))
                {
                    lisLine.Add(strLine.Trim());
                }
            }
            return lisLine;
        }

        /// <summary>
        /// 倒计时开始的时间：让 3、2、1 正好在第一句开始时结束；第一句来得太早时为负数（立刻开始）
        /// </summary>
        public static double GetCountDown(double dFirstLineStart)
        {
            // A first line at 5000 ms gives 5000 - 2400 = 2600 ms. A first line at 1000 ms gives
            // -1400, which means the countdown starts immediately.
            return dFirstLineStart - dCountDownLength;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            TimeSpan tsNow = oWatch.Elapsed;
            // Minutes and seconds of elapsed recording time; 75 s shows as "01:15".
            lTime.Content = string.Format("{0:00}:{1:00}", (int)tsNow.TotalMinutes, tsNow.Seconds);
            // A while loop rather than an if, so that several lines whose start times passed
            // within one tick are all lit in order.
            while (nNextLine < lisLines.Count && lisLines[nNextLine].StartTime <= tsNow.TotalMilliseconds)
            {
                lisLines[nNextLine].Show();
                // Recording counts as worth saving once at least one line has been reached.
                bIsCanSave = true;
                Point ptLine = lisLines[nNextLine].TranslatePoint(new Point(0, 0), spSongText);
                // Puts the new line near the vertical middle of the viewport. The offset is
                // clamped at 0 for lines near the top.
                svSongText.ScrollToVerticalOffset(Math.Max(0, ptLine.Y - svSongText.ViewportHeight / 2));
                nNextLine++;
            }
        }

        public void Start(IntPtr hwnd)
        {
            // Recording, accompaniment and stopwatch start together, so line start times are
            // measured from the same zero as the recording.
            OpenAndRecord("srRecord", hwnd);
            bIsRecording = true;
            oAccompany.Play();
            // Restart resets the elapsed time to zero, so a fresh Start begins from the first
            // line's timing.
            oWatch.Restart();
            oTimer.Start();
        }

        public void Pause()
        {
            // Pause and ReStart address the same "srRecord" alias that Start opened.
            mciSendString("pause srRecord", null, 0, IntPtr.Zero);
            oAccompany.Pause();
            oWatch.Stop();
            oTimer.Stop();
            PauseCurrentLine();
        }

        public void ReStart()
        {
            mciSendString("resume srRecord", null, 0, IntPtr.Zero);
            // Makes the same accompaniment and current-line Pause calls as Pause, in the same
            // order.
            oAccompany.Pause();
            oWatch.Start();
            oTimer.Start();
            PauseCurrentLine();
        }

        /// <summary>
        /// 当前正在点亮的一句（ctlSongText.Pause 在暂停和继续之间切换）
        /// </summary>
        private void PauseCurrentLine()
        {
            // Before any line has been lit there is no current line to pause.
            if (nNextLine > 0)
            {
                lisLines[nNextLine - 1].Pause();
            }
        }

        /// <summary>
        /// 停止录音并把录音存成 WAV 文件
        /// </summary>
        public void Stop()
        {
            oTimer.Stop();
            oWatch.Stop();
            oAccompany.Stop();
            if (bIsRecording)
            {
                bIsRecording = false;
                // Only the first Stop after Start writes the file. A paused device is stopped and
                // saved just like a running one.
                StopAndSave("srRecord", strRecordFile);
            }
        }

        /// <summary>
        /// 停止并丢弃本次录音
        /// </summary>
        public void GiveUp()
        {
            Stop();
            // Clears the save flag so that the abandoned recording is not offered for saving.
            bIsCanSave = false;
            if (File.Exists(strRecordFile))
            {
                File.Delete(strRecordFile);
            }
        }

        private void Finish()
        {
            Stop();
            if (EvtRecordDone != null)
            {
                EvtRecordDone();
            }
        }

        /// <summary>
        /// 先保存本次录音（暂停中的也保存），再上传，服务返回诵读地址和诵读 id
        /// </summary>
        public void UploadAndBing(ProgressBar pbProgress, Label lShow, string strPoetryID)
        {
            // The recording must be stopped and saved to disk before its file can be uploaded.
            Stop();
            WebClient oClient = new WebClient();
            pbProgress.Maximum = 100;
            // The 0–100 percentage matches the Maximum set just above.
            oClient.UploadProgressChanged += (s, e) => { pbProgress.Value = e.ProgressPercentage; };
            oClient.UploadFileCompleted += (s, e) =>
            {
                // GetUploadReply returns null for any error, cancellation or rejected reply, so
                // only a full server result counts as success.
                entResponse oRes = csHttpHelper.GetUploadReply(e);
                bool bIsSuccess = oRes != null;
                lShow.Content = bIsSuccess ? "上传完成" : "上传失败";
                if (EvtUploadAndBingComplete != null)
                {
                    // On failure, subscribers get empty strings for both the path and the id.
                    EvtUploadAndBingComplete(bIsSuccess, bIsSuccess ? oRes.result.userPoetryUrl : "", bIsSuccess ? oRes.result.userPoetryId : "");
                }
                // The client is disposed only after its upload has finished.
                oClient.Dispose();
            };
            // The recording is posted to the user's record/upload.do endpoint with the poem id in
            // the query.
            oClient.UploadFileAsync(new Uri(csStaticObject.strTopListHead + csStaticObject.strUserID + "/record/upload.do?poetryId=" + strPoetryID), strRecordFile);
        }
    }
}
