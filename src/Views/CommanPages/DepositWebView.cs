/*
 * Shows the gateway's payment page in a HybridWebView over a Cancel row and sets two App flags
 * while the popup is up. Messages from the page's bridge are split on '|'. A "TransID" message
 * forwards its ids to "UpdateTransaction". "success" in any letter case removes the popup and then
 * raises PaymentSuccess. Cancel only raises PopupClose and leaves removal to the subscriber.
 * OnDisappearing clears the flags and App.PaymentType.
 */
using System.Linq;
using BriteNo.UtilityClasses;
using BriteNo.Models;
using BriteNo.NativeControls;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.WebCall;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>The deposit's payment page (the gateway's address for the order) in a popup with a close button (PopupClose asks first).
    /// The page's bridge reports "TransID|txn|order|hash" (sent to UpdateTransaction), then "success|…" (PaymentSuccess, the popup closes).</summary>
    public class DepositWebView : PopupPage
    {
        public event PopupCloseDelegate PopupClose, PaymentSuccess;

        public DepositWebView(string PageName, string Url)
        {
            App.IsOpenDepositWebview = true;
            App.IsOpenPaymentGatewayPopup = true;
            var close = new Button { Text = App.translateExtension.TranslateTextValue("LblCancel"), StyleId = "BtnCloseDeposit" };
            // Cancel does not remove the page itself; with no subscriber it does nothing.
            close.Clicked += (s, e) => PopupClose?.Invoke();
            // The gateway address travels to the web view as Param4 of PayGatewayDetails.
            var web = new HybridWebView { StyleId = PageName, objPayGatewayDetails = new PayGatewayDetails { Param4 = Url } };
            web.RegisterAction(async data =>
            {
                // Example: "TransID|T1|O9|H7" gives TxnId "T1", OrderId "O9", hash "H7"; a TransID
                // message needs all four fields.
                string[] r = data.Split('|');
                if (r[0] == "TransID") await WebServiceCall.GetDataFromAPI("UpdateTransaction", new UpdatePayUTxnid { OrderId = r[2], TxnId = r[1], hash = r[3] });
                else if (r[0].ToLower() == "success" && PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    // Removal is awaited before PaymentSuccess is raised; a success message after
                    // the popup has left the stack does nothing.
                    await PopupNavigation.Instance.RemovePageAsync(this);
                    PaymentSuccess?.Invoke();
                }
            });
            Content = new Grid
            {
                BackgroundColor = Color.FromHex("#1D1D1D"),
                RowDefinitions = { new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = 50 } },
                Children = { web }
            };
            ((Grid)Content).Children.Add(close, 0, 1);
            ModCommon.TraceLog("DepositWebView " + Url);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The flags and PaymentType are reset whenever the page disappears, however it was
            // closed.
            App.IsOpenDepositWebview = false;
            App.IsOpenPaymentGatewayPopup = false;
            App.PaymentType = "";
        }
    }
}
