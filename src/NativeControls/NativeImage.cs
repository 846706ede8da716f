using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>An Image the Android renderer (NativeImageRenderer) turns round and round while IsCurrentDay is set (today's daily reward), until the free chips are taken or their popup is closed.</summary>
    public class NativeImage : Image
    {
        public bool IsCurrentDay { get; set; }
    }
}
