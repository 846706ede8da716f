using System;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Home;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.Home
{
    /// <summary>
    /// Quick play from the side menu: Play Now sits the player at the table QuickPlayNow picks, the lobby button
    /// opens the cash lobby. The club commands of HomePageViewModel have no page here (see README).
    /// </summary>
    public class QuickPlayPopup : PopupPage
    {
        readonly HomePageViewModel vm = new HomePageViewModel();

        public QuickPlayPopup()
        {
            BackgroundColor = Color.FromHex("#9907080A");
            vm.OpenGameLobby = async () =>
            {
                await PopupNavigation.Instance.RemovePageAsync(this);
                MessagingCenter.Send<App>(Application.Current as App, "SETCASHGAMEPAGE");
            };
            Button BtnPlayNow = new Button { StyleId = "BtnPlayNow", Text = App.translateExtension.TranslateTextValue("lblQuickPlay") };
            BtnPlayNow.Clicked += OnPlayNow;
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    BtnPlayNow,
                    new Button { StyleId = "BtnOpenLobby", Text = App.translateExtension.TranslateTextValue("lblLobby"), Command = vm.OpenLobby }
                }
            };
        }

        async void OnPlayNow(object sender, EventArgs e)
        {
            try
            {
                Table ObjTable = await vm.GetPlayNowData();
                if (string.IsNullOrEmpty(ObjTable?.tableid))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgNoQuickPlayTable"));
                    return;
                }
                await OpenTable(this, ObjTable);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error QuickPlayPopup-OnPlayNow " + ex.Message);
            }
        }

        /// <summary>
        /// Closes the popup and opens the table in the game tab as a lobby table is opened. The answer names no table
        /// server, so the table is looked for on the lobby server.
        /// </summary>
        internal static async Task OpenTable(PopupPage popup, Table ObjTable)
        {
            await PopupNavigation.Instance.RemovePageAsync(popup);
            ModCommon.SetTableServer(ObjTable.GameID, SettingsImplementationChanges.LobbyServer);
            ModCommon.ImplemultiTable.NotifyMultiGameTableControl(ObjTable);
            MessagingCenter.Send<App, bool>((App)Application.Current, "ShowTableGameTable", true);
        }
    }
}
