using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using BriteNo.GameServer;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using BriteNo.Views.Lobby;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>
    /// The table page opened as the lobby opens it (ModCommon.ImplemultiTable on the phone's UI
    /// thread), its menu and popups: table info, chat, settings, profiles with note, mute and
    /// report, hand history and real-time result.
    /// </summary>
    [Collection("GameTable")]
    public class TablePopupsTests
    {
        static AppHarness LoggedIn(string user, string password)
        {
            var app = AppHarness.LoggedIn(user, password);
            SettingsImplementationChanges.PlayerNoteData = "";
            return app;
        }

        static T OnUi<T>(Func<T> work)
        {
            T result = default; Exception error = null; bool done = false;
            Device.BeginInvokeOnMainThread(() => { try { result = work(); } catch (Exception ex) { error = ex; } done = true; });
            Assert.True(SpinWait.SpinUntil(() => done, TimeSpan.FromSeconds(10)));
            if (error != null) throw error;
            return result;
        }

        /// <summary>Opens the lobby's table through ModCommon.ImplemultiTable, as the lobby pages do, and waits for its seats.</summary>
        static string OpenTable(AppHarness app, string tableName)
        {
            var reply = (JObject)app.Server.ApiMethods["GetRingGameTablesNew"](new JObject { ["MoneyType"] = "R", ["UserId"] = 101 });
            var row = reply["RingGameTables"].First(t => (string)t["TableName"] == tableName).ToObject<ModelLobbyData>();
            OnUi(() =>
            {
                ModCommon.ActiveGameList.Clear();   // the tables of an earlier app in this process
                App.PlayerCardsList.Clear();
                ModCommon.ImplemultiTable = new ObjInvokeGameTable();
                Application.Current.MainPage.Navigation.PushModalAsync(new MultiGameTable(ModCommon.ImplemultiTable), false);
                ModCommon.ImplemultiTable.NotifyMultiGameTableControl(row);
                return 0;
            });
            return app.ShowUntil("btnSit9");
        }

        /// <summary>The user sits at a seat with the smallest buy-in.</summary>
        static string Sit(AppHarness app, int seat, string whoElse)
        {
            app.Run("tap btnSit" + seat);
            app.ShowUntil("ImgSeatOnTable");
            app.Run("tap ImgSeatOnTable");
            return app.ShowUntil(whoElse);
        }

        /// <summary>Another player at the table, on his own connection to the table server.</summary>
        sealed class OtherPlayer : IDisposable
        {
            readonly TcpClient client = new TcpClient();
            readonly StreamWriter writer;
            public OtherPlayer(Server server, string email, string tableId, int seat, int buyIn)
            {
                client.Connect("127.0.0.1", server.SocketPort);
                writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
                Send($"JOINTBL\t{email}\t1\t{tableId}\tR\tNL\t9\t127.0.0.1\t0");
                Send($"RESERVE\t{email}\t{seat}");
                Send($"LOGIN\t{email}\t{seat}\t\t\t{buyIn}");
            }
            public void Send(string line) => writer.WriteLine(line);
            public void Dispose() => client.Dispose();
        }

        [Fact]
        public void TheTableOpensFromTheLobbyAndItsMenuShowsInfoChatAndSettings()
        {
            using var app = LoggedIn("player1", "pass123");
            string screen = OpenTable(app, "Istanbul");
            Assert.Contains("modal GameTable", screen);
            Assert.Contains("btnSit1", screen);

            app.Run("tap btnTableMenu");
            app.Run("tap btnTableInfo");
            screen = app.ShowUntil("lblInfoTableName");
            Assert.Contains("GameTableInfoPopup", screen);
            Assert.Contains("Istanbul", screen);
            Assert.Contains("40 - 200", screen);
            app.Run("tap btnCloseTableInfo");

            app.Run("tap btnTableMenu");
            app.Run("tap btnTableChat");
            app.ShowUntil("ChatBox");
            app.Run("type ChatEntry hello table");
            app.Run("tap btnSendChat");
            Assert.True(app.Server.WaitForReceived(l => l.EndsWith("player1 CHAT\thello table\t-1"), TimeSpan.FromSeconds(5)));
            screen = app.ShowUntil("\"hello table\"");
            Assert.Contains("Outgoing_stem", screen);   // the user's own line, from the table's relay
            app.Run("tap btnCloseChat");

            Sit(app, 3, "Robo Dealer Bot");
            app.Run("tap btnTableMenu");
            app.Run("tap btnTableSettings");
            app.ShowUntil("GameTableSettingPopup");
            app.Run("tap chkAUTOMUCK");
            Assert.True(app.Server.WaitForReceived(l => l.EndsWith("AUTOMUCK\tplayer1\tTrue"), TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void AnotherPlayersProfileTakesANoteMutesHisChatAndReportsHim()
        {
            using var app = LoggedIn("player1", "pass123");
            OpenTable(app, "Istanbul");
            using var other = new OtherPlayer(app.Server, "player2", "1", 5, 100);
            Sit(app, 3, "Player Two");

            // The other player shows an emoji on his own seat.
            other.Send("EMOJI\tplayer2\t5\t103");
            Assert.Contains("emoji_angry.png", app.ShowUntil("emoji_angry.png"));

            app.Run("tap Seat5");
            string screen = app.ShowUntil("\"3310\"");
            Assert.Contains("ShowOtherProfileData", screen);
            Assert.Contains("Player Two", screen);
            app.Run("tap FourNoteColor");
            app.Run("tap chkMutePlayer");
            app.Run("type ColorNote plays every hand");
            app.Run("tap ImgClosePopup");
            Assert.True(SpinWait.SpinUntil(() => SettingsImplementationChanges.PlayerNoteData.Contains("plays every hand"), TimeSpan.FromSeconds(5)));
            var note = SettingsImplementationChanges.ObjPlayerNote[103];
            Assert.Equal("#f3595b", note.PlayerColorCode);
            Assert.True(note.IsMutePlayer);
            // The seat shows the note's colour.
            var seat5 = (CSTPlayerControl)typeof(GameTable).GetField("Player5", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ModCommon.ActiveGameList["1"]);
            Assert.True(SpinWait.SpinUntil(() => seat5.OBJPlayerModel.PlayerColorNote.ToArgb() == System.Drawing.Color.FromArgb(0xf3, 0x59, 0x5b).ToArgb(), TimeSpan.FromSeconds(5)));

            // A muted player's chat isn't shown; the user's own is.
            other.Send("CHAT\tyou are muted\t5");
            Assert.True(app.Server.WaitForReceived(l => l.EndsWith("player2 CHAT\tyou are muted\t5"), TimeSpan.FromSeconds(5)));
            app.Run("tap btnTableMenu");
            app.Run("tap btnTableChat");
            app.Run("type ChatEntry still here");
            app.Run("tap btnSendChat");
            screen = app.ShowUntil("\"still here\"");
            Assert.DoesNotContain("you are muted", screen);
            app.Run("tap btnCloseChat");

            app.Run("tap Seat5");
            app.ShowUntil("\"3310\"");
            app.Run("tap Report Player");
            app.ShowUntil("OtherUserComplaintData");
            app.Run("type ComplaintText rude chat");
            app.Run("tap btnSubmitComplaint");
            Assert.True(SpinWait.SpinUntil(() => app.Server.Complaints.Count == 1, TimeSpan.FromSeconds(5)));
            Assert.Equal(103, (int)app.Server.Complaints[0]["ComplaintUserId"]);
            Assert.Equal("rude chat", (string)app.Server.Complaints[0]["Message"]);
        }

        [Fact]
        public void TheHandHistoryAndTheRealtimeResultShowTheHandsAtThisTable()
        {
            using var app = LoggedIn("player1", "pass123");
            OpenTable(app, "Istanbul");
            Sit(app, 3, "Robo Dealer Bot");
            Thread.Sleep(3000);   // the dealer starts the first hand

            app.Run("tap btnTableMenu");
            app.Run("tap btnHandHistory");
            string screen = app.ShowUntil("Hand ID: 1");
            Assert.Contains("PlayerHandHistory", screen);
            Assert.Contains("Blinds:1/2", screen);
            Assert.Contains("hh_bb.png", screen);
            Assert.Contains("Robo Dealer Bot", screen);
            app.Run("back");

            app.Run("tap btnTableMenu");
            app.Run("tap btnRealtimeResult");
            screen = app.ShowUntil("RealtimeResultList");
            Assert.Contains("\"Player One\"", screen);
            Assert.Contains("\"40\"", screen);
        }
    }
}
