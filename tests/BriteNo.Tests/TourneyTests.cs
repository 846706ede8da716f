using System.Linq;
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
            Assert.Equal(new[] { "Daily Freeroll", "Omaha Bounty Hunter", "Texas Sit & Go" }, TournamentFilters.Filter(all).Select(t => t.TourName));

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
        public void RegisteringFromTheTournamentsTabListsThePlayer()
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
            Assert.Contains("Label \"1/2\"", details);
            Assert.Contains("Label \"Player One\"", details);
            Assert.Contains("BtnUnregister", details);
        }
    }
}
