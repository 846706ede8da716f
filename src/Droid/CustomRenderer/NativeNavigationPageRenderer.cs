/*
 * Replaces the renderer for every NavigationPage. After each layout pass it sets the hosting
 * activity's action bar background to a drawable looked up by a fixed numeric resource id.
 */
using System;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

[assembly: ExportRenderer(typeof(NavigationPage), typeof(BriteNo.Droid.CustomRenderer.NativeNavigationPageRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeNavigationPageRenderer : NavigationPageRenderer
    {
        public NativeNavigationPageRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            try
            {

                base.OnLayout(changed, l, t, r, b);

                // Context must be an Activity that has an action bar; otherwise the cast or the
                // call fails and the catch leaves the bar unchanged.
                Android.App.ActionBar actionBar = ((Android.App.Activity)this.Context).ActionBar;

                actionBar.SetBackgroundDrawable(this.Resources.GetDrawable(2131231420));
            }
            catch (Exception)
            {
                
            }
        }
    }
}
