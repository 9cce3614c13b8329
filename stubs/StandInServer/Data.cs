// Seed data and state of the stand-in server: districts, schools, users, poems, recitations,
// classes, notices, messages and showcase videos. Everything lives in memory and changes with
// the calls (uploads, saves, deletes, classes, notices); a restart starts again from the seed.
namespace StandInServer
{
    public class School { public string id, name, district; }

    public class User
    {
        public string userId, account, password, name, birthday, schoolId, userType, sex = "1", avatar = "";
        public int gradeNo, classNo, score;
    }

    public class Poem
    {
        public string id, name, dynasty, author, content;
        public int grade, typeId, playTimes;
    }

    public class Recitation
    {
        public string id, userId, poetryId, url, ideaUrl = "", time, relation = "";
        /// <summary>"" until saved, then "self" (我的诵读) or "family" (亲子诵读)</summary>
        public string saved = "";
        public int thumbsUp;
        public string recommendedBy = "", recommendTime = "";
    }

    public class SchoolClass
    {
        public string schoolId, notice = "";
        public int gradeNo, classNo;
    }

    public class Notice { public string schoolId, content, time, senderName; public int gradeNo, classNo; }

    public class Message { public string userId, senderName, content, time; }

    public class Video { public int category; public string id, name, dynasty, author; public int thumbsUp; }

    public class Data
    {
        public static readonly string[] Districts = { "东城区", "西城区", "朝阳区", "丰台区", "石景山区", "海淀区", "门头沟区", "房山区", "通州区",
            "顺义区", "昌平区", "大兴区", "怀柔区", "平谷区", "燕山区", "密云县", "延庆县" };
        public static readonly string[] Grades = { "一年级", "二年级", "三年级", "四年级", "五年级", "六年级", "七年级", "八年级", "九年级" };

