/*
 * A window that, once loaded, calls csLoginToMain.LoginGetData, shows the Login page in its
 * navigation host main and stores itself in the shared static csStaticObject.oWin. Its own
 * handlers minimize it, drag it, and close it, closing csStaticObject.oCore first when that is
 * set.
 */
using SelroRex.Tool;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace SelroRex
{
    /// <summary>
    /// MibeLor.xaml 的交互逻辑
    /// </summary>
    public partial class MibeLor : Window
    {
        public MibeLor()
        {
            InitializeComponent();
      
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // LoginGetData is called before navigating, so it has finished before the Login page
            // is created, unless it works asynchronously.
            var csSave = new ViewModel.csLoginToMain();
            csSave.LoginGetData();

            // Hiding the navigation UI removes the built-in back and forward controls from main.
            main.NavigationUIVisibility = NavigationUIVisibility.Hidden;
            main.Navigate(new Login());
            // Other code reaches this window through this static field, which is set only after
            // navigation to Login has begun.
            csStaticObject.oWin = this;
        }

      

        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // oCore is closed before this window only when it has been set.
            if (csStaticObject.oCore != null)
            {
                csStaticObject.oCore.Close();
            }
            this.Close();
        }

        private void txtMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left mouse button to be down, which this handler's event
            // guarantees.
            this.DragMove();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
    }
}
