using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /// <summary>
    /// One school. district holds the district as text, as the service sends it.
    /// </summary>
    [DataContract]
   public class entSchool
   {
        /// <summary>
        /// 获取或设置 ID 的值。
        /// 学校ID
        /// </summary>
        [DataMember]
        public string id { get; set; }
        /// <summary>
        /// 获取或设置 Name 的值。
        /// 学校名
        /// </summary>
        [DataMember]
        public string name { get; set; }
        /// <summary>
        /// 获取或设置 District 的值。
        /// 市地区
        /// </summary>
        [DataMember]
        public string district { get; set; }
   }
}
