/*
 * Shows a Yes/No alert and writes the answer into the shared static
 * Androidyesnoviewmodel.IsYesNoClick. The flag is reset to false when the popup is built. Each
 * answer path goes through Answer: the back button counts as No. Answer stores the choice, removes
 * the popup and then clears IsPageOpen.
 */
using System.Linq;
using BriteNo.ViewModels.Common;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CustomAlerts
{
    /// <summary>An alert with a title, a message and Yes/No; the answer goes to Androidyesnoviewmodel.IsYesNoClick and IsPageOpen turns false once answered.</summary>
    public class AlertPopup : PopupPage
    {
        /// <summary>
        /// A public field, cleared only in Answer after the popup has been removed.
        /// </summary>
        public bool IsPageOpen;

        public AlertPopup((string Message, string Title) Text)
        {
            CloseWhenBackgroundIsClicked = false;
            // Building a new alert resets the shared flag, so an earlier Yes is not read as this
            // alert's answer.
            Androidyesnoviewmodel.IsYesNoClick = false;
            var yes = new Button { Text = App.translateExtension.TranslateTextValue("lblPaymentPopupCloseYes"), StyleId = "BtnAlertYes" };
            var no = new Button { Text = App.translateExtension.TranslateTextValue("lblPaymentPopupCloseNo"), StyleId = "BtnAlertNo" };
            yes.Clicked += (s, e) => Answer(true);
            no.Clicked += (s, e) => Answer(false);
            Content = new Frame
            {
                BackgroundColor = Color.FromHex("#2C2D2E"), VerticalOptions = LayoutOptions.Center, Margin = new Thickness(30),
                Content = new StackLayout
                {
                    Children =
                    {
                        new Label { StyleId = "lblAlertTitle", Text = Text.Title, TextColor = Color.White, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center },
                        new Label { StyleId = "lblAlertMsg", Text = Text.Message, TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center },
                        new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { yes, no } }
                    }
                }
            };
        }

        async void Answer(bool Yes)
        {
            // The flag is set before the removal is awaited, so it already holds the answer when
            // IsPageOpen turns false.
            Androidyesnoviewmodel.IsYesNoClick = Yes;
            if (PopupNavigation.Instance.PopupStack.Contains(this)) await PopupNavigation.Instance.RemovePageAsync(this);
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Back counts as No, and returning true stops the system back action.
            Answer(false);
            return true;
        }
    }
}
