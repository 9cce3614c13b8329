using SelroRex.Entity;
using SelroRex.Tool;
using System.Windows;

namespace SelroRex.Form
{
    /// <summary>
    /// 显示别人的诵读：诗词、诵读人，并播放诵读
    /// </summary>
    public partial class frmShowOthersPoetry : Window
    {
        private AudioPlay oPlay;

        public frmShowOthersPoetry()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            oPlay = new AudioPlay(((entPoetry)this.DataContext).poetryUrl);
            oPlay.Play();
        }

        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            oPlay.Pause();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, System.EventArgs e)
        {
            if (oPlay != null)
            {
                oPlay.Stop();
            }
        }
    }
}
