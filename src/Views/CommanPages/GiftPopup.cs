/*
 * Shows a web page under a title in a popup over the current screen, with a close icon at the top
 * right. The constructor builds the header, the icon and a WebView that loads PageURL, and wires
 * the icon's tap to OnBtnClosePopup. That handler takes this popup off the Rg.Plugins popup stack
 * and logs any exception instead of letting it escape.
 */
using System;
using System.Linq;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>The rewards page (GetRewards' title and link) over the screen, with a close button.</summary>
    public class GiftPopup : PopupPage
    {
        public GiftPopup(string Title, string PageURL)
        {
            // Tapping the dimmed background does not dismiss the popup, so the close icon is the
            // way out offered here.
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Image ImgClosePopup = new Image { StyleId = "ImgClosePopup", Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 32, HeightRequest = 32, HorizontalOptions = LayoutOptions.End };
            TapGestureRecognizer tapClose = new TapGestureRecognizer();
            tapClose.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(tapClose);
            // Children stack top to bottom: the centred title, the close icon pushed to the right,
            // and the web view taking the remaining height.
            Content = new StackLayout
            {
                Margin = new Thickness(10, 40),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = Title, Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    ImgClosePopup,
                    new WebView { StyleId = "ObjWebView", Source = PageURL, VerticalOptions = LayoutOptions.FillAndExpand }
                }
            };
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Checking membership first means a tap after the page has already left the stack
                // does nothing.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GiftPopup-OnBtnClosePopup " + ex.Message);
            }
        }
    }
}
