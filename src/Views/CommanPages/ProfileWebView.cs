/*
 * Opens a page of the site in a popup, titled with the translation of PageName and closed with an
 * icon. The page URL comes from the API base URL with "/api/" swapped for "/pages/", followed by
 * PageName. For example, a base ending in ".../api/" and the name "Privacy" give
 * ".../pages/Privacy".
 */
using System;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>
    /// A page of the game's web site (terms of service, fair gaming, privacy policy) over the screen,
    /// with a close button.
    /// </summary>
    public class ProfileWebView : PopupPage
    {
        /// <summary>
        /// Public, so code holding the popup can reach the web view, for example to read or change
        /// its source.
        /// </summary>
        public WebView ObjWebView;

        public ProfileWebView(string PageName)
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Image ImgClosePopup = new Image { StyleId = "ImgClosePopup", Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 32, HeightRequest = 32, HorizontalOptions = LayoutOptions.End };
            TapGestureRecognizer tapClose = new TapGestureRecognizer();
            tapClose.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(tapClose);
            // Only the first-level replacement matters here: every "/api/" in the base is
            // replaced, then PageName is appended without a separator, so the base must end in
            // "/api/".
            ObjWebView = new WebView { StyleId = "ObjWebView", Source = ModCommon.BaseURL.Replace("/api/", "/pages/") + PageName, VerticalOptions = LayoutOptions.FillAndExpand };
            Content = new StackLayout
            {
                Margin = new Thickness(10, 40),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue(PageName), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    ImgClosePopup,
                    ObjWebView
                }
            };
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // This closes by popping whatever is on top of the popup stack when the stack is
                // non-empty, not by removing this page by reference.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfileWebView-OnBtnClosePopup " + ex.Message);
            }
        }
    }
}
