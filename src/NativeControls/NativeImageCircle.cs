using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>An Image the Android renderer (NativeImageCircleRenderer) clips to a circle with a border.</summary>
    public class NativeImageCircle : Image
    {
    }
}
