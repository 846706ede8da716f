/*
 * Tells the user that a location-checked table can't be opened. The message key depends on
 * IsPermissionDenied: permission denied, otherwise location off. OK removes the popup. When
 * IsBlocking is set, neither a tap outside nor the back button closes it.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.CommanPages
{
    /// <summary>
    /// A location-checked (real-money) table can't be opened: either the app's location permission was
    /// denied (IsPermissionDenied) or the device's location is off. When IsBlocking the popup can only
    /// be left through its OK button, not the back button.
    /// </summary>
    public class GPSPopup : PopupPage
    {
        readonly bool _IsBlocking;

        public GPSPopup(bool IsPermissionDenied, bool IsBlocking)
        {
            _IsBlocking = IsBlocking;
            // Outside taps close the popup only when it is not blocking.
            CloseWhenBackgroundIsClicked = !IsBlocking;
            BackgroundColor = Color.FromHex("#9907080A");
            var ok = new Button { StyleId = "btnGPSOk", Text = App.translateExtension.TranslateTextValue("lblOK") };
            ok.Clicked += OnOkClicked;
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                Padding = new Thickness(10),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue("lblNotice"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    new Label { StyleId = "lblMessage", Text = App.translateExtension.TranslateTextValue(IsPermissionDenied ? "lblGPSPermissionDenied" : "lblGPSOff"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalTextAlignment = TextAlignment.Center },
                    ok
                }
            };
        }

        async void OnOkClicked(object sender, EventArgs e)
        {
            try
            {
                // Removes the page only while it is on the popup stack, so a second tap does
                // nothing.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                    await PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GPSPopup-OnOkClicked " + ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Blocking returns true and swallows the press. Otherwise the base handling decides,
            // e.g. GPSPopup(true, false) falls back to base.OnBackButtonPressed().
            return _IsBlocking || base.OnBackButtonPressed();
        }
    }
}
