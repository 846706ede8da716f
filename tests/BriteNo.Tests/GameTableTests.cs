using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using BriteNo.GameServer;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.Views.GameTables;
using BriteNo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>
    /// The table's command rules, through GameTablesViewModel fed by the table socket. (The table
    /// page itself opens from the lobby shell, which isn't in the build yet.)
    /// </summary>
    [Collection("GameTable")]
    public class GameTableTests
    {
        static AppHarness LoggedIn(string user, string password) => AppHarness.LoggedIn(user, password);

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
            using var app = LoggedIn("player1", "pass123");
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

            Feed(vm, "PLAYERS\t1\tPlayer One\t4\tplayer1\tFalse\t100\t-1 -1\tPLAYING\n");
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
        }

        /// <summary>Runs on the phone's UI thread and waits for it.</summary>
        static T OnUi<T>(Func<T> work)
        {
            T result = default; Exception error = null; bool done = false;
            Device.BeginInvokeOnMainThread(() => { try { result = work(); } catch (Exception ex) { error = ex; } done = true; });
            Assert.True(SpinWait.SpinUntil(() => done, TimeSpan.FromSeconds(10)));
            if (error != null) throw error;
            return result;
        }

        /// <summary>The buy-in popup as the table opens it (GameTable.OpenCreditPopup) for a free seat.</summary>
        static ConcurrentQueue<string[]> OpenBuyIn(AppHarness app, double balance)
        {
            var sent = new ConcurrentQueue<string[]>();
            OnUi(() =>
            {
                var form = new CreditForm(30);
                form.PopupCommand += command => { sent.Enqueue(command); return System.Threading.Tasks.Task.CompletedTask; };
                form.IsShowSeatButton(true);
                form.IsSeated = false;
                form.ObjCreditBox = new AskCreditData { SeatNo = 3, Credit = balance, Min_Limit = 40, Max_Limit = 200, TableCredit = 0, BigBlind = 2 };
                return PopupNavigation.Instance.PushAsync(form);
            });
            return sent;
        }

        [Fact]
        public void TheBuyInTakesTheTablesMaximumOrTheWholeSmallerBalance()
        {
            using var app = LoggedIn("player1", "pass123");
            var sent = OpenBuyIn(app, 25000);
            string screen = app.ShowUntil("CreditForm");
            Assert.Contains("lblStakes \"40/200", screen);
            Assert.Contains("lblMax \"200\"", screen);
            app.Run("tap btnMax");
            Assert.True(SpinWait.SpinUntil(() => sent.Count > 0, TimeSpan.FromSeconds(5)));
            Assert.Equal(new[] { "SEATONTABLE", "player1", "200", "3" }, sent.First());
            Assert.DoesNotContain("CreditForm", app.Run("show"));

            sent = OpenBuyIn(app, 120);
            app.ShowUntil("CreditForm");
            app.Run("tap btnMax");
            Assert.True(SpinWait.SpinUntil(() => sent.Count > 0, TimeSpan.FromSeconds(5)));
            Assert.Equal("120", sent.First()[2]);
        }

        [Fact]
        public void TheExitPopupAsksTheTableToExit()
        {
            using var app = LoggedIn("player1", "pass123");
            var sent = new ConcurrentQueue<string[]>();
            OnUi(() =>
            {
                var popup = new TableExitPopup();
                popup.PopupCommand += command => { sent.Enqueue(command); return System.Threading.Tasks.Task.CompletedTask; };
                return PopupNavigation.Instance.PushAsync(popup);
            });
            app.ShowUntil("TableExitPopup");
            app.Run("tap ImgExit");
            Assert.True(SpinWait.SpinUntil(() => sent.Count > 0, TimeSpan.FromSeconds(5)));
            Assert.Equal(new[] { "EXITTABLE" }, sent.First());
        }

        [Fact]
        public void SeatsAndActionButtonsFollowTheTablesCommands()
        {
            using var app = LoggedIn("player1", "pass123");
            var table = new BaseGameTable(1, "Istanbul");
            var (seat, buttons, taps) = OnUi(() =>
            {
                var s = new CSTPlayerControl { PlayerSeatPosition = 3 };
                var b = new CSTActionButtons();
                var t = new ConcurrentQueue<string>();
                s.SetBaseTableEvent(table);
                b.SetBaseTableEvent(table);
                b.OnButtonClickEvent += (type, value) => t.Enqueue(type + " " + value);
                return (s, b, t);
            });
            table.NotifyPlayerControl(3, "SETDETAILS", "PLAYERS\t1\tPlayer One\t3\tplayer1\tTrue\t150\t10 42\tPLAYING".Split('\t'));
            Assert.True(SpinWait.SpinUntil(() => seat.OBJPlayerModel.PlayerName == "Player One", TimeSpan.FromSeconds(15)));
            Assert.True(seat.OBJPlayerModel.IsDealer);
            Assert.Equal(150, seat.OBJPlayerModel.PlayerCredit);
            Assert.Equal("10 42", seat.CardCodes);
            table.NotifyPlayerControl(5, "PLAYERCREDIT", new[] { "CREDIT", "player2", "5", "80" });
            table.NotifyPlayerControl(3, "PLAYERCREDIT", new[] { "CREDIT", "player1", "3", "148" });
            Assert.True(SpinWait.SpinUntil(() => seat.OBJPlayerModel.PlayerCredit == 148, TimeSpan.FromSeconds(15)));

            table.NotifyPlayerControl(0, "ACTION", new[] { "F,L,R", "2,4,148" });
            Assert.True(SpinWait.SpinUntil(() => OnUi(() => buttons.IsVisible), TimeSpan.FromSeconds(15)));
            OnUi(() => { ((TapGestureRecognizer)((View)buttons.Children[1]).GestureRecognizers[0]).SendTapped((View)buttons.Children[1]); return 0; });
            Assert.True(SpinWait.SpinUntil(() => taps.Count > 0, TimeSpan.FromSeconds(15)));
            Assert.Equal("CALL 2", taps.First());
            Assert.False(OnUi(() => buttons.IsVisible));

            table.NotifyPlayerControl(3, "CLEARDETAILS", new[] { "0" });
            Assert.True(SpinWait.SpinUntil(() => seat.OBJPlayerModel.PlayerName == "", TimeSpan.FromSeconds(15)));
        }
    }
}
