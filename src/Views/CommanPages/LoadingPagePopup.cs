/*
 * Shows a full-screen spinner popup that cannot be dismissed by the back button or by tapping the
 * background. IsPageOpen is cleared when the popup disappears.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>A loader over the screen between "AddLoadingPage" and "RemoveLoadingPage".</summary>
    public class LoadingPagePopup : PopupPage
    {
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen { get; set; }

        public LoadingPagePopup()
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Content = new ActivityIndicator { StyleId = "Loader", IsRunning = true, Color = Color.White, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the loader stays until code removes it.
            return true;
        }
    }
}
