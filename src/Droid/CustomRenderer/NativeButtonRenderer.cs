/*
 * Styles NativeButton on Android: once the native button exists, it always sets a monospace
 * typeface, and it replaces the background with the splayed drawable when the element's
 * IsApplyBackground flag is set.
 */
using Android.Content;
using Android.Graphics;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeButton), typeof(NativeButtonRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeButtonRenderer : ButtonRenderer
    {
        public NativeButtonRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                // The flag is read only when the element is attached, so changing it later does
                // not update the background.
                NativeButton objNB = Element as NativeButton;
                if (objNB.IsApplyBackground)
                {
                    Control.Background = Resources.GetDrawable(Resource.Drawable.splayed);
                }
                Control.Typeface = Typeface.Monospace;
            }
        }
    }
}
