/*
 * Runs against a local service shared through ServiceFixture. Checks that csHttpHelper returns
 * JSON replies as entities and reports refused or failed calls through its ref argument. Also
 * checks the rules entPoetry applies when deserializing, picture and remote-file probes, and
 * csSoundRecordAndDrc's parsing of timed lyric lines and its countdown.
 */
using SelroRex.Entity;
using SelroRex.Helper;
using SelroRex.Tool;

namespace SelroRex.Tests
{
    /// <summary>
    /// Classes in the "service" collection share one ServiceFixture and never run in parallel with
    /// each other. That matters because one test here changes the static
    /// csStaticObject.VersionInfo.
    /// </summary>
    [Collection("service")]
    public class HttpHelperTests
    {
        private readonly ServiceFixture oService;

        public HttpHelperTests(ServiceFixture oFixture) { oService = oFixture; }

        [Fact]
        public void RefusedCallReachesErrWithTheMessage()
        {
            entAttestationResponse oErr = null;
            // With bad credentials the service sends a refusal, which GetEntityObject returns
            // through oErr with success false and the server's message in result.
            csHttpHelper.GetEntityObject(csStaticObject.strAttestationHead + "user/login.do?userName=x&password=y", new entResponse(), ref oErr);
            Assert.False(oErr.success);
            Assert.Equal("用户名或密码错误", oErr.result);

            oErr = null;
            // For an unreachable address both overloads return null; only the ref overload also
            // leaves an error object in oErr.
            Assert.Null(csHttpHelper.GetEntityObject("http://127.0.0.1:1/none.do", new entResponse(), ref oErr));
            Assert.NotNull(oErr);
            Assert.Null(csHttpHelper.GetEntityObject("http://127.0.0.1:1/none.do", new entResponse()));
        }

        [Fact]
        public void PoemRepliesPassThroughTheEntityRules()
        {
            entAttestationResponse oErr = null;
            entResponse oRes = csHttpHelper.GetEntityObject(csStaticObject.strTopListHead + "u1/type/poetry.do?typeId=3&grade=3&search=静夜&page=1&size=10", new entResponse(), ref oErr);
            Assert.Null(oErr);
            // The expected strings are what entPoetry builds from the reply, not fields copied
            // verbatim.
            entPoetry oPoem = Assert.Single(oRes.result.list);
            Assert.Equal("静夜思 — 唐 ● 李白", oPoem.title);
            Assert.Equal("静夜思 — 李白", oPoem.readDemeanour);
            Assert.Equal("床前明月光，\r\n疑是地上霜。\r\n举头望明月，\r\n低头思故乡。\r\n", oPoem.poetryDetails);
            Assert.Equal(1, oRes.result.totalPage);

            // VersionInfo is expected to be true by default. Turning it off rewrites poetryUrl to
            // the mirror host but leaves drc untouched. Because the flag is static, the finally
            // block restores it for later tests.
            Assert.True(csStaticObject.VersionInfo);
            csStaticObject.VersionInfo = false;
            try
            {
                var oMirror = Newtonsoft.Json.JsonConvert.DeserializeObject<entPoetry>("{\"poetryUrl\":\"http://media-primary.example/a.wav\",\"drc\":\"http://media-primary.example/a.drc\"}");
                Assert.Equal("http://media-mirror.example/a.wav", oMirror.poetryUrl);
                Assert.Equal("http://media-primary.example/a.drc", oMirror.drc);
                // a reply with an explicit null media URL still reads
                Assert.Null(Newtonsoft.Json.JsonConvert.DeserializeObject<entPoetry>("{\"poetryUrl\":null,\"mrUrl\":null}").poetryUrl);
            }
            finally { csStaticObject.VersionInfo = true; }
        }

        [Fact]
        public void PicturesAndFilesAreFetched()
        {
            // PicIsOk returns something for an existing picture and null for a missing one.
            // RemoteFileExists answers true or false for the same two cases.
            Assert.NotNull(csHttpHelper.PicIsOk(oService.Server.Base + "files/pic/p1.png"));
            Assert.Null(csHttpHelper.PicIsOk(oService.Server.Base + "files/pic/none.png"));
            Assert.True(csHttpHelper.RemoteFileExists(oService.Server.Base + "files/avatar/u1.png"));
            Assert.False(csHttpHelper.RemoteFileExists(oService.Server.Base + "files/avatar/none.png"));
        }

        [Fact]
        public void DrcLinesAndTheCountDownBeforeTheFirstLine()
        {
            string strDrc = csHttpHelper.GetString(oService.Server.Base + "files/drc/p1.drc");
            // The first entry starts with a timestamp, which shows that the prepended "title" line
            // is not among the returned lines.
            List<string> lisLines = csSoundRecordAndDrc.GetDrcLines("title\r\n" + strDrc + "\r\n");
            Assert.Equal(4, lisLines.Count);
            Assert.StartsWith("[00:04.00]<400>床", lisLines[0]);
            // the 3-2-1 countdown (3 x 800 ms) ends when the first line starts
            Assert.Equal(1600, csSoundRecordAndDrc.GetCountDown(4000));
            // A first line at 1000 ms leaves no room for the 2400 ms countdown, so its start comes
            // out negative.
            Assert.True(csSoundRecordAndDrc.GetCountDown(1000) < 0);
        }
    }
}
