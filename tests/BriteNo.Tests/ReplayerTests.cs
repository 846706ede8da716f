using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using BriteNo.Views.GameTableVisualizer;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace BriteNo.Tests
{
    /// <summary>The hand replayer: the hand search (SelectHandForVisualizer) and the replay of a found hand.</summary>
    public class ReplayerTests
    {
        readonly ITestOutputHelper output;
        public ReplayerTests(ITestOutputHelper output) { this.output = output; }

        static AppHarness LoggedIn(string user, string password) => AppHarness.LoggedIn(user, password);

        static void OnUi(Action work)
        {
            Exception error = null; bool done = false;
            Device.BeginInvokeOnMainThread(() => { try { work(); } catch (Exception ex) { error = ex; } done = true; });
            Assert.True(SpinWait.SpinUntil(() => done, TimeSpan.FromSeconds(10)));
            if (error != null) throw error;
        }

        /// <summary>Taps one of the replayer's buttons (images with a tap gesture and no name).</summary>
        static void Tap(string button) => OnUi(() =>
        {
            var page = Application.Current.MainPage.Navigation.ModalStack.OfType<GameTableHandVisualizer>().Last();
            var image = (Image)typeof(GameTableHandVisualizer).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            foreach (var tap in image.GestureRecognizers.OfType<TapGestureRecognizer>()) tap.SendTapped(image);
        });

        [Fact]
        public void AFoundHandIsReplayedStepByStep()
        {
            using var app = LoggedIn("player1", "pass123");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHandHistory");
            Assert.StartsWith("popup SelectHandForVisualizer", app.ShowUntil("popup SelectHandForVisualizer"));

            // From 1 May 2024 to today, all games, won and lost: the newest first.
            app.Run("tap boxFromDate");
            for (int month = 0; month < 60 && !app.Run("show").Contains("May 2024"); month++) app.Run("tap CalendarPrevious");
            app.Run("tap CalendarDay1");
            app.Run("tap btnSearch");
            string list = app.ShowUntil("700101");
            Assert.True(list.IndexOf("700311") < list.IndexOf("700230") && list.IndexOf("700102") < list.IndexOf("700101"));
            Assert.Contains("Image AS.png", list);

            // Won hands only: the royal flush of hand 700101 stays, the lost 700102 goes.
            app.Run("tap imgWonHands");
            app.Run("tap btnSearch");
            Assert.True(SpinWait.SpinUntil(() => !app.Run("show").Contains("700102"), TimeSpan.FromSeconds(5)));
            list = app.Run("show");
            Assert.Contains("700101", list);
            Assert.DoesNotContain("700230", list);

            Assert.Contains("tapped row 0", app.Run("pick hand_List 0"));
            string table = app.ShowUntil("GameTableHandVisualizer");
            Assert.Contains("Hand No. 700101", table);
            Assert.DoesNotContain("Seat1", table);

            // Played four times as fast: the seats, the other player's hidden cards, the board, the pot and the winner.
            Tap("BtnForward"); Tap("BtnForward");
            Tap("BtnPlay");
            table = app.ShowUntil("POT 40", 20000);
            Assert.Contains("Image facecards1_51", table);
            Assert.DoesNotContain("facecards1_29", table);
            table = app.ShowUntil("WINNER 1240", 20000);
            Assert.Contains("Image facecards1_47", table);
            Assert.Contains("Image facecards1_29", table);
            Assert.Contains("\"5.62K\"", app.ShowUntil("\"5.62K\"", 5000));
            Assert.True(SpinWait.SpinUntil(() => app.Run("show").Contains("POT 0"), TimeSpan.FromSeconds(5)));

            // Stop goes back to the start of the hand, play steps through it again.
            Tap("BtnStop");
            Assert.True(SpinWait.SpinUntil(() => !app.Run("show").Contains("Seat1"), TimeSpan.FromSeconds(5)));
            Tap("BtnPlay");
            app.ShowUntil("Seat1", 10000);
            Tap("BtnPlay");   // pause
            table = app.Run("show");
            Assert.DoesNotContain("WINNER", table);
            app.Run("wait 1500");
            Assert.Equal(table.Contains("POT 40"), app.Run("show").Contains("POT 40"));

            // Replay: the hand from its start to its end again.
            Tap("BtnReplay");
            app.ShowUntil("WINNER 1240", 20000);

            // The search had one hand: there is no next; the menu goes back to the filter.
            Tap("BtnNext");
            Assert.Contains("Hand No. 700101", app.Run("show"));
            Tap("IconMenu");
            Assert.StartsWith("popup SelectHandForVisualizer", app.ShowUntil("popup SelectHandForVisualizer"));
        }

        [Fact]
        public void AHandPlayedAtTheTableIsReplayedFromTheTableMenu()
        {
            using var app = GameTableTests.AtTable("player1", "pass123");
            GameTableTests.Sit(app, 3);
            // One hand checked or called down to its winner.
            GameTableTests.PlayToTheWinner(app);

            // The table menu's replayer lists this table session's hand (newest first); picked, it is played to its winner:
            // the two players' cards, shown at the showdown, and the board.
            app.Run("tap btnTableMenu");
            app.Run("tap btnHandReplayer");
            string hand = Regex.Match(app.ShowUntil("row 0:"), "row 0:\\s+Label \"(\\d+)\"").Groups[1].Value;
            Assert.Contains("tapped row 0", app.Run("pick hand_List 0"));
            Assert.Contains("Hand No. " + hand + "\"", app.ShowUntil("GameTableHandVisualizer"));
            Tap("BtnForward"); Tap("BtnForward");
            Tap("BtnPlay");
            Assert.Equal(9, Regex.Matches(app.ShowUntil("WINNER", 30000), "Image facecards1_\\d+").Count);
        }

        [Fact]
        public void NextShowsTheNextHandOfTheSearch()
        {
            using var app = LoggedIn("player1", "pass123");
            app.Run("tap ImgNavMenu");
            app.Run("tap MenuHandHistory");
            Assert.StartsWith("popup SelectHandForVisualizer", app.ShowUntil("popup SelectHandForVisualizer"));
            app.Run("tap boxFromDate");
            for (int month = 0; month < 60 && !app.Run("show").Contains("May 2024"); month++) app.Run("tap CalendarPrevious");
            app.Run("tap CalendarDay1");
            app.Run("tap btnSearch");
            app.ShowUntil("700101");
            app.Run("pick hand_List 2");
            Assert.Contains("Hand No. 700102", app.ShowUntil("GameTableHandVisualizer"));

            // Next is the newer hand of the list: the Omaha hand, four cards a seat, that player2 wins.
            Tap("BtnNext");
            app.ShowUntil("Hand No. 700230");
            Tap("BtnForward"); Tap("BtnForward");
            Tap("BtnPlay");
            string table = app.ShowUntil("WINNER 3300", 20000);
            Assert.Contains("Seat2", table);
            Assert.Contains("Seat7", table);
            foreach (int card in new[] { 9, 22, 35, 3, 38, 25, 7, 8 }) Assert.Contains("Image facecards1_" + card + "\n", table);
            Tap("BtnPrevious");
            Assert.True(SpinWait.SpinUntil(() => app.Run("show").Contains("Hand No. 700102"), TimeSpan.FromSeconds(5)));
            Assert.DoesNotContain("WINNER", app.Run("show"));
        }
    }
}
