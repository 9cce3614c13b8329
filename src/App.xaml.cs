using System.Windows;
using System.Windows.Controls;

namespace SelroRex
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
       
    }
}
