/*
 * A reusable yes/no popup. Yes awaits the popup's removal and then awaits the PopupClose handlers;
 * No and the back button only remove it. Callers subscribe to PopupClose before pushing the page.
 * IsPageOpen is cleared when it disappears.
 */
using System.Linq;
using System;
using BriteNo.UtilityClasses;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>"Are you sure?" with Yes and No; PopupClose is raised when the player says yes.</summary>
    public class ConfirmationPage : PopupPage
    {
        public bool IsPageOpen;
        /// <summary>
        /// Invoking a multicast delegate returns only the last handler's Task, so with several
        /// subscribers only the last one is awaited.
        /// </summary>
        public event PopupCloseDelegate PopupClose;

        public ConfirmationPage()
        {
            CloseWhenBackgroundIsClicked = false;
            var yes = new Button { Text = App.translateExtension.TranslateTextValue("lblYes"), StyleId = "BtnYes" };
            var no = new Button { Text = App.translateExtension.TranslateTextValue("lblNo"), StyleId = "BtnNo" };
            yes.Clicked += async (s, e) =>
            {
                try
                {
                    // The popup is off the stack before any handler runs.
                    await ClosePopup();
                    // Without subscribers Yes only closes the popup.
                    if (PopupClose != null) await PopupClose();
                }
                catch (Exception ex)
                {
                    // Errors from the removal or from the awaited handler end here; the popup may
                    // already be gone.
                    ModCommon.TraceLog("Error ConfirmationPage-OnYes " + ex.Message);
                }
            };
            no.Clicked += async (s, e) => await ClosePopup();
            Content = new Frame
            {
                BackgroundColor = Color.FromHex("#2C2D2E"), VerticalOptions = LayoutOptions.Center, Margin = new Thickness(30),
                Content = new StackLayout
                {
                    Children =
                    {
                        new Label { StyleId = "lblConfirmMsg", Text = App.translateExtension.TranslateTextValue("lblConfirmMsg"), TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center },
                        new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { yes, no } }
                    }
                }
            };
        }

        async System.Threading.Tasks.Task ClosePopup()
        {
            if (PopupNavigation.Instance.PopupStack.Contains(this)) await PopupNavigation.Instance.RemovePageAsync(this);
        }

        protected override bool OnBackButtonPressed()
        {
            // The removal is started but not awaited, because this override is synchronous; true
            // consumes the back press.
            _ = ClosePopup();
            return true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
