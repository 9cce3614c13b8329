/*
 * Dialog that lists the classes of a chosen grade and adds the selected ones. vmSchoolCalss fills
 * spReadList with ctlAddClassItem entries, first for grade 1 on load and again whenever the grade
 * combo changes. Confirming joins the selected class numbers and passes them, together with the
 * grade, to DoAddClass.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SelroRex.Teacher_vm;

namespace SelroRex.Teacher_frm
{
    /// <summary>
    /// frmAddClass.xaml 的交互逻辑
    /// </summary>
    public partial class frmAddClass : Window
    {
        SelroRex.Teacher_vm.vmSchoolCalss oMyClass;
        /// <summary>
        /// 添加班级
        /// </summary>
        public frmAddClass()
        {
            InitializeComponent();
            // The view model gets a new TextBox and Label that are never placed on the window.
            oMyClass = new vmSchoolCalss(spReadList, new TextBox(), new Label());
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //初始化班级显示
            ComboBox c = sender as ComboBox;
            // Guards against the event arriving before the constructor has created oMyClass;
            // SelectedIndex 0 maps to grade 1, index 1 to grade 2, and so on.
            if (oMyClass != null)
            {
                oMyClass.InitAddClassItem(c.SelectedIndex + 1);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            oMyClass.InitAddClassItem(1);
        }

        private void Label_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            string strClass = "";
            for (int i = 0; i < spReadList.Children.Count; i++)
            {
                if ((spReadList.Children[i] as SelroRex.Teacher_ctl.ctlAddClassItem).IsSelected)
                {
                    // Every child must be a ctlAddClassItem whose DataContext is an
                    // entWeekTopItem; selected items with classNo 3 and 5 give "3,5".
                    strClass += (strClass == "" ? ((spReadList.Children[i] as SelroRex.Teacher_ctl.ctlAddClassItem).DataContext as SelroRex.Entity.entWeekTopItem).classNo : "," + ((spReadList.Children[i] as SelroRex.Teacher_ctl.ctlAddClassItem).DataContext as SelroRex.Entity.entWeekTopItem).classNo);
                }
            }
            if (strClass != "")
            {
                oMyClass.DoAddClass(cmbGrade.SelectedIndex+1, strClass);
            }
            // The dialog reports true even when no class was selected and nothing was added.
            DialogResult = true;
            this.Close();
        }

        private void Label_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            DialogResult = false;
            this.Close();
        }
    }
}
