using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /// <summary>
    /// Member names are lower case because DataContract matches them exactly against the service's
    /// JSON keys.
    /// </summary>
    [DataContract]
    public class entSystemInfo
    {
        /// <summary>
        /// 获取或设置 Mem 的值。
        ///  内存量
        /// </summary>
        [DataMember]
        public string mem { get; set; }
        /// <summary>
        /// 获取或设置 Cpu 的值。
        /// CPU个数
        /// </summary>
        [DataMember]
        public string cpu { get; set; }
        /// <summary>
        /// 获取或设置 Framework 的值。
        /// framework框架和版本
        /// </summary>
        [DataMember]
        public string framework { get; set; }
    }
}
