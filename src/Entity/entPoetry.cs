using System.Runtime.Serialization;

namespace SelroRex.Entity
{
    /// <summary>
    /// Poetry record used for lists, recitations and competitions. Several URL setters rewrite the
    /// host when the text is assigned, not when it is read.
    /// </summary>
    [DataContract]
    public class entPoetry
    {
        /// <summary>
        /// 获取或设置 诗词内容 的值。
        /// </summary>
        [DataMember]
        public string content { get; set; }
        /// <summary>
        /// 获取或设置 创建时间 的值。
        /// </summary>
         [DataMember]
        public string time { get; set; }
        /// <summary>
        /// 获取或设置 用户名 的值。
        /// </summary>
        [DataMember]
        public string senderName { get; set; }
        /// <summary>
        /// 获取或设置 性别 -- 是 {1:男生；2:女生}，则该字段有值，
        /// </summary>
        [DataMember]
        public string sex { get; set; }
        /// <summary>
        /// 获取或设置 UserType 的值。
        /// </summary>
         [DataMember]
        public string userType { get; set; }
        /// <summary>
        /// 获取或设置 Birthday 的值。
        /// </summary>
         [DataMember]
        public string birthday { get; set; }
        /// <summary>
        /// 获取或设置 SchoolName 的值。
        /// </summary>
         [DataMember]
        public string schoolName { get; set; }
        /// <summary>
        /// 获取或设置 ClassName 的值。
        /// </summary>
        [DataMember]
        public string className { get; set; }
        /// <summary>
        /// 获取或设置 Avatar 的值。
        /// </summary>
        [DataMember]
        public string avatar { get; set; }
        /// <summary>
        /// 获取或设置 MrUrl 的值。
        /// </summary>
        [DataMember]
        public string mrUrl
        {
            get { return strmrUrl; }
            // When VersionInfo is false, the primary media host is swapped for the mirror host at
            // assignment time. Changing VersionInfo later doesn't alter values already stored. A
            // null value stays null.
            set { strmrUrl = Tool.csStaticObject.VersionInfo ? value : value?.Replace("media-primary.example", "media-mirror.example"); }
        }
        private string strmrUrl = "";
        /// <summary>
        /// 获取或设置 OriginalPoetryId 的值。
        /// 诗词的id
        /// </summary>
        [DataMember]
        public string originalPoetryId { get; set; }
        /// <summary>
        /// 获取或设置 UserClassName 的值。
        /// </summary>
        [DataMember]
        public string userClassName { get; set; }
        /// <summary>
        /// 获取或设置 UserAvatar 的值。
        /// </summary>
        [DataMember]
        public string userAvatar { get; set; }
        /// <summary>
        /// 获取或设置 UserPoetry 的值。
        /// </summary>
        [DataMember]
        public entPoetry userPoetry { get; set; }
        /// <summary>
        /// 获取或设置 TeacherInfo 的值。
        /// </summary>
        [DataMember]
        public entTeacherInfo teacherInfo { get; set; }
        /// <summary>
        /// 获取或设置 RecommendTime 的值。
        /// </summary>
        [DataMember]
        public string recommendTime { get; set; }
        /// <summary>
        /// 获取或设置 UserSchoolName 的值。
        /// </summary>
        [DataMember]
        public string userSchoolName { get; set; }
        /// <summary>
        /// 获取或设置 UserName 的值。
        /// </summary>
        [DataMember]
        public string userName { get; set; }
        /// <summary>
        /// 获取或设置 用户 Id 的值。
        /// </summary>
        [DataMember]
        public string userId { get; set; } 
        /// <summary>
        /// 获取或设置 PoetryIdeaUrl 的值。
        /// </summary>
         [DataMember]
         public string poetryIdeaUrl
         {
             get { return strIdeaurl; }
             // Same host rewrite as mrUrl, with the same null behaviour.
             set { strIdeaurl= Tool.csStaticObject.VersionInfo ? value : value?.Replace("media-primary.example", "media-mirror.example"); }
         }
         private string strIdeaurl = "";
        /// <summary>
        /// 获取或设置 PoetryUrl 的值。
        /// </summary>
         [DataMember]
         public string poetryUrl
         {
             get { return strpoetryUrl; }
             // Same host rewrite as mrUrl.
             set { strpoetryUrl = Tool.csStaticObject.VersionInfo ? value : value?.Replace("media-primary.example", "media-mirror.example"); }
         }
         private string strpoetryUrl = "";
        /// <summary>
        /// 获取或设置 Duration 的值。
        ///备课中 代表视频没课时间
        ///上课中 代表还剩余多少时间*60 到秒
        /// </summary>
         [DataMember]
        public float duration { get; set; }
        /// <summary>
        /// 获取或设置 ChantTime 的值。
        /// </summary>
         [DataMember]
        public string chantTime { get; set; }
        /// <summary>
        /// 获取或设置 Score 的值。
        /// </summary>
         [DataMember]
        public int score { get; set; }
        /// <summary>
        /// 获取或设置 ChantTimes 的值。
        /// </summary>
         [DataMember]
        public string chantTimes { get; set; }
        /// <summary>
        /// 获取或设置 ThumbsUpTimes 的值。
        /// </summary>
         [DataMember]
         public int thumbsUpTimes { get; set; }
         /// <summary>
         /// 获取或设置 Drc 的值。
         /// </summary>
         [DataMember]
         public string drc
         {
             get { return drcURL; }
             set 
             { 
                 // Stored unchanged. No host rewrite is applied to drc.
                 drcURL =  value;
                
             }
         }
         private string drcURL = "";
        /// <summary>
        /// 获取或设置 Pic 的值。
        /// </summary>
         [DataMember]
         public string pic
         {
             get { return PicURL; }
             // Stored unchanged, like drc.
             set { PicURL = value; }
         }
         private string PicURL = "";
        /// <summary>
        /// 获取或设置 Info 的值。
        /// </summary>
         [DataMember]
         public string info { get; set; }
         /// <summary>
         /// 获取或设置 Annotation 的值。
         /// </summary>
         [DataMember]
         public string annotation 
         {
             get { return strDetails; }
             set 
             { 
                 strDetails =  value;
             }
         }
         private string strDetails = "";
       
