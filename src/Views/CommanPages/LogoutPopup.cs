/*
 * Tells the user the session has ended and offers one OK button, which shuts the app down. The
 * constructor shows the translated logout header and the text passed in as CallFrom. OnBtnOK
 * unsubscribes messages, closes the socket connection and asks the platform service to close the
 * application. Background taps and the back button are ignored, so OK is the only exit.
 */
using System;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>
    /// The server ended the session ("ShowLogoutPage" with its reason, e.g. a login from another device):
    /// shows why, and OK closes the app.
    /// </summary>
    public class LogoutPopup : PopupPage
    {
        /// <summary>
        /// CallFrom is displayed as given as the message body and is not passed through
        /// translation.
        /// </summary>
        public LogoutPopup(string CallFrom)
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Button BtnOK = new Button { StyleId = "BtnOK", Text = App.translateExtension.TranslateTextValue("lblOK") };
            BtnOK.Clicked += OnBtnOK;
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue("lbllogout"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    new Label { StyleId = "lblMessage", Text = CallFrom, Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalTextAlignment = TextAlignment.Center },
                    BtnOK
                }
            };
        }

        void OnBtnOK(object sender, EventArgs args)
        {
            // The steps run in order, and an exception in any of them is logged and skips the
            // rest, so the app can stay open.
            try
            {
                ModCommon.UnsubscribeMessage();
                App.objMainUserViewModel.CloseSocketConnection();
                // With no ICloseApplication registered, the null-conditional call does nothing and
                // the popup remains on screen.
                DependencyService.Get<Models.ICloseApplication>()?.closeApplication();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LogoutPopup-OnBtnOK " + ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Back is consumed so the user cannot return to the app behind the notice.
            return true;
        }
    }
}
