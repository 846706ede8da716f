/*
 * Renders CustomSeekControl with a SeekArc and writes each progress change back to the element's
 * Slidervalue. OnElementChanged builds a fresh arc and copies the element's Minimum and Maximum
 * into it. The arc only becomes the native control on the first property change after that, when
 * it is padded and its ProgressChanged event is hooked.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using BriteNo.CustomControls;
using BriteNo.Droid.CustomRenderer;
using BriteNo.Droid.ActionSlider;

[assembly: ExportRenderer(typeof(CustomSeekControl), typeof(SeekControlRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class SeekControlRenderer : ViewRenderer<CustomSeekControl, SeekArc>
    {
        SeekArc objSeekArc;
        /// <summary>
        /// Uses the application context rather than an activity context.
        /// </summary>
        public SeekControlRenderer() : base(Android.App.Application.Context)
        {

        }

        void Control_ProgressChanged(object sender, SeekArcProgressChangedEventArgs e)
        {
            Element.Slidervalue = e.Progress;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // The native control is set only once; later property changes leave it as it is.
            if (Control == null)
            {
                objSeekArc.SetPadding(35, 35, 35, 35);
                SetNativeControl(objSeekArc);
                Control.ProgressChanged += Control_ProgressChanged;
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CustomSeekControl> e)
        {
            base.OnElementChanged(e);
            objSeekArc = new SeekArc(Context);
            if (e.NewElement != null)
            {
                objSeekArc._max = e.NewElement.Maximum;
                objSeekArc._min = e.NewElement.Minimum;
            }
        }

    }
}
