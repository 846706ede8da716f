using Xamarin.Forms;

namespace BriteNo.CustomControls
{
    /// <summary>A player's picture the Android renderer (NativeProfileImageRenderer) clips to a circle.</summary>
    public class ProfileImage : Image
    {
    }
}
