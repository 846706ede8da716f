/*
 * Builds the side menu in code as a fixed column of six icon-and-label rows, each wired through
 * MenuItem to its tap handler. Every handler first raises OnMenuClicked(false) so the hosting page
 * hides the menu, and only then acts. The dashboard, hand history and profile rows send a
 * MessagingCenter message from the App for a subscriber to open the page. Quick play, home games
 * and logout push a popup from inside a main-thread callback. Every error is traced and then
 * swallowed.
 */
using System;
using BriteNo.UtilityClasses;
using BriteNo.Views.Home;
using BriteNo.Views.Profile;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.Menu
{
    /// <summary>
    /// The real-money players' side menu of the lobby tabs: the cashier's dashboard, quick play, home games, the hand replayer,
    /// the profile and logout. Each choice closes the menu through OnMenuClicked(false).
    /// </summary>
    public class MenuOption : ContentView
    {
        /// <summary>
        /// Null when no page subscribes; the ?. calls let every handler still send its message or
        /// push its popup in that case.
        /// </summary>
        public event GlobalMenunDelegate OnMenuClicked;

        public MenuOption()
        {
            // The quick-play and home-game lambdas build a new popup on every tap, so each opening
            // gets a fresh view model and empty fields.
            Content = new StackLayout
            {
                WidthRequest = 220,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    MenuItem("MenuDashboard", "icon_dashboard", "lblDashboard", OnDashboardClick),
                    MenuItem("MenuQuickPlay", "icon_quickplay", "lblQuickPlay", (s, e) => OpenPopup(new QuickPlayPopup())),
                    MenuItem("MenuHomeGame", "icon_homegame", "lblHomeGame", (s, e) => OpenPopup(new HomeGamesPopup())),
                    MenuItem("MenuHandHistory", "icon_handhistory", "lblHandHistory", OnHandHistoryClick),
                    MenuItem("MenuProfile", "icon_profile", "TabProfile", OnProfileClick),
                    MenuItem("MenuLogout", "icon_logout", "lbllogout1", OnLogoutClick)
                }
            };
        }

        /// <summary>
        /// The whole row is the tap target because the recognizer sits on the StackLayout, not on
        /// the image or the label. The label text is translated once, when the menu is built, and
        /// name becomes the row's StyleId.
        /// </summary>
        View MenuItem(string name, string icon, string textKey, EventHandler tapped)
        {
            StackLayout item = new StackLayout
            {
                StyleId = name,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10),
                Children =
                {
                    new Image { Source = icon, HeightRequest = 35, WidthRequest = 35 },
                    new Label { Text = App.translateExtension.TranslateTextValue(textKey), TextColor = Color.White, FontSize = 15, VerticalOptions = LayoutOptions.Center }
                }
            };
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            item.GestureRecognizers.Add(tap);
            return item;
        }

        void OnDashboardClick(object sender, EventArgs args)
        {
            try
            {
                // The menu is hidden before the message is sent, so it is already closed when the
                // subscriber switches pages.
                OnMenuClicked?.Invoke(false);
                MessagingCenter.Send<App>(Application.Current as App, "OpenCashierPage");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MenuOption-OnDashboardClick " + ex.Message);
            }
        }

        void OnHandHistoryClick(object sender, EventArgs args)
        {
            try
            {
                OnMenuClicked?.Invoke(false);
                MessagingCenter.Send<App, string[]>(Application.Current as App, "OPENVISUALIZERFILTER", new[] { "0" });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MenuOption-OnHandHistoryClick " + ex.Message);
            }
        }

        void OnProfileClick(object sender, EventArgs args)
        {
            try
            {
                OnMenuClicked?.Invoke(false);
                MessagingCenter.Send<App>(Application.Current as App, "SETPROFILEPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MenuOption-OnProfileClick " + ex.Message);
            }
        }

        /// <summary>
        /// The work is queued on the main thread, so OpenPopup returns before the popup appears.
        /// The menu-hide is raised inside the queued action, right before the push.
        /// </summary>
        void OpenPopup(Rg.Plugins.Popup.Pages.PopupPage popup)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    OnMenuClicked?.Invoke(false);
                    await PopupNavigation.Instance.PushAsync(popup);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MenuOption-OpenPopup " + ex.Message);
                }
            });
        }

        /// <summary>
        /// This does not log the player out itself; it only opens SwitchAccountPopup with "LOGOUT"
        /// as its argument.
        /// </summary>
        void OnLogoutClick(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    OnMenuClicked?.Invoke(false);
                    await PopupNavigation.Instance.PushAsync(new SwitchAccountPopup("LOGOUT"));
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MenuOption-OnLogoutClick " + ex.Message);
                }
            });
        }
    }
}
