/*
 * Keeps a borderless window that holds a WebBrowser and has no taskbar entry placed exactly over a
 * placeholder element. When the placeholder loads, the window takes the placeholder's window as
 * owner and is shown. It is repositioned whenever the owner moves or the placeholder's layout
 * updates, closes with the owner, and follows the placeholder's visibility. Reposition maps the
 * placeholder's screen corners from device pixels to WPF units.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelroRex
{
    /// <summary>
    /// 浏览器浮层：WebBrowser 是 Win32 控件，不能和 WPF 内容叠放，所以放在一个无边框的子窗口里，
    /// 盖在占位元素上，随占位元素移动、缩放和显示隐藏
    /// </summary>
    public class WebBrowserOverlay
    {
        private FrameworkElement oPlacementTarget;
        private Window oOverlay;

        public WebBrowserOverlay(FrameworkElement oTarget)
        {
            oPlacementTarget = oTarget;
            WebBrowser = new WebBrowser();
            oOverlay = new Window();
            oOverlay.WindowStyle = WindowStyle.None;
            oOverlay.ResizeMode = ResizeMode.NoResize;
            oOverlay.ShowInTaskbar = false;
            oOverlay.Content = WebBrowser;
            // Ownership is set on Loaded because Window.GetWindow only finds a window once the
            // element is in a window's tree.
            oTarget.Loaded += (s, e) =>
            {
                Window oOwner = Window.GetWindow(oPlacementTarget);
                oOverlay.Owner = oOwner;
                oOwner.LocationChanged += (s1, e1) => Reposition();
                oOwner.Closed += (s1, e1) => oOverlay.Close();
                oPlacementTarget.LayoutUpdated += (s1, e1) => Reposition();
                oOverlay.Show();
                Reposition();
            };
            oTarget.IsVisibleChanged += (s, e) =>
            {
                // Before Loaded the overlay has no owner and has not been shown yet, so visibility
                // changes are ignored.
                if (oOverlay.Owner != null)
                {
                    oOverlay.Visibility = oPlacementTarget.IsVisible ? Visibility.Visible : Visibility.Hidden;
                }
            };
        }

        public WebBrowser WebBrowser { get; private set; }

        private void Reposition()
        {
            // PointToScreen throws when the element is not connected to a presentation source, so
            // nothing moves until it is.
            if (PresentationSource.FromVisual(oPlacementTarget) == null)
            {
                return;
            }
            Point ptTopLeft = oPlacementTarget.PointToScreen(new Point());
            Point ptBottomRight = oPlacementTarget.PointToScreen(new Point(oPlacementTarget.ActualWidth, oPlacementTarget.ActualHeight));
            // PointToScreen gives device pixels, but Window.Left, Top and Width are in
            // device-independent units. At 150% scaling, for example, 300 px becomes 200.
            Matrix oToDevice = PresentationSource.FromVisual(oPlacementTarget).CompositionTarget.TransformFromDevice;
            ptTopLeft = oToDevice.Transform(ptTopLeft);
            ptBottomRight = oToDevice.Transform(ptBottomRight);
            oOverlay.Left = ptTopLeft.X;
            oOverlay.Top = ptTopLeft.Y;
            // Clamped at 0, so the window size can never be negative.
            oOverlay.Width = Math.Max(0, ptBottomRight.X - ptTopLeft.X);
            oOverlay.Height = Math.Max(0, ptBottomRight.Y - ptTopLeft.Y);
        }
    }
}