        public readonly object Lock = new object();
        public List<School> Schools = new List<School>
        {
            new School { id = "101", name = "东城第一实验小学", district = "1" },
            new School { id = "301", name = "朝阳芳草小学", district = "3" },
            new School { id = "601", name = "海淀实验小学", district = "6" },
            new School { id = "602", name = "海淀民族小学", district = "6" },
            new School { id = "801", name = "房山良乡小学", district = "8" },
        };
        public List<User> Users = new List<User>
        {
            new User { userId = "u1", account = "zhangxm", password = "888888", name = "张小明", birthday = "2012-03-05", schoolId = "601", gradeNo = 3, classNo = 1, userType = "student", score = 120 },
            new User { userId = "u2", account = "lixh", password = "888888", name = "李小红", birthday = "2012-07-09", schoolId = "601", gradeNo = 3, classNo = 1, userType = "student", sex = "2", score = 260 },
            new User { userId = "u3", account = "wangxg", password = "888888", name = "王小刚", birthday = "2011-01-15", schoolId = "601", gradeNo = 4, classNo = 2, userType = "student", score = 80 },
            new User { userId = "u4", account = "zhaoxl", password = "888888", name = "赵小丽", birthday = "2012-11-20", schoolId = "101", gradeNo = 3, classNo = 1, userType = "student", sex = "2", score = 150 },
            new User { userId = "t1", account = "chenls", password = "888888", name = "陈老师", birthday = "1980-05-20", schoolId = "601", gradeNo = 3, classNo = 1, userType = "teacher" },
        };
        public List<Poem> Poems = new List<Poem>
        {
            new Poem { id = "p1", name = "静夜思", dynasty = "唐", author = "李白", content = "床前明月光，疑是地上霜。举头望明月，低头思故乡。", grade = 3, typeId = 3, playTimes = 30 },
            new Poem { id = "p2", name = "春晓", dynasty = "唐", author = "孟浩然", content = "春眠不觉晓，处处闻啼鸟。夜来风雨声，花落知多少。", grade = 3, typeId = 3, playTimes = 25 },
            new Poem { id = "p3", name = "登鹳雀楼", dynasty = "唐", author = "王之涣", content = "白日依山尽，黄河入海流。欲穷千里目，更上一层楼。", grade = 3, typeId = 4, playTimes = 12 },
            new Poem { id = "p4", name = "咏鹅", dynasty = "唐", author = "骆宾王", content = "鹅，鹅，鹅，曲项向天歌。白毛浮绿水，红掌拨清波。", grade = 3, typeId = 5, playTimes = 8 },
            new Poem { id = "p5", name = "望庐山瀑布", dynasty = "唐", author = "李白", content = "日照香炉生紫烟，遥看瀑布挂前川。飞流直下三千尺，疑是银河落九天。", grade = 4, typeId = 3, playTimes = 18 },
            new Poem { id = "p6", name = "悯农", dynasty = "唐", author = "李绅", content = "锄禾日当午，汗滴禾下土。谁知盘中餐，粒粒皆辛苦。", grade = 3, typeId = 3, playTimes = 40 },
        };
        public List<Recitation> Recitations = new List<Recitation>
        {
            new Recitation { id = "r1", userId = "u2", poetryId = "p1", time = "2026-12-01 09:30:00", saved = "self", thumbsUp = 12, recommendedBy = "t1", recommendTime = "2026-12-02 10:00:00" },
            new Recitation { id = "r2", userId = "u3", poetryId = "p1", time = "2026-12-03 18:20:00", saved = "self", thumbsUp = 5 },
            new Recitation { id = "r3", userId = "u1", poetryId = "p2", time = "2026-12-05 19:00:00", saved = "self", thumbsUp = 7, recommendedBy = "t1", recommendTime = "2026-12-06 08:00:00" },
            new Recitation { id = "r4", userId = "u1", poetryId = "p6", time = "2026-12-07 20:10:00", saved = "family", relation = "妈妈", thumbsUp = 2 },
            new Recitation { id = "r5", userId = "u4", poetryId = "p3", time = "2026-12-08 17:45:00", saved = "self", thumbsUp = 9 },
        };
        /// <summary>userId -> recitation ids (我的收藏)</summary>
        public List<(string userId, string recitationId)> Favorites = new List<(string, string)> { ("u1", "r1"), ("u1", "r5") };
        /// <summary>userId -> recitation ids the user liked (点赞记录)</summary>
        public List<(string userId, string recitationId)> Thumbs = new List<(string, string)> { ("t1", "r1"), ("t1", "r2") };
        public List<SchoolClass> Classes = new List<SchoolClass>
        {
            new SchoolClass { schoolId = "601", gradeNo = 1, classNo = 1 },
            new SchoolClass { schoolId = "601", gradeNo = 1, classNo = 2 },
            new SchoolClass { schoolId = "601", gradeNo = 3, classNo = 1, notice = "本周诵读《静夜思》。" },
            new SchoolClass { schoolId = "601", gradeNo = 3, classNo = 2 },
            new SchoolClass { schoolId = "601", gradeNo = 4, classNo = 2 },
            new SchoolClass { schoolId = "101", gradeNo = 3, classNo = 1 },
        };
        /// <summary>teacherId -> the teacher's classes (我的班级)</summary>
        public List<(string teacherId, string schoolId, int gradeNo, int classNo)> TeacherClasses = new List<(string, string, int, int)> { ("t1", "601", 3, 1) };
        public List<Notice> Notices = new List<Notice>
        {
            new Notice { schoolId = "601", gradeNo = 3, classNo = 1, content = "本周诵读《静夜思》。", time = "2026-12-01 08:00:00", senderName = "陈老师" },
        };
        public List<Message> Messages = new List<Message>
        {
            new Message { userId = "u1", senderName = "陈老师", content = "你的《春晓》读得很好，已推荐。", time = "2026-12-06 08:00:00" },
            new Message { userId = "u1", senderName = "李小红", content = "给你点了赞！", time = "2026-12-06 12:00:00" },
        };
        public List<Video> Videos = new List<Video>();
        public List<string> Feedbacks = new List<string>();
        public string NewestVersion = "1.0.2";
        /// <summary>Served files: path under files/ -> bytes</summary>
        public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public int NextId = 100;

        public Data()
        {
            // Showcase videos: three for each district, for 学校特色 (9 is also 通州区) and for 名家诵读 (0).
            int n = 1;
            foreach (int nCategory in Enumerable.Range(0, 18))
            {
                for (int i = 0; i < 3; i++)
                {
                    Poem oPoem = Poems[(nCategory + i) % Poems.Count];
                    Videos.Add(new Video { category = nCategory, id = "v" + n, name = oPoem.name, dynasty = oPoem.dynasty, author = oPoem.author, thumbsUp = 3 * n % 17 });
                    Files["video/v" + n + ".wav"] = Media.Wav(2);
                    n++;
                }
            }
            foreach (Poem oPoem in Poems)
            {
                Files["pic/" + oPoem.id + ".png"] = Media.Png();
                Files["drc/" + oPoem.id + ".drc"] = System.Text.Encoding.UTF8.GetBytes(Media.Drc(oPoem.content));
                Files["audio/bz" + oPoem.id + ".wav"] = Media.Wav(3);
            }
            foreach (Recitation oRec in Recitations)
            {
                oRec.url = "audio/" + oRec.id + ".wav";
                Files[oRec.url] = Media.Wav(2);
            }
            foreach (User oUser in Users)
            {
                oUser.avatar = "avatar/" + oUser.userId + ".png";
                Files[oUser.avatar] = Media.Png();
            }
            Files["app/SelroRex-" + NewestVersion + ".exe"] = System.Text.Encoding.UTF8.GetBytes("stand-in installer " + NewestVersion);
        }

        public string NewId(string strPrefix) { return strPrefix + (NextId++); }
    }
}
