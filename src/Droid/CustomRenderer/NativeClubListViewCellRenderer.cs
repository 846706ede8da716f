/*
 * Registers ClubListCell with a renderer whose GetCellCore returns the base ViewCellRenderer view
 * unchanged, so these cells render like ordinary view cells.
 */
using Android.Content;
using Android.Graphics;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using AView = Android.Views.View;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ClubListCell), typeof(NativeClubListViewCellRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeClubListViewCellRenderer : ViewCellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, Android.Views.ViewGroup parent, Context context)
        {
            AView cell = base.GetCellCore(item, convertView, parent, context);
            return cell;
        }
    }
}
