/*
 * Asks on the home tab whether to leave the app. Yes disables itself and awaits the server logout,
 * then unsubscribes ModCommon's messages, closes the socket connection and asks the platform's
 * ICloseApplication service to close the app, in that order. No and the back button only remove
 * the popup, and tapping outside does nothing. IsPageOpen is cleared when the popup disappears.
 */
using System;
using System.Linq;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>Back on the home tab: asks whether to log out and close the app.</summary>
    public class CloseApplicationPopup : PopupPage
    {
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen { get; set; }

        public CloseApplicationPopup()
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Button BtnYes = new Button { StyleId = "BtnYes", Text = App.translateExtension.TranslateTextValue("lblYes") };
            BtnYes.Clicked += OnBtnYes;
            Button BtnNo = new Button { StyleId = "BtnNo", Text = App.translateExtension.TranslateTextValue("lblNo") };
            BtnNo.Clicked += (sender, e) => ClosePopup();
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue("lblNotice"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    new Label { StyleId = "lblMessage", Text = App.translateExtension.TranslateTextValue("AlertMessage"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalTextAlignment = TextAlignment.Center },
                    new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { BtnYes, BtnNo } }
                }
            };
        }

        async void OnBtnYes(object sender, EventArgs args)
        {
            try
            {
                ((Button)sender).IsEnabled = false;
                // Messages are unsubscribed and the socket closed only after SendLogout completes.
                await App.objMainUserViewModel.SendLogout();
                ModCommon.UnsubscribeMessage();
                App.objMainUserViewModel.CloseSocketConnection();
                // If no ICloseApplication service is registered, nothing closes and the popup
                // stays with Yes disabled.
                DependencyService.Get<Models.ICloseApplication>()?.closeApplication();
            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps, and Yes stays disabled.
                ModCommon.TraceLog("Error CloseApplicationPopup-OnBtnYes " + ex.Message);
            }
        }

        void ClosePopup()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CloseApplicationPopup-ClosePopup " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        /// <summary>
        /// Returning true consumes the back press so it does not reach the pages underneath; the
        /// popup is removed instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            ClosePopup();
            return true;
        }
    }
}
