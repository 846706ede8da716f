using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A Button the Android renderer (NativeButtonRenderer) gives the "splayed" background when IsApplyBackground is set.</summary>
    public class NativeButton : Button
    {
        public bool IsApplyBackground { get; set; }
    }
}
