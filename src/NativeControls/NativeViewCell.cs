using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A list row drawn by the platform without the selection highlight.</summary>
    public class NativeViewCell : ViewCell
    {
    }
}
