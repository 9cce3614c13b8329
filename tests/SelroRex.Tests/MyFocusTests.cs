/*
 * Sends the two focus-list deletes by building the same URLs csMyFocus builds and sending them
 * through csHttpHelper.GetEntityObject. After each delete the test reads the list to confirm the
 * item is gone, then deletes again to check the refusal. Success comes back as the typed
 * entResponse, while a refusal is reported through the ref entAttestationResponse.
 */
using SelroRex.Entity;
using SelroRex.Tool;

namespace SelroRex.Tests
{
    [Collection("service")]
    public class MyFocusTests
    {
        /// <summary>
        /// The fixture is accepted only so xUnit starts the server first, and no reference to it is
        /// kept.
        /// </summary>
        public MyFocusTests(ServiceFixture oFixture) { }

        /// <summary>The two deletes of 我的关注 as csMyFocus sends and reads them.</summary>
        [Theory]
        [InlineData(true, "r4", "/personal/family.do", "没有这条亲子诵读")]
        [InlineData(false, "r1", "/personal/favorite.do", "没有这条收藏")]
        public void DeleteReadsAsResponseAndTheListNoLongerHoldsIt(bool bIsChant, string strId, string strList, string strAgain)
        {
            // For r1 the URL is strFavoriteHead + "u1/favorite/delete.do?chantId=r1", while chant
            // deletes go under strBingHead.
            string strUrl = bIsChant ? csStaticObject.strBingHead + "u1/delete.do?chantId=" + strId
                : csStaticObject.strFavoriteHead + "u1/favorite/delete.do?chantId=" + strId;
            entAttestationResponse oErr = null;
            entResponse oRes = csHttpHelper.GetEntityObject(strUrl, new entResponse(), ref oErr);
            Assert.Null(oErr);
            Assert.True(oRes.success);
            entResponse oList = csHttpHelper.GetEntityObject(csStaticObject.strTopListHead + "u1" + strList + "?page=1&size=10", new entResponse(), ref oErr);
            Assert.DoesNotContain(oList.result.list, p => p.id == strId);

            // The repeated delete of the same id fails, and the server's message lands in
            // oErr.result instead of in an exception.
            csHttpHelper.GetEntityObject(strUrl, new entResponse(), ref oErr);
            Assert.Equal(strAgain, oErr.result);
        }
    }
}
