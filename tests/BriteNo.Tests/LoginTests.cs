/*
 * Covers the login page: a wrong password, an empty password, and registering then logging in.
 * StartAtLoginPage launches a new harness and taps lblConfirm to reach the login fields; the
 * calling test owns and disposes it.
 */
using System;
using Xunit;

namespace BriteNo.Tests
{
    public class LoginTests
    {
        static AppHarness StartAtLoginPage()
        {
            var app = new AppHarness();
            app.Launch();
            app.Run("tap lblConfirm");
            return app;
        }

        [Fact]
        public void AWrongPasswordStaysOnTheLoginPageWithTheServersMessage()
        {
            using var app = StartAtLoginPage();
            app.Run("type txt_UserName player1");
            app.Run("type txt_Password wrong1");
            app.Run("tap Btn_Login");
            string screen = app.ShowUntil("Invalid user name or password.");
            Assert.Contains("LoginPage", screen);
            Assert.Contains("Invalid user name or password.", screen);
        }

        [Fact]
        public void AnEmptyPasswordIsRefusedBeforeAnythingIsSent()
        {
            using var app = StartAtLoginPage();
            app.Run("type txt_UserName player1");
            app.Run("tap Btn_Login");
            Assert.Contains("Please enter your username and password.", app.Run("show"));
            // No PLAYERLOGIN line in Received shows that the empty-password check runs in the app
            // before any request.
            Assert.DoesNotContain(app.Server.Received, line => line.Contains("PLAYERLOGIN"));
        }

        [Fact]
        public void ANewAccountRegistersAndLogsIn()
        {
            using var app = StartAtLoginPage();
            app.Run("tap lblRegister");
            Assert.Contains("IPhoneRegister", app.Run("show"));
            app.Run("type Email newplayer");
            app.Run("type txt_Password secret7");
            app.Run("tap AcceptBtn");
            app.Run("tap Btn_RegisterUser");
            // Registration returns to the login page, and the server must already hold the account
            // before it is used.
            Assert.StartsWith("NavigationPage > LoginPage", app.ShowUntil("NavigationPage > LoginPage"));
            Assert.NotNull(app.Server.FindAccount("newplayer"));

            app.Run("type txt_UserName newplayer");
            app.Run("type txt_Password secret7");
            app.Run("tap Btn_Login");
            // The login line carries the user name and password tab-separated, exactly as typed.
            Assert.True(app.Server.WaitForReceived(line => line.StartsWith("LOBBY - PLAYERLOGIN\tnewplayer\tsecret7"), TimeSpan.FromSeconds(10)));
            // The session's UserId is polled until it equals the id the server gave the new
            // account.
            Assert.True(SpinUntil(() => App.objMainUserViewModel.UserId == app.Server.FindAccount("newplayer").UserId));
        }

        /// <summary>
        /// Shared ten-second bound. SpinUntil returns false on timeout, and the calling assertion
        /// then fails.
        /// </summary>
        static bool SpinUntil(Func<bool> condition) => System.Threading.SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10));
    }
}
