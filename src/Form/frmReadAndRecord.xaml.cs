/*
 * Runs a window where the user reads a poem aloud while csSoundRecordAndDrc records it, then
 * records a spoken interpretation with csPreview and moves on to a preview window. Loading creates
 * the recorder and starts the first take, and a thread-pool timer replays a short storyboard
 * countdown. The pause button switches between Pause and ReStart, retry builds a fresh recorder,
 * and done or the recorder's own done event reveals the score panel CavScore, after which pause,
 * retry and done ignore clicks. Preview uploads the reading first and, if that succeeds, the
 * interpretation; the interpretation's save writes its URL and ID into the bound entPoetry and
 * opens frmPreview.
 */
using SelroRex.Entity;
using SelroRex.Helper;
using SelroRex.ViewModel;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace SelroRex.Form
{
    /// <summary>
    /// frmReadAndRecord.xaml 的交互逻辑
    /// </summary>
    public partial class frmReadAndRecord : Window
    {
        /// <summary>
        /// Loads the countdown storyboard and the skin images from the Image\read folder under the
        /// application base directory; if one fails, the exception is swallowed and every
        /// assignment after it is skipped, so those controls keep their XAML look.
        /// </summary>
        public frmReadAndRecord()
        {
            InitializeComponent();
            try
            {
                this.BeginStory = (Storyboard)this.FindResource("Read321");
                Main.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\bg.png")));
                cvsBottom.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\图标背景.png")));
                btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\停止.png")));
                btnDone.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\保存1.png")));
                btnRetry.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\重录1.png")));
                btnPreview.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\预览.png")));
                lRecordIdea.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\录制按钮.png")));
                btnGiveUp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\放弃1.png")));
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Timer callback run on a thread-pool thread, so label and storyboard changes go through
        /// the dispatcher while nCount is updated on the timer thread. With the 800 ms period, the
        /// first tick (nCount 0) starts the storyboard and shows the label, ticks 1 and 2 do
        /// nothing, and the fourth tick (nCount 3), 2400 ms after the first, hides the label and
        /// disposes the timer.
        /// </summary>
        private void CountDown_Tick(System.Object sender)
        {
            try
            {
                if (nCount == 0)
                {
                    this.label.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        this.BeginStory.Begin(this, true);
                        this.label.Visibility = Visibility.Visible;
                    }));

                }
                if (nCount == 3)
                {
                    this.label.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        this.label.Visibility = Visibility.Collapsed;
                    }));
                    this.otimerCountDown.Dispose();
                }
                nCount++;

            }
            catch (Exception ex)
            {

            }
        }


        /// <summary>
        /// Stops the reading recorder and discards any interpretation recording; the window closes
        /// even if either call throws.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                oSRAD.Stop();
                if (csRecordUnderstand != null)
                {
                    csRecordUnderstand.GiveUp();
                }
                this.Close();
            }
            catch (Exception ex)
            {
                this.Close();
            }
        }

        private void txtMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        /// <summary>
        /// Reading recorder, created by InitStackPanel on load and again on each retry; Record and
        /// the button handlers act on whichever instance is current.
        /// </summary>
        private csSoundRecordAndDrc oSRAD;
        /// <summary>
        /// Builds a new recorder bound to the display controls, the countdown label and storyboard,
        /// and the poem in DataContext, which must be an entPoetry or the cast throws and oSRAD
        /// keeps its previous value (null on first load). It marks the state as recording, but
        /// callers still have to start it.
        /// </summary>
        private void InitStackPanel()
        {
            try
            {
                oSRAD = new csSoundRecordAndDrc(
                   btnDone,
                   lActor,
                   lTime,
                   spSongText,
                   svSongText,
                   (entPoetry)this.DataContext,
                   label, BeginStory
                   );
                bIsRecording = true;
                // When the recorder reports the take finished, the pause button is disabled and
                // the score panel is shown, which makes pause, retry and done ignore further
                // clicks.
                oSRAD.EvtRecordDone += new csSoundRecordAndDrc.RecordDone(() =>
                {


                    bIsFinish = true;
                    lStatus.Visibility = Visibility.Collapsed;
                    btnPasue.IsEnabled = false;
                    pbProgress.Visibility = Visibility.Collapsed;
                    CavScore.Visibility = Visibility.Visible;

                });
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// True while the take is being captured, false while paused; picks the pause button's
        /// image and whether a click pauses or resumes.
        /// </summary>
        private bool bIsRecording;

        private bool bIsRecordingIdea;

        /// <summary>
        /// The recorder must exist before Record uses it; if InitStackPanel failed, Record's own
        /// catch reports the resulting error in a message box.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.InitStackPanel();
                this.Record();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hover handler shared by the bottom TextBlock buttons, told apart by Name; any sender
        /// whose name matches none of the checks gets the retry button's hover image, and a
        /// non-TextBlock sender ends in the swallowed cast exception.
        /// </summary>
        private void btnPasue_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock t = (TextBlock)sender;
                if (t.Name == "btnPasue")
                {
                    // The pause button shows the stop image while recording and the record image
                    // while paused.
                    if (this.bIsRecording)
                    {
                        btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\停止2.png")));
                    }
                    else
                    {
                        btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\录制2.png")));
                    }

                }
                else if (t.Name == "btnDone")
                {
                    btnDone.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\保存2.png")));
                }
                else if (t.Name == "btnPreview")
                {
                    btnPreview.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\预览2.png")));
                }
                else if (t.Name == "btnGiveUp")
                {
                    btnGiveUp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\放弃2.png")));
                }
                else
                {
                    btnRetry.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\重录2.png")));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores each button's normal image, following the same name checks as the hover
        /// handler.
        /// </summary>
        private void btnPasue_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                TextBlock t = (TextBlock)sender;
                if (t.Name == "btnPasue")
                {
                    if (this.bIsRecording)
                    {
                        btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\停止.png")));
                    }
                    else
                    {
                        btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\录制.png")));
                    }

                }
                else if (t.Name == "btnDone")
                {
                    btnDone.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\保存1.png")));
                }
                else if (t.Name == "btnPreview")
                {
                    btnPreview.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\预览.png")));
                }
                else if (t.Name == "btnGiveUp")
                {
                    btnGiveUp.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\放弃1.png")));
                }
                else
                {
                    btnRetry.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\重录1.png")));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// If Pause throws, the flag flip below is skipped and the message is shown; Record handles
        /// its own errors, so resuming always flips it.
        /// </summary>
        private void btnPasue_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.CavScore.Visibility == Visibility.Visible)
                {
                    return;
                }
                if (this.bIsRecording)
                {
                    
                    lStatus.Content = "暂停录制";
                    this.oSRAD.Pause();
                    btnPasue.ToolTip = "录制";
                    btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\录制.png")));
                }
                else
                {
                    // bIsFrist is already false after load, so this resumes through ReStart.
                    this.Record();
                    

                }
                this.bIsRecording = !this.bIsRecording;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Countdown timer, replaced on each retry and disposed by its own fourth tick.
        /// </summary>
        private System.Threading.Timer otimerCountDown;
        /// <summary>
        /// Counts countdown ticks; CountDown_Tick acts at 0 and 3, and retry resets it to 0.
        /// </summary>
        private int nCount = 0;
        /// <summary>
        /// True until the first Record call, which then uses Start instead of ReStart.
        /// </summary>
        private bool bIsFrist = true;
        /// <summary>
        /// The first call starts the recorder and schedules the countdown; later calls resume a
        /// paused recorder.
        /// </summary>
        private void Record()
        {
            try
            {
                lStatus.Content = "正在录制";
                if (this.bIsFrist)
                {
                    bIsFrist = false;
                    this.label.Visibility = Visibility.Collapsed;
                    // A non-negative dCountDown starts the recorder at once and delays the first
                    // tick by that many milliseconds, so 500 gives ticks at 500, 1300, 2100 and
                    // 2900 ms; a negative value starts the countdown with no delay, then the
                    // recorder.
                    if (this.oSRAD.dCountDown >= 0)
                    {
                        this.oSRAD.Start(new WindowInteropHelper(this).Handle);
                        this.otimerCountDown = new Timer(new TimerCallback(this.CountDown_Tick), null, TimeSpan.FromMilliseconds(oSRAD.dCountDown), TimeSpan.FromMilliseconds(800));
                    }
                    else
                    {
                        this.otimerCountDown = new Timer(new TimerCallback(this.CountDown_Tick), null, TimeSpan.FromMilliseconds(0), TimeSpan.FromMilliseconds(800));
                        this.oSRAD.Start(new WindowInteropHelper(this).Handle);
                    }
                }
                else
                {
                    this.oSRAD.ReStart();
                }
                this.btnPasue.ToolTip = "暂停";
                btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\停止.png")));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Discards the current take and starts a new one on a fresh recorder, repeating the
        /// first-take start sequence rather than calling Record.
        /// </summary>
        private void btnRetry_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (this.CavScore.Visibility == Visibility.Visible)
                {
                    return;
                }
                // A finished recorder is not stopped again; a running one is stopped and its
                // finalizer suppressed before it is replaced.
                if (!bIsFinish)
                {
                    this.oSRAD.Stop();
                    System.GC.SuppressFinalize(oSRAD);
                }
                bIsFinish = false;
                btnPasue.IsEnabled = true;
                bIsRecording = true;
                this.InitStackPanel();
                // Later pause clicks on this take resume with ReStart.
                this.bIsFrist = false;
                this.btnPasue.ToolTip = "暂停";
                btnPasue.Background = new ImageBrush(new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\停止.png")));
                this.lStatus.Content = "正在录音";
                this.lStatus.Visibility = Visibility.Visible;
                // Reset so CountDown_Tick replays the 0-to-3 countdown for the new take; a countdown
                // still ticking from the last take is stopped first.
                if (this.otimerCountDown != null)
                {
                    this.otimerCountDown.Dispose();
                }
                nCount = 0;
                if (this.oSRAD.dCountDown >= 0)
                {
                    this.oSRAD.Start(new WindowInteropHelper(this).Handle);
                    this.otimerCountDown = new Timer(new TimerCallback(this.CountDown_Tick), null, TimeSpan.FromMilliseconds(oSRAD.dCountDown), TimeSpan.FromMilliseconds(800));
                }
                else
                {
                    this.otimerCountDown = new Timer(new TimerCallback(this.CountDown_Tick), null, TimeSpan.FromMilliseconds(0), TimeSpan.FromMilliseconds(800));
                    this.oSRAD.Start(new WindowInteropHelper(this).Handle);
                }
                // Scrolls the poem text back to the beginning for the new take.
                this.svSongText.ScrollToTop();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Set by the recorder's done event and cleared on retry or done; tells retry whether the
        /// old recorder still needs stopping.
        /// </summary>
        private bool bIsFinish = false;
        private Storyboard BeginStory;
        /// <summary>
        /// Hides the score panel and brings back the interpretation controls, re-enabling preview;
        /// bCanProview is left unchanged.
        /// </summary>
        private void txtClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            btnPreview.IsEnabled = true;
            lRecordIdea.Visibility = Visibility.Visible;
            lStatu.Visibility = Visibility.Visible;
            lTimeIdea.Visibility = Visibility.Collapsed;
            pbProgress.Visibility = Visibility.Collapsed;
            this.CavScore.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shared by the give-up and preview buttons, told apart by the sender's Name.
        /// </summary>
        private void btnPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TextBlock t = (TextBlock)sender;
            if (t.Name == "btnGiveUp")
            {
                if (MessageBox.Show("您确定要放弃此次诵读吗？", "退出诵读", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    if (csRecordUnderstand != null)
                    {
                        this.csRecordUnderstand.DoStop();
                        csRecordUnderstand.GiveUp();
                    }
                    if (oSRAD != null)
                    {
                        oSRAD.GiveUp();
                    }
                    this.Close();
                }
            }
            else
            {
                // Any interpretation recording in progress is stopped before the upload begins.
                if (csRecordUnderstand != null)
                {
                    this.csRecordUnderstand.DoStop();
                }
                // Preview requires that an interpretation recording was started.
                if (this.bCanProview)
                {
                    this.UpLoadAndBing();
                }
                else
                {
                    MessageBox.Show("请录制诗词理解。");
                }
            }
        }

        /// <summary>
        /// Path of the uploaded reading, set when UpLoadAndBing's upload succeeds and passed to
        /// frmPreview when the interpretation save completes.
        /// </summary>
        private string strPlayUri = "";

        /// <summary>
        /// Uploads the reading, then from its completion event uploads the interpretation, tagged
        /// with the ID returned for the reading and the poem ID. Preview stays disabled until
        /// txtClose re-enables it, and each call adds another completion handler to the same
        /// recorder.
        /// </summary>
        private void UpLoadAndBing()
        {
            try
            {
                this.btnPreview.IsEnabled = false;
                this.pbProgress.Visibility = Visibility.Visible;
                string strChatID = ((entPoetry)this.DataContext).id;
                oSRAD.UploadAndBing(pbProgress, new Label(), strChatID);
                oSRAD.EvtUploadAndBingComplete += new csSoundRecordAndDrc.UploadAndBingComplete(delegate(bool bIsSuccess, string strPath, string strID)
                {
                    try
                    {
                        if (bIsSuccess)
                        {

                            strPlayUri = strPath;
                            csRecordUnderstand.ToSave = false;
                            // The save-complete handler attached in lRecordIdea_MouseLeftButtonUp
                            // takes over from here and opens the preview window.
                            csRecordUnderstand.UploadAndBing(strID, strChatID, true, false, pbProgress, "");
                        }
                        else
                        {
                            MessageBox.Show("录制合成失败!");
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Ends the take early and shows the score panel; ignored until the recorder reports it can
        /// be saved, or once the panel is already up.
        /// </summary>
        private void btnDone_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!this.oSRAD.bIsCanSave)
                {
                    return;
                }
                if (this.CavScore.Visibility == Visibility.Visible)
                {
                    return;
                }
                // Only an active take is stopped here; a paused one is left as it is.
                if (this.bIsRecording)
                {
                    this.oSRAD.Stop();
                    System.GC.SuppressFinalize(this.oSRAD);
                    this.bIsFinish = false;
                }
                this.lStatus.Visibility = Visibility.Visible;
                this.CavScore.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // On failure the recorder is still stopped and the status shown, but the score
                // panel stays hidden.
                if (this.oSRAD != null)
                {
                    this.oSRAD.Stop();
                }
                this.lStatus.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// True once an interpretation recording has been started; blocks starting a second one and
        /// allows preview.
        /// </summary>
        private bool bCanProview = false;
        /// <summary>
        /// Interpretation recorder, null until lRecordIdea is clicked.
        /// </summary>
        csPreview csRecordUnderstand;
        /// <summary>
        /// Starts the interpretation recording at most once; the guard is set before anything can
        /// throw.
        /// </summary>
        private void lRecordIdea_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (bCanProview)
                {
                    return;
                }
                bCanProview = true;
                csRecordUnderstand = new csPreview(
                    new WebBrowser(),
                    this.lTimeIdea
                    );
                this.lRecordIdea.Visibility = Visibility.Collapsed;
                lStatu.Content = "录制一分钟以内的诗词理解";
                lTimeIdea.Visibility = Visibility.Visible;
                // On a successful save, the poem entity gets the interpretation URL and original
                // ID and is passed to frmPreview together with the reading path; this window
                // closes before the preview is shown modally.
                this.csRecordUnderstand.EvtSaveComplete += new csPreview.SaveComplete(
                    delegate(bool bIssuccess, string strUrl,string strOrignalID)
                    {
                        if (bIssuccess)
                        {
                            frmPreview oPrivew = new frmPreview();
                            oPrivew.PlayPath = strPlayUri;
                            ((entPoetry)this.DataContext).poetryIdeaUrl = strUrl;
                            ((entPoetry)this.DataContext).originalPoetryId = strOrignalID;
                            oPrivew.DataContext = this.DataContext;
                            this.Close();
                            oPrivew.ShowDialog();

                        }
                    });
                // Recording starts only after the save handler is attached.
                csRecordUnderstand.DoRecord(new WindowInteropHelper(this).Handle);
                bIsRecordingIdea = true;
            }
            catch (Exception ex)
            {
                // Nothing was recorded, so the interpretation can be started again.
                bCanProview = false;
                this.lRecordIdea.Visibility = Visibility.Visible;
                MessageBox.Show(ex.Message);
            }
        }
    }
}
