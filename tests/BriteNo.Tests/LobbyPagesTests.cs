/*
 * Calls the lobby converters directly, with no page. GameName maps a game id to a code, and
 * Convert returns a FileImageSource named GameTypeIcon plus that code. The colour converter parses
 * a hex code and gives white for null.
 */
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The cash lobby page's converters.</summary>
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
            // Both calls are checked for each id, so the name map and the icon file must stay in
            // step.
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
    }
}
