/*
 * Code-behind for a user control that adds no logic beyond loading its XAML layout in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using SelroRex.Tool;
using SelroRex.Entity;
using System.Windows.Threading;
using SelroRex.ViewModel;
using System.Runtime.Serialization.Json;

namespace SelroRex.Control
{
    /// <summary>
    /// ctlMessage.xaml 的交互逻辑
    /// </summary>
    public partial class ctlMessage : UserControl
    {
        public ctlMessage()
        {
            InitializeComponent();
        }
    }
}
