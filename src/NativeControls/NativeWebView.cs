using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>The web view of the home screen's banners; the Android renderer (NativeWebViewRenderer) sizes its page to the view.</summary>
    public class NativeWebView : WebView
    {
    }
}
