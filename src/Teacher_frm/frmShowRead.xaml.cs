using SelroRex.Entity;
using SelroRex.Tool;
using System.Windows;

namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// 老师查看学生的诵读：诗词、诵读人、老师姓名和学校，并播放诵读
    /// </summary>
    public partial class frmShowRead : Window
    {
        private AudioPlay oPlay;

        public frmShowRead()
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
