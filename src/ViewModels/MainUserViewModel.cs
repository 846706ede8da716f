/*
 * Holds the logged-in player's session and the lobby socket it runs on. Login stores the
 * credentials and calls ConnectAndLogin, which opens a new socket and sends a PLAYERLOGIN line. It
 * then waits up to fifteen seconds for OnLobbyCommandReceived to complete LoginReply with the
 * server's answer. Incoming lines are tab-separated, and the handler updates identity and balances
 * on the main thread. When the socket drops, OnLobbyDisconnected shows the no-internet notice, and
 * a one-shot timer retries ConnectAndLogin with the stored credentials every three seconds until
 * it succeeds. IsLoggingOut, set by logout, forced logout and closing, stops that retrying.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace BriteNo.ViewModels
{
    /// <summary>
    /// The logged-in player's session (App.objMainUserViewModel): who the player is, the balances, and
    /// the lobby socket that keeps the session and carries what the lobby server sends.
    /// </summary>
    public partial class MainUserViewModel : ChangePropertyClass
    {
        /// <summary>
        /// Raised on the main thread with the text field of an ADMINMESSAGE line.
        /// </summary>
        public event Action<string> DisplayAdminMessages;

        /// <summary>
        /// ConnectAndLogin replaces this only with a client that has connected. Until then it holds
        /// the client made with the view model.
        /// </summary>
        public AsyncSocketClient objAsyncSocketClient { get; private set; } = new AsyncSocketClient();

        public int UserId { get; private set; }
        /// <summary>
        /// Holds the name typed at login until the PLAYERLOGIN reply replaces it with the server's
        /// value. Reconnects and LOGOUT send whatever it holds at that time.
        /// </summary>
        public string UserEmail { get; private set; } = "";
        public int SkinID { get; private set; }
        public int LoginDay { get; set; }
        public bool IsFreeChipsTaken { get; set; }
        public bool IsFreeChipPopupClosed { get; set; }
        public bool IsEmailVerified { get; set; }
        public string UserEmailID { get; set; } = "";

        string _UserName = "";
        public string UserName { get { return _UserName; } set { SetProperty(ref _UserName, value); } }

        string _ProfileImageSource = "";
        public string ProfileImageSource { get { return _ProfileImageSource; } set { SetProperty(ref _ProfileImageSource, value); } }

        double _PlayerChip;
        public double PlayerChip
        {
            get { return _PlayerChip; }
            set
            {
                // SetProperty returns true only when the value changed. PlayerChipDisplay is
                // computed from it, so that change is announced too.
                if (SetProperty(ref _PlayerChip, value))
                {
                    OnPropertyChanged(nameof(PlayerChipDisplay));
                }
            }
        }
        /// <summary>The balance as the lobby shows it, in the player's money.</summary>
        public string PlayerChipDisplay => ModCommon.IsPlayMoneyUser ? PlayerChip.ToString("N0", App.CustCultureInfo) : App.CurrencySymbol + PlayerChip.ToString("N2", App.CustCultureInfo);

        int _VIPChips;
        public int VIPChips { get { return _VIPChips; } set { SetProperty(ref _VIPChips, value); } }

        double _PlayerTourneyChips;
        public double PlayerTourneyChips { get { return _PlayerTourneyChips; } set { SetProperty(ref _PlayerTourneyChips, value); } }

        /// <summary>
        /// Kept from Login so that reconnects can log in again without asking the player.
        /// </summary>
        string Password = "";
        /// <summary>
        /// True from a logout, a forced logout or a close until the next Login. While it is true, a
        /// dropped socket is not reopened.
        /// </summary>
        bool IsLoggingOut;
        /// <summary>
        /// A new one is made for each attempt. The PLAYERLOGIN handler completes it.
        /// </summary>
        TaskCompletionSource<string> LoginReply;
        System.Timers.Timer ReconnectTimer;

        /// <summary>
        /// Opens the lobby socket and logs the account in on it. Returns "" on success, else the
        /// reason the server or the connection gave.
        /// </summary>
        public async Task<string> Login(string userName, string password)
        {
            UserEmail = userName;
            Password = password;
            // Reset so that a session started after a logout reconnects after drops again.
            IsLoggingOut = false;
            string result = await ConnectAndLogin();
            ModCommon.IsUserLogin = result == "";
            return result;
        }

        async Task<string> ConnectAndLogin()
        {
            try
            {
                // LobbyServer is read as "address:port". IPAddress.Parse below accepts only a
                // literal IP address, not a host name.
                string[] server = SettingsImplementationChanges.LobbyServer.Split(':');
                AsyncSocketClient client = new AsyncSocketClient();
                client.OnCommandReceived += OnLobbyCommandReceived;
                client.OnDisconnected += OnLobbyDisconnected;
                // Made before connecting, so a reply that arrives quickly always has a task to
                // complete.
                LoginReply = new TaskCompletionSource<string>();
                // The connect runs on a pool thread, so the caller's thread is free while it
                // waits.
                await Task.Run(() => client.Connect(IPAddress.Parse(server[0]), Convert.ToInt32(server[1])));
                if (!client.Connected)
                {
                    return App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer");
                }
                // Only a connected client becomes the session's socket.
                objAsyncSocketClient = client;
                // The local address of this socket is sent in the login line and kept in
                // ModCommon.
                ModCommon.MyIPAddress = ((IPEndPoint)client.ObjSocket.LocalEndPoint).Address.ToString();
                // Tab-separated fields ending in a newline: the command, the name, the password,
                // the local IP and the device.
                client.SendCommand.Execute(string.Format("PLAYERLOGIN\t{0}\t{1}\t{2}\t{3}\n", UserEmail, Password, ModCommon.MyIPAddress, ModCommon.CurrentDevice));
                // Whichever finishes first wins, the reply or a 15000 ms delay. On a timeout the
                // socket is closed and the could-not-connect text is returned.
                Task done = await Task.WhenAny(LoginReply.Task, Task.Delay(15000));
                if (done != LoginReply.Task)
                {
                    client.Close();
                    return App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer");
                }
                // A non-empty reply is the server's reason for refusing. The socket is closed and
                // the reason goes back to the caller.
                if (LoginReply.Task.Result != "")
                {
                    client.Close();
                }
                return LoginReply.Task.Result;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-ConnectAndLogin " + ex.Message);
                return App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer");
            }
        }

        /// <summary>One line from the lobby server.</summary>
        void OnLobbyCommandReceived(string command)
        {
            try
            {
                // Strips the line end and splits on tabs. For example,
                // "CREDITINFO\t150.5\t20\t0\r\n" gives four fields.
                string[] cmd = command.TrimEnd('\r', '\n').Split('\t');
                switch (cmd[0])
                {
                    case "PLAYERLOGIN":
                        if (cmd[1] == "OK")
                        {
                            // The details are set and the result completed in one main-thread
                            // block, so Login's caller continues only after the session fields are
                            // filled.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                SetPlayerDetails(cmd);
                                LoginReply?.TrySetResult("");
                            });
                        }
                        else
                        {
                            // The refusal reason is the third field, or "" when the line has none.
                            // TrySetResult ignores any reply after the first.
                            LoginReply?.TrySetResult(cmd.Length > 2 ? cmd[2] : "");
                        }
                        break;
                    case "CREDITINFO":
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            PlayerChip = ToDouble(cmd[1]);
                            // The VIP balance may arrive with decimals, and the cast drops them,
                            // so "20.9" becomes 20.
                            VIPChips = (int)ToDouble(cmd[2]);
                            PlayerTourneyChips = ToDouble(cmd[3]);
                        });
                        break;
                    case "REFILLPLAYMONEY":
                        // An "OK" line carries the new balance in its third field. Any other line
                        // carries a message there, which is shown as a toast.
                        if (cmd[1] == "OK")
                        {
                            Device.BeginInvokeOnMainThread(() => PlayerChip = ToDouble(cmd[2]));
                        }
                        else
                        {
                            Device.BeginInvokeOnMainThread(() => CustomToast.ShortMessage(cmd[2]));
                        }
                        break;
                    case "ADMINMESSAGE":
                        Device.BeginInvokeOnMainThread(() => DisplayAdminMessages?.Invoke(cmd[1]));
                        break;
                    case "FORCELOGOUT":
                        // Set at once on the socket's thread rather than in the main-thread block,
                        // so the disconnect that follows doesn't start reconnecting.
                        IsLoggingOut = true;
                        Device.BeginInvokeOnMainThread(() => MessagingCenter.Send<App, string>((App)Application.Current, "ShowLogoutPage", cmd.Length > 1 ? cmd[1] : ""));
                        break;
                    default:
                        // Every other command goes on whole to OnTourneyCommandReceived.
                        OnTourneyCommandReceived(cmd);
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-OnLobbyCommandReceived " + ex.Message);
            }
        }

        void SetPlayerDetails(string[] cmd)
        {
            // Field layout: 2 id, 3 name, 4 e-mail, 5 skin, 6 to 8 the three balances, 9
            // play-money flag, 10 login day, 11 verified flag, 12 e-mail address, 13 image.
            UserId = Convert.ToInt32(cmd[2]);
            UserName = cmd[3];
            UserEmail = cmd[4];
            SkinID = Convert.ToInt32(cmd[5]);
            // Set before PlayerChip so that the PlayerChipDisplay change raised by that setter
            // formats in the right money mode.
            ModCommon.IsPlayMoneyUser = cmd[9] == "Y";
            PlayerChip = ToDouble(cmd[6]);
            VIPChips = (int)ToDouble(cmd[7]);
            PlayerTourneyChips = ToDouble(cmd[8]);
            LoginDay = Convert.ToInt32(cmd[10]);
            IsEmailVerified = cmd[11] == "Y";
            UserEmailID = cmd[12];
            ProfileImageSource = cmd[13];
        }

        /// <summary>
        /// Invariant culture means "12.5" parses as 12.5 even on a device whose culture writes
        /// decimals with a comma.
        /// </summary>
        static double ToDouble(string value) => Convert.ToDouble(value, CultureInfo.InvariantCulture);

        /// <summary>
        /// The lobby connection dropped: the lobby shows that the internet is gone and the session is
        /// opened again every few seconds until the server answers.
        /// </summary>
        void OnLobbyDisconnected(SocketAsyncEventArgs args)
        {
            // A drop that follows a logout or a forced logout is expected and is not retried.
            if (IsLoggingOut)
            {
                return;
            }
            Device.BeginInvokeOnMainThread(() => MessagingCenter.Send((App)Application.Current, "AddNoInternetConnection"));
            if (ReconnectTimer == null)
            {
                // With AutoReset off, each Start fires once, 3000 ms later. The handler starts the
                // timer again after a failed attempt.
                ReconnectTimer = new System.Timers.Timer(3000) { AutoReset = false };
                ReconnectTimer.Elapsed += async (sender, e) =>
                {
                    if (IsLoggingOut)
                    {
                        return;
                    }
                    // Each attempt opens a new socket with the credentials stored by Login.
                    if (await ConnectAndLogin() == "")
                    {
                        Device.BeginInvokeOnMainThread(() => MessagingCenter.Send((App)Application.Current, "RemoveNoInternetConnection"));
                    }
                    else if (!IsLoggingOut)
                    {
                        ReconnectTimer.Start();
                    }
                };
            }
            // Starts the countdown for this drop, whether the timer was just made or already
            // existed.
            ReconnectTimer.Start();
        }

        /// <summary>
        /// Asks the web API for the newest version of the app; a newer one than this (ModCommon.CurrentVersion)
        /// shows the update popup, which a forced update doesn't let the player close.
        /// </summary>
        public async void GetVersion()
        {
            try
            {
                string resultData = await WebServiceCall.GetDataFromAPI("GetAppVersion", new CommonFilter { SkinId = SkinID, UserId = UserId });
                JObject reply = JObject.Parse(resultData);
                // System.Version compares part by part as numbers, so "1.10.0" counts as newer
                // than "1.9.0", unlike a string comparison.
                if (new Version((string)reply["LatestVersion"]) > new Version(ModCommon.CurrentVersion))
                {
                    // The payload tells the popup whether the update is "FORCE" or "UPDATE".
                    MessagingCenter.Send((App)Application.Current, "UpdateAppVesion", (bool)reply["IsForceUpdate"] ? "FORCE" : "UPDATE");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-GetVersion " + ex.Message);
            }
        }

        /// <summary>Tells the lobby server that the player leaves.</summary>
        public async Task SendLogout()
        {
            // Set before sending, so the socket drop that follows the logout doesn't start
            // reconnecting.
            IsLoggingOut = true;
            objAsyncSocketClient.SendCommand.Execute(string.Format("LOGOUT\t{0}\n", UserEmail));
            // Gives the line time to leave before the socket is closed.
            await Task.Delay(200);
        }

        public void CloseSocketConnection()
        {
            IsLoggingOut = true;
            // Also stops a reconnect that is already counting down, so the closed socket is not
            // reopened.
            ReconnectTimer?.Stop();
            objAsyncSocketClient.Close();
            ModCommon.IsUserLogin = false;
        }
    }
}
