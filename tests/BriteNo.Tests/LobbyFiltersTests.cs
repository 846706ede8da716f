/*
 * Checks how the static LobbyFilters state becomes the lists sent in a table query, and which
 * table names GetRingGameTablesNew returns for them. Tables starts a fresh Server on ports 0 and
 * 0, calls the API handler in-process with the filter as JSON, and returns the names in reply
 * order. FromFilters copies the current static lists and hide flags into a real-money TableFilter.
 * Each test therefore sets LobbyFilters, applies it, then queries. The class shares the
 * LobbyFilters collection with NewGameLobbyTests, so xUnit does not run them in parallel over the
 * same static state.
 */
using System.Linq;
using BriteNo.GameServer;
using BriteNo.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The cash lobby's filter rules (LobbyFilters) and the server stand-in's answer to them.</summary>
    [Collection("LobbyFilters")]
    public class LobbyFiltersTests
    {
        static string[] Tables(TableFilter filter)
        {
            using var server = new Server();
            server.Start(0, 0);
            // The handler's reply is a JObject whose RingGameTables array gives each table's
            // TableName.
            var reply = (JObject)server.ApiMethods["GetRingGameTablesNew"](JObject.FromObject(filter));
            return reply["RingGameTables"].Select(t => (string)t["TableName"]).ToArray();
        }

        /// <summary>
        /// PT, Anonym and BB are fixed to "False" so only the LobbyFilters state varies the answer.
        /// The hide flags travel as bool strings.
        /// </summary>
        static TableFilter FromFilters() => new TableFilter
        {
            GameTableType = LobbyFilters.l_GameType.ToArray(), GameSpeed = LobbyFilters.l_GameSpeed.ToArray(),
            Limit = LobbyFilters.l_LimitType.ToArray(), Players = LobbyFilters.l_PlayersType.ToArray(),
            Stakes = LobbyFilters.l_StakesType.ToArray(), MoneyType = "R",
            HF = LobbyFilters.b_HideFullTbl.ToString(), HE = LobbyFilters.b_HideEmptyTbl.ToString(),
            PT = "False", Anonym = "False", BB = "False",
        };

        [Fact]
        public void TabsSelectTheirGameAndItsRunItTwiceVariant()
        {
            // GameType and the tab method together put the game and its RIT variant in l_GameType.
            // With only TX and TXRIT the server answers with four tables.
            LobbyFilters.GameType = "TX";
            LobbyFilters.SetTexasTab();
            Assert.Equal(new[] { "TX", "TXRIT" }, LobbyFilters.l_GameType);
            Assert.Equal(new[] { "Istanbul", "Ankara", "Izmir", "Kapadokya" }, Tables(FromFilters()));

            LobbyFilters.GameType = "OH";
            LobbyFilters.SetOmahaTab();
            Assert.Equal(new[] { "OH", "OHRIT" }, LobbyFilters.l_GameType);

            // AT with SetGameType empties the game list, and an empty list is answered with all
            // nine tables.
            LobbyFilters.GameType = "AT";
            LobbyFilters.SetGameType();
            Assert.Empty(LobbyFilters.l_GameType);
            Assert.Equal(9, Tables(FromFilters()).Length);
        }

        [Fact]
        public void PanelChecksBecomeTheListsSentAndHideFullAndEmptyTables()
        {
            LobbyFilters.GameType = "AT";
            LobbyFilters.SetGameType();
            LobbyFilters.b_PotLimit = true;
            LobbyFilters.b_SixPlayers = true;
            // ApplyFilters turns the bool checks into code lists: pot limit becomes PL and six
            // players becomes 6.
            LobbyFilters.ApplyFilters();
            Assert.Equal(new[] { "PL" }, LobbyFilters.l_LimitType);
            Assert.Equal(new[] { "6" }, LobbyFilters.l_PlayersType);
            Assert.Equal(new[] { "Bodrum", "Antalya", "Bursa", "Konya" }, Tables(FromFilters()));

            // The checks are cleared first so that only the hide flags narrow the answer, which
            // must then lack Ankara and Izmir.
            LobbyFilters.b_PotLimit = LobbyFilters.b_SixPlayers = false;
            LobbyFilters.b_HideFullTbl = LobbyFilters.b_HideEmptyTbl = true;
            LobbyFilters.ApplyFilters();
            var shown = Tables(FromFilters());
            Assert.DoesNotContain("Ankara", shown);
            Assert.DoesNotContain("Izmir", shown);
            // Reset at the end because LobbyFilters is static and later tests read it.
            LobbyFilters.b_HideFullTbl = LobbyFilters.b_HideEmptyTbl = false;
        }
    }
}
