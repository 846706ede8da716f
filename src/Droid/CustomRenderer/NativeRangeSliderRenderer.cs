/*
 * Platform effect that restyles a RangeSliderControl from Xamarin.RangeSlider. The active range
 * gets a fixed colour, the rest of the track is transparent, and both thumbs use one bitmap
 * decoded from the slider_slider drawable.
 */
using System;
using Android.Content;
using Android.Graphics;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.RangeSlider;

[assembly: ResolutionGroupName("BriteNo")]
[assembly: ExportEffect(typeof(NativeRangeSliderRenderer), nameof(NativeRangeSliderRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    /// <summary>
    /// This is an effect despite its name. It restyles a Xamarin.RangeSlider control and resolves
    /// as "BriteNo.NativeRangeSliderRenderer".
    /// </summary>
    class NativeRangeSliderRenderer : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                // The cast throws if the effect is attached to any other control; the catch then
                // leaves that control unstyled.
                var nativeEffectControl = (RangeSliderControl)Control;
                var activeColor = Xamarin.Forms.Color.FromHex("#FC0013").ToAndroid();
                nativeEffectControl.ActiveColor = activeColor;
                nativeEffectControl.DefaultColor = Xamarin.Forms.Color.Transparent.ToAndroid();
                var context = Forms.Context;
                Bitmap drawable = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.slider_slider);

                // The same bitmap is set for the normal and pressed states, so the thumb looks the
                // same while it is dragged.
                nativeEffectControl.SetCustomThumbImage(drawable);
                nativeEffectControl.SetCustomThumbPressedImage(drawable);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Nothing is undone on detach, so the control keeps these settings.
        /// </summary>
        protected override void OnDetached()
        {

        }
    }
}
