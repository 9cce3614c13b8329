/*
 * A teacher's profile and reading statistics as a data contract; every property is a data member
 * serialized under its own name.
 */
using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /// <summary>
    /// No member is marked IsRequired, so one that is absent from the input keeps its default: 0
    /// for the counters and grade, null for strings.
    /// </summary>
    [DataContract]
    public class entTeacherInfo
    {
        [DataMember]
        public int chantTimes { get; set; }

        [DataMember]
        public int thumbsUpTimes { get; set; }

        [DataMember]
        public int score { get; set; }

        [DataMember]
        public string avatar { get; set; }

        [DataMember]
        public int gradeNo { get; set; }

        [DataMember]
        public string className { get; set; }

        [DataMember]
        public string schoolName { get; set; }

        [DataMember]
        public string schoolId { get; set; }

        [DataMember]
        public string userType { get; set; }

        [DataMember]
        public string birthday { get; set; }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string sex { get; set; }
    }
}
