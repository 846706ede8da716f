using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A list row (the Android NativeViewCellRenderer draws every ViewCell's selection look).</summary>
    public class NativeViewCell : ViewCell
    {
    }
}
