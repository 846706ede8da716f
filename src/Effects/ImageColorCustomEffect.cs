/*
 * Lets XAML tint an image through one attached colour: setting it puts a routing effect on the
 * view, which the platform effect registered under that name applies.
 */
using Xamarin.Forms;

namespace BriteNo.Effects
{
    /// <summary>
    /// Tints an image: the attached TintColor adds a routing effect that the platform's
    /// "BriteNo.ImageColorCustomEffect" recolours the image with.
    /// </summary>
    public static class ImageColorCustomEffect
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(ImageColorCustomEffect), Color.Default,
                propertyChanged: OnTintColorChanged);

        public static Color GetTintColor(BindableObject view) => (Color)view.GetValue(TintColorProperty);
        public static void SetTintColor(BindableObject view, Color value) => view.SetValue(TintColorProperty, value);

        static void OnTintColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The effect is added only when the first effect is not already one, so changing the
            // colour again does not stack effects; bindables that are not views are ignored.
            if (bindable is View view && !(view.Effects.Count > 0 && view.Effects[0] is TintEffect))
                view.Effects.Add(new TintEffect());
        }

        class TintEffect : RoutingEffect
        {
            public TintEffect() : base("BriteNo.ImageColorCustomEffect") { }
        }
    }
}
