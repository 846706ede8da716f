using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A Frame the Android renderer (NativeFrameRenderer) draws on the frame background.</summary>
    public class NativeFrame : Frame
    {
    }
}
