using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A player's avatar in a list row; the Android renderer (NativeProfileImageRenderer) clips it to a circle.</summary>
    public class NativeProfileImage : Image
    {
    }
}
