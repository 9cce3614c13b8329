// Stand-in for the old Vlc.DotNet library (no registry serves it): only the members that
// Tool/vlcPlayer.cs uses. Instead of libvlc it plays through WPF's own MediaPlayer, shows the
// video through a DrawingImage (VideoSource) and raises TimeChanged/PositionChanged from a timer.
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Vlc.DotNet.Core.Interops
{
    public enum VlcLogVerbosities { None, Errors, Warnings, All }

    public static class Signatures
    {
        public static class LibVlc
        {
            public static class Media
            {
                public enum States { NothingSpecial, Opening, Buffering, Playing, Paused, Stopped, Ended, Error }
            }
        }
    }
}

namespace Vlc.DotNet.Core
{
    using Vlc.DotNet.Core.Interops;

    public class VlcEventArgs<T> : EventArgs
    {
        public VlcEventArgs(T data) { Data = data; }
        public T Data { get; private set; }
    }

    public class VlcLogOptions
    {
        public bool LogInFile { get; set; }
        public bool ShowLoggerConsole { get; set; }
        public VlcLogVerbosities Verbosity { get; set; }
    }

    public class VlcStartupOptions
    {
        public VlcStartupOptions() { LogOptions = new VlcLogOptions(); }
        public bool IgnoreConfig { get; set; }
        public VlcLogOptions LogOptions { get; private set; }
    }

    public static class VlcContext
    {
        static VlcContext() { StartupOptions = new VlcStartupOptions(); }
        public static bool IsInitialized { get; private set; }
        public static string LibVlcDllsPath { get; set; }
        public static string LibVlcPluginsPath { get; set; }
        public static VlcStartupOptions StartupOptions { get; private set; }
        /// <summary>
        /// Initialize only sets IsInitialized: LibVlcDllsPath, LibVlcPluginsPath and the startup
        /// and log options are never read, whereas Vlc.DotNet's Initialize loads libvlc from those
        /// paths with those options.
        /// </summary>
        public static void Initialize() { IsInitialized = true; }
    }
}

namespace Vlc.DotNet.Core.Medias
{
    public abstract class MediaBase
    {
        protected MediaBase(Uri oSource) { Source = oSource; }
        public Uri Source { get; private set; }
        public TimeSpan Duration { get; internal set; }
    }

    public class PathMedia : MediaBase
    {
        public PathMedia(string strPath) : base(new Uri(System.IO.Path.GetFullPath(strPath))) { }
    }

    public class LocationMedia : MediaBase
    {
        public LocationMedia(string strUrl) : base(new Uri(strUrl)) { }
    }
}

namespace Vlc.DotNet.Wpf
{
    using Vlc.DotNet.Core;
    using Vlc.DotNet.Core.Interops;
    using Vlc.DotNet.Core.Medias;

    public delegate void VlcEventHandler<TSender, TArgs>(TSender sender, VlcEventArgs<TArgs> e);

    public class VlcControl : DependencyObject
    {
        public static readonly DependencyProperty VideoSourceProperty =
            DependencyProperty.Register("VideoSource", typeof(ImageSource), typeof(VlcControl));

        private readonly MediaPlayer oPlayer = new MediaPlayer();
        private readonly DispatcherTimer oTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };

        public event VlcEventHandler<VlcControl, TimeSpan> TimeChanged;
        public event VlcEventHandler<VlcControl, float> PositionChanged;

        public VlcControl()
        {
            VideoSource = new DrawingImage(new VideoDrawing { Player = oPlayer, Rect = new Rect(0, 0, 16, 9) });
            oPlayer.MediaOpened += (s, e) =>
            {
                if (Media != null && oPlayer.NaturalDuration.HasTimeSpan) Media.Duration = oPlayer.NaturalDuration.TimeSpan;
            };
            oPlayer.MediaEnded += (s, e) => State = Signatures.LibVlc.Media.States.Ended;
            oTimer.Tick += (s, e) =>
            {
                if (TimeChanged != null) TimeChanged(this, new VlcEventArgs<TimeSpan>(oPlayer.Position));
                if (PositionChanged != null) PositionChanged(this, new VlcEventArgs<float>(Position));
            };
        }

        public ImageSource VideoSource
        {
            get { return (ImageSource)GetValue(VideoSourceProperty); }
            private set { SetValue(VideoSourceProperty, value); }
        }

        public MediaBase Media { get; private set; }

        public Signatures.LibVlc.Media.States State { get; private set; }

        /// <summary>
        /// Position is computed from the WPF player's clock over Media.Duration, which is filled
        /// only after MediaOpened reports a length. Until then it reads 0, and setting it seeks to
        /// 0 ms. Vlc.DotNet instead gets and sets the position through libvlc.
        /// </summary>
        public float Position
        {
            get
            {
                double dTotal = Media == null ? 0 : Media.Duration.TotalMilliseconds;
                return dTotal <= 0 ? 0 : (float)(oPlayer.Position.TotalMilliseconds / dTotal);
            }
            set
            {
                if (Media != null) oPlayer.Position = TimeSpan.FromMilliseconds(Media.Duration.TotalMilliseconds * value);
            }
        }

        public void Play(MediaBase oMedia)
        {
            Media = oMedia;
            oPlayer.Open(oMedia.Source);
            Play();
        }

        public void Play()
        {
            oPlayer.Play();
            oTimer.Start();
            State = Signatures.LibVlc.Media.States.Playing;
        }

        public void Pause()
        {
            oPlayer.Pause();
            State = Signatures.LibVlc.Media.States.Paused;
        }

        public void Stop()
        {
            // vlcPlayer calls Stop from a worker thread, so the player is reached through its
            // dispatcher.
            oPlayer.Dispatcher.BeginInvoke(new Action(() => { oPlayer.Stop(); oTimer.Stop(); }));
            State = Signatures.LibVlc.Media.States.Stopped;
        }
    }
}
