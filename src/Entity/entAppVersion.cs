/*
 * A data contract for an app version record, reached through entLisDistract.appVersion. It carries
 * the version numbers, a forced flag, a download URL, change logs and minimum system requirements
 * (minSysReqs as entSystemInfo).
 */
using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /// <summary>
    /// Only the [DataMember] properties are serialized, and they use their names as written, so
    /// incoming keys must match the lower-case names exactly.
    /// </summary>
    [DataContract]
    public class entAppVersion
    {
        [DataMember]
        public entSystemInfo minSysReqs { get; set; }
        [DataMember]
        public string changeLogs { get; set; }
        [DataMember]
        public string publishTime { get; set; }
        [DataMember]
        public string appUrl { get; set; }
        [DataMember]
        public string info{ get; set; }
        [DataMember]
        public bool forced { get; set; }
        [DataMember]
        public int minor { get; set; }
        [DataMember]
        public int revision { get; set; }
        [DataMember]
        public int major { get; set; }
        [DataMember]
        public string deviceType { get; set; }
        [DataMember]
        public string versionType{ get; set; }
        [DataMember]
        public string appName { get; set; }
        [DataMember]
        public int versionCode { get; set; }
        [DataMember]
        public string versionName { get; set; }
        [DataMember]
        public string name { get; set; }
       
    }
}
