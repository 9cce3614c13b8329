/*
 * Lists the current student's own recitations by passing csStaticObject.strUserID to the
 * InitUserPoetry it inherits from csPoetryTopList.
 */
using SelroRex.Tool;
using System.Windows.Controls;

namespace SelroRex.ViewModel
{
    /// <summary>
    /// 我的诵读：当前学生自己的作品列表，沿用 csPoetryTopList 的单个用户作品列表
    /// </summary>
    public class csMyPoetryList : csPoetryTopList
    {
        public csMyPoetryList(StackPanel oPanel, Label txtPage)
            : base(oPanel, txtPage)
        {
        }

        public void Init()
        {
            InitUserPoetry(csStaticObject.strUserID);
        }
    }
}
