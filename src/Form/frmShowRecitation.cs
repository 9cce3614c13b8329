/*
 * Shared base for the recitation windows. Loading reads poetryUrl from the entPoetry in
 * DataContext and starts an AudioPlay. The play button forwards to Pause, and closing stops
 * whatever player was created.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using System;
using System.Windows;

namespace SelroRex.Form
{
    /// <summary>
    /// 显示一条诵读的窗口（frmShowOthersPoetry、frmShowPoetry、Teacher_frm.frmShowRead）的共同部分：
    /// 打开时用 AudioPlay 播放 DataContext（entPoetry）的 poetryUrl，可暂停/继续，关闭时停止
    /// </summary>
    public class frmShowRecitation : Window
    {
        /// <summary>
        /// Stays null until Window_Loaded runs, which is why Window_Closed checks it.
        /// </summary>
        private AudioPlay oPlay;

        protected void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already hold an entPoetry when the window loads, or this cast
            // throws.
            oPlay = new AudioPlay(((entPoetry)this.DataContext).poetryUrl);
            oPlay.Play();
        }

        protected void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            // Only Pause is called here; there is no separate resume call.
            oPlay.Pause();
        }

        protected void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        protected void Window_Closed(object sender, EventArgs e)
        {
            // The window can close before Loaded has created a player.
            if (oPlay != null)
            {
                oPlay.Stop();
            }
        }
    }
}
