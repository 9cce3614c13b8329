/*
 * A TextBlock that highlights its own text in steps by animating its foreground brush. Init parses
 * the same timed string format as ctlSongText into a start time, per-segment durations and segment
 * text, and shows the joined text. The brush holds a red stop and a black stop, both at offset 0,
 * so the text starts out black. Show moves both offsets together toward 1 over the summed
 * durations, so the red part grows by one equal step per segment. ReBack replaces the brush with a
 * fresh one, which puts both stops back at 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Media;

namespace SelroRex
{
    public class MySongText: TextBlock
    {
        private List<double> LisStep = new List<double>();
        private List<string> LisText = new List<string>();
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
        Storyboard s = new Storyboard();
        public MySongText()
        {
            // With both stops at offset 0, every point past the start takes the last stop's
            // colour, so the text renders black until Show moves the stops.
            LinearGradientBrush lb = new LinearGradientBrush();         
            lb.GradientStops.Add(new GradientStop(Colors.Red,0));
            lb.GradientStops.Add(new GradientStop(Colors.Black, 0));
            this.Foreground = lb;
        }
        public void ReBack()
        {
            // A new brush replaces the animated one, with both stops set back to offset 0.
            LinearGradientBrush lb = new LinearGradientBrush();
            
            lb.GradientStops.Add(new GradientStop(Colors.Red, 0));
            lb.GradientStops.Add(new GradientStop(Colors.Black, 0));
            this.Foreground = lb;
        }
        public void Init(string strInfo)
        {
            try
            {
                // Tokens alternate as in ctlSongText.Init: sp[0] is the time, odd indices are
                // durations and even indices are text; here the text is shown without added
                // spaces.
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
                        LisStep.Add(double.Parse(sp[i]));
                    }
                }
                this.Text = strShowText;
            }
            catch (Exception)
            {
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
                // A value with only minutes and seconds gets an hours prefix so TimeSpan.Parse
                // reads it correctly; "02:05" becomes "00:02:05", which is 125000 ms.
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
                DoubleAnimationUsingKeyFrames myKeyFrame1 = new DoubleAnimationUsingKeyFrames();
                DoubleAnimationUsingKeyFrames myKeyFrame2 = new DoubleAnimationUsingKeyFrames();
               
                // Equal offset share per segment: with 4 segments the boundary reaches 0.25, 0.5,
                // 0.75 and 1 at the cumulative end times. With no segments this value is infinite,
                // but the loop then adds no frames.
                double dWidth = 1.00 / LisText.Count;
               
                double dTotalMilliseconds = 0;
                for (int i = 0; i < LisText.Count; i++)
                {
                    dTotalMilliseconds += LisStep[i];
                    EasingDoubleKeyFrame myFrame = new EasingDoubleKeyFrame((i + 1) * dWidth, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dTotalMilliseconds)));
                    myKeyFrame1.KeyFrames.Add(myFrame);
                    // The second stop gets identical frames, so red and black meet at one sharp
                    // moving offset instead of blending.
                    EasingDoubleKeyFrame myFrame2 = new EasingDoubleKeyFrame((i + 1) * dWidth, KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dTotalMilliseconds)));
                    myKeyFrame2.KeyFrames.Add(myFrame2);
                   
                }
                // Targets are found through this element's Name, so Show relies on the control
                // having one; any failure is swallowed by the catch.
                Storyboard.SetTargetName(myKeyFrame1, this.Name);
                // The path goes from Foreground to its GradientStops collection, then to stop 0
                // (red) and that stop's Offset; the second path does the same for stop 1 (black).
                Storyboard.SetTargetProperty(myKeyFrame1, new PropertyPath("(0).(1)[0].(2)",TextElement.ForegroundProperty,GradientBrush.GradientStopsProperty,GradientStop.OffsetProperty));
                s.Children.Add(myKeyFrame1);

                Storyboard.SetTargetName(myKeyFrame2, this.Name);
                Storyboard.SetTargetProperty(myKeyFrame2, new PropertyPath("(0).(1)[1].(2)",TextElement.ForegroundProperty, GradientBrush.GradientStopsProperty, GradientStop.OffsetProperty));
                s.Children.Add(myKeyFrame2);
                // A controllable begin, so Pause can query, pause and resume the storyboard on
                // this element.
                s.Begin(this,true);
            }
            catch (Exception)
            {
            }
        }
    }
}
