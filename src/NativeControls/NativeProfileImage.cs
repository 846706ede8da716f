using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A player's avatar in a list row.</summary>
    public class NativeProfileImage : Image
    {
    }
}
