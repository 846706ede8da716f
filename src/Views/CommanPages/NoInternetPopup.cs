/*
 * Shows a blocking notice with a translated header, a no-internet message and a running spinner.
 * It has no button, ignores background taps and consumes the back button, so it closes only when
 * code removes it. IsPageOpen is cleared when it disappears.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>
    /// Over the lobby while the lobby connection is gone; MainLobby takes it away when the session is
    /// back. The back button does nothing meanwhile.
    /// </summary>
    public class NoInternetPopup : PopupPage
    {
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen { get; set; }

        public NoInternetPopup()
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue("lblNotice"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    new Label { StyleId = "lblMessage", Text = App.translateExtension.TranslateTextValue("lblNoInternet"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalTextAlignment = TextAlignment.Center },
                    new ActivityIndicator { IsRunning = true, Color = Color.White }
                }
            };
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // True swallows the back press while the notice is up.
            return true;
        }
    }
}
