using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Threading;
using BriteNo.GameServer;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>
    /// The cash table as a player reaches it (log-in, the cash lobby, a table row): seat, buy-in,
    /// hands against the dealer's robot, sit out, leaving and a closed table; then the view
    /// model's command rules, fed as the table socket feeds them.
    /// </summary>
    [Collection("GameTable")]
    public class GameTableTests
    {
        /// <summary>Logs in, opens the cash lobby and taps the table's row.</summary>
        internal static AppHarness AtTable(string user, string password, string table = "Istanbul")
        {
            var app = AppHarness.LoggedIn(user, password);
            app.Run("tap btncashgames");
            app.ShowUntil(table);
            app.Run("tap " + table);
            Assert.Contains("modal GameTable", app.ShowUntil("btnTableMenu"));
            return app;
        }

        /// <summary>Taps a free seat and buys in with the popup's button (btnMin / btnMax); the robot sits down too.</summary>
        internal static string Sit(AppHarness app, int seat, string buyIn = "btnMin", string whoElse = "Robo Dealer Bot")
        {
            app.Run("tap btnSit" + seat);
            app.ShowUntil("CreditForm");
            app.Run("tap " + buyIn);
            return app.ShowUntil(whoElse);
        }

        /// <summary>The chips shown under each seated player's name.</summary>
        static int[] Stacks(string screen) =>
            Regex.Matches(screen, "Label \"(?:Player One|Robo Dealer Bot)\"\\s+Label \"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

        [Fact]
        public void AHandIsPlayedFromTheSeatToTheWinner()
        {
            using var app = AtTable("player1", "pass123");
            app.Run("tap btnSit3");
            string screen = app.ShowUntil("CreditForm");
            Assert.Contains("lblStakes \"40/200", screen);
            app.Run("tap btnMax");
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY player1 LOGIN\tplayer1\t3\t1\t1\t200\t"), TimeSpan.FromSeconds(5)));
            Assert.Equal(24800, app.Server.FindAccount("player1").PlayerChip);

            // The first turn: the bet bar's + raises the amount of its bet/raise button.
            screen = app.ShowUntil("btnBetBar");
            string before = Regex.Match(screen, "btnBetBar\\s+Image \\S+\\s+Label \"(\\w+) (\\d+)\"").Groups[2].Value;
            app.Run("tap +");
            app.Run("tap btnBetBar");
            Assert.True(app.Server.WaitForReceived(l => Regex.IsMatch(l, "^LOBBY player1 (BET|RAISE)\tplayer1\t1\t" + (int.Parse(before) + 2) + "$"), TimeSpan.FromSeconds(5)));
            // Then check or call down to the showdown: the board, the robot's cards and the winner.
            screen = PlayToTheWinner(app);
            Assert.True(SpinWait.SpinUntil(() => { var s = Stacks(app.Run("show")); return s.Length == 2 && s.Sum() == 400 && s.Max() > 200; }, TimeSpan.FromSeconds(5)) || screen.Contains("SPLIT"));
            Assert.Contains(app.Server.Received, l => l.StartsWith("LOBBY player1 CHECK") || l.StartsWith("LOBBY player1 CALL"));
        }

        /// <summary>Waits for the player's turn and folds (past the free check offered).</summary>
        internal static void Fold(AppHarness app)
        {
            app.ShowUntil("btnFold");
            app.Run("tap btnFold");
            if (app.Run("show").Contains("btnFoldConfirm")) app.Run("tap btnFoldConfirm");
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY player1 FOLD\tplayer1\t1\t"), TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void APlayerSitsOutComesBackAndFoldsHisHand()
        {
            using var app = AtTable("player1", "pass123");
            Sit(app, 3);
            app.Run("tap Sit Out");
            Assert.True(app.Server.WaitForReceived(l => l == "LOBBY player1 SITOUT\tplayer1\t1", TimeSpan.FromSeconds(5)));
            // Dealt in already, he sits out from the next hand on.
            string screen = app.ShowUntil("I'm Back", 4000);
            if (!screen.Contains("I'm Back")) { Fold(app); screen = app.ShowUntil("I'm Back"); }
            Assert.Matches("Label \"Player One\"\\s+Label \"\\d+\"\\s+Label \"Sit Out\"", screen);
            Assert.DoesNotContain("btnFold", screen);

            app.Run("tap I'm Back");
            Assert.True(app.Server.WaitForReceived(l => l == "LOBBY player1 BACK\tplayer1\t1", TimeSpan.FromSeconds(5)));
            app.Server.ClearReceived();
            Fold(app);
            Assert.Matches("Label \"Player One\"\\s+Label \"\\d+\"\\s+Label \"FOLD\"", app.ShowUntil("WINNER"));
        }

        [Fact]
        public void TheBuyInTakesTheTablesMaximumOrTheWholeSmallerBalanceAndClosingReleasesTheSeat()
        {
            using var app = AtTable("player1", "pass123");
            app.Run("tap btnSit4");
            app.ShowUntil("CreditForm");
            app.Run("tap ImgClosePopupSeatOnTable");
            Assert.True(app.Server.WaitForReceived(l => l == "LOBBY player1 UNRESERVE\tplayer1\t4", TimeSpan.FromSeconds(5)));
            Assert.Contains("btnSit4", app.ShowUntil("btnSit4"));

            app.Server.FindAccount("player1").PlayerChip = 120;
            app.Run("tap btnSit4");
            Assert.Contains("lblAvailabelCredit \"₹120.00\"", app.ShowUntil("CreditForm"));
            app.Run("tap btnMax");
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY player1 LOGIN\tplayer1\t4\t1\t1\t120\t"), TimeSpan.FromSeconds(5)));
            Assert.Equal(0, app.Server.FindAccount("player1").PlayerChip);
        }

        [Fact]
        public void LeavingTheTableReturnsTheChipsToTheBalance()
        {
            using var app = AtTable("player1", "pass123");
            Sit(app, 3, "btnMax");
            app.Run("tap btnTableMenu");
            app.Run("tap btnExitTable");
            app.ShowUntil("TableExitPopup");
            app.Run("tap ImgExit");
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY player1 LOGGEDOUTPLAYER\t1\t1\tplayer1\t3"), TimeSpan.FromSeconds(5)));
            Assert.Contains("MainTabPage > MainLobby > NewGameLobby", app.ShowUntil("NewGameLobby"));
            double balance = app.Server.FindAccount("player1").PlayerChip;
            Assert.InRange(balance, 24800, 25200);   // the 200 bought in, with what the hands under way won or lost
            Assert.Contains("lblNavChips \"₹" + balance.ToString("#,0.00", System.Globalization.CultureInfo.InvariantCulture) + "\"", app.ShowUntil("₹" + balance.ToString("#,0.00", System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void ATableTheServerClosedShowsTheClosedOverlayAndItsOkLeaves()
        {
            using var app = AtTable("player1", "pass123", "Kapadokya");
            Assert.Contains("ServerConnectMessage \"This table has been closed.\"", app.ShowUntil("ServerConnectMessage"));
            app.Run("tap ImgExit");
            Assert.Contains("MainTabPage > MainLobby > NewGameLobby", app.ShowUntil("NewGameLobby"));
        }

        [Fact]
        public void ABuyInTheBalanceDoesNotCoverShowsTheServersMessage()
        {
            using var app = AtTable("funplayer", "fun123", "Fun Texas");
            app.Server.FindAccount("funplayer").PlayerChip = 0;
            app.Run("tap btnSit4");
            app.ShowUntil("CreditForm");
            string shown = app.Run("tap btnMin");
            Assert.Contains("(toast \"You need between 400 and 2000 in your balance to sit.\")", shown.Contains("(toast") ? shown : app.ShowUntil("(toast"));
            Assert.Contains("btnSit4", app.Run("show"));
        }

        /// <summary>Checks or calls until the hand's winner shows; what the phone printed meanwhile.</summary>
        internal static string PlayToTheWinner(AppHarness app)
        {
            string seen = app.ShowUntil("btnCheckCall");
            for (var end = DateTime.UtcNow.AddMinutes(1); DateTime.UtcNow < end && !seen.Contains("WINNER"); )
            {
                string shown = app.Run("show");
                seen += shown + app.Run(shown.Contains("btnCheckCall") ? "tap btnCheckCall" : "show");
            }
            Assert.Contains("WINNER", seen);
            return seen;
        }

        [Fact]
        public void AHandAtTheTablePlaysItsSoundsAndNoneWithMuteAll()
        {
            using var app = AtTable("player1", "pass123");
            Sit(app, 3);
            string seen = PlayToTheWinner(app);
            Assert.Contains("(sound dealccard)", seen);
            // The pot goes to the winner's seat with its sound.
            Assert.Contains("(sound pot)", seen.Contains("(sound pot)") ? seen : app.ShowUntil("(sound pot)"));

            app.Run("back");
            app.Run("tap TabProfile");
            app.Run("tap ProfileSettings.png");
            app.ShowUntil("Switch Account");
            app.Run("tap Sound");
            app.ShowUntil("Mute All");
            app.Run("tap Mute All");
            app.Run("tap lblSaveButton");
            Assert.True(SettingsImplementationChanges.IsMuteAll);
            app.Run("back");
            app.Run("tap TabActive");
            app.ShowUntil("\"Istanbul\"");
            app.Run("tap Istanbul");
            Assert.DoesNotContain("(sound", PlayToTheWinner(app));
        }

        [Fact]
        public void AnAllInCalledByAShorterStackGetsBackWhatWasNotCalled()
        {
            // A home game up to 150 big blinds: the robot sits with 100 (200), the player with 300.
            using var app = QuickPlayTests.AtHomeGame("player1", "pass123", maxLimitIndex: 4);
            Sit(app, 3, "btnMax");
            app.ShowUntil("btnBetBar");
            for (int tap = 0; tap < 150; tap++) app.Run("tap +");
            Assert.Contains("ALL IN", app.Run("show"));
            app.Run("tap btnBetBar");
            // The robot calls with his 200: the pot is 400 and the 100 no one called is the player's again.
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY player1 ALLIN\tplayer1\t9001\t300"), TimeSpan.FromSeconds(5)));
            Assert.Contains("\"POT 400\"", app.ShowUntil("\"POT 400\""));
            Assert.Matches("Label \"Player One\"\\s+Label \"(100|300|500)\"", app.ShowUntil("WINNER"));
        }

        [Fact]
        public void AShortAllInWhoWinsTakesOnlyTheMainPotAndTheSidePotGoesToTheBestOfTheOthers()
        {
            // Player One all in for 40, Player Two for 200 and the robot calls his 200: the dealer's seed gives Player One a flush,
            // Player Two a pair and the robot less.
            string data = AppHarness.SeededData(4);
            using var server = new Server(data);
            var sent = new ConcurrentQueue<string>();
            server.Log += l => { if (l.StartsWith("SEND player1 ")) sent.Enqueue(l.Substring(13)); };
            server.Start(0, 0);
            using var one = new TablePopupsTests.OtherPlayer(server, "player1", "1", 3, 40);
            using var two = new TablePopupsTests.OtherPlayer(server, "player2", "1", 5, 200);
            Assert.True(SpinWait.SpinUntil(() =>
            {
                one.Send("ALLIN\tplayer1\t1\t0");
                two.Send("ALLIN\tplayer2\t1\t0");
                Thread.Sleep(100);
                return sent.Any(l => l.StartsWith("CLEARINSTANCE"));
            }, TimeSpan.FromSeconds(10)));
            // The main pot, three times his 40, is Player One's; the side pot, what the others put in above it, is Player Two's.
            var end = sent.SkipWhile(l => !l.StartsWith("SIDEPOT")).ToList();
            Assert.Equal(new[] { "SIDEPOT\t0\t120", "MOVESIDEPOT\t0\t3", "SIDEPOT\t1\t320", "MOVESIDEPOT\t1\t5" }, end.Take(4));
            Assert.Contains("CREDIT\tplayer1\t3\t120", end);
            Assert.Contains("CREDIT\tplayer2\t5\t320", end);
            Assert.DoesNotContain(end, l => l.StartsWith("WINNER\trobot"));
            Directory.Delete(data, true);
        }

        /// <summary>The lobby's row of a ring table, with the table server the lobby names.</summary>
        static ModelLobbyData LobbyRow(Server server, string tableName)
        {
            var reply = (JObject)server.ApiMethods["GetRingGameTablesNew"](new JObject { ["MoneyType"] = "R", ["UserId"] = 101 });
            return reply["RingGameTables"].First(t => (string)t["TableName"] == tableName).ToObject<ModelLobbyData>();
        }

        /// <summary>A table view model with no-op table callbacks (the page's part), its commands released.</summary>
        static GameTablesViewModel Table(ModelLobbyData row, ConcurrentQueue<CmdEventArgs> playerCommands)
        {
            ModCommon.SetTableServer(row.GameID, row.TableServer);
            var vm = new GameTablesViewModel(row);
            foreach (var field in typeof(GameTablesViewModel).GetFields().Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            {
                var parameters = field.FieldType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
                field.SetValue(vm, Expression.Lambda(field.FieldType, Expression.Empty(), parameters).Compile());
            }
            vm.UpdateGameTablePlayerCommands += e => playerCommands.Enqueue((CmdEventArgs)e);
            vm.SetAnimationDuration(false);
            return vm;
        }

        /// <summary>Hands lines to the view model as the socket does and waits until it has run them (some hold the queue for an animation).</summary>
        static void Feed(GameTablesViewModel vm, string lines)
        {
            Assert.True(System.Threading.Tasks.Task.Run(() => vm.ObjAsyncSocketClient_CommandReceivedAsync(lines)).Wait(TimeSpan.FromSeconds(5)));
            Assert.True(SpinWait.SpinUntil(() => vm.MessageQueue.IsEmpty && !vm.IsAnimating, TimeSpan.FromSeconds(5)));
            Thread.Sleep(100);   // the last line taken from the queue is still being handled
        }

        [Fact]
        public void CommandsSetTheSeatSessionHandAndPot()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            var row = LobbyRow(app.Server, "Istanbul");
            row.TableServer = "127.0.0.1:1";   // nothing listens: the lines below come from the test
            var seen = new ConcurrentQueue<CmdEventArgs>();
            var vm = Table(row, seen);
            Assert.False(vm.objAsyncSocketClient.Connected);
            Assert.Equal(-1, vm.MySeatNo);
            Assert.Equal(1, vm.SmallBlind);
            Assert.Equal(2, vm.BigBlind);

            Feed(vm, "SESSION\t4711\nTHISHAND\t9\r\nPOTAMT\t12.5\n\n");
            Assert.Equal(4711, vm.SessionID);
            Assert.Equal(9, vm.HandNumber);
            Assert.Equal(12.5, vm.PotValue);

            Feed(vm, "PLAYERS\t1\tPlayer One\t4\tplayer1\tFalse\t100\t-1 -1\tFalse\n");
            Assert.Equal(4, vm.MySeatNo);
            Assert.Contains(seen, e => e.command == "SETDETAILS" && e.playerSeatNo == 4);

            Feed(vm, "PLAYERSTATUS\t2\tCALL\nREFOLD\t1\t6\nWINNER\tplayer1\tPlayer One\t4\t30#Flush\t1\t9\t30\t\t\t\t\t\n");
            Assert.Contains(seen, e => e.command == "CALLOUT" && e.playerSeatNo == 2 && e.objCommandDetails[0] == "CALL");
            Assert.Contains(seen, e => e.command == "HIDECARDSFOLD" && e.playerSeatNo == 6);
            Assert.Contains(seen, e => e.command == "CALLOUT" && e.playerSeatNo == 4 && e.objCommandDetails.SequenceEqual(new[] { "WINNER", "30" }));
            Assert.Equal(1, vm.TotalWinnerCount);

            Feed(vm, "WINNER\tplayer2\tP2\t1\t15#Straight\t1\t10\t30\t\t\t\t\tSPLIT:1,4\n");
            Assert.Contains(seen, e => e.command == "CALLOUT" && e.playerSeatNo == 1 && e.objCommandDetails[0] == "SPLIT");
            Assert.Contains(seen, e => e.command == "CALLOUT" && e.playerSeatNo == 4 && e.objCommandDetails[0] == "SPLIT");

            Feed(vm, "SWAPSEATANDROID\t1\tplayer1\tPlayer One\t4\n");
            Assert.Equal(-1, vm.MySeatNo);

            // Closing a table whose socket never connected still releases it.
            vm.CloseSocketConnection();
            Assert.Null(vm.objAsyncSocketClient);
            Assert.True(vm.TokenSource.IsCancellationRequested);
        }

        [Fact]
        public void ATableRejoinsAfterTheServerLogsItsSeatOutAndAfterItsLinkDroppedOnceTheServerIsBack()
        {
            using var app = AppHarness.LoggedIn("player1", "pass123");
            var vm = Table(LobbyRow(app.Server, "Istanbul"), new ConcurrentQueue<CmdEventArgs>());
            Func<string, bool> rejoin = l => l.Contains("JOINTBL\tplayer1\t1\t");
            Assert.True(SpinWait.SpinUntil(() => vm.SessionID > 0, TimeSpan.FromSeconds(5)));   // the server's answer to the join
            Thread.Sleep(200);

            // Its own seat logged out: a new link rejoins the table 3 s later.
            Feed(vm, "PLAYERS\t1\tPlayer One\t4\tplayer1\tFalse\t100\t-1 -1\tFalse\n");
            app.Server.ClearReceived();
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Feed(vm, "LOGOUT\t1\tplayer1\tPlayer One\t4\n");
            Assert.True(app.Server.WaitForReceived(rejoin, TimeSpan.FromSeconds(10)));
            Assert.InRange(watch.ElapsedMilliseconds, 2900, 10000);

            // The link drops: the server stops. The table tries again every 4 s while the server is
            // down, and rejoins once it is back.
            int http = app.Server.HttpPort, socket = app.Server.SocketPort;
            app.Server.Stop();
            Thread.Sleep(9000);
            app.Server.ClearReceived();
            app.Server.Start(http, socket);
            Assert.True(app.Server.WaitForReceived(rejoin, TimeSpan.FromSeconds(10)));
            vm.CloseSocketConnection();
        }
    }
}
