/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
using System.Windows.Controls; 
using System.Windows;

namespace SelroRex.ViewModel 
{ 
    /// <summary> 
    /// 朋友的亲子诵读数据 
    /// </summary> 
    public class csOthersReadList 
    { 
        public csOthersReadList()
        {}
    }
}
