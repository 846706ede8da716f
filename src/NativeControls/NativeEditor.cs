using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>An Editor the Android renderer (NativeEditorRenderer) shows without a box when IsShowBGChat is set, else in the chat box.</summary>
    public class NativeEditor : Editor
    {
        public bool IsShowBGChat { get; set; }
    }
}
