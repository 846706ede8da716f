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
            Assert.True(app.Server.WaitForReceived(l => l.Contains("GetRingGameTablesNew") && l.Contains("\"Limit\":[\"PL\"]"), TimeSpan.FromSeconds(10)));
            string screen = app.ShowUntil("Bodrum");
            Assert.DoesNotContain("Istanbul", screen);

            app.Run("tap BtnFilterGames");
            app.Run("tap BtnResetFilters");
            Assert.Contains("Istanbul", app.ShowUntil("Istanbul"));
            Assert.Empty(LobbyFilters.l_LimitType);
        }

        [Fact]
        public void AProtectedTableOpensOnlyWithItsPassword()
        {
            using var app = LobbyOpen();
            app.Run("tap Antalya");
            Assert.Contains("PasswordProtectedPanel", app.ShowUntil("PasswordProtectedPanel"));
            app.Run("type Password vip123");
            app.Run("tap ImgOK");
            Assert.StartsWith("modal GameTable", app.ShowUntil("modal GameTable"));
        }
    }
}
