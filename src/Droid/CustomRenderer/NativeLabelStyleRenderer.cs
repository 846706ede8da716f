/*
 * Gives NativeLabel controls a bundled typeface picked by name. When the renderer is attached and
 * its native control exists, OnElementChanged reads the label's CustomeFontName once and passes it
 * to SetFont. SetFont loads the matching font file from the app assets. The font is not reapplied
 * if the name changes later.
 */
using Android.Content;
using Android.Graphics;
using BriteNo;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeLabel), typeof(NativeLabelStyleRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    /// <summary>
    /// Renders NativeLabel in monospace (NativeLabelRenderer), or with one of a fixed set of
    /// bundled typefaces, chosen by its CustomeFontName.
    /// </summary>
    class NativeLabelStyleRenderer : NativeLabelRenderer
    {
        public NativeLabelStyleRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            // Any failure here is swallowed, including a font asset that cannot be loaded, so the
            // label keeps whatever typeface the base renderer gave it.
            try
            {
                base.OnElementChanged(e);

                if (Control != null)
                {
                    // Element is cast with as, so an element that is not a NativeLabel gives null;
                    // the property read then throws, and the catch absorbs it.
                    var roundedLabel = Element as NativeLabel;
                    SetFont(roundedLabel.CustomeFontName);
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// Control must be non-null; the method is public, so any other caller must make sure the
        /// native control exists first.
        /// </summary>
        public void SetFont(string customFontName)
        {
            switch (customFontName)
            {
                // Names must match exactly, including case. Any other name, or null, leaves the
                // monospace typeface.
                case "Antonio":
                    // Asset paths are relative to the assets root; only digital-7 lives in a Fonts
                    // subfolder.
                    Control.Typeface = Typeface.CreateFromAsset(global::Xamarin.Forms.Forms.Context.Assets, "Antonio-VariableFont_wght.ttf");
                    break;
                case "digital-7":
                    Control.Typeface = Typeface.CreateFromAsset(global::Xamarin.Forms.Forms.Context.Assets, "Fonts/digital-7.ttf");
                    break;
                case "segoeui":
                    Control.Typeface = Typeface.CreateFromAsset(global::Xamarin.Forms.Forms.Context.Assets, "segoeui.ttf");
                    break;
                case "cmunssdc":
                    Control.Typeface = Typeface.CreateFromAsset(global::Xamarin.Forms.Forms.Context.Assets, "cmunssdc.ttf");
                    break;
                default:
                    break;
            }
        }
    }
}
