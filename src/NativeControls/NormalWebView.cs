using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A web view of the page at Uri, shown by the Android renderer (NormalWebViewRenderer) with a "jsBridge" for the page's script.</summary>
    public class NormalWebView : View
    {
        public string Uri { get; set; }

        /// <summary>Called by the renderer when it lets go of the view; the view holds nothing to release.</summary>
        public void Cleanup()
        {
        }
    }
}
