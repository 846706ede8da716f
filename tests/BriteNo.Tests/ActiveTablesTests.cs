/*
 * Each test drives the app through an AppHarness with text commands ("tap", "back") and polls the
 * printed screen with ShowUntil until a text appears. It then asserts on that screen and on the
 * static lists the app keeps: App.PlayerCardsList and ModCommon.ActiveGameList. The harness from
 * AtTable or LoggedIn is disposed by `using` when each test ends.
 */
using System.Linq;
using BriteNo.UtilityClasses;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The Active tab: the tables the player sits at or watches, with their count; a row reopens or closes its table.</summary>
    public class ActiveTablesTests
    {
        [Fact]
        public void ATableSatAtIsListedWithTheCountAndReopensFromItsRow()
        {
            using var app = GameTableTests.AtTable("player1", "pass123");
            // Sit taps seat 3, buys in with btnMin and waits until the robot shows as seated.
            GameTableTests.Sit(app, 3);
            app.Run("back");
            app.Run("tap TabActive");
            // ShowUntil returns the last screen even when the text never appears, so a timeout
            // shows up as a failed assertion rather than a hang.
            string screen = app.ShowUntil("\"Istanbul\"");
            // The table player1 sits at.
            Assert.Contains("lblActiveTableCount \"1\"", screen);
            // Only the table sat at is listed, and Ankara must not appear.
            Assert.DoesNotContain("Ankara", screen);
            app.Run("tap Istanbul");
            screen = app.ShowUntil("modal GameTable");
            Assert.Contains("Player One", screen);
        }

        [Fact]
        public void AWatchedTableClosedFromItsRowLeavesTheListAndTheStrip()
        {
            using var app = GameTableTests.AtTable("player1", "pass123", "Ankara");
            app.Run("back");
            app.Run("tap TabActive");
            app.Run("tap Watching");
            app.ShowUntil("\"Ankara\"");
            // Before the close, the watched table "2" has a card in App.PlayerCardsList.
            Assert.Contains(App.PlayerCardsList, c => c.TableID == "2");
            app.Run("tap Close_watcher");
            string screen = app.ShowUntil("No tables to show.");
            Assert.DoesNotContain("Ankara", screen);
            // Closing from the row keeps the app on ActiveTablePage.
            Assert.Contains("MainTabPage > MainLobby > ActiveTablePage", screen);
            Assert.DoesNotContain(App.PlayerCardsList, c => c.TableID == "2");
            Assert.False(ModCommon.ActiveGameList.ContainsKey("2"));
        }

        [Fact]
        public void ARunningTournamentWatchedFromItsDetailsIsOnTheWatchingList()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            // Both harnesses are disposed at the end of the test.
            using var other = TourneyTests.WatchRunningHeadsUp(app);
            Assert.Contains("Player Two", app.ShowUntil("Player Two"));
            app.Run("back");
            app.Run("tap TabActive");
            app.Run("tap Watching");
            app.ShowUntil("Heads-Up Tur");
            app.Run("tap Close_watcher");
            Assert.Contains("No tables to show.", app.ShowUntil("No tables to show."));
            // Closing removes the tournament table's "305-1" entry from ModCommon.ActiveGameList,
            // as closing did for the cash table above.
            Assert.False(ModCommon.ActiveGameList.ContainsKey("305-1"));
        }
    }
}
