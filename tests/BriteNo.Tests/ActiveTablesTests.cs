using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The Active tab: the tables the player sits at or watches, with their count.</summary>
    public class ActiveTablesTests
    {
        [Fact]
        public void ATableSatAtIsListedWithTheCount()
        {
            using var app = GameTableTests.AtTable("player1", "pass123");
            GameTableTests.Sit(app, 3);
            app.Run("back");
            app.Run("tap TabActive");
            string screen = app.ShowUntil("\"Istanbul\"");
            // The table and the tournament player1 plays in (the server's data).
            Assert.Contains("lblActiveTableCount \"2\"", screen);
            Assert.DoesNotContain("Ankara", screen);
        }
    }
}
