using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A label that the Android renderer (NativeLabelRenderer) draws in the monospace typeface.</summary>
    public class NativeLabel : Label
    {
    }
}
