using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A Label whose typeface the Android NativeLabelStyleRenderer picks by CustomeFontName.</summary>
    public class NativeLabel : Label
    {
        public string CustomeFontName { get; set; }
    }
}
