/*
 * Tests the profile and settings area in three groups. ChartData's day ranges and per-day graph
 * values are checked directly. ProfilePageViewModel.CheckNewPassword's rules are checked row by
 * row. UI flows are driven through AppHarness commands (tap, type, pick, show) against the harness
 * server. The helpers chain: LoggedIn logs in, ProfileOpen opens the profile tab and asserts the
 * page path, and SettingsOpen opens the settings popup, so each test starts from the screen it
 * needs. Server-side effects are read from the harness server's accounts and received lines, and
 * client-side ones from App.objMainUserViewModel and SettingsImplementationChanges.
 */
using System;
using System.Linq;
using System.Threading;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.MicochartModel;
using BriteNo.ViewModels.Profile;
using BriteNo.Views.Profile;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void TheDayReportGraphsTheMonthUpToToday()
        {
            var today = new DateTime(2026, 3, 15);
            // GraphDays leaves out the start day and stops before the end day. With a start one
            // month back, the range runs from the following day through today, so the count equals
            // the previous month's length, 28 for this today.
            var days = ChartData.GraphDays("D", today.AddMonths(-1), today.AddDays(1));
            Assert.Equal(new DateTime(2026, 2, 16), days.First());
            Assert.Equal(today, days.Last());
            Assert.Equal(28, days.Count);
        }

        [Fact]
        public void TheLastSevenDaysReportGraphsSevenDaysEndingToday()
        {
            var today = new DateTime(2026, 3, 15);
            // With a start seven days back, the same rule gives today minus six through today:
            // seven days.
            var days = ChartData.GraphDays("L", today.AddDays(-7), today.AddDays(1));
            Assert.Equal(7, days.Count);
            Assert.Equal(new DateTime(2026, 3, 9), days.First());
            Assert.Equal(today, days.Last());
        }

        [Fact]
        public void TheMonthReportGraphsFromTheFirstOfTheMonth()
        {
            var today = new DateTime(2026, 3, 15);
            // For "M" the range starts at the first of today's month, whatever the start argument,
            // so a today on the 15th yields 15 days.
            var days = ChartData.GraphDays("M", today.AddMonths(-1), today.AddDays(1));
            Assert.Equal(new DateTime(2026, 3, 1), days.First());
            Assert.Equal(15, days.Count);
        }

        [Fact]
        public void TheGraphHasADaysBalanceAndZeroForDaysWithoutGames()
        {
            var today = new DateTime(2026, 3, 15);
            var data = new System.Collections.Generic.List<BriteNo.Models.CareerGraphData>
            {
                new BriteNo.Models.CareerGraphData { GameDate = today, Balance = 120 },
                new BriteNo.Models.CareerGraphData { GameDate = today.AddDays(-2), Balance = -40 },
                new BriteNo.Models.CareerGraphData { GameDate = today.AddDays(-30), Balance = 999 }
            };
            // Over the seven "L" days, the entry two days back holds -40, today holds 120 and the
            // rest hold 0. The record 30 days back falls outside the range and is dropped. Each
            // entry's key is the day of the month, "15" for today.
            var entries = ChartData.GetGraphData(data, "L", today.AddDays(-7), today.AddDays(1))[0].Entries;
            Assert.Equal(new[] { 0d, 0, 0, 0, -40, 0, 120 }, entries.Select(e => e.Value));
            Assert.Equal("15", entries.Last().Key);
        }

        [Theory]
        [InlineData("pass123", "newpass1", "newpass1", "")]
        [InlineData("pass123", "short", "short", "TMsgPasswordTooShort")]
        [InlineData("pass123", "newpass1", "newpass2", "TMsgPasswordNotMatch")]
        [InlineData("pass123", "pass123", "pass123", "TMsgSamePassword")]
        [InlineData("", "newpass1", "newpass1", "TMsgEnterPassword")]
        public void ANewPasswordIsCheckedBeforeItIsSent(string oldPassword, string newPassword, string confirm, string error)
        {
            // An empty string means the passwords pass; otherwise the result is the message key to
            // show, as in each data row.
            Assert.Equal(error, ProfilePageViewModel.CheckNewPassword(oldPassword, newPassword, confirm));
        }

        static AppHarness SettingsOpen(string user, string password)
        {
            var app = ProfileOpen(user, password);
            // The settings popup counts as ready once its "Switch Account" entry shows.
            app.Run("tap ProfileSettings.png");
            app.ShowUntil("Switch Account");
            return app;
        }

        static AppHarness LoggedIn(string user, string password) => AppHarness.LoggedIn(user, password);

        /// <summary>The profile tab, opened by its icon in the lobby's tab bar.</summary>
        static AppHarness ProfileOpen(string user, string password)
        {
            var app = LoggedIn(user, password);
            app.Run("tap TabProfile");
            Assert.StartsWith("MainTabPage > MainLobby > ProfilePage", app.Run("show"));
            return app;
        }

        [Fact]
        public void ThePasswordChangesWhenTheOldOneIsRight()
        {
            using var app = SettingsOpen("player1", "pass123");
            app.Run("tap Change Password");
            Assert.Contains("popup Changepassword", app.ShowUntil("popup Changepassword"));
            // The wrong old password still reaches the server as an API ChangePassword call, which
            // must refuse it and leave the stored password unchanged.
            app.Run("type OldPassword wrong12");
            app.Run("type NewPassword secret99");
            app.Run("type ConfirmPassword secret99");
            app.Run("tap lblSaveButton");
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("API ChangePassword"), TimeSpan.FromSeconds(10)));
            Assert.Equal("pass123", app.Server.FindAccount("player1").Password);

            // Only the old password is retyped; the new and confirmation fields keep their values
            // from the refused attempt.
            app.Run("type OldPassword pass123");
            app.Run("tap lblSaveButton");
            Assert.True(SpinWait.SpinUntil(() => app.Server.FindAccount("player1").Password == "secret99", TimeSpan.FromSeconds(10)));
            // A successful change closes the change-password popup and leaves the settings popup
            // showing.
            Assert.DoesNotContain("popup Changepassword", app.ShowUntil("SettingPopup"));
        }

        [Fact]
        public void AnEmailIsBoundWithTheCodeSentToIt()
        {
            using var app = SettingsOpen("funplayer", "fun123");
            app.Run("tap Bind E-mail");
            app.Run("type EmailAddress fun@example.com");
            app.Run("tap Btn_SendEmailOTP");
            // The server keeps the one-time code it sent for each user id. The test waits until
            // the code exists, then types it in as the player would.
            Assert.True(SpinWait.SpinUntil(() => app.Server.EmailOTPOf(app.Server.FindAccount("funplayer").UserId) != null, TimeSpan.FromSeconds(10)));
            app.Run("type EmailOTP " + app.Server.EmailOTPOf(app.Server.FindAccount("funplayer").UserId));
            app.Run("tap lblSaveButton");
            Assert.Contains("Email Verified!!", app.ShowUntil("Email Verified!!"));
            Assert.True(app.Server.FindAccount("funplayer").IsEmailVerified);
            Assert.Equal("fun@example.com", app.Server.FindAccount("funplayer").EmailId);
            // The verification must show both on the server's account and in the app's view model.
            Assert.True(App.objMainUserViewModel.IsEmailVerified);
        }

        [Fact]
        public void GameSettingsAreSavedOnThePhone()
        {
            using var app = SettingsOpen("player1", "pass123");
            app.Run("tap Game");
            app.Run("tap AutoMuckBtn");
            app.Run("tap Min");
            app.Run("tap Disable");
            app.Run("tap lblSaveButton");
            // A restart reads them again from the phone.
            app.Launch();
            // These values are read back after the restart, so they come from the phone's store
            // and not from the running session.
            Assert.True(SettingsImplementationChanges.AUTOMUCK);
            Assert.Equal("Disable", SettingsImplementationChanges.PreFlopBtn1);
        }

        [Fact]
        public void TheProfilePageOpensTheAvatarChoiceAndAnAvatarIsSaved()
        {
            using var app = ProfileOpen("player1", "pass123");
            app.Run("tap ImgPlayerAvatar");
            Assert.Contains("popup SetPlayerAvatarPopup", app.Run("show"));
            app.Run("tap DefaultAvatar6");
            // The chosen avatar must reach the view model and the server's account, and then show
            // on the profile image.
            Assert.True(SpinWait.SpinUntil(() => App.objMainUserViewModel.ProfileImageSource == "DefaultAvatar6", TimeSpan.FromSeconds(10)));
            Assert.Equal("DefaultAvatar6", app.Server.FindAccount("player1").ProfileImageSource);
            Assert.Contains("ImgPlayerAvatar DefaultAvatar6", app.ShowUntil("ImgPlayerAvatar DefaultAvatar6"));
        }

        [Fact]
        public void TheNameOnTheProfileOpensTheNicknameChangeAndTheNewNicknameShows()
        {
            using var app = ProfileOpen("player1", "pass123");
            app.Run("tap lblPlayerName");
            Assert.StartsWith("popup ChangeNicknamePopup", app.ShowUntil("popup ChangeNicknamePopup"));
            app.Run("type UserName Ace_King");
            app.Run("tap btnConfirm");
            // The new nickname shows on the profile page itself, which stays underneath once the
            // popup closes.
            string screen = app.ShowUntil("lblPlayerName \"Ace_King\"");
            Assert.StartsWith("MainTabPage > MainLobby > ProfilePage", screen);
            Assert.Contains("lblPlayerName \"Ace_King\"", screen);
        }

        [Fact]
        public void TheContactPopupOpensThePlayersFeedbackAndItsMessage()
        {
            using var app = ProfileOpen("player1", "pass123");
            app.Run("tap ProfileContact.png");
            app.Run("tap lblFeedback");
            // The feedback list must hold a "Suggestion" row 0 followed by a "Complaint" row 1;
            // picking row 1 next opens that complaint's detailed message.
            Assert.Matches("popup FeedbackRecordList(.*\\n)*.*row 0:(.*\\n)*.*\"Suggestion\"(.*\\n)*.*row 1:(.*\\n)*.*\"Complaint\"", app.ShowUntil("Complaint"));
            app.Run("pick FeedBackListView 1");
            Assert.Contains("The table froze during a hand yesterday.", app.ShowUntil("popup DetailedFeedbackMessage"));
        }

        [Fact]
        public void EmailUsOnTheContactPopupWritesToTheInfoAddressForAPlayMoneyPlayer()
        {
            using var app = ProfileOpen("funplayer", "fun123");
            app.Run("tap ProfileContact.png");
            // For the play-money account, the tap's output reports the mailto link that was
            // opened.
            Assert.Contains("(opened mailto:info@cardtable.example)", app.Run("tap lblPokerEmail"));
        }

        [Fact]
        public void ATableThemeIsSavedAndTheOpenTablesAreTold()
        {
            using var app = SettingsOpen("player1", "pass123");
            int told = 0;
            // The subscription runs on the phone's loop, like the app's own code; told counts each
            // "ChangeTableTheme" message sent by the App.
            app.Phone.Loop.Invoke(() => MessagingCenter.Subscribe<App>(this, "ChangeTableTheme", sender => told++));
            app.Run("tap Theme");
            app.ShowUntil("Royal Blue");
            app.Run("tap Royal Blue");
            app.Run("tap Black");
            app.Run("tap lblSaveButton");
            // Royal Blue selects the table image GameTable2 and Black selects the card back
            // backcard4, and saving announces the change exactly once.
            Assert.Equal("GameTable2", SettingsImplementationChanges.TABLENAME);
            Assert.Equal("backcard4", SettingsImplementationChanges.BACKCARDNAME);
            Assert.Equal(1, told);
            // Unsubscribing keeps this test object from counting theme messages sent by later
            // tests in the same process.
            app.Phone.Loop.Invoke(() => MessagingCenter.Unsubscribe<App>(this, "ChangeTableTheme"));
        }

        [Fact]
        public void AGameChosenFromTheCareerMenuKeepsTheLastSevenDaysReport()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap TabProfile");
            app.Run("tap ProfileStats");
            app.ShowUntil("zero_count");
            app.Run("tap Report");
            app.Run("tap lblWeek");
            app.Run("tap ImgCareerMenu");
            app.Run("tap Omaha");
            // The week report starts six days before today, formatted month/day/year in the
            // invariant culture, matching how the server request carries the date.
            string from = DateTime.Today.AddDays(-6).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            // Choosing Omaha from the career menu must send GetCareerTabData with the Omaha
            // subtype while keeping that week's start date.
            Assert.True(app.Server.WaitForReceived(l => l.Contains("GetCareerTabData") && l.Contains("\"FilterSubType\":\"Omaha\"") && l.Contains($"\"RptStartDate\":\"{from}\""), TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void TheCareerCountsAHandPlayedAtATable()
        {
            using var app = GameTableTests.AtTable("player1", "pass123");
            GameTableTests.Sit(app, 3);
            GameTableTests.Fold(app);
            // WINNER marks the end of the folded hand, so the hand is counted before the profile
            // stats are opened.
            app.ShowUntil("WINNER");
            app.Run("back");
            app.Run("tap TabProfile");
            app.Run("tap ProfileStats");
            app.ShowUntil("zero_count");
            app.Run("tap Report");
            // Istanbul is a Texas Hold'em table: today's Texas report holds its session (the table's session number),
            // one hand and the blind he folded (1 or 2); the figures count one game, no winner and one hand.
            Assert.Matches("row 0:\\s+Label \"[^\"]+\"\\s+Label \"\\d+\"\\s+Label \"1\"\\s+Label \"-[12]\"", app.ShowUntil("row 0:"));
            app.Run("tap Data");
            Assert.Matches("lblTotalGames \"Games\"\\s+Label \"1\"\\s+Label lblWinner \"Winner\"\\s+Label \"0\"\\s+Label lblNoHands \"Hands\"\\s+Label \"1\"", app.Run("show"));
        }
    }
}
