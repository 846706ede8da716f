using Xamarin.Forms;

namespace BriteNo.CustomControls
{
    /// <summary>A ScrollView whose scroll bars the Android renderer (NativeScrollViewRenderer) hides.</summary>
    public class CustomScrollView : ScrollView
    {
    }
}
