using Xamarin.Forms;

namespace BriteNo.NativeControls
{
    /// <summary>A club list's row, with its own Android renderer (NativeClubListViewCellRenderer).</summary>
    public class ClubListCell : ViewCell
    {
    }
}
