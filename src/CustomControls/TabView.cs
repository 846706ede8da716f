using Xamarin.Forms;

namespace BriteNo.CustomControls
{
    /// <summary>A TabbedPage whose Android renderer (TabPageRenderer) puts the tabs at the bottom with a badge on each.</summary>
    public class TabView : TabbedPage
    {
    }
}
