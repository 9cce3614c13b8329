/*
 * Collects feedback text in a rich text box and passes it to csLoginToMain.FeedBack when the
 * submit label is released. The submit label swaps between two pictures on hover, and the close
 * label closes the window. All pictures come from the Image folder under the application base
 * directory.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using SelroRex.ViewModel;

namespace SelroRex.Form
{
    /// <summary>
    /// frmAdvice.xaml 的交互逻辑
    /// </summary>
    public partial class frmAdvice : Window
    {
        public frmAdvice()
        {
            InitializeComponent();
            lClose.Background = new System.Windows.Media.ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\read\\关闭.png")));
            lUp.Background = new System.Windows.Media.ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\提交1.png")));
        }

        private void lClose_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Hover picture; MouseLeave restores the one set in the constructor, so these paths must
        /// stay in step.
        /// </summary>
        private void lUp_MouseEnter(object sender, MouseEventArgs e)
        {
            lUp.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\提交2.png")));
        }

        private void lUp_MouseLeave(object sender, MouseEventArgs e)
        {
            lUp.Background = new ImageBrush(new BitmapImage(new Uri(System.AppDomain.CurrentDomain.BaseDirectory + "Image\\HomeWork\\提交1.png")));
        }

        private void lUp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A TextRange from ContentStart to ContentEnd yields the whole document as plain text,
            // without formatting.
            TextRange textRange = new TextRange(rtbAbout.Document.ContentStart, rtbAbout.Document.ContentEnd);
            // The window stays open and the box is not cleared, so each further click submits the
            // same text again.
            csLoginToMain.FeedBack(textRange.Text);
        }

        /// <summary>
        /// The first time the box gets focus it is reset to an empty document; leaving and
        /// re-entering the box keeps anything typed so far.
        /// </summary>
        private void rtbAbout_GotFocus(object sender, RoutedEventArgs e)
        {
            rtbAbout.GotFocus -= rtbAbout_GotFocus;
            rtbAbout.Document = new FlowDocument(new Paragraph(new Run("")));
        }
    }
}
