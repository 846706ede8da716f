using Android.Webkit;

namespace BriteNo.Droid.UtilityClasses
{
    /// <summary>A web view client given the script ("javascript: …") the page is to run once it has loaded.</summary>
    public class JavascriptWebViewClient : WebViewClient
    {
        readonly string _javascript;

        public JavascriptWebViewClient(string javascript)
        {
            _javascript = javascript;
        }
    }
}
