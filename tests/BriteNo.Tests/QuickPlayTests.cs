using System;
using System.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>Quick play and private home games from the side menu: the table they give opens in the game tab.</summary>
    public class QuickPlayTests
    {
        [Fact]
        public void QuickPlaySeatsThePlayerAtAnOpenTableOfTheirStakes()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuQuickPlay");
            app.ShowUntil("BtnPlayNow");
            app.Run("tap BtnPlayNow");
            Assert.StartsWith("modal GameTable", app.ShowUntil("modal GameTable"));
            // 25000 chips: of the open real-money tables with a free seat, Izmir (25/50, 0 of 9 seated) has the highest stakes.
            Assert.Contains(app.Server.Received, l => l.StartsWith("API QuickPlayNow") && l.Contains("\"PlayerChips\":25000"));
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY - JOINTBL\tplayer1\t1\t3\t"), TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void AHomeGameOpensAndIsJoinedByItsIdOnlyAWrongIdIsRefused()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHomeGame");
            app.ShowUntil("BtnCreateTable");
            Assert.Contains("(toast \"Please", app.Run("tap BtnCreateTable"));
            app.Run("type txtTableName Friday");
            app.Run("pick pickBlinds 9");
            app.Run("pick pickMaxLimit 5");
            app.Run("tap BtnCreateTable");
            Assert.Contains("Label \"9001\"", app.ShowUntil("modal GameTable"));
            Assert.Contains(app.Server.Received, l => l.StartsWith("API HomeGameTable") && l.Contains("\"TableName\":\"Friday\",\"Blinds\":\"5/10\",\"MinLimit\":20.0,\"MaxLimit\":200.0"));
            app.Run("back");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHomeGame");
            app.ShowUntil("BtnJoinTable");
            app.Run("type txtJoinTableId 9002");
            Assert.Contains("(toast \"No private table has this ID.\")", app.Run("tap BtnJoinTable"));
            app.Run("type txtJoinTableId 9001");
            app.Run("tap BtnJoinTable");
            Assert.Contains("Label \"9001\"", app.ShowUntil("modal GameTable"));
        }
    }
}
