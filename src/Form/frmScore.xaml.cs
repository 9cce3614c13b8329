/*
 * Shows a scoring web page for the current user inside a browser supplied by WebBrowserOverlay
 * over a placement element. The address combines csStaticObject.strAttestationHead, a fixed page
 * path and strUserID.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using SelroRex.ViewModel;
using System.Windows.Threading;
using SelroRex;
using SelroRex.Entity;
using SelroRex.Tool;
using mshtml;

namespace SelroRex.Form
{
    /// <summary>
    /// frmScore.xaml 的交互逻辑
    /// </summary>
    public partial class frmScore : Window
    {
        System.Windows.Controls.WebBrowser WebComment = new System.Windows.Controls.WebBrowser();
        public frmScore()
        {
            InitializeComponent();
            WebBrowserOverlay box = new WebBrowserOverlay(this._webBrowserPlacementTarget);
            // Replaces the initially created browser with the overlay's instance, so the source
            // and handler below go to the displayed one.
            WebComment = box.WebBrowser;
            WebComment.Source = new Uri(csStaticObject.strAttestationHead + "score/index.html?userId=" + csStaticObject.strUserID);
            WebComment.Navigated += webPlayer_Navigated;
        }
        
        private void webPlayer_Navigated(object sender, NavigationEventArgs e)
        {
             try{
            // Reads the loaded document as an mshtml HTMLDocument through dynamic. Any exception
            // is swallowed.
            HTMLDocument oDocument = (HTMLDocument)((dynamic)sender).Document;
            }
            catch (Exception )
            {
            }
        }
    }
}
