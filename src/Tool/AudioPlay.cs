/*
 * Plays a single audio file through WPF's MediaPlayer. The path is kept in basePlayer's strPath,
 * and the pause state in bIsPause.
 */
using System;
using System.Windows.Media;

namespace SelroRex.Tool
{
    /// <summary>
    /// 声音播放类
    /// </summary>
    public class AudioPlay: basePlayer
    {
        //声音播放器
        MediaPlayer oPlayer;
        
        /// <summary>
        /// Only stores the path; nothing is opened until Play.
        /// </summary>
        public AudioPlay(string strOpen)
        {
            strPath = strOpen;
        }

        public override void Play()
        {
            if (strPath == null)
            {
                return;
            }
            // Each Play closes the previous MediaPlayer and opens a new one on the current path,
            // not paused.
            if (oPlayer != null)
            {
                oPlayer.Close();
            }
            bIsPause = false;
            oPlayer = new MediaPlayer();
            // new Uri needs an absolute path or URI; a relative one throws UriFormatException.
            oPlayer.Open(new Uri(strPath));
            oPlayer.Play();
        }

        public override void Pause()
        {
            if (oPlayer == null)
            {
                return;
            }
            // Pause acts as a toggle, resuming a paused player and pausing a playing one.
            if (bIsPause)
            {
                oPlayer.Play();
            }
            else
            {
                oPlayer.Pause();
                
            }
            bIsPause = !bIsPause;
        }

        public override void Stop()
        {
            if (oPlayer == null)
            {
                return;
            }
            // Stopping keeps the player open and clears the pause flag.
            oPlayer.Stop();
            bIsPause = false;
        }
    }
}
