/*
 * Configures every Xamarin.Forms WebView on first attach: it sets a custom client and a near-black
 * background and turns JavaScript on. The client, WebViewClientExtension, resizes the native view
 * each time a page finishes loading.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;
using BriteNo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(NativeWebViewRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeWebViewRenderer : WebViewRenderer
    {
        public NativeWebViewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            // Runs only on the first attach, so the client and settings are set once per renderer.
            if (e.OldElement == null)
            {
                var webView = Control;
                webView.SetWebViewClient(new WebViewClientExtension(this));
                webView.SetBackgroundColor(Android.Graphics.Color.Rgb(10, 10, 10));
                webView.Settings.JavaScriptEnabled = true;
            }
        }
    }

    class WebViewClientExtension : WebViewClient
    {
        private readonly NativeWebViewRenderer _renderer;
        public WebViewClientExtension(NativeWebViewRenderer renderer)
        {
            _renderer = renderer;
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);

            // Both layout dimensions are overwritten just below, on every finished page. The cast
            // applies before the multiply: if the width conversion returned 411.4, the width would
            // be 411 * 2 = 822.
            var wviq = new Android.Views.ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.MatchParent, Android.Views.ViewGroup.LayoutParams.MatchParent);
            wviq.Width = (int)App.ConvertWidthPixelsToDp(1080) * 2;
            wviq.Height = (int)App.ConvertHeightPixelsToDp(1920);
            view.LayoutParameters = wviq;
        }
    }
}
