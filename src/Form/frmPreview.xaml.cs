/*
 * Previews an uploaded recitation before it is saved. One AudioPlay is shared by every button: on
 * load it plays PlayPath, the read and idea buttons switch between PlayPath and the DataContext
 * poetry's poetryIdeaUrl, and each switch stops the previous sound first. Saving stops playback
 * and opens frmSaveIdea modally on the same DataContext, and this preview closes only if the save
 * reports success. Closing the window by any route stops playback.
 */
using SelroRex.Entity;
using SelroRex.Tool;
using SelroRex.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Form
{
    /// <summary>
    /// 预览：播放刚上传的诵读（PlayPath）和诗词理解（poetryIdeaUrl），保存时打开 frmSaveIdea
    /// </summary>
    public partial class frmPreview : Window
    {
        /// <summary>
        /// Created with no path; PlayFrom sets Path before every Play.
        /// </summary>
        private AudioPlay oPlay = new AudioPlay(null);

        /// <summary>
        /// Must be set before the window is shown, because Window_Loaded plays it at once.
        /// </summary>
        public string PlayPath { get; set; }

        public frmPreview()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PlayFrom(PlayPath);
        }

        /// <summary>
        /// Stopping before the path changes keeps the old sound from playing on under the new one.
        /// </summary>
        private void PlayFrom(string strPath)
        {
            oPlay.Stop();
            oPlay.Path = strPath;
            oPlay.Play();
        }

        private void btnRead_Click(object sender, RoutedEventArgs e)
        {
            PlayFrom(PlayPath);
        }

        private void btnIdea_Click(object sender, RoutedEventArgs e)
        {
            // DataContext must be an entPoetry, or this cast throws.
            PlayFrom(((entPoetry)this.DataContext).poetryIdeaUrl);
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Stops playback so it does not run behind the modal save dialog.
            oPlay.Stop();
            frmSaveIdea oSave = new frmSaveIdea();
            oSave.objRecord = new csPreview(new WebBrowser(), new TextBlock());
            oSave.DataContext = this.DataContext;
            // A failed save leaves the preview open so the user can retry or close it.
            oSave.EvtSaveComplete += (bIsSuccess) =>
            {
                if (bIsSuccess)
                {
                    this.Close();
                }
            };
            oSave.ShowDialog();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Runs however the window closes, including the title-bar close button, so playback
            // never outlives the window.
            oPlay.Stop();
        }
    }
}
