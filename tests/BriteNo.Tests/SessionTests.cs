/*
 * Checks the logged-in session against the harness's lobby server. A pushed CREDITINFO line
 * updates the main user view model's balances, and closing the lobby socket makes the app log in
 * again. AsyncSocketClient is also checked on its own: it must rebuild newline-ended commands from
 * arbitrary TCP fragments. The first two tests start from AppHarness.LoggedIn, and the third
 * drives the client directly against a loopback listener.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BriteNo.UtilityClasses;
using Xunit;

namespace BriteNo.Tests
{
    public class SessionTests
    {
        static AppHarness LoggedIn(string user, string password) => AppHarness.LoggedIn(user, password);

        [Fact]
        public void TheSessionTakesTheBalancesTheLobbyServerSends()
        {
            using var app = LoggedIn("player1", "pass123");
            Assert.Equal(25000, App.objMainUserViewModel.PlayerChip);
            Assert.False(ModCommon.IsPlayMoneyUser);
            app.Server.SendToPlayer("player1", "CREDITINFO\t777.5\t9\t40");
            // The pushed line is handled asynchronously, so the balances are polled for up to ten
            // seconds. Its three fields land in PlayerChip, VIPChips and PlayerTourneyChips, in
            // that order.
            Assert.True(SpinWait.SpinUntil(() => App.objMainUserViewModel.PlayerChip == 777.5 && App.objMainUserViewModel.PlayerTourneyChips == 40, TimeSpan.FromSeconds(10)));
            Assert.Equal(9, App.objMainUserViewModel.VIPChips);
            Assert.Equal(40, App.objMainUserViewModel.PlayerTourneyChips);
        }

        [Fact]
        public void ALostLobbyConnectionLogsInAgain()
        {
            using var app = LoggedIn("funplayer", "fun123");
            Assert.True(ModCommon.IsPlayMoneyUser);
            app.Server.LobbyConnectionOf("funplayer").Close();
            // Two PLAYERLOGIN lines must be received: the first from the harness's log-in, the
            // second from the reconnect after the close.
            Assert.True(app.Server.WaitForReceived(line => line.StartsWith("LOBBY - PLAYERLOGIN\tfunplayer") &&
                app.Server.Received.Count(l => l.StartsWith("LOBBY - PLAYERLOGIN\tfunplayer")) == 2, TimeSpan.FromSeconds(15)));
        }

        [Fact]
        public void TheSocketClientJoinsLinesSplitOverPackets()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the client.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var lines = new BlockingCollection<string>();
            var client = new AsyncSocketClient();
            client.OnCommandReceived += line => lines.Add(line);
            client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            using Socket server = listener.AcceptSocket();
            foreach (string part in new[] { "CRE", "DITINFO\t1\t2\t3\nADMIN", "MESSAGE\tनमस्ते\n" })
            {
                server.Send(Encoding.UTF8.GetBytes(part));
                // The pause makes each part likely to arrive as its own read, so one command is
                // cut mid-word and one read holds the end of one command and the start of the
                // next.
                Thread.Sleep(50);
            }
            Assert.True(lines.TryTake(out string first, 5000));
            // Each delivered command keeps its trailing newline, and the non-ASCII text checks
            // that multi-byte UTF-8 survives the join across reads.
            Assert.Equal("CREDITINFO\t1\t2\t3\n", first);
            Assert.True(lines.TryTake(out string second, 5000));
            Assert.Equal("ADMINMESSAGE\tनमस्ते\n", second);
            client.Close();
            listener.Stop();
        }
    }
}
