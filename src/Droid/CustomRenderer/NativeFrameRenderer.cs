/*
 * Gives every NativeFrame on Android the frame_background drawable once its element is attached.
 * The call comes after the base call, so it is applied last.
 */
using Android.Content;
using Android.Graphics.Drawables;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ContextCompat = Android.Support.V4.Content.ContextCompat;

[assembly: ExportRenderer(typeof(NativeFrame), typeof(NativeFrameRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeFrameRenderer : FrameRenderer
    {
        public NativeFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            SetBackgroundResource(Resource.Drawable.frame_background);
        }
    }
}
