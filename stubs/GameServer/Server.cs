// Stands in for the game's servers: the core of the stand-in (accounts, the log of what came in, start/stop).
// The HTTP API is in Server.Http.cs, the lobby socket in Server.Lobby.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json;

namespace BriteNo.GameServer
{
    public partial class Server : IDisposable
    {
        readonly List<string> received = new List<string>();
        readonly List<Account> accounts;
        readonly List<TcpClient> openClients = new List<TcpClient>();
        TcpListener httpListener, lobbyListener;

        /// <summary>The folder the seed data was read from.</summary>
        public string DataDirectory { get; }
        public int HttpPort { get; private set; }
        public int SocketPort { get; private set; }
        public bool IsRunning { get; private set; }

        /// <summary>Every entry as it is recorded, and every line sent (prefixed "SEND "), for a console.</summary>
        public event Action<string> Log;

        public Server(string dataDirectory = null)
        {
            DataDirectory = dataDirectory ?? Path.Combine(AppContext.BaseDirectory, "data");
            accounts = ReadJson<List<Account>>("accounts.json") ?? new List<Account>();
            pages = new Dictionary<string, string>(ReadJson<Dictionary<string, string>>("pages.json")
                                                   ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase);
            AddApiMethods();
            AddLobbyCommands();
            AddProfileMethods();
            AddcashlobbyMethods();
            AddreplayerMethods();
            AddCashierMethods();
            AddhometabMethods();
            AddSessionMethods();
            AddtourneyMethods();
            AddgametableMethods();
            AddtourneytableMethods();
            AddsettingsMethods();
            AddtablepopupsMethods();
            AddquickplayMethods();
        }

        T ReadJson<T>(string fileName) where T : class
        {
            string path = Path.Combine(DataDirectory, fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : null;
        }

        /// <summary>Starts listening on 127.0.0.1; a port of 0 picks a free one (see HttpPort, SocketPort).</summary>
        public void Start(int httpPort = 5080, int socketPort = 5081)
        {
            if (IsRunning) throw new InvalidOperationException("The server is already running.");
            httpListener = new TcpListener(IPAddress.Loopback, httpPort);
            lobbyListener = new TcpListener(IPAddress.Loopback, socketPort);
            httpListener.Start();
            try { lobbyListener.Start(); }
            catch { httpListener.Stop(); throw; }
            HttpPort = ((IPEndPoint)httpListener.LocalEndpoint).Port;
            SocketPort = ((IPEndPoint)lobbyListener.LocalEndpoint).Port;
            IsRunning = true;
            StartThread(() => AcceptLoop(httpListener, ServeHttp));
            StartThread(() => AcceptLoop(lobbyListener, ServeLobby));
        }

        public void Stop()
        {
            if (!IsRunning) return;
            IsRunning = false;
            httpListener.Stop();
            lobbyListener.Stop();
            TcpClient[] open;
            lock (openClients) open = openClients.ToArray();
            foreach (var client in open) client.Close();
            lock (lobbyConnections) lobbyConnections.Clear();
        }

        public void Dispose() => Stop();

        static void StartThread(Action run) => new Thread(() => run()) { IsBackground = true }.Start();

        void AcceptLoop(TcpListener listener, Action<TcpClient> serve)
        {
            while (true)
            {
                TcpClient client;
                // Accepted asynchronously: Stop then closes the listener and its clients without waiting on a blocked call.
                try { client = listener.AcceptTcpClientAsync().GetAwaiter().GetResult(); }
                catch (Exception) { return; }   // the listener was stopped
                client.NoDelay = true;
                lock (openClients) openClients.Add(client);
                StartThread(() =>
                {
                    try { serve(client); }
                    catch (Exception) { }       // the peer went away or the server stopped
                    finally
                    {
                        lock (openClients) openClients.Remove(client);
                        client.Close();
                    }
                });
            }
        }

        // ---- the log of everything received ----

        /// <summary>A snapshot: "API &lt;method&gt; &lt;json body&gt;" and "LOBBY &lt;email or -&gt; &lt;line&gt;", in order of arrival.</summary>
        public IReadOnlyList<string> Received { get { lock (received) return received.ToArray(); } }

        public void ClearReceived() { lock (received) received.Clear(); }

        /// <summary>Waits until an entry matching the predicate has been received; false on timeout.</summary>
        public bool WaitForReceived(Func<string, bool> match, TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (received)
            {
                while (!received.Any(match))
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(received, left)) return received.Any(match);
                }
                return true;
            }
        }

        void Record(string entry)
        {
            lock (received)
            {
                received.Add(entry);
                Monitor.PulseAll(received);
            }
            Log?.Invoke(entry);
        }

        // ---- accounts (kept in memory; nothing is written back) ----

        /// <summary>The account whose login name (UserEmail), or else whose e-mail address, is userEmail; null if none.</summary>
        public Account FindAccount(string userEmail)
        {
            if (string.IsNullOrWhiteSpace(userEmail)) return null;
            userEmail = userEmail.Trim();
            lock (accounts)
                return accounts.FirstOrDefault(a => string.Equals(a.UserEmail, userEmail, StringComparison.OrdinalIgnoreCase))
                    ?? accounts.FirstOrDefault(a => !string.IsNullOrEmpty(a.EmailId)
                                                    && string.Equals(a.EmailId, userEmail, StringComparison.OrdinalIgnoreCase));
        }

        public IReadOnlyList<Account> Accounts { get { lock (accounts) return accounts.ToArray(); } }

        /// <summary>Adds an account, giving it the next free UserId when it has none.</summary>
        public Account AddAccount(Account account)
        {
            lock (accounts)
            {
                if (account.UserId == 0) account.UserId = accounts.Count == 0 ? 101 : accounts.Max(a => a.UserId) + 1;
                accounts.Add(account);
            }
            return account;
        }
    }
}
