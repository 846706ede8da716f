/*
 * Drives the lobby shell through AppHarness after log-in and checks what it shows against the
 * harness server. Balances are pushed with CREDITINFO lines and shown in lblNavChips. A real-money
 * account's balance carries the rupee sign and two decimals, and the play-money one is shown as a
 * whole number with group separators.
 */
using System;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The lobby shell after log-in: its bar, the home tab's buttons, back, the side menus and the global popups.</summary>
    public class ShellTests
    {
        [Fact]
        public void LoggingInShowsTheShellWithTheNameAndTheBalanceTheServerSends()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            string screen = app.Run("show");
            Assert.StartsWith("MainTabPage > MainLobby > HomeLobby", screen);
            Assert.Contains("lblNavUserName \"Player One\"", screen);
            Assert.Contains("lblNavChips \"₹25,000.00\"", screen);
            app.Server.SendToPlayer("player1", "CREDITINFO\t777.5\t0\t0");
            // The pushed balance replaces the log-in balance on the bar once the line is handled,
            // so the screen is polled until it shows.
            Assert.Contains("lblNavChips \"₹777.50\"", app.ShowUntil("₹777.50"));
        }

        [Fact]
        public void LoggingOutFromTheMenuEndsTheApp()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuLogout");
            // Logout first asks through the switch-account popup; only the yes button sends LOGOUT
            // to the lobby server and ends the app.
            Assert.StartsWith("popup SwitchAccountPopup", app.Run("show"));
            app.Run("tap ImgYes");
            Assert.True(app.Server.WaitForReceived(line => line.StartsWith("LOBBY player1 LOGOUT"), TimeSpan.FromSeconds(10)));
            Assert.True(System.Threading.SpinWait.SpinUntil(() => app.Phone.Finished, TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void AHomeButtonOpensItsTabBackReturnsHomeAndBackAtHomeAsksToClose()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap btncashgames");
            Assert.StartsWith("MainTabPage > MainLobby > NewGameLobby", app.Run("show"));
            app.Run("back");
            Assert.StartsWith("MainTabPage > MainLobby > HomeLobby", app.Run("show"));
            app.Run("tap btnTournies");
            Assert.StartsWith("MainTabPage > MainLobby > NewTourneyLobby", app.Run("show"));
            app.Run("back");
            // The first back returns home from the tournament tab; the second, at home, opens the
            // close popup without ending the app.
            app.Run("back");
            Assert.StartsWith("popup CloseApplicationPopup", app.Run("show"));
            Assert.False(app.Phone.Finished);
        }

        [Fact]
        public void ReloadChipsFromThePlayMoneyMenuRaisesTheBalanceShown()
        {
            using var app = AppHarness.LoggedIn("funplayer", "fun123");
            // The balance is lowered both on the server's account and on the screen, so the later
            // 10,000 can only come from the reload.
            app.Server.FindAccount("funplayer").PlayerChip = 2500;
            app.Server.SendToPlayer("funplayer", "CREDITINFO\t2500\t0\t0");
            Assert.Contains("lblNavChips \"2,500\"", app.ShowUntil("lblNavChips \"2,500\""));
            app.Run("tap ImgNavMenu");
            app.Run("tap icon_dashboard");
            Assert.Contains("lblNavChips \"10,000\"", app.ShowUntil("lblNavChips \"10,000\""));
        }

        [Fact]
        public void TheNoInternetPopupShowsWhileTheServerIsDownAndLeavesWhenItIsBack()
        {
            using var app = AppHarness.LoggedIn("funplayer", "fun123");
            // The ports are kept so the restarted server listens where the app reconnects.
            int http = app.Server.HttpPort, socket = app.Server.SocketPort;
            app.Server.Stop();
            Assert.StartsWith("popup NoInternetPopup", app.ShowUntil("popup NoInternetPopup"));
            app.Server.Start(http, socket);
            // The longer 20-second wait covers the app's reconnect after the server returns.
            Assert.StartsWith("MainTabPage", app.ShowUntil("MainTabPage", 20000));
        }
    }
}
