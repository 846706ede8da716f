using System.IO;
using System.Linq;
using System.Net.Sockets;
using BriteNo.GameServer;
using BriteNo.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The tournament lobby's filter rules (TournamentFilters) on the server stand-in's list, and registration on the lobby socket.</summary>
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
        public void RegisteringTakesTheFeeAndUnregisteringGivesItBack()
        {
            using var server = new Server();
            server.Start(0, 0);
            using var client = new TcpClient("127.0.0.1", server.SocketPort);
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine("PLAYERLOGIN\tplayer1\tpass123");
            Assert.StartsWith("PLAYERLOGIN\tOK", reader.ReadLine());

            writer.WriteLine("REGISTERPLAYER\t303\tplayer1\t\tR\t127.0.0.1\tRM\tAndroid");
            Assert.Equal("REGISTERPLAYER\tOK\t303", reader.ReadLine());
            writer.WriteLine("CREDITINFO");
            Assert.StartsWith("CREDITINFO\t24978", reader.ReadLine());
            writer.WriteLine("REGISTERPLAYER\t303\tplayer1\t\tR\t127.0.0.1\tRM\tAndroid");
            Assert.StartsWith("REGISTERPLAYER\tFAILED\t303", reader.ReadLine());
            Assert.Equal("1/2", Lobby(server, 101).Single(t => t.TourID == 303).Players);

            writer.WriteLine("UNREGISTERPLAYER\t303\tM");
            Assert.Equal("UNREGISTERPLAYER\tOK\t303", reader.ReadLine());
            writer.WriteLine("CREDITINFO");
            Assert.StartsWith("CREDITINFO\t25000", reader.ReadLine());
        }

        static (StreamReader, StreamWriter) Login(Server server, string user, string password)
        {
            var client = new TcpClient("127.0.0.1", server.SocketPort);
            var reader = new StreamReader(client.GetStream());
            var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
            writer.WriteLine($"PLAYERLOGIN\t{user}\t{password}");
            Assert.StartsWith("PLAYERLOGIN\tOK", reader.ReadLine());
            return (reader, writer);
        }

        [Fact]
        public void AFullSitAndGoStartsAndEachPlayerIsToldToOpenItsTable()
        {
            using var server = new Server();
            server.Start(0, 0);
            var (r1, w1) = Login(server, "player1", "pass123");
            var (r2, w2) = Login(server, "player2", "pass456");
            w1.WriteLine("REGISTERPLAYER\t303\tplayer1\t\tR\t127.0.0.1\tVP\tAndroid");
            Assert.Equal("REGISTERPLAYER\tOK\t303", r1.ReadLine());
            w2.WriteLine("REGISTERPLAYER\t303\tplayer2\t\tR\t127.0.0.1\tTC\tAndroid");
            Assert.Equal("REGISTERPLAYER\tOK\t303", r2.ReadLine());
            string expected = $"OPENTOURNAMENTTABLE\t303\tTexas Sit & Go\t303~Texas Sit & Go~1~NLH~2~NL~127.0.0.1~{server.SocketPort}~1";
            Assert.Equal(expected, r1.ReadLine());
            Assert.Equal(expected, r2.ReadLine());
            Assert.Equal("Running", Lobby(server, 101).Single(t => t.TourID == 303).Status);
            w1.WriteLine("UNREGISTERPLAYER\t303\tM");
            Assert.StartsWith("UNREGISTERPLAYER\tFAILED\t303", r1.ReadLine());
        }
    }
}
