/*
 * Tests csLoginToMain against the local HTTP server that ServiceFixture starts for the "service"
 * collection. The tests share static client state: Login fills csStaticObject, and GetScore and
 * GetMessage read the user id from there, so one test's sign-in changes what the next reads.
 * Attestation hands back by ref the account name that Login then uses. A successful Login saves
 * the credentials, which GetUserAndPWD reads back, and removing the last "users" element through
 * XMLOperator clears them the way a logout does.
 */
using SelroRex.Entity;
using SelroRex.Function;
using SelroRex.Tool;
using SelroRex.ViewModel;

namespace SelroRex.Tests
{
    [Collection("service")]
    public class LoginTests
    {
        private readonly ServiceFixture oService;

        /// <summary>
        /// xUnit injects the one fixture shared by the collection, so the server and address
        /// setting exist before any test here runs.
        /// </summary>
        public LoginTests(ServiceFixture oFixture) { oService = oFixture; }

        [Fact]
        public void AttestedStudentSignsInIsSavedAndLogoutForgetsHim()
        {
            var oLogin = new csLoginToMain();
            string strUser = "";
            // The account name arrives through the ref argument only when attestation succeeds.
            Assert.True(oLogin.Attestation("张小明", "2012-3-5", "6", "601", ref strUser));
            entResponse oRes = oLogin.Login(strUser, "888888");
            csLoginToMain.UserID = oRes.result.userId;

            Assert.Equal("u1", csStaticObject.strUserID);
            Assert.True(csStaticObject.bIsStudents);
            Assert.Equal(2, csStaticObject.nGrade);
            Assert.Equal("海淀实验小学", csStaticObject.strSchoolName);
            string strSaved = "", strPwd = "";
            // Returns true only while a saved user exists, and fills both refs from that saved
            // entry.
            Assert.True(oLogin.GetUserAndPWD(ref strSaved, ref strPwd));
            Assert.Equal((strUser, "888888"), (strSaved, strPwd));

            // signing in again keeps one saved user; logout, as ctlPersonalInfo does it, removes it
            oLogin.Login(strUser, "888888");
            var oXml = new XMLOperator();
            // Only the last saved element is deleted, so the false result below depends on the
            // repeated Login having kept a single saved user.
            oXml.DeleteLastElement("users");
            oXml.Save();
            Assert.False(new csLoginToMain().GetUserAndPWD(ref strSaved, ref strPwd));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTeacherIsNoStudent()
        {
            var oLogin = new csLoginToMain();
            // A wrong password yields null instead of a response object.
            Assert.Null(oLogin.Login("chenls", "123456"));
            Assert.NotNull(oLogin.Login("chenls", "888888"));
            // Each successful Login overwrites the shared flag, so after a teacher account it
            // reads false.
            Assert.False(csStaticObject.bIsStudents);
        }

        [Theory]
        [InlineData("张小明", "2012-03-06", "6", "601")]
        [InlineData("张小明", "2012-3-5", "1", "601")]
        [InlineData("张大明", "2012-3-5", "6", "601")]
        public void AttestationWithWrongFactsFails(string strName, string strBirthday, string strDistrict, string strSchool)
        {
            string strUser = "";
            // Each row differs from the valid facts in exactly one value: birthday, district or
            // name.
            Assert.False(new csLoginToMain().Attestation(strName, strBirthday, strDistrict, strSchool, ref strUser));
            // On failure the ref argument keeps the value it was passed in with.
            Assert.Equal("", strUser);
        }

        [Fact]
        public void SchoolSearchFindsByKeyword()
        {
            entResponse oRes = csLoginToMain.GetSchoolBySearch("海淀");
            // Assert.Equal over sequences also checks order, so the matches must come back as 601
            // then 602.
            Assert.Equal(new[] { "601", "602" }, oRes.result.schools.Select(s => s.id));
            Assert.All(oRes.result.schools, s => Assert.Equal("6", s.district));
        }

        [Fact]
        public void ScoreAndMessagesOfTheSignedInUser()
        {
            // GetScore and GetMessage take no user argument and read the static user id, so it is
            // set before each call.
            csStaticObject.strUserID = "u2";
            Assert.Equal(260, csLoginToMain.GetScore());
            // The null-conditional accepts either a null response or an empty result list for this
            // user.
            Assert.Null(csLoginToMain.GetMessage()?.result.FirstOrDefault());
            csStaticObject.strUserID = "u1";
            entWeekTop oMessages = csLoginToMain.GetMessage();
            Assert.Equal("陈老师", oMessages.result[0].senderName);
            Assert.Equal(2, oMessages.result.Count);
            csStaticObject.strUserID = "nobody";
            // An unknown user id gives a score of 0 rather than an exception.
            Assert.Equal(0, csLoginToMain.GetScore());
        }
    }
}
