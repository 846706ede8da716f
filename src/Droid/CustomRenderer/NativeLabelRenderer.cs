/*
 * Renders a Xamarin.Forms Label on Android with the system monospace typeface, applied after the
 * base renderer sets up its native view. Any exception during that setup is traced rather than
 * thrown.
 */
using System;
using Android.Content;
using Android.Views;
using BriteNo.Droid.CustomRenderer;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace BriteNo.Droid.CustomRenderer
{
    class NativeLabelRenderer : LabelRenderer
    {
        public NativeLabelRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {

            try
            {
                
                base.OnElementChanged(e);
                // The typeface is changed only after the base call, and only when the native view
                // is present.
                if (Control != null)
                {
                    Control.Typeface = Android.Graphics.Typeface.Monospace;
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged and the exception is swallowed, so
                // rendering continues.
                ModCommon.TraceLog($"NativeLabelRenderer OnElementChanged - Message = {ex.Message}" + " , STACKSTARCE = " + ex.StackTrace);
            }
        }
    }
}
