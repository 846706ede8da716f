using System;
using BriteNo.Models;
using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>
    /// The payment gateway's web view: it opens the gateway's page (objPayGatewayDetails.Param4) and hands what the page
    /// reports ("TransID|txn|order|hash", then "success|…" or "failure|…") to the action registered by the page.
    /// On Android the renderer posts the form and bridges the page's PayUMoney object; elsewhere the page reports by
    /// navigating to "payumoney:" + the text.
    /// </summary>
    public class HybridWebView : WebView
    {
        Action<string> action;
        PayGatewayDetails _objPayGatewayDetails;

        public string hash_string { get; set; }

        public PayGatewayDetails objPayGatewayDetails
        {
            get { return _objPayGatewayDetails; }
            set
            {
                _objPayGatewayDetails = value;
                if (!string.IsNullOrEmpty(value?.Param4)) Source = value.Param4;
            }
        }

        public HybridWebView()
        {
            Navigating += (s, e) =>
            {
                if (e.Url != null && e.Url.StartsWith("payumoney:", StringComparison.OrdinalIgnoreCase))
                {
                    e.Cancel = true;
                    InvokeAction(Uri.UnescapeDataString(e.Url.Substring(10)));
                }
            };
        }

        public void RegisterAction(Action<string> callback) => action = callback;

        public void InvokeAction(string data)
        {
            if (action == null || data == null) return;
            action.Invoke(data);
        }
    }
}