         /// <summary>
         /// 获取或设置 Id 的值。
         /// </summary>
         [DataMember]
         public string id { get; set; }
         /// <summary>
         /// 获取或设置 Title 的值。
         /// </summary>
         [DataMember]
         public string title
         {
             get
             {
                 // Built on each read from name, dynasty and author. Null parts concatenate as
                 // empty text, e.g. name "静夜思", dynasty "唐", author "李白" gives "静夜思 — 唐 ● 李白". It
                 // has no setter, so nothing assigns it from input.
                 return name + " — " + dynasty + " ● " + author;
             }
         }
        /// <summary>
        ///根据显示于所有诗词显示名
        /// </summary>
         [DataMember]
         public string readDemeanour
         {
             get
             {
                 // Same inputs as title, minus the dynasty: "静夜思 — 李白".
                 return name + " — " + author;
             }
         }
        /// <summary>
        /// 比赛诗词 用于 诗词比赛名称显示 
        /// </summary>
         [DataMember]
         public string AuthorName
         {
             get
             {
                 // Read-only label for competition views: "唐 — 李白".
                 return dynasty + " — " + author;
             }
         }

         /// <summary>
         /// 所有誦讀風采 用于 诗词比赛名称显示 
         /// </summary>
         [DataMember]
         public string ReadShow
         {
             get
             {
                 // Returns empty text only when both parts are null or "". One empty part gives
                 // e.g. " ● 李白".
                 if (string.IsNullOrEmpty(dynasty) && string.IsNullOrEmpty(author))
                 {
                     return "";
                 }
                 else
                 {
                     return dynasty + " ● " + author;
                 }
             }
         }
         /// <summary>
         /// 获取或设置 Name 的值。诗词名称
         /// </summary>
         [DataMember]
         public string name { get; set; }

