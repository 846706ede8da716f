using BriteNo.GameServer;
using BriteNo.UtilityClasses;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The cash lobby page's converters and the server stand-in's answer to GetMyEmailID.</summary>
    public class LobbyPagesTests
    {
        [Theory]
        [InlineData("1", "NLH")]
        [InlineData("14", "PLO4")]
        [InlineData("19", "PLO5")]
        [InlineData("23", "PLO6")]
        [InlineData("26", "PLO7")]
        public void GameIdsMapToTheirGame(string gameId, string game)
        {
            Assert.Equal(game, GameIDToGameTypeIconConverter.GameName(gameId));
            var icon = (FileImageSource)new GameIDToGameTypeIconConverter().Convert(gameId, typeof(ImageSource), null, null);
            Assert.Equal("GameTypeIcon" + game, icon.File);
        }

        [Fact]
        public void TableNameColourComesFromTheColorCodeAndIsWhiteWithoutOne()
        {
            var converter = new GameLobbyColorConverter();
            Assert.Equal(Color.FromHex("#FFD700"), converter.Convert("#FFD700", typeof(Color), null, null));
            Assert.Equal(Color.White, converter.Convert(null, typeof(Color), null, null));
        }

        [Fact]
        public void TheServerAnswersThePlayersEmail()
        {
            using var server = new Server();
            server.Start(0, 0);
            var reply = (JObject)server.ApiMethods["GetMyEmailID"](new JObject { ["SkinId"] = 1, ["UserId"] = 101 });
            Assert.Equal("player1@example.com", (string)reply["EmailID"]);
            reply = (JObject)server.ApiMethods["GetMyEmailID"](new JObject { ["SkinId"] = 1, ["UserId"] = 999 });
            Assert.Equal("", (string)reply["EmailID"]);
        }
    }
}
