/*
 * Drives the app through AppHarness from log-in onward with the text commands tap, type and show.
 * Each test asserts on two things: the screen text, or the lines the server recorded in Received.
 * Tests that need server state set before log-in, such as the login day, the latest version or the
 * location timer, build the harness themselves, change that state, then call LogIn. The others use
 * AppHarness.LoggedIn. Each harness is disposed by its using declaration, so no screen or server
 * outlives its test.
 */
using System;
using System.Text.RegularExpressions;
using BriteNo.UtilityClasses;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The home tab after log-in: daily login rewards, its buttons, banners and admin messages, the global popups, the location report.</summary>
    public class HomeTabTests
    {
        /// <summary>Logs in through the login page; what shows first (a popup, the lobby) is left to the test.</summary>
        static void LogIn(AppHarness app, string user, string password)
        {
            // The first launch in a harness shows lblConfirm before the login fields, so it is
            // tapped. After a log-out in the same harness Phone already exists, and Launch alone
            // reaches the login fields.
            if (app.Phone == null)
            {
                app.Launch();
                app.Run("tap lblConfirm");
            }
            else
            {
                app.Launch();
            }
            app.Run("type txt_UserName " + user);
            app.Run("type txt_Password " + password);
            app.Run("tap Btn_Login");
        }

        [Fact]
        public void TheDailyRewardIsCollectedOnceADay()
        {
            using var app = new AppHarness();
            // LoginDay is set on the server account before log-in, so the reward popup is built
            // from it. With a LoginDay of 2 the highlighted image is expected to be DailyChips3.
            app.Server.FindAccount("funplayer").LoginDay = 2;
            LogIn(app, "funplayer", "fun123");
            Assert.Contains("NativeImage ImgCurrentDay DailyChips3", app.ShowUntil("ImgCurrentDay"));
            app.Run("tap BtnCollect");
            // The chip label is waited on for 11,500 because the balance changes only after the
            // collect tap is handled.
            Assert.Contains("lblNavChips \"11,500\"", app.ShowUntil("lblNavChips \"11,500\""));
            app.Run("tap ImgNavMenu");
            app.Run("tap icon_logout");
            app.Run("tap ImgYes");
            // The log-out must finish the phone session before LogIn relaunches the same harness.
            // Ten seconds bound the wait.
            Assert.True(System.Threading.SpinWait.SpinUntil(() => app.Phone.Finished, TimeSpan.FromSeconds(10)));

            // The second log-in on the same day must land straight on the home lobby with the same
            // balance. Over both log-ins the server must hold exactly one SaveDailyRewardsChips
            // call.
            LogIn(app, "funplayer", "fun123");
            string screen = app.ShowUntil("MainTabPage");
            Assert.StartsWith("MainTabPage > MainLobby > HomeLobby", screen);
            Assert.Contains("lblNavChips \"11,500\"", screen);
            Assert.Single(app.Server.Received, l => l.StartsWith("API SaveDailyRewardsChips"));
        }

        [Fact]
        public void TheHomeTabShowsItsBannersTheCashierIsComingSoonForPlayMoneyAndAnAdminMessageIsToastedOnce()
        {
            using var app = AppHarness.LoggedIn("funplayer", "fun123");
            // The expected banner URL is built from the harness server's HttpPort, so it follows
            // whatever port that server listens on.
            string banner = "http://127.0.0.1:" + app.Server.HttpPort + "/api/APP/mobile/topbanner-ios.asp";
            Assert.Contains("NativeWebView CV_TopAdvertiseBanner " + banner, app.Run("show"));
            // funplayer is a play-money account here, so the cashier button only toasts instead of
            // opening a page.
            Assert.Contains("(toast \"Coming soon!\")", app.Run("tap btnCashier"));
            app.Server.SendToPlayer("funplayer", "ADMINMESSAGE\tThe server restarts at 23:00");
            // The toast output and the next screen are joined so the message is counted across
            // both. Showing it twice would give two regex matches and fail Single.
            string shown = app.ShowUntil("(toast") + app.Run("show");
            Assert.Single(Regex.Matches(shown, "restarts at 23:00"));
            app.Run("tap btnfreerolls");
            Assert.StartsWith("MainTabPage > MainLobby > NewTourneyLobby", app.Run("show"));
        }

        [Fact]
        public void TheGiftIconOpensTheRewardsPageTheServerGave()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            // The gift tap waits until GetRewards has reached the server, so the popup has the
            // server's rewards page to load.
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("API GetRewards"), TimeSpan.FromSeconds(10)));
            app.Run("tap btnGift");
            string screen = app.ShowUntil("popup GiftPopup");
            Assert.StartsWith("popup GiftPopup", screen);
            Assert.Contains("lblHeader \"Loyalty Rewards\"", screen);
            Assert.Contains($"WebView ObjWebView http://127.0.0.1:{app.Server.HttpPort}/pages/Rewards", screen);
        }

        [Theory]
        [InlineData("1.0.0.1", true)]
        [InlineData("1.0.0.0", false)]
        [InlineData("0.9.9", false)]
        public void OnlyANewerVersionOnTheServerAsksToUpdate(string latest, bool asks)
        {
            using var app = new AppHarness();
            // LatestVersion is set before log-in because the app asks GetAppVersion afterwards.
            // Only the newer four-part row prompts; the equal version and the older three-part one
            // do not.
            app.Server.AppVersion["LatestVersion"] = latest;
            LogIn(app, "funplayer", "fun123");
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("API GetAppVersion"), TimeSpan.FromSeconds(10)));
            // The 3000 ms bound keeps the no-prompt rows short. Whether the screen then starts
            // with the update popup is compared with the expected flag.
            Assert.Equal(asks, app.ShowUntil("popup UpdateAppVersion", 3000).StartsWith("popup UpdateAppVersion"));
        }

        /// <summary>
        /// Builds the server line that announces a starting tournament: the id and name
        /// tab-separated, then a tilde-separated record in which the id, name and stake appear
        /// again.
        /// </summary>
        static string TourneyStarts(int id, string name, string stake) =>
            $"OPENTOURNAMENTTABLE\t{id}\t{name}\t{id}~{name}~1~Holdem~9~{stake}~127.0.0.1~5081~1";

        [Fact]
        public void StartingTournamentsQueueInOrderInOnePopupAndAClosedPopupStartsAnew()
        {
            using var app = AppHarness.LoggedIn("funplayer", "fun123");
            app.Server.SendToPlayer("funplayer", TourneyStarts(11, "Sunday Million", "NL"));
            Assert.StartsWith("popup AutoPopupTournament", app.ShowUntil("Sunday Million"));
            app.Server.SendToPlayer("funplayer", TourneyStarts(12, "PLO Daily", "PL"));
            // Both tournaments sit in the one popup, as row 0 and row 1 in arrival order. The NL
            // stake shows an NLH image and the PL stake a PLO image.
            Assert.Matches("row 0:[^\\n]*\\n.*\\n.*\"Sunday Million\"\\n.*Image NLH\\n(.*\\n)*.*row 1:.*\\n.*\\n.*\"PLO Daily\"\\n.*Image PLO", app.ShowUntil("PLO Daily"));
            app.Run("tap ImgClosePopup");
            // After the popup is closed, the next announcement opens a fresh popup whose list no
            // longer holds the earlier tournaments.
            app.Server.SendToPlayer("funplayer", TourneyStarts(13, "Night Turbo", "NL"));
            string screen = app.ShowUntil("Night Turbo");
            Assert.StartsWith("popup AutoPopupTournament", screen);
            Assert.DoesNotContain("Sunday Million", screen);
        }

        [Fact]
        public void ARealMoneyLogInReportsThePhonesPositionAndPlayMoneyDoesNot()
        {
            // The report must carry these exact latitude and longitude values, as read from the
            // platform's last known location.
            var position = Xamarin.Essentials.Platform.LastKnownLocation;
            // As in a new process: no location timer yet.
            ModCommon.SendPlayerLocationTimer = null;
            using (var app = AppHarness.LoggedIn("player1", "pass123"))
            {
                Assert.True(app.Server.WaitForReceived(l => l == $"LOBBY player1 PLAYERLOCAITON\t{position.Latitude}\t{position.Longitude}", TimeSpan.FromSeconds(10)));
            }
            // Cleared again so the play-money log-in starts without a timer, just as the
            // real-money one did.
            ModCommon.SendPlayerLocationTimer = null;
            using (var app = AppHarness.LoggedIn("funplayer", "fun123"))
            {
                // This two-second wait must time out: a play-money log-in sends no location line.
                Assert.False(app.Server.WaitForReceived(l => l.Contains("PLAYERLOCAITON"), TimeSpan.FromSeconds(2)));
            }
        }
    }
}
