using BriteNo.GameServer;
using BriteNo.ViewModels.Profile;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    public class ProfileTests
    {
        [Theory]
        [InlineData("Ace_King", true)]
        [InlineData("abc123", true)]
        [InlineData("TwelveChars1", true)]
        [InlineData("ThirteenChars", false)]
        [InlineData("short", false)]
        [InlineData("has space", false)]
        [InlineData("dash-name", false)]
        [InlineData("", false)]
        [InlineData(null, false)]
        public void NickNameIsSixToTwelveLettersDigitsOrUnderscore(string nickName, bool valid)
        {
            Assert.Equal(valid, ProfilePageViewModel.IsValidNickName(nickName));
        }

        [Fact]
        public void ServerChargesForTheSecondNickNameChangeAndRejectsBadNames()
        {
            var server = new Server();
            JToken Call(string method, object body) => JToken.FromObject(server.ApiMethods[method](JObject.FromObject(body)));

            Assert.Equal(0, (int)Call("GetNickNameChangeCount", new { UserId = 101 })["ChangeCount"]);
            Assert.False((bool)Call("UpdateNickName", new { UserId = 101, NickName = "bad name" })["Status"]);
            Assert.True((bool)Call("UpdateNickName", new { UserId = 101, NickName = "Ace_King" })["Status"]);
            Assert.Equal("Ace_King", (string)Call("GetProfileImage", new { UserId = 101 })["NickName"]);
            var cost = Call("GetNickNameChangeCount", new { UserId = 101 });
            Assert.Equal(1, (int)cost["ChangeCount"]);
            Assert.Equal(500, (double)cost["Cost"]);
            Assert.False((bool)Call("UpdateNickName", new { UserId = 102, NickName = "ace_king" })["Status"]);

            Assert.Contains("SwitchAccount", Call("GetSettingsMenu", new { UserId = 102 }).ToString());
            Assert.DoesNotContain("Password", Call("GetSettingsMenu", new { UserId = 102 }).ToString());
            Assert.Equal(2, ((JArray)Call("GetFeedBackList", new { UserId = 101 })["ObjFeedBackList"]).Count);
        }
    }
}
