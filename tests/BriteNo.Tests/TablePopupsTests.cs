/*
 * Opens a cash table through GameTableTests.AtTable and works through its menu popups. Each action
 * is checked both on screen and in the lines the harness server receives. OtherPlayer adds a
 * second player over a raw socket, so the profile, note, mute, report and emoji flows have someone
 * to act on. The note text in SettingsImplementationChanges is static, so AtTable clears it for
 * each test, and GameTableTests.Sit seats the user wherever a seat is needed.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using BriteNo.GameServer;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>
    /// The table opened from the cash lobby, its menu and popups: table info, chat, settings, the
    /// user's own profile (emoji, avatar), another player's (note, mute, report), hand history and
    /// real-time result.
    /// </summary>
    [Collection("GameTable")]
    public class TablePopupsTests
    {
        /// <summary>Logs in and opens the table from the cash lobby.</summary>
        static AppHarness AtTable(string user, string password)
        {
            var app = GameTableTests.AtTable(user, password);
            // Clearing the static note text keeps a note saved by an earlier test in the process
            // from satisfying the later wait on the note's contents.
            SettingsImplementationChanges.PlayerNoteData = "";
            return app;
        }

        /// <summary>Another player at the table, on his own connection to the table server.</summary>
        internal sealed class OtherPlayer : IDisposable
        {
            /// <summary>
            /// The connection belongs to OtherPlayer and is closed by Dispose, which the test's
            /// using statement triggers.
            /// </summary>
            readonly TcpClient client = new TcpClient();
            readonly StreamWriter writer;
            public OtherPlayer(Server server, string email, string tableId, int seat, int buyIn)
            {
                client.Connect("127.0.0.1", server.SocketPort);
                // AutoFlush sends each line as soon as it is written, and the "\n" setting makes
                // every WriteLine end with a bare line feed.
                writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
                // The three lines go in this order: join the table, reserve the seat, then log in
                // to that seat with the buy-in.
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
            using var app = AtTable("player1", "pass123");
            app.Run("tap btnTableMenu");
            app.Run("tap btnTableInfo");
            string screen = app.ShowUntil("lblInfoTableName");
            Assert.Contains("GameTableInfoPopup", screen);
            Assert.Contains("Istanbul", screen);
            Assert.Contains("40 - 200", screen);
            app.Run("tap btnCloseTableInfo");

            app.Run("tap btnTableMenu");
            app.Run("tap btnTableChat");
            app.ShowUntil("ChatBox");
            app.Run("type ChatEntry hello table");
            app.Run("tap btnSendChat");
            // The server must receive player1's chat line, and the chat box must then show it once
            // the table sends it back.
            Assert.True(app.Server.WaitForReceived(l => l.EndsWith("player1 CHAT\thello table\t-1"), TimeSpan.FromSeconds(5)));
            screen = app.ShowUntil("\"hello table\"");
            Assert.Contains("Outgoing_stem", screen);   // the user's own line, from the table's relay
            app.Run("tap btnCloseChat");

            GameTableTests.Sit(app, 3);
            app.Run("tap btnTableMenu");
            app.Run("tap btnTableSettings");
            app.ShowUntil("GameTableSettingPopup");
            app.Run("tap chkAUTOMUCK");
            // Ticking AutoMuck at the table sends AUTOMUCK for player1 with True straight away.
            Assert.True(app.Server.WaitForReceived(l => l.EndsWith("AUTOMUCK\tplayer1\tTrue"), TimeSpan.FromSeconds(5)));
        }

        [Fact]
        public void ATickedTableSettingShowsItsTickedImage()
        {
            using var app = AtTable("player1", "pass123");
            app.Run("tap btnTableMenu");
            app.Run("tap btnTableSettings");
            // CheckLobbyFilter1 is the unticked image and CheckLobbyFilter2 the ticked one; the
            // tap swaps them.
            Assert.Matches("chkAUTOMUCK\\s+Image CheckLobbyFilter1\\s", app.ShowUntil("GameTableSettingPopup"));
            app.Run("tap chkAUTOMUCK");
            Assert.Matches("chkAUTOMUCK\\s+Image CheckLobbyFilter2\\s", app.Run("show"));
        }

        [Fact]
        public void AnotherPlayersProfileTakesANoteMutesHisChatAndReportsHim()
        {
            using var app = AtTable("player1", "pass123");
            using var other = new OtherPlayer(app.Server, "player2", "1", 5, 100);
            GameTableTests.Sit(app, 3, whoElse: "Player Two");

            // The other player shows an emoji on his own seat.
            other.Send("EMOJI\tplayer2\t5\t103");
            Assert.Contains("emoji_angry.png", app.ShowUntil("emoji_angry.png"));

            app.Run("tap Seat5");
            // The other player's profile popup counts as ready once its data shows.
            string screen = app.ShowUntil("\"3310\"");
            Assert.Contains("ShowOtherProfileData", screen);
            Assert.Contains("Player Two", screen);
            app.Run("tap FourNoteColor");
            app.Run("tap chkMutePlayer");
            app.Run("type ColorNote plays every hand");
            app.Run("tap ImgClosePopup");
            // Closing the popup saves the note, so the static note text is polled for the typed
            // words.
            Assert.True(SpinWait.SpinUntil(() => SettingsImplementationChanges.PlayerNoteData.Contains("plays every hand"), TimeSpan.FromSeconds(5)));
            // The saved note is looked up by 103, the same value the complaint later carries as
            // ComplaintUserId.
            var note = SettingsImplementationChanges.ObjPlayerNote[103];
            Assert.Equal("#f3595b", note.PlayerColorCode);
            Assert.True(note.IsMutePlayer);
            // The seat shows the note's colour.
            var seat5 = (CSTPlayerControl)typeof(GameTable).GetField("Player5", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ModCommon.ActiveGameList["1"]);
            // The seat's colour is compared through ToArgb against the same red, green and blue
            // bytes as the note's colour code.
            Assert.True(SpinWait.SpinUntil(() => seat5.OBJPlayerModel.PlayerColorNote.ToArgb() == System.Drawing.Color.FromArgb(0xf3, 0x59, 0x5b).ToArgb(), TimeSpan.FromSeconds(5)));

            // A muted player's chat isn't shown; the user's own is.
            other.Send("CHAT\tyou are muted\t5");
            // Waiting for the server to receive the muted line makes sure it was sent before the
            // screen is checked. The user's own line then shows that the chat list has been
            // updated.
            Assert.True(app.Server.WaitForReceived(l => l.EndsWith("player2 CHAT\tyou are muted\t5"), TimeSpan.FromSeconds(5)));
            app.Run("tap btnTableMenu");
            app.Run("tap btnTableChat");
            app.Run("type ChatEntry still here");
            app.Run("tap btnSendChat");
            screen = app.ShowUntil("\"still here\"");
            Assert.DoesNotContain("you are muted", screen);
            app.Run("tap btnCloseChat");

            app.Run("tap Seat5");
            app.ShowUntil("Report Player");
            app.Run("tap Report Player");
            app.ShowUntil("OtherUserComplaintData");
            app.Run("type ComplaintText rude chat");
            app.Run("tap btnSubmitComplaint");
            // Exactly one complaint must arrive, carrying the other player's value and the typed
            // message.
            Assert.True(SpinWait.SpinUntil(() => app.Server.Complaints.Count == 1, TimeSpan.FromSeconds(5)));
            Assert.Equal(103, (int)app.Server.Complaints[0]["ComplaintUserId"]);
            Assert.Equal("rude chat", (string)app.Server.Complaints[0]["Message"]);

            // An emoji thrown at him shows on his seat.
            app.Run("tap Seat5");
            app.ShowUntil("EmojiItemList");
            app.Run("tap emoji_rose.png");
            // Only the prefix through seat 5 is checked; the value after it is not.
            Assert.True(app.Server.WaitForReceived(l => l.StartsWith("LOBBY player1 EMOJI\tplayer1\t5\t"), TimeSpan.FromSeconds(5)));
            Assert.Matches("Seat5\\s+Image emoji_rose.png", app.ShowUntil("emoji_rose.png"));
        }

        [Fact]
        public void TheHandHistoryAndTheRealtimeResultShowTheHandsAtThisTable()
        {
            using var app = AtTable("player1", "pass123");
            GameTableTests.Sit(app, 3);
            app.ShowUntil("facecards");   // the dealer starts the first hand

            app.Run("tap btnTableMenu");
            app.Run("tap btnHandHistory");
            // The history opens on the first hand and shows its blinds, the big-blind marker and
            // the dealer robot's name.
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

        [Fact]
        public void TheOwnProfileShowsAnEmojiOnTheSeatAndChangesTheAvatar()
        {
            using var app = AtTable("player1", "pass123");
            GameTableTests.Sit(app, 3);
            app.Run("tap btnTableMenu");
            app.Run("tap btnMyProfile");
            Assert.Contains("\"Player One\"", app.ShowUntil("ShowOwnProfileData"));
            app.Run("tap emoji_happy.png");
            // The emoji sent from the user's own profile goes out for seat 3, where Sit placed the
            // user.
            Assert.True(app.Server.WaitForReceived(l => l == "LOBBY player1 EMOJI\tplayer1\t3\t101", TimeSpan.FromSeconds(5)));
            Assert.Matches("Seat3\\s+Image emoji_happy.png", app.ShowUntil("emoji_happy.png"));

            app.Run("tap btnTableMenu");
            app.Run("tap btnMyProfile");
            app.ShowUntil("ImgPlayerAvatar");
            app.Run("tap ImgPlayerAvatar");
            app.ShowUntil("SetPlayerAvatarPopup");
            app.Run("tap DefaultAvatar7");
            // Picking an avatar sends MYAVATAR at once, before the popup is closed.
            Assert.True(app.Server.WaitForReceived(l => l == "LOBBY player1 MYAVATAR\t101\t3", TimeSpan.FromSeconds(5)));
            app.Run("tap ImgClosePopup");
            // The emoji image may still show on the seat, so the pattern allows it before the new
            // avatar.
            Assert.Matches("Seat3\\s+(Image emoji_happy.png\\s+)?Image DefaultAvatar7", app.ShowUntil("DefaultAvatar7"));
        }
    }
}
