/*
 * A shared payload for the result field of entResponse, so every kind of reply deserializes into
 * this one class. Only the keys present in a given reply are filled. Any member whose key is
 * missing keeps its default: null for strings and lists, 0 for ints, false for bools. The members
 * cover districts, user profile data, poetry lists with paging, recommendation types, app version,
 * schools and poem detail.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    [DataContract]
    public class entLisDistract
    {
        [DataMember]
        public List<entDistricts> districts { get; set; }
        [DataMember]
        public string userId { get; set; }
        [DataMember]
        public string times{ get; set; }
        [DataMember]
        public bool status { get; set; }
        [DataMember]
        public bool thumbsStatus { get; set; }
        [DataMember]
        public int recommendNum { get; set; }
        [DataMember]
        public bool isThumbs { get; set; }
        [DataMember]
        public bool isRecommend { get; set; }
        [DataMember]
        public string userPoetryId { get; set; }
        [DataMember]
        public string ideaUrl { get; set; }
        [DataMember]
        public string userPoetryUrl { get; set; }
        [DataMember]
        public int rate { get; set; }
        [DataMember]
        public int gradeNo { get; set; }
        [DataMember]
        public string userType{ get; set; }
        [DataMember]
        public string schoolId { get; set; }
        [DataMember]
        public string score { get; set; }
        [DataMember]
        public string appDesc { get; set; }
        [DataMember]
        public string appName { get; set; }
        [DataMember]
        public string avatar { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string sex { get; set; }
        [DataMember]
        public string birthday { get; set; }
        [DataMember]
        public string schoolName { get; set; }
        [DataMember]
        public string className { get; set; }
        /// <summary>
        /// Both list and channelType hold entPoetry items, and each is filled only when the reply
        /// uses that key.
        /// </summary>
        [DataMember]
        public List<entPoetry> list { get; set; }
        [DataMember]
        public List<entPoetry> channelType { get; set; }
        /// <summary>
        /// The paging counters (size, page, total, totalPage, actualSize) are read as sent by the
        /// server, and the class never checks them against each other.
        /// </summary>
        [DataMember]
        public int size { get; set; }
        [DataMember]
        public int page { get; set; }
        [DataMember]
        public int total{ get; set; }
        [DataMember]
        public int totalPage { get; set; }
        [DataMember]
        public int actualSize { get; set; }
        /// <summary>
        /// Entries form a tree: each parentId points to another entry's id, for example id 10 with
        /// parentId 6.
        /// </summary>
        [DataMember]
        public List<entRecommendType> recommendType { get; set; }
        [DataMember]
        public entAppVersion appVersion { get; set; }
        [DataMember]
        public List<entSchool> schools { get; set; }
        /// <summary>
        /// Holds the id, translation, annotation and appreciation text of a single poem.
        /// </summary>
        [DataMember]
        public entPoetryInfo info { get; set; }
    }
}
