/*
 * A spinner with a translated "loading table" message over a dimmed screen. Neither a tap outside
 * nor the back button closes it, so the code that pushed it must also remove it. IsPageOpen is
 * cleared when it disappears.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>The loader over the screen while a game table opens (ModCommon.ShowGamePageLoading / ClosePopupPage).</summary>
    public class GamePageLoadingPopup : PopupPage
    {
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen { get; set; }

        public GamePageLoadingPopup()
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new ActivityIndicator { StyleId = "Loader", IsRunning = true, Color = Color.White },
                    new Label { StyleId = "lblMessage", Text = App.translateExtension.TranslateTextValue("lblLoadingTable"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center }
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
            // Always true, so the back press is swallowed while the table loads.
            return true;
        }
    }
}
