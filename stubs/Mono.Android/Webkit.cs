// Stand-in for Android.Webkit and Android.Net.Http (Mono.Android): a web view that holds its settings, clients,
// JavaScript interfaces and the address it was asked to load (nothing is loaded or shown).
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Webkit
{
    public class WebView : Android.Views.ViewGroup
    {
        readonly Dictionary<string, Java.Lang.Object> _interfaces = new Dictionary<string, Java.Lang.Object>();

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient WebViewClient { get; private set; }
        public WebChromeClient WebChromeClient { get; private set; }
        public string Url { get; private set; }
        byte[] _postData;

        public void SetWebViewClient(WebViewClient client) => WebViewClient = client;
        public void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
        /// <summary>
        /// Only the address is kept; no page loads, so OnPageStarted and OnPageFinished on the
        /// WebViewClient are never called, unlike Android.
        /// </summary>
        public void LoadUrl(string url) { Url = url; _postData = null; }
        public void PostUrl(string url, byte[] postData) { Url = url; _postData = postData; }
        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => _interfaces[interfaceName] = obj;
        public void RemoveJavascriptInterface(string interfaceName) => _interfaces.Remove(interfaceName);
    }

    public enum CacheModes { Default = -1, NoCache = 2 }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        bool _supportZoom = true, _supportMultipleWindows;
        public void SetSupportZoom(bool support) => _supportZoom = support;
        public void SetSupportMultipleWindows(bool support) => _supportMultipleWindows = support;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) => handler.Cancel();
    }

    public class WebChromeClient : Java.Lang.Object { }

    public class SslErrorHandler
    {
        bool _canceled;
        public void Cancel() => _canceled = true;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }
}

namespace Android.Net.Http
{
    public class SslError { }
}
