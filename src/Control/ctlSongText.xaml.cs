/*
 * Highlights a timed line of text segment by segment. Init splits the input into a start time, a
 * duration per segment and the segment text, then spaces the text out, sizes the control from its
 * measured width and shows it in txtBlack. When the control loads, the durations become a keyframe
 * animation that widens cMove step by step to the full control width. Show starts that storyboard,
 * Pause toggles it, and when it completes EventCompleted is raised. Init must run before the
 * control loads, because the keyframes use the segment count and the ActualWidth present at that
 * moment.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.DirectoryServices;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlSongText.xaml 的交互逻辑
    /// </summary>
    public partial class ctlSongText : UserControl
    {
        public delegate void CompletedArgs();
        private CompletedArgs go;
        public event CompletedArgs EventCompleted
        {
            // Lock-free subscribe: it reads the current delegate, builds the combined one and
            // swaps it in only if no other thread changed the field meanwhile; otherwise it loops
            // and retries with the fresh value.
            add
            {
                CompletedArgs Tmp;
                CompletedArgs Org;
                do
                {
                    Org = this.go;
                    Tmp = (CompletedArgs)Delegate.Combine(Org, value);
                }
                while (Org != System.Threading.Interlocked.CompareExchange(ref this.go, Tmp, Org));
            }
            // Same retry loop as add, but removing the handler; removing one that was never added
            // leaves the list unchanged.
            remove
            {
                CompletedArgs Tmp;
                CompletedArgs Org;
                do
                {
                    Org = this.go;
                    Tmp = (CompletedArgs)Delegate.Remove(Org, value);
                } while (Org != System.Threading.Interlocked.CompareExchange(ref this.go, Tmp, Org));
            }
        }

        /// <summary>
        /// Duration in milliseconds of each text segment, matched to LisText by index; a duration
        /// token always comes before its text token, so this list has at least as many entries as
        /// LisText.
        /// </summary>
        private List<double> LisStep = new List<double>();
        private List<string> LisText = new List<string>();
        /// <summary>
        /// Start offset in milliseconds taken from the leading time token; it keeps its old value
        /// if that token fails to parse.
        /// </summary>
        private double dStartTime;
        private string strShowText = "";
        public string ShowText
        {
            get { return strShowText; }
            set { strShowText = value; }
        }
        public double StartTime
        {
            get { return dStartTime; }
            set { dStartTime = value; }
        }
        private bool bIsLast;
        public bool IsLast
        {
            get { return bIsLast; }
            set { bIsLast = value; }
        }
        private ctlSongText oPrevious;
        public ctlSongText Previous
        {
            get { return oPrevious; }
            set { oPrevious = value; }
        }
        public void ReBack()
        {
           
        }
        /// <summary>
        /// Shared storyboard: UserControl_Loaded fills it, Show starts it and Pause pauses or
        /// resumes it on this control.
        /// </summary>
        Storyboard s = new Storyboard();
        public ctlSongText()
        {
            InitializeComponent();
        }
        public void Init(string strInfo)
        {
            try
            {
                // Brackets only separate tokens: sp[0] is the time, odd indices hold durations and
                // even indices hold the text for them, so "[00:12.50]<300>ab<200>c" gives time
                // 00:12.50, durations 300 and 200, and text "abc".
                string[] sp = strInfo.Split(new string[] { "[", "]", "<", ">" }, StringSplitOptions.RemoveEmptyEntries);
                if (sp.Length < 1)
                    return;
                //取时间
                ToMiliSecond(sp[0]);
                //分歌词时间
                for (int i = 1; i < sp.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        LisText.Add(sp[i]);
                        strShowText += sp[i];
                    }
                    else
                    {
                        // A non-numeric duration throws here; the catch below swallows it, leaving
                        // the lists partly filled and the width and label unset.
                        LisStep.Add(double.Parse(sp[i]));
                    }
                }
                strShowText = AddSpace(strShowText);
                // Width is the spaced text measured at size 20 plus 40 of padding;
                // UserControl_Loaded later scales its keyframes by the resulting ActualWidth.
                this.Width = MeasureTextWidth(strShowText, 20, "Microsoft YaHei UI")+40;
                txtBlack.Content = strShowText;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Puts a space after every character, including the last one, so "abc" becomes "a b c ".
        /// </summary>
        string AddSpace(string strSource)
        {
            try
            {
                string strNew = "";
                for (int i = 0; i < strSource.Length; i++)
                {
                    strNew += strSource[i] + " ";
                }
                return strNew;
            }
            catch (Exception)
            {
                return "";
            }
        }
        private static double MeasureTextWidth(string text, double fontSize, string fontFamily)
        {
            try
            {
                FormattedText formattedText = new FormattedText(
                    text,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new Typeface(fontFamily),
                    fontSize,
                    Brushes.Black);

                // Trailing whitespace is counted so the final space added by AddSpace is part of
                // the width.
                return formattedText.WidthIncludingTrailingWhitespace;
            }
            catch (Exception)
            {

                // Fixed fallback width used if building the formatted text throws.
                return 10;
            }
        }
        /// <summary>
        /// 将时间字符串转为毫秒
        /// </summary>
        /// <param name="strTime">时间字符串</param>
        void ToMiliSecond(string strTime)
        {
            try
            {
                double dTimeMiliSecond = 0;
                // Three colon-separated parts are read as hours:minutes:seconds; fewer get an
                // "00:" hours prefix, so "01:23.45" becomes "00:01:23.45", which is 83450 ms.
                if (strTime.Split(':').Length > 2)
                {
                    TimeSpan ts = TimeSpan.Parse(strTime);
                    dTimeMiliSecond = ts.TotalMilliseconds;
                }
                else
                {
                    TimeSpan ts = TimeSpan.Parse("00:" + strTime);
                    dTimeMiliSecond = ts.TotalMilliseconds;
                }
                dStartTime = dTimeMiliSecond;
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            try
            {
                // Toggles: a running highlight pauses, a paused one resumes.
                if (s.GetCurrentState(this) == ClockState.Active && !s.GetIsPaused(this))
                    s.Pause(this);
                else if (s.GetIsPaused(this))
                    s.Resume(this);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 显示
        /// </summary>
        public void Show()
        {
            try
            {
                // The true argument makes the storyboard controllable, which Pause needs to query,
                // pause and resume it on this same element.
                s.Begin(this,true);
            }
            catch (Exception)
            {
            }
        }
        
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                DoubleAnimationUsingKeyFrames myKeyFrame = new DoubleAnimationUsingKeyFrames();
                // Each segment gets an equal share of the width, whatever its text length; with 3
                // segments, durations 200, 300 and 500 ms and ActualWidth 300, cMove reaches 100
                // at 200 ms, 200 at 500 ms and 300 at 1000 ms.
                double dWidth = 1.00 / LisText.Count;
                double dTotalMilliseconds = 0;
                for (int i = 0; i < LisText.Count; i++)
                {
                    // Key times are cumulative, so each segment's duration is added to the end
                    // time of the segment before it.
                    dTotalMilliseconds += LisStep[i];
                    EasingDoubleKeyFrame myFrame = new EasingDoubleKeyFrame((i + 1) * dWidth * this.ActualWidth , KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dTotalMilliseconds)));
                    myKeyFrame.KeyFrames.Add(myFrame);
                }
                Storyboard.SetTargetName(myKeyFrame, cMove.Name);
                Storyboard.SetTargetProperty(myKeyFrame, new PropertyPath("(0)", FrameworkElement.WidthProperty));
                s.Children.Add(myKeyFrame);
                // On completion, ReBack runs on this line if it is the last one and on the
                // previous line if there is one, then the EventCompleted subscribers are invoked.
                s.Completed += (osender, oe) =>
                {
                    try
                    {
                        if (bIsLast)
                        {
                            ReBack();
                        }
                        if (oPrevious != null)
                        {
                            oPrevious.ReBack();
                        }
                        if (go != null)
                            go();
                    }
                    catch (Exception)
                    {
                    }
                };
            }
            catch (Exception)
            {
                
            }
        }
    }
}
