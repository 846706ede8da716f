/*
 * Hosts NormalWebView in a native Android WebView and lets page script call back into C# through a
 * JavaScript interface named jsBridge. OnElementChanged builds the native view once. For an
 * element being replaced, it removes the bridge and cleans the element up. For a new element, it
 * binds a JSBridgeNormal and loads the element's Uri.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Webkit;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using BriteNo.Droid.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NormalWebView), typeof(NormalWebViewRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NormalWebViewRenderer : ViewRenderer<BriteNo.NativeControls.NormalWebView, Android.Webkit.WebView>
    {
        /// <summary>
        /// Defines invokeCSharpAction in the page, which forwards its argument to
        /// jsBridge.invokeAction; the name jsBridge must match the one passed to
        /// AddJavascriptInterface.
        /// </summary>
        private const string JavascriptFunction = "function invokeCSharpAction(data){jsBridge.invokeAction(data);}";
        private Context _context;

        public NormalWebViewRenderer(Context context) : base(context)
        {
            _context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<BriteNo.NativeControls.NormalWebView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                var webView = new Android.Webkit.WebView(_context);
                webView.SetWebChromeClient(new global::Android.Webkit.WebChromeClient());
                webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                // A null Uri loads an empty string.
                webView.LoadUrl(Element.Uri ?? "");
                webView.Settings.JavaScriptEnabled = true;
                webView.SetWebViewClient(new JavascriptWebViewClient($"javascript: {JavascriptFunction}"));
                SetNativeControl(webView);
            }

            // The old bridge is removed before the new one is added under the same name, so script
            // only reaches the bridge of the current element.
            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
                var hybridWebView = e.OldElement as BriteNo.NativeControls.NormalWebView;
                hybridWebView.Cleanup();
            }

            if (e.NewElement != null)
            {
                Control.AddJavascriptInterface(new JSBridgeNormal(this), "jsBridge");
                Control.SetWebChromeClient(new global::Android.Webkit.WebChromeClient());
                Control.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                Control.Settings.JavaScriptEnabled = true;
                Control.SetWebViewClient(new JavascriptWebViewClient($"javascript: {JavascriptFunction}"));
                Control.LoadUrl(Element.Uri ?? "");
            }
        }
    }
}
