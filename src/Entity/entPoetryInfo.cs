using System.Runtime.Serialization;

/*
 "info": {"id": 2771618,"translation": "译文111111",
	"annotation": "注释2222222",
	"appreciation": "赏析33333"
},
 */
namespace SelroRex.Entity
{
    /// <summary>
    /// Detail block for one poem, matching the sample in the comment above. id is read as a string
    /// even though the sample sends a number.
    /// </summary>
    [DataContract]
   public class entPoetryInfo
    {
        /// <summary>
        /// 获取或设置 Id 的值。
        /// 诗词id
        /// </summary>
        [DataMember]
        public string id { get; set; }
        /// <summary>
        /// 获取或设置 Translation 的值。
        /// 译文
        /// </summary>
        [DataMember]
        public string translation { get; set; }
        /// <summary>
        /// 获取或设置 Annotation 的值。
        /// 注释
        /// </summary>
        [DataMember]
        public string annotation { get; set; }
        /// <summary>
        /// 获取或设置 Appreciation 的值。
        /// 赏析
        /// </summary>
        [DataMember]
        public string appreciation { get; set; }

    }
}
