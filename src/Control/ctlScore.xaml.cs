/*
 * Each construction closes the frmScore held in the shared csStaticObject.oCore, then stores a new
 * one there and embeds it in dpScore.
 */
using System.Windows;
using System.Windows.Controls;
using SelroRex.Form;
using SelroRex.Tool;

namespace SelroRex.Control
{
    /// <summary>
    /// 自己的
    /// </summary>
    public partial class ctlScore : UserControl
    {

        public ctlScore()
        {
            InitializeComponent();

            if (csStaticObject.oCore != null)
            {
                csStaticObject.oCore.Close();
            }

            csStaticObject.oCore = new frmScore();
            dpScore.Children.Add(csStaticObject.oCore);
        }
    }
}
