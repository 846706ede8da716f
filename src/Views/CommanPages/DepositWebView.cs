using System.Linq;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>The deposit's payment page (the gateway's address for the order) in a popup with a close button.</summary>
    public class DepositWebView : PopupPage
    {
        public DepositWebView(string PageName, string Url)
        {
            App.IsOpenDepositWebview = true;
            App.IsOpenPaymentGatewayPopup = true;
            var close = new Button { Text = App.translateExtension.TranslateTextValue("LblCancel"), StyleId = "BtnCloseDeposit" };
            close.Clicked += async (s, e) => { if (PopupNavigation.Instance.PopupStack.Contains(this)) await PopupNavigation.Instance.RemovePageAsync(this); };
            Content = new Grid
            {
                BackgroundColor = Color.FromHex("#1D1D1D"),
                RowDefinitions = { new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = 50 } },
                Children = { new WebView { StyleId = PageName, Source = Url } }
            };
            ((Grid)Content).Children.Add(close, 0, 1);
            ModCommon.TraceLog("DepositWebView " + Url);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.IsOpenDepositWebview = false;
            App.IsOpenPaymentGatewayPopup = false;
            App.PaymentType = "";
        }
    }
}
