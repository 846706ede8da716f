using System.Linq;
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
        static string JoinSitAndGo(AppHarness app, string name)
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

        /// <summary>All in at each turn until the screen shows the text.</summary>
        static string AllInUntil(AppHarness app, string text, string screen)
        {
            for (int poll = 0; poll < 600 && !screen.Contains(text); poll++)
            {
                screen = app.Run("show");
                if (!screen.Contains("btnBetBar")) { Thread.Sleep(100); continue; }
                for (int key = 0; key < 60 && !screen.Contains("ALL IN"); key++) screen = app.Run("tap +") + app.Run("show");
                app.Run("tap btnBetBar");
            }
            return screen;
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
        }

        [Fact]
        public void APlayerOutOfChipsInTheRebuyPeriodRebuysAndPlaysOn()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            // All in until the player loses his chips (the robot rebuys when it loses): the rebuy is offered.
            string screen = AllInUntil(app, "ImgRebuy1", JoinSitAndGo(app, "Rebuy Turbo"));
            Assert.Contains("lblTourneyPopupHeader \"REBUY\"", screen);
            app.Run("tap ImgRebuy1");
            // The buy-in once more from the balance, the starting chips to the seat, and play goes on.
            Assert.True(SpinWait.SpinUntil(() => app.Server.FindAccount("player1").PlayerChip == 25000 - 11 - 11, 10000));
            Assert.Contains("btnBetBar", app.ShowUntil("btnBetBar", 30000));
        }

        [Fact]
        public void TheBreakCountsDownAndOffersTheAddOn()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            string screen = JoinSitAndGo(app, "Rebuy Turbo");
            // Check or call until the break after the first level.
            for (int poll = 0; poll < 400 && !screen.Contains("Tournament resumes in:"); poll++)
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
            var place = Regex.Match(app.ShowUntil("Finished #"), "lblMyRank \"Finished #\\d Payout ([\\d.]+)\"");
            Assert.Equal(mine.Groups[1].Value, place.Groups[1].Value);
            Assert.Equal(25000 - 11 + double.Parse(place.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), app.Server.FindAccount("player1").PlayerChip, 2);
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