         /// <summary>
         /// 获取或设置 Dynasty 的值。
         /// </summary>
         [DataMember]
         public string dynasty { get; set; }
         /// <summary>
         /// 获取或设置 Author 的值。作者
         /// </summary>
         [DataMember]
         public string author { get; set; }
        /// <summary>
        /// 获取或设置 YuanyinVideo 的值。
        /// </summary>
         [DataMember]
        public string yuanyinVideo
        {
            get { return stryyURL; }
            set
            {
                // Same host rewrite as mrUrl, with the same null behaviour.
                stryyURL = Tool.csStaticObject.VersionInfo ? value : value?.Replace("media-primary.example", "media-mirror.example");
            }
        }
        private string stryyURL = "";
        /// <summary>
        /// 获取或设置 YuanyinSound 的值。
        /// </summary>
         [DataMember]
        public string yuanyinSound
        {
            get { return stryyVideoURL; }
            set
            {
                // Same host rewrite as mrUrl, with the same null behaviour.
                stryyVideoURL = Tool.csStaticObject.VersionInfo ? value : value?.Replace("media-primary.example", "media-mirror.example");
            }
        }
        private string stryyVideoURL = "";
        /// <summary>
        /// 获取或设置 PoetryPic 的值。
        /// </summary>
         [DataMember]
        public string poetryPic { get; set; }
        /// <summary>
        /// 获取或设置 PoetryPlayTimes 的值。
        /// </summary>
         [DataMember]
        public int poetryPlayTimes { get; set; }
        /// <summary>
        /// 获取或设置 Grade 的值。
        /// </summary>
         [DataMember]
        public int grade { get; set; }
        /// <summary>
        /// 获取或设置 PoetryTime 的值。
        /// </summary>
         [DataMember]
        public int poetryTime { get; set; }
        /// <summary>
        /// 获取或设置 PoetryId 的值。
        /// </summary>
         [DataMember]
        public string poetryId { get; set; }
        /// <summary>
        /// 获取或设置 PoetryName 的值。
        /// </summary>
         [DataMember]
        public string poetryName { get; set; }
        /// <summary>
        /// 获取或设置 BanzouSound 的值。
        /// </summary>
         [DataMember]
         public string banzouSound
         {
             get { return bzURL; }
             set
             {
                 // Unlike banzouVideo, the accompaniment sound URL is stored without a host
                 // rewrite.
                 bzURL = value;
             }
         }
         private string bzURL = "";
        /// <summary>
        /// 获取或设置 BanzouVideo 的值。
        /// </summary>
         [DataMember]
         public string banzouVideo
         {
             get { return bzVideoURL; }
             set
             {
                 // Same host rewrite as mrUrl, with the same null behaviour.
                 bzVideoURL = Tool.csStaticObject.VersionInfo ? value : value?.Replace("media-primary.example", "media-mirror.example");
             }
         }
         private string bzVideoURL = "";
        /// <summary>
        /// 获取或设置 Models 的值。
        /// </summary>
         [DataMember]
        public string models { get; set; }
        /// <summary>
        /// 获取或设置 PoetryAuthor 的值。
        /// </summary>
         [DataMember]
        public string poetryAuthor { get; set; }
        /// <summary>
        /// 获取或设置 IsNeedDownload 的值。
        /// </summary>
         [DataMember]
         public bool isNeedDownload { get; set; }
        /// <summary>
        /// Backing field that holds the text after the line breaks are inserted.
        /// </summary>
        private string strpoetryDetails = "";
        /// <summary>
        /// 获取或设置 PoetryDetails 的值。
        /// </summary>
         [DataMember]
         public string poetryDetails
         {
             get { return strpoetryDetails; }
             set
             {
                 // A null value is stored as is and skips the formatting.
                 strpoetryDetails = value;
                 if (strpoetryDetails != null)
                 {
                     // A line break is added after each full-width comma, semicolon, full stop and
                     // question mark, e.g. "床前明月光，疑是地上霜。" becomes "床前明月光，\r\n疑是地上霜。\r\n". This
                     // runs on every assignment, so assigning already formatted text adds a second
                     // break after each mark.
                     strpoetryDetails = strpoetryDetails.Replace("，", "，\r\n");
                     strpoetryDetails = strpoetryDetails.Replace("；", "；\r\n");
                     strpoetryDetails = strpoetryDetails.Replace("。", "。\r\n");
                     strpoetryDetails = strpoetryDetails.Replace("？", "？\r\n");
                 }
             }
         }
        /// <summary>
        /// 获取或设置 ThumbsUp 的值。
        /// </summary>
         [DataMember]
         public int thumbsUp { get; set; }
        /// <summary>
        /// 获取或设置 SchoolId 的值。
        /// </summary>
         [DataMember]
         public string schoolId { get; set; }
        /// <summary>
        /// 获取或设置 CountyId 的值。
        /// </summary>
         [DataMember]
         public string countyId { get; set; }
        /// <summary>
        /// 获取或设置 LastModifyTime 的值。
        /// </summary>
         [DataMember]
         public string lastModifyTime { get; set; }
        /// <summary>
        /// 获取或设置 Sort 的值。
        /// </summary>
         [DataMember]
         public int? sort { get; set; }
    }
}
