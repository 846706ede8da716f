// Stand-in for the Xamarin.RangeSlider package's Android renderer: a RangeSlider shown gets a native
// RangeSliderControl, on which the slider's effects set their colours and thumbs.
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.RangeSlider;
using Xamarin.RangeSlider.Forms;

[assembly: ExportRenderer(typeof(RangeSlider), typeof(RangeSliderRenderer))]
namespace Xamarin.RangeSlider.Forms
{
    public class RangeSliderRenderer : ViewRenderer<RangeSlider, RangeSliderControl>
    {
        public RangeSliderRenderer(Context context) : base(context) { }
        protected override RangeSliderControl CreateNativeControl() => new RangeSliderControl(Context);
    }
}
