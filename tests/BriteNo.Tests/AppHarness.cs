using System;
using System.IO;
using System.Threading;
using BriteNo.GameServer;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The server stand-in on free ports and the app on the phone stand-in, with its own data folder.</summary>
    public sealed class AppHarness : IDisposable
    {
        static readonly Random Ports = new Random();
        public Server Server { get; }
        public string DataDirectory { get; } = Path.Combine(Path.GetTempPath(), "briteno-test-" + Guid.NewGuid().ToString("N"));
        public Phone.Phone Phone { get; private set; }

        public AppHarness(bool withServer = true, string serverData = null)
        {
            if (!withServer)
            {
                return;
            }
            Server = new Server(serverData);
            // The app finds the lobby socket on the port after the web API's.
            for (int attempt = 0; ; attempt++)
            {
                int port = Ports.Next(20000, 60000);
                try
                {
                    Server.Start(port, port + 1);
                    break;
                }
                catch (Exception) when (attempt < 20)
                {
                    Server.Stop();
                }
            }
        }

        /// <summary>Starts (or starts again) the app, as a person opening it on the phone.</summary>
        public string Launch()
        {
            Phone?.Dispose();
            // A new process: the old one's lobby socket ended with it (else it logs in again and the server forces a logout).
            App.objMainUserViewModel?.CloseSocketConnection();
            // A new process starts with no table open; the tests share one process.
            BriteNo.UtilityClasses.ModCommon.ActiveGameList.Clear();
            BriteNo.UtilityClasses.ModCommon.IsGameTableOpen = false;
            // Nor do the old one's pages hear the new one's messages.
            typeof(Xamarin.Forms.MessagingCenter).GetMethod("ClearSubscribers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            Phone = new Phone.Phone(DataDirectory, Server == null ? null : "127.0.0.1:" + Server.HttpPort);
            // The lobby's timers and animations keep the UI thread busy: a command waits for it at most this long.
            Phone.IdleTimeout = TimeSpan.FromSeconds(3);
            return Phone.Launch();
        }

        public string Run(string command) => Phone.Run(command);

        /// <summary>A copy of the server's data whose dealer shuffles from the seed (data/gametable.json), for a deal known beforehand.</summary>
        public static string SeededData(int seed)
        {
            string data = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "briteno-seed-" + Guid.NewGuid().ToString("N"))).FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"))) File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(data, "gametable.json"), File.ReadAllText(Path.Combine(data, "gametable.json")).Replace("\"Seed\": null", "\"Seed\": " + seed));
            return data;
        }

        /// <summary>A first start, the language kept, and the account logged in.</summary>
        public static AppHarness LoggedIn(string user, string password, string serverData = null)
        {
            var app = new AppHarness(serverData: serverData);
            app.Launch();
            app.Run("tap lblConfirm");
            app.Run("type txt_UserName " + user);
            app.Run("type txt_Password " + password);
            app.Run("tap Btn_Login");
            Assert.True(SpinWait.SpinUntil(() => App.objMainUserViewModel.UserId == app.Server.FindAccount(user).UserId, TimeSpan.FromSeconds(20)));
            // A real-money account is greeted by the notification banners; the player closes them.
            if (!app.Server.FindAccount(user).IsPlayMoney && app.ShowUntil("popup NotificationBaners").StartsWith("popup NotificationBaners"))
            {
                app.Run("tap ImgClosePopup");
            }
            Assert.StartsWith("MainTabPage", app.ShowUntil("MainTabPage"));
            return app;
        }

        /// <summary>Shows the screen until it holds the text (network replies arrive after a command returns).</summary>
        public string ShowUntil(string text, int timeoutMs = 20000)
        {
            string screen = "";
            for (DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs); DateTime.UtcNow <= deadline; )
            {
                screen = Run("show");
                if (screen.Contains(text))
                {
                    return screen;
                }
                Thread.Sleep(100);
            }
            return screen;
        }

        public void Dispose()
        {
            Phone?.Dispose();
            // The phone ends the app's process; here the session's socket is closed by hand.
            App.objMainUserViewModel?.CloseSocketConnection();
            Server?.Dispose();
            try { Directory.Delete(DataDirectory, true); } catch (IOException) { }
        }
    }
}
