using System.Windows;

namespace SelroRex.Form
{
    /// <summary>
    /// 等待窗口：耗时操作前 Show，结束后 Close
    /// </summary>
    public partial class frmWaiting : Window
    {
        public frmWaiting()
        {
            InitializeComponent();
        }
    }
}
