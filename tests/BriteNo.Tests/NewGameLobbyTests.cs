/*
 * Drives the cash-game lobby page through a logged-in harness. LobbyOpen resets LobbyFilters to
 * all games, taps the cash games button and waits for Istanbul, so each test starts from the full
 * table list. Tests then tap table names, the filter panel or the sort button, and check the
 * screen text or the server's received lines. OpenedAndKept opens tables one by one and returns to
 * the lobby each time, so the open-table count grows. The class joins the LobbyFilters collection
 * because it changes those static filters.
 */
using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The cash-game lobby page (NewGameLobby), opened from the home tab's cash games button.</summary>
    [Collection("LobbyFilters")]
    public class NewGameLobbyTests
    {
        static AppHarness LobbyOpen()
        {
            var app = AppHarness.LoggedIn("player1", "pass123");
            // Set before the lobby opens because its first query reads the static filters, which
            // an earlier test may have left narrowed.
            LobbyFilters.GameType = "AT";
            LobbyFilters.SetGameType();
            app.Run("tap btncashgames");
            app.ShowUntil("Istanbul");
            return app;
        }

        [Fact]
        public void TheFilterPanelSendsItsChecksAndResetClearsThem()
        {
            using var app = LobbyOpen();
            app.Run("tap BtnFilterGames");
            app.Run("tap DownLimit");
            app.Run("tap RB_PotLimitImage");
            app.Run("tap BtnApplyFilters");
            // The filter travels as JSON in the request line, so a Limit list holding only PL is
            // matched in it.
            Assert.True(app.Server.WaitForReceived(l => l.Contains("GetRingGameTablesNew") && l.Contains("\"Limit\":[\"PL\"]"), TimeSpan.FromSeconds(10)));
            string screen = app.ShowUntil("Bodrum");
            // Once Bodrum is shown, Istanbul must be gone from the pot-limit list.
            Assert.DoesNotContain("Istanbul", screen);

            app.Run("tap BtnFilterGames");
            app.Run("tap BtnResetFilters");
            Assert.Contains("Istanbul", app.ShowUntil("Istanbul"));
            // Reset clears the static list too, not only the panel's checks.
            Assert.Empty(LobbyFilters.l_LimitType);
        }

        [Fact]
        public void ATablesPlayerCountRisesWhenTheUserSits()
        {
            using var app = LobbyOpen();
            // The regex skips four name-and-value tokens after the quoted table name to reach its
            // count label, which reads 0/9 before anyone sits.
            Assert.Matches("\"Istanbul\"(\\s+\\S+ \\S+){4}\\s+Label \"0/9\"", app.Run("show"));
            app.Run("tap Istanbul");
            app.ShowUntil("btnTableMenu");
            GameTableTests.Sit(app, 3);
            app.Run("back");
            // The user and the dealer's robot.
            Assert.Matches("\"Istanbul\"(\\s+\\S+ \\S+){4}\\s+Label \"2/9\"", app.ShowUntil("\"2/9\""));
        }

        [Fact]
        public void AProtectedTableOpensOnlyWithItsPassword()
        {
            using var app = LobbyOpen();
            app.Run("tap Antalya");
            // A wrong password toasts and keeps the password panel open; only vip123 then opens
            // the table as a modal.
            Assert.Contains("PasswordProtectedPanel", app.ShowUntil("PasswordProtectedPanel"));
            app.Run("type Password vip999");
            Assert.Contains("(toast \"Invalid password.\")", app.Run("tap ImgOK"));
            Assert.StartsWith("popup PasswordProtectedPanel", app.Run("show"));
            app.Run("type Password vip123");
            app.Run("tap ImgOK");
            Assert.StartsWith("modal GameTable", app.ShowUntil("modal GameTable"));
        }

        [Fact]
        public void BlindsSortTheRowsFromTheSmallest()
        {
            using var app = LobbyOpen();
            string before = app.Run("show");
            Assert.True(before.IndexOf("Antalya") < before.IndexOf("Kapadokya"));
            // Antalya is ahead of Kapadokya before the sort. After it, the four rows must appear
            // in the listed order by their quoted names.
            app.Run("tap BtnSortBlinds");
            string sorted = app.ShowUntil("GameTableList");
            int[] rows = new[] { "Kapadokya", "Ankara", "Izmir", "Antalya" }.Select(name => sorted.IndexOf("\"" + name + "\"")).ToArray();
            Assert.Equal(rows.OrderBy(i => i), rows);
        }

        /// <summary>Each table is opened from the lobby and left open behind it.</summary>
        static void OpenedAndKept(AppHarness app, params string[] tables)
        {
            foreach (string table in tables)
            {
                app.Run("tap " + table);
                Assert.StartsWith("modal GameTable", app.ShowUntil("modal GameTable"));
                // Back leaves the table open behind the lobby, so each pass adds one open table.
                app.Run("back");
                Assert.StartsWith("MainTabPage > MainLobby > NewGameLobby", app.ShowUntil("GameTableList"));
            }
        }

        [Fact]
        public void AFifthTableIsRefusedWithTheLimitsMessage()
        {
            using var app = LobbyOpen();
            // With four tables open, tapping a fifth only toasts the limit and leaves the lobby in
            // place.
            OpenedAndKept(app, "Istanbul", "Ankara", "Izmir", "Bodrum");
            Assert.Contains("(toast \"You can play 4 tables at a time!!!\")", app.Run("tap Bursa"));
            Assert.StartsWith("MainTabPage > MainLobby > NewGameLobby", app.Run("show"));
        }

        [Fact]
        public void WithThreeTablesOpenAStartingTournamentIsJoinedAsTheFourth()
        {
            using var app = LobbyOpen();
            OpenedAndKept(app, "Istanbul", "Ankara", "Izmir");
            // Three open cash tables leave room for the tournament as the fourth; its level timer
            // in the returned screen shows it was joined.
            Assert.Contains("Next level in:", TourneyTests.JoinSitAndGo(app, "Heads-Up Turbo"));
        }
    }
}
