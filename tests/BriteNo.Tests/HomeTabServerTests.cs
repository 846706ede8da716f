using System.Linq;
using System.Net.Http;
using System.Text;
using BriteNo.GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>What the server stand-in answers the home tab's calls (the home tab waits for the lobby shell to be shown).</summary>
    public class HomeTabServerTests
    {
        static JToken Call(Server server, string method, object filter)
        {
            using var http = new HttpClient();
            var content = new StringContent(JObject.FromObject(filter).ToString(), Encoding.UTF8, "application/json");
            return JToken.Parse(http.PostAsync($"http://127.0.0.1:{server.HttpPort}/api/{method}", content).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void BannerComesForTheSkinOnly()
        {
            using var app = new AppHarness();
            Assert.Equal("Sunday Freeroll", (string)Call(app.Server, "GetNotificationBanner", new { SkinId = 1, UserId = 0 })["Title"]);
            Assert.Equal(JTokenType.Null, Call(app.Server, "GetNotificationBanner", new { SkinId = 9, UserId = 0 }).Type);
        }

        [Fact]
        public void DailyRewardIsCreditedOnceAndOnlyForTheLoginDay()
        {
            using var app = new AppHarness();
            Assert.Equal(7, Call(app.Server, "GetDailyLoginRewardsList", new { SkinId = 1, UserId = 4 })["ObjRewardsList"].Count());
            var save = new { SkinId = 1, FromType = "ADMIN", ToType = "PLAYER", ToID = 101, TransType = "S", CreditAmount = 2000.0, LoginDay = "4" };
            Assert.False((bool)Call(app.Server, "SaveDailyRewardsChips", new { save.SkinId, save.ToID, CreditAmount = 9999.0, save.LoginDay })["Status"]);
            Assert.True((bool)Call(app.Server, "SaveDailyRewardsChips", save)["Status"]);
            Assert.Equal(27000, app.Server.FindAccount("player1").PlayerChip);
            Assert.False((bool)Call(app.Server, "SaveDailyRewardsChips", save)["Status"]);
            Assert.Equal(27000, app.Server.FindAccount("player1").PlayerChip);
        }
    }
}
