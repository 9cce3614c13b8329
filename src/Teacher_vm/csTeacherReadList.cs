/*
 * Teacher-side recitation lists built on csPoetryTopList. Each method only maps a teacher view
 * onto an inherited list loader.
 */
using SelroRex.ViewModel;
using System.Windows.Controls;

namespace SelroRex.Teacher_vm
{
    /// <summary>
    /// 教师诵读：诵读精选、周冠军、最新，沿用 csPoetryTopList 的列表
    /// </summary>
    public class csTeacherReadList : csPoetryTopList
    {
        public csTeacherReadList(StackPanel oPanel, Label txtPage)
            : base(oPanel, txtPage)
        {
        }

        /// <summary>
        /// 诵读精选（老师推荐的作品）
        /// </summary>
        public void InitValueableList()
        {
            // The selected-works view reuses the inherited InitProvinceTop listing.
            InitProvinceTop();
        }

        /// <summary>
        /// 周冠军（积分排行，点击某人显示其作品）
        /// </summary>
        public void InitWeekTop()
        {
            // The weekly-champion view reuses the inherited score ranking.
            ScoreTopList();
        }
    }
}
