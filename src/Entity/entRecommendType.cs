using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /*
	"recommendType": [
	{"name": "上学期","order": "1","parentId": 0,"id": 6	},
	{"name": "第四单元","order": "1","parentId": 6,"id": 10	},
	{"name": "课内","order": "1","parentId": 10,"id": 27	},*/
    [DataContract]
   public class entRecommendType
    {
        /// <summary>
        /// 获取或设置 Name 的值。
        /// 名称
        /// </summary>
        [DataMember]
        public string name { get; set; }
        /// <summary>
        /// 获取或设置 Order 的值。
        /// 排序
        /// </summary>
        [DataMember]
        public string order { get; set; }
        /// <summary>
        /// 获取或设置 ParentId 的值。
        /// 父Id
        /// </summary>
        [DataMember]
        public int parentId { get; set; }
        /// <summary>
        /// 获取或设置 Id 的值。
        /// Id
        /// </summary>
        [DataMember]
        public int id { get; set; }
    }
}
