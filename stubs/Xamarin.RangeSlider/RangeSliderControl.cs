// Stand-in for Xamarin.RangeSlider.RangeSliderControl (Android): the native two-thumb slider; it holds its
// colours and thumb images (nothing is drawn).
using Android.Content;
using Android.Graphics;

namespace Xamarin.RangeSlider
{
    public class RangeSliderControl : Android.Views.View
    {
        public RangeSliderControl(Context context) : base(context) { }

        public Color ActiveColor { get; set; }
        public Color DefaultColor { get; set; }
        public Bitmap Thumb { get; private set; }
        public Bitmap ThumbPressed { get; private set; }

        public void SetCustomThumbImage(Bitmap thumb) => Thumb = thumb;
        public void SetCustomThumbPressedImage(Bitmap thumbPressed) => ThumbPressed = thumbPressed;
    }
}
