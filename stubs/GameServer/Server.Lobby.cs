// Stands in for the game's servers: the lobby socket. TCP, UTF-8 text, one command a line ending "\n",
// fields separated by tabs; replies go back the same way.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;

namespace BriteNo.GameServer
{
    /// <summary>One client's lobby connection.</summary>
    public sealed class LobbyConnection
    {
        readonly Server server;
        readonly TcpClient client;
        readonly NetworkStream stream;

        internal LobbyConnection(Server server, TcpClient client)
        {
            this.server = server;
            this.client = client;
            stream = client.GetStream();
        }

        /// <summary>The account logged in on this connection, or null.</summary>
        public Account Account { get; internal set; }
        public bool IsClosed { get; private set; }

        /// <summary>Sends one line (the "\n" is added when missing).</summary>
        public void Send(string line)
        {
            if (!line.EndsWith("\n")) line += "\n";
            byte[] bytes = Encoding.UTF8.GetBytes(line);
            lock (stream)
            {
                if (IsClosed) return;
                try { stream.Write(bytes, 0, bytes.Length); }
                catch (Exception) { Close(); return; }
            }
            server.NoteSent(this, line.TrimEnd('\n'));
        }

        public void Close()
        {
            lock (stream)
            {
                if (IsClosed) return;
                IsClosed = true;
            }
            client.Close();
        }

        internal void ReadLines(Action<string> handle)
        {
            var buffer = new byte[4096];
            var chars = new char[Encoding.UTF8.GetMaxCharCount(buffer.Length)];
            var decoder = Encoding.UTF8.GetDecoder();   // keeps a character split over two packets
            var pending = new StringBuilder();
            int n;
            while (!IsClosed && (n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                pending.Append(chars, 0, decoder.GetChars(buffer, 0, n, chars, 0));
                string text = pending.ToString();
                int start = 0;
                for (int nl; (nl = text.IndexOf('\n', start)) >= 0; start = nl + 1)
                {
                    string line = text.Substring(start, nl - start).TrimEnd('\r');
                    if (line.Length > 0) handle(line);
                }
                pending.Remove(0, start);
            }
        }
    }

    public partial class Server
    {
        // UserEmail (case-insensitive) → its live lobby connection
        readonly Dictionary<string, LobbyConnection> lobbyConnections =
            new Dictionary<string, LobbyConnection>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Lobby command (case-insensitive) → handler of the connection and the line's tab-separated fields.</summary>
        public IDictionary<string, Action<LobbyConnection, string[]>> LobbyCommands { get; } =
            new Dictionary<string, Action<LobbyConnection, string[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Commands accepted before PLAYERLOGIN; any other gets "PLAYERLOGIN\tFAILED\tPlease log in first.".</summary>
        public ISet<string> LobbyCommandsBeforeLogin { get; } =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "PLAYERLOGIN", "KEEPALIVE" };

        void AddLobbyCommands()
        {
            LobbyCommands["PLAYERLOGIN"] = PlayerLogin;
            LobbyCommands["CREDITINFO"] = (c, f) => c.Send(CreditInfo(c.Account));
            LobbyCommands["REFILLPLAYMONEY"] = RefillPlayMoney;
            LobbyCommands["LOGOUT"] = (c, f) => { c.Send("LOGOUT\tOK"); c.Close(); };
            LobbyCommands["KEEPALIVE"] = (c, f) => c.Send("KEEPALIVE");
        }

        /// <summary>Pushes a line to the player's lobby connection; false when the player has none.</summary>
        public bool SendToPlayer(string userEmail, string line)
        {
            var connection = LobbyConnectionOf(userEmail);
            if (connection == null) return false;
            connection.Send(line);
            return !connection.IsClosed;
        }

