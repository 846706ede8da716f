using BriteNo.Droid.CustomRenderer;

namespace BriteNo.Droid.UtilityClasses
{
    /// <summary>The "jsBridge" object a NormalWebView's page script calls; it belongs to the view's renderer.</summary>
    class JSBridgeNormal : Java.Lang.Object
    {
        readonly NormalWebViewRenderer _renderer;

        public JSBridgeNormal(NormalWebViewRenderer renderer)
        {
            _renderer = renderer;
        }
    }
}
