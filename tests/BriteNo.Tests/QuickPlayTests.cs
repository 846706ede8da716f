/*
 * Opens tables from the side menu and checks the resulting table, both on screen and in the
 * server's received lines. The quick-play test logs in by hand so it can set the chip count first
 * and close the notification popup. AtHomeGame is the shared way to reach a home-game table with a
 * chosen max-limit index. Home games are created by name and joined again by the numeric id the
 * table shows.
 */
using System;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>Quick play and private home games from the side menu: the table they give opens in the game tab.</summary>
    public class QuickPlayTests
    {
        [Fact]
        public void QuickPlayOpensTheOpenTableOfTheHighestStakesThePlayersChipsCover()
        {
            using var app = new AppHarness();
            // PlayerChip is set before log-in so quick play chooses its table from 800 chips.
            app.Server.FindAccount("player1").PlayerChip = 800;
            app.Launch();
            app.Run("tap lblConfirm");
            app.Run("type txt_UserName player1");
            app.Run("type txt_Password pass123");
            app.Run("tap Btn_Login");
            app.ShowUntil("popup NotificationBaners");
            app.Run("tap ImgClosePopup");
            app.ShowUntil("MainTabPage");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuQuickPlay");
            app.ShowUntil("BtnPlayNow");
            app.Run("tap BtnPlayNow");
            Assert.StartsWith("modal GameTable", app.ShowUntil("modal GameTable"));
            // 800 chips: Izmir and Bursa (25/50) ask 1000, so the first 5/10 table with a free seat at the table server, Ankara, is chosen.
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY - JOINTBL\tplayer1\t1\t2\t"), TimeSpan.FromSeconds(10)));
        }

        /// <summary>Logs in and creates the home game "Friday" (blinds 1/2) from the side menu; its table opens.</summary>
        internal static AppHarness AtHomeGame(string user, string password, int maxLimitIndex = 11)
        {
            var app = AppHarness.LoggedIn(user, password);
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHomeGame");
            app.ShowUntil("BtnCreateTable");
            app.Run("type txtTableName Friday");
            // Callers can vary the max-limit picker index; 11 is used when none is given.
            app.Run("pick pickMaxLimit " + maxLimitIndex);
            app.Run("tap BtnCreateTable");
            // btnTableMenu marks the table as loaded, and that screen must be the game-table
            // modal.
            Assert.Contains("modal GameTable", app.ShowUntil("btnTableMenu"));
            return app;
        }

        [Fact]
        public void AHomeGameSatAtIsOnTheActiveTab()
        {
            using var app = AtHomeGame("player1", "pass123");
            GameTableTests.Sit(app, 3);
            app.Run("back");
            // Back leaves the seated home table open, so the active tab counts it as one.
            app.Run("tap TabActive");
            string screen = app.ShowUntil("\"Friday\"");
            Assert.Contains("lblActiveTableCount \"1\"", screen);
        }

        [Fact]
        public void AHomeGameOpensAndIsJoinedByItsIdOnlyAWrongIdIsRefused()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHomeGame");
            app.ShowUntil("BtnCreateTable");
            // With no table name, create only toasts a prompt.
            Assert.Contains("(toast \"Please", app.Run("tap BtnCreateTable"));
            app.Run("type txtTableName Friday");
            app.Run("pick pickBlinds 9");
            app.Run("pick pickMaxLimit 5");
            app.Run("tap BtnCreateTable");
            // The created table shows id 9001. Blinds index 9 and max-limit index 5 are expected
            // to send blinds 5/10 with limits 20 and 200.
            Assert.Contains("Label \"9001\"", app.ShowUntil("modal GameTable"));
            Assert.Contains(app.Server.Received, l => l.StartsWith("API HomeGameTable") && l.Contains("\"TableName\":\"Friday\",\"Blinds\":\"5/10\",\"MinLimit\":20.0,\"MaxLimit\":200.0"));
            app.Run("back");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHomeGame");
            app.ShowUntil("BtnJoinTable");
            // 9002 matches no table and is refused, while 9001 rejoins the table just created.
            app.Run("type txtJoinTableId 9002");
            Assert.Contains("(toast \"No private table has this ID.\")", app.Run("tap BtnJoinTable"));
            app.Run("type txtJoinTableId 9001");
            app.Run("tap BtnJoinTable");
            Assert.Contains("Label \"9001\"", app.ShowUntil("modal GameTable"));
        }
    }
}
