/*
 * Wraps a Vlc.DotNet VlcControl so that a WPF Image shows its video while an optional TextBlock
 * and Slider follow the playback time and position. The constructor stores the display controls,
 * then Init loads libvlc once per process, creates the control, hooks its TimeChanged and
 * PositionChanged events, binds the Image to the control's VideoSource and starts playing a file
 * path or a location. While the public bIsSliderIsMoveing flag is set, the handlers leave the
 * display alone, so a caller can drag the slider, preview the time through JustSetTime and then
 * seek with SetPosition. The playback and position methods catch exceptions and show them in a
 * message box instead of throwing.
 */
using SelroRex.Tool;
using System;
using Vlc.DotNet.Core;
using Vlc.DotNet.Core.Interops;
using Vlc.DotNet.Wpf;
using System.Windows.Controls;
using System.Windows;

namespace SelroRex.Tool
{
    public class vlcPlayer
    {
        /// <summary>
        /// Created in Init and used by every playback method and both event handlers.
        /// </summary>
        private VlcControl vlcControl1;
        private TextBlock oTime;
        private Slider oProgress;
        /// <summary>
        /// The caller sets this while the user drags the slider; while it is true, neither handler
        /// writes the time text or the slider value, so a drag in progress is not overwritten.
        /// </summary>
        public bool bIsSliderIsMoveing;
        /// <summary>
        /// Makes evtLoadComplete fire only on the first TimeChanged tick this instance receives.
        /// </summary>
        private bool bIsTrgerLoadComplete;
        public event LoadComplete evtLoadComplete;
        public event PlayComplete evtPlayComplete;
        public delegate void LoadComplete();
        public delegate void PlayComplete();
        /// <summary>
        /// Plays and at once pauses with the position reset to 0; Init calls this before it binds
        /// the Image and starts the real media.
        /// </summary>
        public void SetImageForMediaElement()
        {
            vlcControl1.Play();
            vlcControl1.Pause();
            vlcControl1.Position = 0;
        }
        private void vlcControl1_TimeChanged(VlcControl sender, VlcEventArgs<TimeSpan> e)
        {
            try
            {
                // The first time tick counts as the media having loaded; this runs before the null
                // checks, so it fires even when no time TextBlock was supplied.
                if (evtLoadComplete != null && !bIsTrgerLoadComplete)
                {
                    evtLoadComplete();
                    bIsTrgerLoadComplete = true;
                }
                // Without a TextBlock the handler stops here, so evtPlayComplete is only ever
                // raised for players built with display controls.
                if (vlcControl1.Media == null || oTime == null)
                {
                    return;
                }
                if (bIsSliderIsMoveing)
                {
                    return;
                }
                TimeSpan oTotalTimeSpan = vlcControl1.Media.Duration;
                // Shows elapsed and total time from their hour, minute and second components, e.g.
                // 1:05:09 elapsed of 1:30:00 gives "01:05:09 / 01:30:00".
                this.oTime.Text = string.Format("{0:00}:{1:00}:{2:00} / {3:00}:{4:00}:{5:00}", e.Data.Hours, e.Data.Minutes, e.Data.Seconds, oTotalTimeSpan.Hours, oTotalTimeSpan.Minutes, oTotalTimeSpan.Seconds);
                // A zero reading is skipped so that very short media is not reported as finished
                // at its start: for a 1-second media, time 0 would otherwise pass the
                // within-one-second test below.
                if (e.Data.Hours == 0 && e.Data.Minutes == 0 && e.Data.Seconds == 0)
                {
                    return;
                }
                // Completion is reported when the whole seconds are within one of a known, non-zero
                // duration either way, e.g. 00:03:59, 00:04:00 or 00:04:01 against 00:04:00.
                // Every tick in that window raises the event again, so handlers may run more than
                // once.
                if (oTotalTimeSpan > TimeSpan.Zero)
                {
                    // Both values are truncated to whole seconds before they are compared, e.g.
                    // 239.8 s becomes 239 and 240.0 s becomes 240, a difference of 1, which counts
                    // as complete.
                    if (Math.Abs((int)e.Data.TotalSeconds - (int)oTotalTimeSpan.TotalSeconds) <= 1)
                    {
                        if (evtPlayComplete != null)
                        {
                            evtPlayComplete();
                        }
                    }
                }


            }
            catch (Exception oex)
            {
                MessageBox.Show(oex.Message);
            }
        }
        /// <summary>
        /// Copies the playback position onto the slider; libvlc reports position as a fraction from
        /// 0 to 1, so the slider is expected to use that range.
        /// </summary>
        private void vlcControl1_PositionChanged(VlcControl sender, VlcEventArgs<float> e)
        {
            try
            {
                if (bIsSliderIsMoveing)
                {
                    return;
                }


                if (oProgress == null)
                {
                    return;
                }
                oProgress.Value = e.Data;
            }
            catch (Exception oex)
            {
                MessageBox.Show(oex.Message);
            }
        }
        /// <summary>
        /// The TextBlock and Slider are kept for the handlers, which skip their updates when either
        /// is null.
        /// </summary>
        public vlcPlayer(string strPath,bool bIsLocal, Image image1, TextBlock txtTime, Slider sProgress)
        {
            this.oTime = txtTime;
            this.oProgress = sProgress;
            Init(strPath,bIsLocal, image1);
            this.bIsTrgerLoadComplete = false;
        }
        private void Init(string strPath, bool bIsLocal, Image image1 )
        {
            
            // libvlc is set up once per process through the static VlcContext, so the paths and
            // options below take effect only when the first player is created, and later players
            // reuse that setup.
            if (!VlcContext.IsInitialized)
            {
                // Set libvlc.dll and libvlccore.dll directory path
                string strlibpath = AppDomain.CurrentDomain.BaseDirectory;
                VlcContext.LibVlcDllsPath = strlibpath + "VLC\\";

                // Set the vlc plugins directory path (Important if you package you application to set a relative directory path)
                VlcContext.LibVlcPluginsPath = strlibpath + "VLC\\plugins\\";

                // Ignore config
                VlcContext.StartupOptions.IgnoreConfig = true;

                // Set the log
                VlcContext.StartupOptions.LogOptions.LogInFile = false;
                VlcContext.StartupOptions.LogOptions.ShowLoggerConsole = false;
                VlcContext.StartupOptions.LogOptions.Verbosity = VlcLogVerbosities.All;

                // Initialize LibVlc (load dlls)
                VlcContext.Initialize();
            }
            // Instanciate a VlcControl
            this.vlcControl1 = new VlcControl();

            // Subscribe to time and position events
            vlcControl1.TimeChanged += vlcControl1_TimeChanged;
            vlcControl1.PositionChanged += vlcControl1_PositionChanged;


            // Bind the vlcControl VideoSource to the image source
            this.SetImageForMediaElement();
            
            // Binding to the VideoSource path keeps the Image's source following the control's
            // frame source whenever that property changes.
            System.Windows.Data.Binding oBiding = new System.Windows.Data.Binding();
            oBiding.Source = this.vlcControl1;
            oBiding.Path = new System.Windows.PropertyPath("VideoSource");
            image1.SetBinding(Image.SourceProperty, oBiding);

            // Use the api to play a media
            if(bIsLocal)
            {
                // bIsLocal chooses how strPath is read: PathMedia for a file path, otherwise
                // LocationMedia.
                vlcControl1.Play(new Vlc.DotNet.Core.Medias.PathMedia(strPath));
            }
            else
            {
                Vlc.DotNet.Core.Medias.LocationMedia media = new Vlc.DotNet.Core.Medias.LocationMedia(strPath);
                vlcControl1.Play(media);
            }
        }
        /// <summary>
        /// Without display controls, oTime and oProgress stay null, so only evtLoadComplete can
        /// fire.
        /// </summary>
        public vlcPlayer(string strPath, bool bIsLocal, Image image1)
        {
            Init(strPath, bIsLocal, image1);
        }
        /// <summary>
        /// Acts as a toggle: it pauses when the state is Playing and otherwise calls Play to start
        /// or resume.
        /// </summary>
        public void Play()
        {
            try
            {
                if (vlcControl1.State == Signatures.LibVlc.Media.States.Playing)
                {
                    vlcControl1.Pause();
                }
                else
                {
                    vlcControl1.Play();
                }
                    
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
        public void Pause()
        {
            try
            {
                vlcControl1.Pause();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
        /// <summary>
        /// Stop runs on a separate highest-priority thread and this method returns at once, without
        /// waiting for playback to stop.
        /// </summary>
        public void Stop()
        {
            try
            {
                System.Threading.Thread thStop = null;
                thStop = new System.Threading.Thread(() =>
                {
                    vlcControl1.Stop();
                    if (thStop != null)
                    {
                        thStop.Abort();
                    }
                });
                thStop.Priority = System.Threading.ThreadPriority.Highest;
                thStop.Start();
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
        /// <summary>
        /// Lets the caller detach the slider updater; since += does not check for duplicates,
        /// calling LoadPositionEvent while the handler is still attached makes it run twice per
        /// event.
        /// </summary>
        public void UnLoadPositionEvent()
        {
            try
            {
                vlcControl1.PositionChanged -= vlcControl1_PositionChanged;
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
        public void LoadPositionEvent()
        {
            try
            {
                vlcControl1.PositionChanged += vlcControl1_PositionChanged;
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
        /// <summary>
        /// The position is a playback fraction and is narrowed to float for the control.
        /// </summary>
        public void SetPosition(double Position)
        {
            try
            {
                vlcControl1.Position = (float)Position;
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
        public double GetPosition()
        {
            try
            {
                return vlcControl1.Position;
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
                return 0;
            }
        }
        /// <summary>
        /// Previews the time for a slider fraction without seeking, e.g. 0.25 of a 00:04:00
        /// duration shows "00:01:00 / 00:04:00"; with no media, the total is zero and both halves
        /// read 00:00:00.
        /// </summary>
        public void JustSetTime(double MovePosition)
        {
            try
            {
                TimeSpan oTotalTimeSpan = vlcControl1.Media == null ? TimeSpan.Zero : vlcControl1.Media.Duration;
                TimeSpan oNewTimeSpan = TimeSpan.FromMilliseconds(oTotalTimeSpan.TotalMilliseconds * MovePosition);
                if (this.oTime == null)
                {
                    return;
                }
                this.oTime.Text = string.Format("{0:00}:{1:00}:{2:00} / {3:00}:{4:00}:{5:00}", oNewTimeSpan.Hours, oNewTimeSpan.Minutes, oNewTimeSpan.Seconds, oTotalTimeSpan.Hours, oTotalTimeSpan.Minutes, oTotalTimeSpan.Seconds);
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message);
            }
        }
    }
}
