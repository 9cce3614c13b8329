using System.Runtime.Serialization;
namespace SelroRex.Entity
{
        /// <summary>
        /// Wrapper whose single Json member carries the poetry list payload.
        /// </summary>
        [DataContract]
        public class csJson
        {
            /// <summary>
            /// 获取或设置 Json 的值。
            /// 诗词列表数据
            /// </summary>
            [DataMember]
            public entPoetryList Json { get; set; }
        }
}
