/*
 * A WPF window whose only code loads its layout from the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// frmRecommend.xaml 的互動邏輯
    /// </summary>
    public partial class frmRecommend : Window
    {
        public frmRecommend()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
        


    }
}
