/*
 * Asks the user to update the app. With CallFrom "FORCE", the Later button is hidden and the back
 * button does nothing. Update opens the download page, built from the API base URL with "/api/"
 * changed to "/pages/" plus "AppDownload". After that it closes the whole app when forced, and
 * otherwise only this popup. ClosePopup removes the page only while it is still on the popup
 * stack.
 */
using System;
using System.Linq;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>
    /// A newer version of the app is out ("UpdateAppVesion"): Update opens its download page. A "FORCE"
    /// update has no Later: the old version then closes.
    /// </summary>
    public class UpdateAppVersion : PopupPage
    {
        /// <summary>
        /// Kept so the Update handler and the back button can tell a forced update from an optional
        /// one.
        /// </summary>
        readonly string CallFrom;

        public UpdateAppVersion(string CallFrom)
        {
            this.CallFrom = CallFrom;
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Button BtnUpdate = new Button { StyleId = "BtnUpdate", Text = App.translateExtension.TranslateTextValue("lblUpdate") };
            BtnUpdate.Clicked += OnBtnUpdate;
            // Any value other than exactly "FORCE", including null, shows Later.
            Button BtnLater = new Button { StyleId = "BtnLater", Text = App.translateExtension.TranslateTextValue("lblLater"), IsVisible = CallFrom != "FORCE" };
            BtnLater.Clicked += (sender, e) => ClosePopup();
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue("lblNotice"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    new Label { StyleId = "lblMessage", Text = App.translateExtension.TranslateTextValue("lblUpdateAppMessage"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalTextAlignment = TextAlignment.Center },
                    new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center, Children = { BtnUpdate, BtnLater } }
                }
            };
        }

        void OnBtnUpdate(object sender, EventArgs args)
        {
            try
            {
                // The download page is opened first, so the browser request goes out before the
                // app closes; if building the Uri throws, the error is logged and nothing closes.
                Device.OpenUri(new Uri(ModCommon.BaseURL.Replace("/api/", "/pages/") + "AppDownload"));
                if (CallFrom == "FORCE")
                {
                    // If no ICloseApplication is registered, nothing happens and the popup stays,
                    // so the user can tap Update again.
                    DependencyService.Get<Models.ICloseApplication>()?.closeApplication();
                }
                else
                {
                    ClosePopup();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error UpdateAppVersion-OnBtnUpdate " + ex.Message);
            }
        }

        void ClosePopup()
        {
            if (PopupNavigation.Instance.PopupStack.Contains(this))
            {
                PopupNavigation.Instance.RemovePageAsync(this);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // A forced update ignores back; returning true in both cases keeps back from reaching
            // the page underneath.
            if (CallFrom != "FORCE")
            {
                ClosePopup();
            }
            return true;
        }
    }
}
