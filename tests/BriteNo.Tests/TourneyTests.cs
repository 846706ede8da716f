using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using BriteNo.GameServer;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The tournament lobby: its filter rules (TournamentFilters) on the server stand-in's list, and registering.</summary>
    [Collection("TournamentFilters")]
    public class TourneyTests
    {
        static TournamentInfo[] Lobby(Server server, int userId) =>
            ((JObject)server.ApiMethods["GetHomeTabTourney"](new JObject { ["SkinID"] = "1", ["UserId"] = userId }))["MTTList"].ToObject<TournamentInfo[]>();

        static void Reset()
        {
            TournamentFilters.SetGameType();
            TournamentFilters.b_TexasSng = TournamentFilters.b_OmahaSng = TournamentFilters.b_TexasMtt = TournamentFilters.b_OmahaMtt = true;
            TournamentFilters.b_FreeRoll = TournamentFilters.b_GuranantedTour = TournamentFilters.b_NonGauranted = true;
            TournamentFilters.b_AnnouncedStatus = TournamentFilters.b_RegisteringStatus = TournamentFilters.b_RunningStatus = true;
            TournamentFilters.b_CancelledStatus = TournamentFilters.b_FinishStatus = true;
            TournamentFilters.b_LateRegistration = TournamentFilters.b_HideFullTourn = false;
            TournamentFilters.ApplyFilters();
        }

        [Fact]
        public void TabsAndChecksFilterTheServersTournaments()
        {
            using var server = new Server();
            server.Start(0, 0);
            var all = Lobby(server, 101);
            Reset();
            Assert.Equal(new[] { "Daily Freeroll", "Omaha Bounty Hunter", "Texas Sit & Go", "Heads-Up Turbo", "Rebuy Turbo", "Deal Sit & Go", "Two Table Turbo" }, TournamentFilters.Filter(all).Select(t => t.TourName));

            TournamentFilters.SetOmahaTab();
            Assert.Equal(new[] { "Omaha Bounty Hunter" }, TournamentFilters.Filter(all).Select(t => t.TourName));
            TournamentFilters.SetTexasTab();
            TournamentFilters.b_TexasSng = false;
            Assert.Equal(new[] { "Daily Freeroll" }, TournamentFilters.Filter(all).Select(t => t.TourName));

            Reset();
            TournamentFilters.b_FreeRoll = false;
            TournamentFilters.b_NonGauranted = false;
            Assert.Equal(new[] { "Omaha Bounty Hunter" }, TournamentFilters.Filter(all).Select(t => t.TourName));

            Reset();
            TournamentFilters.b_LateRegistration = true;
            Assert.Equal(new[] { "Daily Freeroll" }, TournamentFilters.Filter(all).Select(t => t.TourName));

            Reset();
            TournamentFilters.b_RegisteringStatus = false;
            TournamentFilters.ApplyFilters();
            Assert.Empty(TournamentFilters.Filter(all));
            Reset();
        }

        [Fact]
        public void AfterTheTexasTabTheAllTabListsEveryTournamentAgain()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap TabTourney");
            app.ShowUntil("Omaha Bounty Hunter");
            app.Run("tap BtnTexas");
            Assert.True(SpinWait.SpinUntil(() => !app.Run("show").Contains("Omaha Bounty Hunter"), 10000));
            Assert.StartsWith("tapped", app.Run("tap BtnAllGames"));
            Assert.Contains("Omaha Bounty Hunter", app.ShowUntil("Omaha Bounty Hunter"));
        }

        [Fact]
        public void RegisteringListsThePlayerAndTakesTheFeeUnregisteringGivesItBack()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap TabTourney");
            app.ShowUntil("Texas Sit & Go");
            app.Run("tap Texas Sit & Go");
            app.ShowUntil("BtnRegister");
            app.Run("tap BtnRegister");
            Assert.StartsWith("popup TournamentRegistration", app.ShowUntil("popup TournamentRegistration"));
            app.Run("tap OK");
            string details = app.ShowUntil("Ranking: 1");
            Assert.Contains("Label \"Player One\"", details);
            app.Run("back");
            Assert.Contains("lblNavChips \"₹24,978.00\"", app.ShowUntil("NewTourneyLobby"));

            app.Run("tap Texas Sit & Go");
            app.ShowUntil("BtnUnregister");
            app.Run("tap BtnUnregister");
            app.ShowUntil("popup UnregisterTournament");
            app.Run("tap lblBtnConfirm");
            Assert.DoesNotContain("Player One", app.ShowUntil("BtnRegister"));
            app.Run("back");
            app.ShowUntil("₹25,000.00");
        }

        /// <summary>The sit-and-go registered from the Tournaments tab; the robots fill it, it starts and its table is joined.</summary>
        internal static string JoinSitAndGo(AppHarness app, string name)
        {
            app.Run("tap TabTourney");
            app.ShowUntil(name);
            app.Run("tap " + name);
            app.ShowUntil("BtnRegister");
            app.Run("tap BtnRegister");
            app.ShowUntil("popup TournamentRegistration");
            app.Run("tap OK");
            // The robots hold the other seats: the table is full, the tournament starts and comes ticked.
            Assert.Contains("Image Tourney_TickOn", app.ShowUntil("popup AutoPopupTournament"));
            app.Run("tap ImgJoin");
            return app.ShowUntil("Next level in:");
        }

        /// <summary>All in at each turn until the screen shows the text, for two minutes at most.</summary>
        static string AllInUntil(AppHarness app, string text, string screen)
        {
            for (var end = DateTime.UtcNow.AddMinutes(2); DateTime.UtcNow < end && !screen.Contains(text); )
            {
                screen = app.Run("show");
                if (!screen.Contains("btnBetBar")) { Thread.Sleep(100); continue; }
                for (int key = 0; key < 60 && !screen.Contains("ALL IN"); key++) screen = app.Run("tap +") + app.Run("show");
                app.Run("tap btnBetBar");
            }
            return screen;
        }

        /// <summary>
        /// The tournament over, its table closes 10 s later; a won one also shares the winner's picture and opens OpponentsProfile
        /// on the app's page 6 s after that. Both are waited for, so none of it reaches the next test's app (the tests share one process).
        /// </summary>
        static string TableClosedAfterTheEnd(AppHarness app, string screen)
        {
            if (screen.Contains("Finished #1 ")) return app.ShowUntil("(shared TourneyWinner", 40000);
            Assert.True(SpinWait.SpinUntil(() => ModCommon.ActiveGameList.Count == 0, 30000));
            return app.ShowUntil("MainTabPage");
        }

        [Fact]
        public void ASitAndGoStartsWhenItsSeatsFillAndIsPlayedToThePlace()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            string screen = JoinSitAndGo(app, "Heads-Up Turbo");
            Assert.Contains("lblBlinds \"10 / 20 (0)\"", screen);
            Assert.DoesNotContain("Seat3", screen);
            // All in at each turn until one of the two has every chip.
            screen = AllInUntil(app, "Finished #", screen);
            var place = Regex.Match(screen, "lblMyRank \"Finished #(\\d) Payout (\\d+)\"");
            Assert.True(place.Success, screen);
            // The winner takes the pool, the two buy-ins of 10 + 1, to the balance.
            int prize = place.Groups[1].Value == "1" ? 22 : 0;
            Assert.Equal(prize.ToString(), place.Groups[2].Value);
            Assert.Equal(25000 - 11 + prize, app.Server.FindAccount("player1").PlayerChip);
            TableClosedAfterTheEnd(app, screen);
        }

        [Fact]
        public void ATournamentWonSharesTheWinnersPictureAndOpensOpponentsProfile()
        {
            // The server's data with a dealer's seed (data/gametable.json) whose shuffles let player1 win the heads-up.
            string data = AppHarness.SeededData(1);
            using var app = AppHarness.LoggedIn("player1", "pass123", data);
            string screen = AllInUntil(app, "Finished #", JoinSitAndGo(app, "Heads-Up Turbo"));
            Assert.Contains("lblMyRank \"Finished #1 Payout 22\"", screen);
            screen = TableClosedAfterTheEnd(app, screen);
            Assert.Matches("\\(shared TourneyWinner.*\\.png\\)", screen);
            Assert.Contains("OpponentsProfile", screen);
            Directory.Delete(data, true);
        }

        /// <summary>
        /// Player Two, on another phone, fills the heads-up sit-and-go beside its robot: it starts, and the player opens
        /// its table from the details to watch. The other phone's connection is returned, to be closed by the caller.
        /// </summary>
        internal static TcpClient WatchRunningHeadsUp(AppHarness app)
        {
            var other = new TcpClient("127.0.0.1", app.Server.SocketPort);
            var line = new StreamWriter(other.GetStream()) { AutoFlush = true, NewLine = "\n" };
            line.WriteLine("PLAYERLOGIN\tplayer2\tpass456");
            line.WriteLine("REGISTERPLAYER\t305\tplayer2\t\tR\t127.0.0.1\tRM\tandroid");
            app.Run("tap TabTourney");
            app.ShowUntil("Heads-Up Turbo");
            app.Run("tap Heads-Up Turbo");
            app.ShowUntil("BtnOpenTable");
            app.Run("tap BtnOpenTable");
            return other;
        }

        [Fact]
        public void ARunningTournamentsDetailsShowTheChipsAtItsTable()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            // player1 watches a hand.
            using var other = WatchRunningHeadsUp(app);
            app.ShowUntil("WINNER");
            app.Run("back");
            app.Run("tap Heads-Up Turbo");
            var chips = Regex.Matches(app.ShowUntil("Chips: "), "Chips: (\\d+)").Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(2, chips.Count);
            Assert.Contains(chips, c => c != "500");
        }

        [Fact]
        public void APlayerOutOfChipsInTheRebuyPeriodRebuysAndPlaysOn()
        {
            // The server's data with a dealer's seed whose first shuffle loses player1 his first all in: unseeded, he could win
            // hand after hand (the robot rebuys) and even the tournament, when the robot's rebuys run out, before the offer came.
            string data = AppHarness.SeededData(3);
            using var app = AppHarness.LoggedIn("player1", "pass123", data);
            // All in until the player loses his chips: the rebuy is offered.
            string screen = AllInUntil(app, "ImgRebuy1", JoinSitAndGo(app, "Rebuy Turbo"));
            Assert.Contains("lblTourneyPopupHeader \"REBUY\"", screen);
            app.Run("tap ImgRebuy1");
            // The buy-in once more from the balance, the starting chips to the seat, and play goes on.
            Assert.True(SpinWait.SpinUntil(() => app.Server.FindAccount("player1").PlayerChip == 25000 - 11 - 11, 10000));
            Assert.Contains("btnBetBar", app.ShowUntil("btnBetBar", 30000));
            Directory.Delete(data, true);
        }

        [Fact]
        public void TheBreakCountsDownAndOffersTheAddOn()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            string screen = JoinSitAndGo(app, "Rebuy Turbo");
            // Check or call until the break after the first level.
            for (var end = DateTime.UtcNow.AddMinutes(1); DateTime.UtcNow < end && !screen.Contains("Tournament resumes in:"); )
            {
                screen = app.Run("show");
                if (screen.Contains("btnCheckCall")) app.Run("tap btnCheckCall"); else Thread.Sleep(100);
            }
            Assert.Matches("Tournament resumes in: 00:\\d\\d", screen);
            Assert.Contains("lblTourneyPopupHeader \"ADD ON\"", app.ShowUntil("ImgAddOn"));
            app.Run("tap ImgAddOn");
            Assert.True(SpinWait.SpinUntil(() => app.Server.FindAccount("player1").PlayerChip == 25000 - 11 - 11, 5000));
            // Play resumes after the break.
            Assert.DoesNotContain("Tournament resumes in:", app.ShowUntil("Next level in:", 20000));
        }

        [Fact]
        public void ADealAgreedAtTheFinalTableEndsTheTournamentWithItsPayouts()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            JoinSitAndGo(app, "Deal Sit & Go");
            // Three left: the deal can be made from the table's settings panel; the robots agree.
            app.Run("tap slideup.png");
            Assert.StartsWith("tapped", app.Run("tap Make a Deal"));
            string screen = app.ShowUntil("ImgAccept");
            var mine = Regex.Match(screen, "\"player1\"\\s+Label \"([\\d.]+)\"");
            Assert.True(mine.Success, screen);
            app.Run("tap ImgAccept");
            screen = app.ShowUntil("Finished #");
            var place = Regex.Match(screen, "lblMyRank \"Finished #\\d Payout ([\\d.]+)\"");
            Assert.Equal(mine.Groups[1].Value, place.Groups[1].Value);
            Assert.Equal(25000 - 11 + double.Parse(place.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), app.Server.FindAccount("player1").PlayerChip, 2);
            TableClosedAfterTheEnd(app, screen);
        }

        [Fact]
        public void APlayerWhoseTableBreaksIsMovedToTheOtherTable()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            // Three robots fill the first table, player1 waits alone at the second; once a robot is out, the three left fit at one.
            string screen = JoinSitAndGo(app, "Two Table Turbo");
            Assert.Contains("Label \"308-2\"", screen);
            screen = app.ShowUntil("Label \"308-1\"", 90000);
            Assert.Contains("Robo Dealer Bot", screen);
            Assert.Contains("Player One", screen);
            Assert.True(ModCommon.ActiveGameList.ContainsKey("308-1"));
            Assert.False(ModCommon.ActiveGameList.ContainsKey("308-2"));
        }
    }
}
