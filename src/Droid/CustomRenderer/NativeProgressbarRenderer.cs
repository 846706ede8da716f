/*
 * Renders NativeProgressbar with custom background and progress drawables. It keeps the native
 * bar's maximum and progress in step with the element's MaxValue and ProgressValue, once on attach
 * and again on each property change.
 */
using System;
using System.ComponentModel;
using Android.Content;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeProgressbar), typeof(NativeProgressbarRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeProgressbarRenderer : ProgressBarRenderer
    {
        public NativeProgressbarRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);
            try
            {
                // Any failure while styling or syncing on attach is caught, and the bar stays as
                // the base renderer left it.
                Control.ScaleY = 1f;
                Control.Background = Resources.GetDrawable(Resource.Drawable.progresstimer_back);
                Control.ProgressDrawable = Resources.GetDrawable(Resource.Drawable.progresstimer);
                if (Control != null)
                {
                    UpdateValues();
                }
            }
            catch (Exception)
            {
                
            }
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            UpdateValues();
        }

        private void UpdateValues()
        {
            var progressBar = (Element as NativeProgressbar);
            // Max is set before Progress because the native bar clamps progress to its current
            // maximum. For example, if MaxValue rises from 100 to 200 while ProgressValue is 150,
            // the bar keeps 150 only in this order.
            Control.Max = progressBar.MaxValue;
            Control.Progress = progressBar.ProgressValue;
        }
    }
}
