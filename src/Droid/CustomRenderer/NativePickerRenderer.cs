/*
 * Restyles every Xamarin.Forms Picker. SetControlStyle puts an arrow drawable at the end of the
 * native text field, swaps its background, centres the text and sets the text size.
 */
using Android.Content;
using Android.Views;
using BriteNo.Droid.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Picker), typeof(NativePickerRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativePickerRenderer : PickerRenderer
    {
        public NativePickerRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            // The style is applied after the base call, both here and on every property change, so
            // these values are the last ones written for that event.
            base.OnElementChanged(e);
            SetControlStyle();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            SetControlStyle();
        }

        private void SetControlStyle()
        {
            // Nothing is styled until the native control exists.
            if (Control != null)
            {
                Android.Graphics.Drawables.Drawable img = Resources.GetDrawable(Resource.Drawable.ds_arrow);
                img.SetBounds(5, 5, 5, 5);
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, img, null);
                Control.Background = Resources.GetDrawable(Resource.Drawable.picker_bg);
                Control.Gravity = GravityFlags.Center;
                Control.TextSize = 10;
            }
        }
    }
}
