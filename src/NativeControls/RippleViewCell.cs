using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A list row that shows a ripple when tapped (the platform's cell renderer draws it).</summary>
    public class RippleViewCell : ViewCell
    {
    }
}
