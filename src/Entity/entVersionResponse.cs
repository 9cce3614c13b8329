/*
 * Reply envelope for a version check, holding a success flag, message text and an entAppVersion
 * result.
 */
using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    [DataContract]
    public class entVersionResponse
    {
        [DataMember]
        public string message { get; set; }

        [DataMember]
        public entAppVersion result { get; set; }

        [DataMember]
        public bool success { get; set; }
    }
}
