using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xunit;

namespace BriteNo.Tests
{
    /// <summary>The cash-game lobby page (NewGameLobby), opened over the session as the lobby shell will open it.</summary>
    [Collection("LobbyFilters")]
    public class NewGameLobbyTests
    {
        static AppHarness LobbyOpen()
        {
            var app = new AppHarness();
            app.Launch();
            app.Run("tap lblConfirm");
            app.Run("type txt_UserName player1");
            app.Run("type txt_Password pass123");
            app.Run("tap Btn_Login");
            Assert.True(System.Threading.SpinWait.SpinUntil(() => App.objMainUserViewModel.UserId == 101, TimeSpan.FromSeconds(10)));
            LobbyFilters.GameType = "AT";
            LobbyFilters.SetGameType();
            app.Phone.Loop.Post(() => Application.Current.MainPage.Navigation.PushModalAsync(new Views.Lobby.NewGameLobby()));
            app.ShowUntil("Istanbul");
            return app;
        }

        [Fact]
        public void TheFilterPanelSendsItsChecksAndResetClearsThem()
        {
            using var app = LobbyOpen();
            app.Run("tap BtnFilterGames");
            app.Run("tap DownLimit");
            app.Run("tap RB_PotLimitImage");
            app.Run("tap BtnApplyFilters");
            Assert.True(app.Server.WaitForReceived(l => l.Contains("GetRingGameTablesNew") && l.Contains("\"Limit\":[\"PL\"]"), TimeSpan.FromSeconds(10)));
            string screen = app.ShowUntil("Bodrum");
            Assert.DoesNotContain("Istanbul", screen);

            app.Run("tap BtnFilterGames");
            app.Run("tap BtnResetFilters");
            Assert.Contains("Istanbul", app.ShowUntil("Istanbul"));
            Assert.Empty(LobbyFilters.l_LimitType);
        }

        [Fact]
        public void AProtectedTableOpensOnlyWithItsPassword()
        {
            using var app = LobbyOpen();
            ModelLobbyData opened = null;
            // The lobby shell (MainTabPage) makes the channel to MultiGameTable; here the test listens on it.
            ModCommon.ImplemultiTable = new Views.Lobby.ObjInvokeGameTable();
            ModCommon.ImplemultiTable.UpdateMultiTable += table => opened = table;
            app.Run("tap Antalya");
            Assert.Contains("PasswordProtectedPanel", app.ShowUntil("PasswordProtectedPanel"));
            app.Run("type Password vip123");
            app.Run("tap ImgOK");
            Assert.True(System.Threading.SpinWait.SpinUntil(() => opened != null, TimeSpan.FromSeconds(10)));
            Assert.Equal("Antalya", opened.TableName);
        }
    }
}
