using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.Models;
using Rg.Plugins.Popup.Services;

namespace BriteNo.Views.Profile
{
    public partial class GameSettingPopupPage : PopupPage
    {
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears the open flag whenever the popup leaves the screen, whether closed by code or
            // by the back button.
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled, so the default back behavior runs.
            return false;
        }
    }
}
