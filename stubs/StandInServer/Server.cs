// The stand-in server itself: an HttpListener on loopback that answers the client's paths with
// the JSON shapes of src/Entity (entResponse, entWeekTop, entVersionResponse,
// entAttestationResponse) from the state in Data, with paging, search and ranking order.
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace StandInServer
{
    public class Server
    {
        private readonly HttpListener oListener = new HttpListener();
        public Data Data = new Data();
        public string Base { get; private set; }

        public void Start(string strPrefix)
        {
            Base = strPrefix;
            oListener.Prefixes.Add(strPrefix);
            oListener.Start();
            new Thread(() =>
            {
                while (oListener.IsListening)
                {
                    HttpListenerContext oContext;
                    try { oContext = oListener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(oContext));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { oListener.Stop(); }

        private void Handle(HttpListenerContext oContext)
        {
            try
            {
                string strPath = oContext.Request.Url.AbsolutePath.Trim('/');
                NameValueCollection oQuery = HttpUtility.ParseQueryString(oContext.Request.Url.Query, Encoding.UTF8);
                byte[] baBody = Array.Empty<byte>();
                if (oContext.Request.HasEntityBody)
                {
                    var oBody = new MemoryStream();
                    oContext.Request.InputStream.CopyTo(oBody);
                    baBody = oBody.ToArray();
                }
                if (strPath.StartsWith("files/"))
                {
                    byte[] baFile;
                    lock (Data.Lock) Data.Files.TryGetValue(strPath.Substring(6), out baFile);
                    if (baFile == null) { Send(oContext, 404, "text/plain", Encoding.UTF8.GetBytes("not found")); return; }
                    Send(oContext, 200, ContentType(strPath), oContext.Request.HttpMethod == "HEAD" ? Array.Empty<byte>() : baFile);
                    return;
                }
                object oReply;
                string strContentType = "application/json; charset=utf-8";
                lock (Data.Lock)
                {
                    oReply = Route(strPath.Split('/'), oQuery, baBody, oContext.Request.ContentType ?? "");
                }
                if (oReply == null) { Send(oContext, 404, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Fail("没有这个接口：" + strPath)))); return; }
                if (oReply is string strHtml) { Send(oContext, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(strHtml)); return; }
                Send(oContext, 200, strContentType, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(oReply)));
            }
            catch (Exception ex)
            {
                try { Send(oContext, 500, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Fail("服务器错误：" + ex.Message)))); }
                catch (Exception) { }
            }
        }

        private static string ContentType(string strPath)
        {
            if (strPath.EndsWith(".png")) return "image/png";
            if (strPath.EndsWith(".wav")) return "audio/wav";
            if (strPath.EndsWith(".drc")) return "text/plain; charset=utf-8";
            return "application/octet-stream";
        }

        private static void Send(HttpListenerContext oContext, int nStatus, string strType, byte[] baData)
        {
            oContext.Response.StatusCode = nStatus;
            oContext.Response.ContentType = strType;
            oContext.Response.ContentLength64 = baData.Length;
            oContext.Response.OutputStream.Write(baData, 0, baData.Length);
            oContext.Response.Close();
        }

        #region replies
        private static object Ok(object oResult) { return new { success = true, message = "操作成功", result = oResult }; }
        private static object Fail(string strMessage) { return new { success = false, message = strMessage }; }

        /// <summary>One page of a list in the paging fields of entLisDistract.</summary>
        private static object Page<T>(IEnumerable<T> oItems, NameValueCollection q, Func<T, object> oShape)
        {
            List<T> lisAll = oItems.ToList();
            int nSize = Math.Max(1, Int(q["size"], 10));
            int nTotalPage = (lisAll.Count + nSize - 1) / nSize;
            int nPage = Math.Max(1, Int(q["page"], 1));
            List<object> lisPage = lisAll.Skip((nPage - 1) * nSize).Take(nSize).Select(oShape).ToList();
            return Ok(new { list = lisPage, page = nPage, size = nSize, total = lisAll.Count, totalPage = nTotalPage, actualSize = lisPage.Count });
        }

        private static int Int(string strValue, int nDefault) { return int.TryParse(strValue, out int n) ? n : nDefault; }

        private static bool Match(string strKey, params string[] saFields)
        {
            return string.IsNullOrWhiteSpace(strKey) || saFields.Any(s => s != null && s.Contains(strKey.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private string Url(string strFile) { return string.IsNullOrEmpty(strFile) ? "" : Base + "files/" + strFile; }

        private User UserOf(string strId) { return Data.Users.FirstOrDefault(u => u.userId == strId); }
        private Poem PoemOf(string strId) { return Data.Poems.FirstOrDefault(p => p.id == strId); }
        private string SchoolName(string strId) { return Data.Schools.FirstOrDefault(s => s.id == strId)?.name ?? ""; }
        private static string ClassName(User u) { return u.classNo + "班"; }

        private object UserInfo(User u)
        {
            return new
            {
                u.userId, u.name, u.sex, u.birthday, u.schoolId, schoolName = SchoolName(u.schoolId), className = Data.Grades[u.gradeNo - 1] + ClassName(u),
                u.gradeNo, u.userType, avatar = Url(u.avatar), score = u.score.ToString(),
                times = Data.Recitations.Count(r => r.userId == u.userId && r.saved != "").ToString()
            };
        }

        private object PoemShape(Poem p)
        {
            return new
            {
                p.id, p.name, p.dynasty, p.author, poetryDetails = p.content, p.grade, poetryPlayTimes = p.playTimes,
                pic = Url("pic/" + p.id + ".png"), drc = Url("drc/" + p.id + ".drc"), banzouSound = Url("audio/bz" + p.id + ".wav")
            };
        }

        private object RecitationShape(Recitation r)
        {
            Poem p = PoemOf(r.poetryId);
            User u = UserOf(r.userId);
            return new
            {
                r.id, poetryId = p.id, originalPoetryId = r.id, p.name, p.dynasty, p.author, poetryDetails = p.content, pic = Url("pic/" + p.id + ".png"),
                u.userId, userName = u.name, userSchoolName = SchoolName(u.schoolId), userClassName = Data.Grades[u.gradeNo - 1] + ClassName(u), userAvatar = Url(u.avatar),
                poetryUrl = Url(r.url), poetryIdeaUrl = Url(r.ideaUrl), thumbsUpTimes = r.thumbsUp, chantTime = r.time, info = r.relation,
                poetryPlayTimes = p.playTimes, r.recommendTime
            };
        }

        private object PersonShape(User u)
        {
            return new
            {
                u.userId, userName = u.name, u.name, avatar = Url(u.avatar), userSchoolName = SchoolName(u.schoolId), schoolName = SchoolName(u.schoolId),
                className = Data.Grades[u.gradeNo - 1] + ClassName(u), u.score, chantTimes = Data.Recitations.Count(r => r.userId == u.userId && r.saved == "self").ToString()
            };
        }

        private object ClassShape(SchoolClass c)
        {
            List<User> lisStudents = Data.Users.Where(u => u.userType == "student" && u.schoolId == c.schoolId && u.gradeNo == c.gradeNo && u.classNo == c.classNo).ToList();
            return new
            {
                gradeNo = c.gradeNo.ToString(), classNo = c.classNo.ToString(), gradeName = Data.Grades[c.gradeNo - 1], className = c.classNo + "班",
                classId = c.schoolId + "-" + c.gradeNo + "-" + c.classNo, noticeContent = c.notice, studentCount = lisStudents.Count,
                chantCount = Data.Recitations.Count(r => r.saved == "self" && lisStudents.Any(u => u.userId == r.userId)), schoolId = c.schoolId
            };
        }

        private IEnumerable<Recitation> Saved(string strSearch)
        {
            return Data.Recitations.Where(r => r.saved == "self").Where(r => Match(strSearch, PoemOf(r.poetryId).name, PoemOf(r.poetryId).author, UserOf(r.userId).name));
        }
        #endregion

        private object Route(string[] sa, NameValueCollection q, byte[] baBody, string strContentType)
        {
            string strSearch = q["search"];
            string strTail = string.Join("/", sa.Skip(2));
            switch (sa[0])
            {
                case "app":
                    if (sa.Length == 2 && sa[1] == "update.do")
                    {
                        return Ok(new { versionName = Data.NewestVersion, appUrl = Url("app/SelroRex-" + Data.NewestVersion + ".exe"), deviceType = q["deviceType"], appName = "国学诵读", forced = false, changeLogs = "新版本" });
                    }
                    return null;
                case "score":
                    {
                        User u = UserOf(q["userId"]);
                        if (u == null) return "<html><body>没有这个用户</body></html>";
                        return "<html><head><meta charset=\"utf-8\"><title>我的积分</title></head><body><h2>" + WebUtility.HtmlEncode(u.name) + " 的积分：" + u.score
                            + "</h2><p>已保存诵读 " + Data.Recitations.Count(r => r.userId == u.userId && r.saved != "") + " 首，每首诵读 +10 分。</p></body></html>";
                    }
                case "school":
                    if (sa[1] == "all.do")
                    {
                        return Ok(new { districts = Data.Districts.Select((strName, i) => new { id = (i + 1).ToString(), name = strName, schools = Data.Schools.Where(s => s.district == (i + 1).ToString()) }) });
                    }
                    if (sa[1] == "search.do") return Ok(new { schools = Data.Schools.Where(s => Match(strSearch, s.name)) });
                    return null;
                case "user":
                    return RouteUser(sa, q, baBody, strContentType);
                case "poetry":
                    return RoutePoetry(sa[1], strTail, q, baBody, strContentType);
                case "class":
                    return RouteClass(sa[1], strTail, q);
                case "chant":
                    if (strTail == "delete.do")
                    {
                        int nRemoved = Data.Recitations.RemoveAll(r => r.id == q["chantId"] && r.userId == sa[1] && r.saved == "family");
                        return nRemoved > 0 ? Ok(null) : Fail("没有这条亲子诵读");
                    }
                    return null;
                case "personal":
                    if (strTail == "favorite/delete.do")
                    {
                        int nRemoved = Data.Favorites.RemoveAll(f => f.userId == sa[1] && f.recitationId == q["chantId"]);
                        return nRemoved > 0 ? Ok(null) : Fail("没有这条收藏");
                    }
                    return null;
            }
            return null;
        }

        private object RouteUser(string[] sa, NameValueCollection q, byte[] baBody, string strContentType)
        {
            if (sa[1] == "login.do")
            {
                User u = Data.Users.FirstOrDefault(x => x.account == q["userName"] && x.password == q["password"]);
                return u == null ? Fail("用户名或密码错误") : Ok(UserInfo(u));
            }
            if (sa[1] == "attestation.do")
            {
                School oSchool = Data.Schools.FirstOrDefault(s => s.id == q["schoolId"] && s.district == q["districtId"]);
                User u = oSchool == null || !DateTime.TryParse(q["birthday"], out DateTime dtBirthday) ? null
                    : Data.Users.FirstOrDefault(x => x.schoolId == oSchool.id && x.name == (q["name"] ?? "").Trim() && DateTime.Parse(x.birthday) == dtBirthday.Date);
                return u == null ? Fail("验证失败") : new { success = true, message = "验证成功", result = u.account };
            }
            User oUser = UserOf(sa[1]);
            if (oUser == null || sa.Length < 3) return Fail("没有这个用户");
            switch (sa[2])
            {
                case "info.do": return Ok(UserInfo(oUser));
                case "score.do": return Ok(new { score = oUser.score.ToString() });
                case "message.do": return new { success = true, message = "", result = Data.Messages.Where(m => m.userId == oUser.userId).Select(m => new { m.senderName, m.content, m.time }) };
                case "feedback.do":
                    string strContent = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(baBody))["content"] ?? "";
                    if (strContent.Trim() == "") return Fail("反馈内容不能为空");
                    Data.Feedbacks.Add(oUser.userId + ": " + strContent.Trim());
                    return Ok("true");
                case "avatar.do":
                    byte[] baFile = Multipart.FirstFile(baBody, strContentType);
                    if (baFile == null || baFile.Length == 0) return Fail("没有收到图片");
                    oUser.avatar = "avatar/" + oUser.userId + "-" + Data.NewId("a") + ".png";
                    Data.Files[oUser.avatar] = baFile;
                    return Ok(new { avatar = Url(oUser.avatar) });
            }
            return null;
        }

        private object RoutePoetry(string strUserID, string strTail, NameValueCollection q, byte[] baBody, string strContentType)
        {
            User oUser = UserOf(strUserID);
            if (oUser == null) return Fail("请先登录");
            string strSearch = q["search"];
            switch (strTail)
            {
                case "type/poetry.do":
                    return Page(Data.Poems.Where(p => p.typeId == Int(q["typeId"], 3) && p.grade == Int(q["grade"], 1) && Match(strSearch, p.name, p.author)), q, PoemShape);
                case "ranking/poetry.do":
                    return Page(Data.Poems.Where(p => Match(strSearch, p.name, p.author)).OrderByDescending(p => p.playTimes), q, PoemShape);
                case "recommend/userPoetry.do":
                case "personal/recommend.do":
                    return Page(Saved(strSearch).Where(r => r.recommendedBy != "" && (strTail.StartsWith("recommend") || r.recommendedBy == oUser.userId)).OrderByDescending(r => r.recommendTime), q,
                        r => new { userPoetry = RecitationShape(r), teacherInfo = new { name = UserOf(r.recommendedBy).name, userId = r.recommendedBy } });
                case "ranking/userPoetry.do":
                    return Page(Saved(strSearch).Where(r => r.poetryId == q["originalPoetryId"]).OrderByDescending(r => r.thumbsUp), q, RecitationShape);
                case "ranking/all.do":
                    return Page(Saved(strSearch).OrderByDescending(r => r.thumbsUp), q, RecitationShape);
                case "new/userPoetry.do":
                    return Page(Saved(strSearch).OrderByDescending(r => r.time), q, RecitationShape);
                case "ranking/score.do":
                    return Page(Data.Users.Where(u => u.userType == "student" && Match(strSearch, u.name)).OrderByDescending(u => u.score), q, PersonShape);
                case "user/userPoetry.do":
                    return Page(Saved(strSearch).Where(r => r.userId == q["targetUserId"]).OrderByDescending(r => r.time), q, RecitationShape);
                case "class/user.do":
                    return Page(Data.Users.Where(u => u.userType == "student" && u.userId != oUser.userId && u.schoolId == oUser.schoolId && u.gradeNo == oUser.gradeNo && u.classNo == oUser.classNo && Match(strSearch, u.name)), q, PersonShape);
                case "class/userPoetry.do":
                    return Page(Saved(strSearch).Where(r => r.userId == q["classUserId"]).OrderByDescending(r => r.time), q, RecitationShape);
                case "personal/favorite.do":
                    return Page(Data.Favorites.Where(f => f.userId == oUser.userId).Select(f => Data.Recitations.FirstOrDefault(r => r.id == f.recitationId)).Where(r => r != null && Match(strSearch, PoemOf(r.poetryId).name, UserOf(r.userId).name)), q, RecitationShape);
                case "personal/family.do":
                    return Page(Data.Recitations.Where(r => r.userId == oUser.userId && r.saved == "family" && Match(strSearch, PoemOf(r.poetryId).name, r.relation)).OrderByDescending(r => r.time), q, RecitationShape);
                case "personal/thumbs.do":
                    return Page(Data.Thumbs.Where(t => t.userId == oUser.userId).Select(t => Data.Recitations.FirstOrDefault(r => r.id == t.recitationId)).Where(r => r != null && Match(strSearch, PoemOf(r.poetryId).name, UserOf(r.userId).name)), q, RecitationShape);
                case "class/classPoetry.do":
                    return Page(Saved(strSearch).Where(r => InClass(UserOf(r.userId), q)).OrderByDescending(r => r.time), q, RecitationShape);
                case "class/classUser.do":
                    return Page(Data.Users.Where(u => u.userType == "student" && InClass(u, q) && Match(strSearch, u.name)), q, PersonShape);
                case "demeanour/video.do":
                case "demeanour/famous.do":
                    return Page(Data.Videos.Where(v => v.category == Int(q["id"], 8)), q, v => new
                    {
                        v.id, v.name, v.dynasty, v.author, pic = Url("pic/" + Data.Poems.First(p => p.name == v.name).id + ".png"),
                        poetryUrl = Url("video/" + v.id + ".wav"), thumbsUpTimes = v.thumbsUp
                    });
                case "record/upload.do":
                    {
                        byte[] baFile = Multipart.FirstFile(baBody, strContentType);
                        if (baFile == null || baFile.Length == 0 || PoemOf(q["poetryId"]) == null) return Fail("录音上传失败");
                        var oRec = new Recitation { id = Data.NewId("r"), userId = oUser.userId, poetryId = q["poetryId"], time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                        oRec.url = "audio/" + oRec.id + ".wav";
                        Data.Files[oRec.url] = baFile;
                        Data.Recitations.Add(oRec);
                        return Ok(new { userPoetryId = oRec.id, userPoetryUrl = Url(oRec.url) });
                    }
                case "record/idea.do":
                    {
                        byte[] baFile = Multipart.FirstFile(baBody, strContentType);
                        Recitation oRec = Data.Recitations.FirstOrDefault(r => r.id == q["userPoetryId"] && r.userId == oUser.userId);
                        if (oRec == null || baFile == null || baFile.Length == 0) return Fail("诗词理解上传失败");
                        oRec.ideaUrl = "audio/" + oRec.id + "-idea.wav";
                        Data.Files[oRec.ideaUrl] = baFile;
                        return Ok(new { userPoetryId = oRec.id, ideaUrl = Url(oRec.ideaUrl) });
                    }
                case "record/save.do":
                    {
                        Recitation oRec = Data.Recitations.FirstOrDefault(r => r.id == q["userPoetryId"] && r.userId == oUser.userId);
                        if (oRec == null) return Fail("没有这条诵读");
                        bool bIsNew = oRec.saved == "";
                        oRec.saved = q["self"] == "1" ? "self" : "family";
                        oRec.relation = oRec.saved == "family" ? (q["relation"] ?? "") : "";
                        if (bIsNew) oUser.score += 10;
                        return Ok(new { userPoetryId = oRec.id, userPoetryUrl = Url(oRec.url) });
                    }
            }
            return null;
        }

        private static bool InClass(User u, NameValueCollection q)
        {
            return u.schoolId == q["schoolId"] && u.gradeNo == Int(q["gradeNo"], 0) && u.classNo == Int(q["classNo"], 0);
        }

        private object RouteClass(string strUserID, string strTail, NameValueCollection q)
        {
            User oUser = UserOf(strUserID);
            if (oUser == null) return Fail("请先登录");
            int nGrade = Int(q["gradeNo"], 0);
            switch (strTail)
            {
                case "notice/list.do":
                    return Page(Data.Notices.Where(n => n.schoolId == q["schoolId"] && n.gradeNo == nGrade && n.classNo == Int(q["classNo"], 0)).OrderByDescending(n => n.time), q,
                        n => new { n.content, n.time, n.senderName });
                case "notice/add.do":
                    {
                        SchoolClass c = Data.Classes.FirstOrDefault(x => x.schoolId == q["schoolId"] && x.gradeNo == nGrade && x.classNo == Int(q["classNo"], 0));
                        string strContent = (q["content"] ?? "").Trim();
                        if (c == null || strContent == "") return Fail("公告发布失败");
                        c.notice = strContent;
                        Data.Notices.Add(new Notice { schoolId = c.schoolId, gradeNo = c.gradeNo, classNo = c.classNo, content = strContent, time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), senderName = oUser.name });
                        return new { success = true, message = "发布成功", result = new object[0] };
                    }
                case "list.do":
                    return new { success = true, message = "", result = Data.Classes.Where(c => c.schoolId == q["schoolId"] && c.gradeNo == nGrade).OrderBy(c => c.classNo).Select(ClassShape) };
                case "personal/list.do":
                    return new
                    {
                        success = true, message = "",
                        result = Data.TeacherClasses.Where(t => t.teacherId == oUser.userId).Select(t => Data.Classes.First(c => c.schoolId == t.schoolId && c.gradeNo == t.gradeNo && c.classNo == t.classNo)).Select(ClassShape)
                    };
                case "add.do":
                    foreach (string strClass in (q["classNo"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                    {
                        int nClass = Int(strClass, 0);
                        if (nGrade < 1 || nGrade > 9 || nClass < 1) return Fail("班级不正确");
                        if (!Data.Classes.Any(c => c.schoolId == q["schoolId"] && c.gradeNo == nGrade && c.classNo == nClass))
                            Data.Classes.Add(new SchoolClass { schoolId = q["schoolId"], gradeNo = nGrade, classNo = nClass });
                        if (!Data.TeacherClasses.Contains((oUser.userId, q["schoolId"], nGrade, nClass)))
                            Data.TeacherClasses.Add((oUser.userId, q["schoolId"], nGrade, nClass));
                    }
                    return new { success = true, message = "添加成功", result = new object[0] };
                case "delete.do":
                    {
                        int nRemoved = Data.TeacherClasses.RemoveAll(t => t.teacherId == oUser.userId && t.schoolId == q["schoolId"] && t.gradeNo == nGrade && t.classNo == Int(q["classNo"], 0));
                        return nRemoved > 0 ? new { success = true, message = "删除成功", result = new object[0] } : Fail("没有这个班级");
                    }
            }
            return null;
        }
    }
}
