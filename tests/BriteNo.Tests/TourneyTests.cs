using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using BriteNo.GameServer;
using BriteNo.Models;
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
            Assert.Equal(new[] { "Daily Freeroll", "Omaha Bounty Hunter", "Texas Sit & Go", "Heads-Up Turbo" }, TournamentFilters.Filter(all).Select(t => t.TourName));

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

        [Fact]
        public void ASitAndGoStartsWhenItsSeatsFillAndIsPlayedToThePlace()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            app.Run("tap TabTourney");
            app.ShowUntil("Heads-Up Turbo");
            app.Run("tap Heads-Up Turbo");
            app.ShowUntil("BtnRegister");
            app.Run("tap BtnRegister");
            app.ShowUntil("popup TournamentRegistration");
            app.Run("tap OK");
            // The robot holds the other seat: the table is full, the tournament starts and comes ticked.
            Assert.Contains("Image Tourney_TickOn", app.ShowUntil("popup AutoPopupTournament"));
            app.Run("tap ImgJoin");
            string screen = app.ShowUntil("Next level in:");
            Assert.Contains("lblBlinds \"10 / 20 (0)\"", screen);
            Assert.DoesNotContain("Seat3", screen);
            // All in at each turn until one of the two has every chip.
            for (int poll = 0; poll < 400 && !screen.Contains("Finished #"); poll++)
            {
                screen = app.Run("show");
                if (!screen.Contains("btnBetBar")) { Thread.Sleep(100); continue; }
                for (int key = 0; key < 60 && !screen.Contains("ALL IN"); key++) screen = app.Run("tap +") + app.Run("show");
                app.Run("tap btnBetBar");
            }
            var place = Regex.Match(screen, "lblMyRank \"Finished #(\\d) Payout (\\d+)\"");
            Assert.True(place.Success, screen);
            // The winner takes the pool, the two buy-ins of 10 + 1, to the balance.
            int prize = place.Groups[1].Value == "1" ? 22 : 0;
            Assert.Equal(prize.ToString(), place.Groups[2].Value);
            Assert.Equal(25000 - 11 + prize, app.Server.FindAccount("player1").PlayerChip);
        }
    }
}