        /// <summary>The live lobby connection of the account named by userEmail, or null.</summary>
        public LobbyConnection LobbyConnectionOf(string userEmail)
        {
            string key = FindAccount(userEmail)?.UserEmail ?? userEmail ?? "";
            lock (lobbyConnections)
                return lobbyConnections.TryGetValue(key, out var c) && !c.IsClosed ? c : null;
        }

        internal void NoteSent(LobbyConnection connection, string line) =>
            Log?.Invoke($"SEND {connection.Account?.UserEmail ?? "-"} {line}");

        void ServeLobby(TcpClient client)
        {
            var connection = new LobbyConnection(this, client);
            try { connection.ReadLines(line => HandleLobbyLine(connection, line)); }
            finally
            {
                connection.Close();
                Forget(connection);
            }
        }

        void Forget(LobbyConnection connection)
        {
            string key = connection.Account?.UserEmail;
            if (key == null) return;
            lock (lobbyConnections)
                if (lobbyConnections.TryGetValue(key, out var c) && c == connection) lobbyConnections.Remove(key);
        }

        void HandleLobbyLine(LobbyConnection connection, string line)
        {
            Record($"LOBBY {connection.Account?.UserEmail ?? "-"} {line}");
            string[] fields = line.Split('\t');
            string command = fields[0].Trim();
            if (connection.Account == null && !LobbyCommandsBeforeLogin.Contains(command))
            {
                connection.Send("PLAYERLOGIN\tFAILED\tPlease log in first.");
                return;
            }
            if (!LobbyCommands.TryGetValue(command, out var handler)) return;   // logged above, otherwise ignored
            try { handler(connection, fields); }
            catch (Exception ex) { Log?.Invoke($"ERROR {command}: {ex.Message}"); }
        }

        static string Field(string[] fields, int index) => index < fields.Length ? fields[index].Trim() : "";

        void PlayerLogin(LobbyConnection connection, string[] fields)
        {
            var account = FindAccount(Field(fields, 1));
            if (account == null || account.Password != Field(fields, 2))
            {
                connection.Send("PLAYERLOGIN\tFAILED\tInvalid user name or password.");
                return;
            }
            LobbyConnection older;
            lock (lobbyConnections)
            {
                Forget(connection);   // this connection may have been logged in as someone else
                lobbyConnections.TryGetValue(account.UserEmail, out older);
                lobbyConnections[account.UserEmail] = connection;
            }
            if (older != null && older != connection)
            {
                older.Send("FORCELOGOUT\tYou have logged in from another device.");
                older.Close();
            }
            connection.Account = account;
            connection.Send(string.Join("\t", "PLAYERLOGIN", "OK", account.UserId.ToString(), account.UserName, account.UserEmail,
                account.SkinID.ToString(), Account.Num(account.PlayerChip), Account.Num(account.VIPChips),
                Account.Num(account.PlayerTourneyChips), Account.YN(account.IsPlayMoney), account.LoginDay.ToString(),
                Account.YN(account.IsEmailVerified), account.EmailId, account.ProfileImageSource));
        }

        static string CreditInfo(Account a) =>
            $"CREDITINFO\t{Account.Num(a.PlayerChip)}\t{Account.Num(a.VIPChips)}\t{Account.Num(a.PlayerTourneyChips)}";

        void RefillPlayMoney(LobbyConnection connection, string[] fields)
        {
            const double refillTo = 10000;
            string named = Field(fields, 1);
            var account = named.Length == 0 ? connection.Account : FindAccount(named);
            string reason = account != connection.Account ? "You can refill only your own account."
                          : !account.IsPlayMoney ? "Refill is for play money only."
                          : account.PlayerChip >= refillTo ? "You can refill when your balance is below 10000."
                          : null;
            if (reason == null)
            {
                lock (account) account.PlayerChip = refillTo;
                connection.Send($"REFILLPLAYMONEY\tOK\t{Account.Num(account.PlayerChip)}");
            }
            else connection.Send($"REFILLPLAYMONEY\tFAILED\t{reason}");
        }
    }
}
