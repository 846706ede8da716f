/*
 * Renders VerticalProgressBar with vertical background and progress drawables. It copies MaxValue
 * and ProgressValue into the native bar on attach and on every property change.
 */
using System;
using System.ComponentModel;
using Android.Content;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(VerticalProgressBar), typeof(VerticalProgressBarRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class VerticalProgressBarRenderer : ProgressBarRenderer
    {
        public VerticalProgressBarRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);
            Control.ScaleY = 1f;

            Control.Background = Resources.GetDrawable(Resource.Drawable.verticalprogressBar);
            Control.ProgressDrawable = Resources.GetDrawable(Resource.Drawable.verticalprogress);

            if (Control != null)
            {
                UpdateValues();
            }

        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            UpdateValues();
        }

        private void UpdateValues()
        {
            // Element is read through an as cast, so it has to be a VerticalProgressBar for the
            // reads below to succeed.
            var nativeProgressBar = (Element as BriteNo.NativeControls.VerticalProgressBar);
            // Max is written before Progress because the native bar clamps progress to its current
            // maximum. With Max at 50 and a new MaxValue of 80, a ProgressValue of 70 survives
            // only in this order.
            Control.Max = nativeProgressBar.MaxValue;
            Control.Progress = nativeProgressBar.ProgressValue;
        }
    }
}
