using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /*
     * "message": 30,
	"poetryList": [entPoetry]
     */
    [DataContract]
    public class entPoetryList
    {
        /// <summary>
        /// 获取或设置 Message 的值。
        /// 共多少首
        /// </summary>
        [DataMember]
        public int message { get; set; }
        /// <summary>
        /// 获取或设置 PoetryList 的值。
        /// 诗词列表
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<entPoetry> poetryList { get; set; }
    }
}
