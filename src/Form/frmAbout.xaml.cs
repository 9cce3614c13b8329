/*
 * Shows a fixed about text in a rich text box and closes when the close label is released. The
 * close label's picture is loaded from the Image folder under the application base directory.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SelroRex.ViewModel;

namespace SelroRex.Form
{
    /// <summary>
    /// frmAbout.xaml 的交互逻辑
    /// </summary>
    public partial class frmAbout : Window
    {
        public frmAbout()
        {
            InitializeComponent();
            // The text is built with embedded CR LF pairs and leading spaces, so one string lays
            // out the title and the paragraphs.
            string str = "\r\n                       关于国学诵读 \r\n    “国学诵读”服务是北京市教委为深化教育领域综合改革，培育和践行社会主义核心价值观，弘扬中华优秀传统文化，结合《北京市中小学语文学科教学改进意见》，推出的一项在线教育服务。";
            str += "\r\n\r\n    “国学诵读”服务以符合当前移动互联网应用习惯和受中小学学生欢迎的移动终端+分享、评价模式为应用呈现形式；同时，通过云川有线电视云平台，可实现移动终端与电视屏幕播放联动，营造诗情画意的服务体验。";
            str += "\r\n\r\n    “国学诵读”包括诵读推荐、诵读排行、我的诵读、我的关注诵读风采、个人中心、诵读风采（通过电视云主页）等板块，可浏览、欣赏名家诵读，自己诵读，将自己诵读和对诗词理解体会以语音形式保存、分享，欣赏同学们的优秀诵读并进行评价（点赞）。";
            rtbAbout.Document = new FlowDocument(new Paragraph(new Run(str)));
            lClose.Background = new System.Windows.Media.ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\关闭.png")));
        }

        private void lClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
