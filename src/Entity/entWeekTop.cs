/*
 * Describes a weekly top list reply. The envelope holds a success flag, a message and a list of
 * entries, and each entry mixes notice, class, grade, reading counters and user profile fields.
 * Both classes are data contracts whose members serialize under their property names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    [DataContract]
    public class entWeekTop
    {
        [DataMember]
        public string message { get; set; }

        /// <summary>
        /// Stays null when the reply carries no result member, so check it before iterating.
        /// </summary>
        [DataMember]
        public List<entWeekTopItem> result { get; set; }

        [DataMember]
        public bool success { get; set; }
    }

    /// <summary>
    /// One list entry; any member absent from the reply keeps its default, 0 or null.
    /// </summary>
    [DataContract]
    public class entWeekTopItem
    {
        [DataMember]
        public string content { get; set; }

        [DataMember]
        public string time { get; set; }

        [DataMember]
        public string senderName { get; set; }

        [DataMember]
        public int chantCount { get; set; }

        [DataMember]
        public int recommendChantCount { get; set; }

        [DataMember]
        public int studentCount { get; set; }

        [DataMember]
        public string noticeContent { get; set; }

        [DataMember]
        public string noticeId { get; set; }

        [DataMember]
        public string classNo { get; set; }

        [DataMember]
        public string classId { get; set; }

        [DataMember]
        public string gradeName { get; set; }

        /// <summary>
        /// gradeNo is a string here, while entTeacherInfo declares it an int, so values moved
        /// between the two need converting.
        /// </summary>
        [DataMember]
        public string gradeNo { get; set; }

        [DataMember]
        public string gradeId { get; set; }

        [DataMember]
        public int score { get; set; }

        [DataMember]
        public int chantTimes { get; set; }

        [DataMember]
        public int thumbsUpTimes { get; set; }

        [DataMember]
        public string schoolName { get; set; }

        [DataMember]
        public string className { get; set; }

        [DataMember]
        public string avatar { get; set; }

        [DataMember]
        public string userType { get; set; }

        [DataMember]
        public string birthday { get; set; }

        [DataMember]
        public string schoolId { get; set; }

        [DataMember]
        public string userId { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string sex { get; set; }
    }
}
