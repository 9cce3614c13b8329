using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /// <summary>
    /// One district with its nested schools list. schools stays null when the reply omits it.
    /// </summary>
    [DataContract]
   public class entDistricts
   {
        /// <summary>
        /// 获取或设置 ID 的值。
        ///地区id
        /// </summary>
        [DataMember]
        public string id { get; set; }
        /// <summary>
        /// 获取或设置 Name 的值。
        /// 地区名称
        /// </summary>
        [DataMember]
        public string name { get; set; }
        /// <summary>
        /// 获取或设置 Schools 的值。
        /// 学校列表
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<entSchool> schools { get; set; }
   }
}
