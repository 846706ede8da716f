using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A list row that shows a ripple when tapped (drawn by the platform's ViewCell renderer).</summary>
    public class RippleViewCell : ViewCell
    {
    }
}
