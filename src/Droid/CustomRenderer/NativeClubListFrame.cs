/*
 * Picks the Android background drawable for a ClubListFrame from its flags when the element is
 * attached. BgPlain, BgTournyPlain, BgIncoming and BgOutgoing are checked in that order, the first
 * true one wins, and bgPlain2 is used when none is set.
 */
using Android.Content;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ClubListFrame), typeof(NativeClubListFrame))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeClubListFrame : FrameRenderer
    {
        public NativeClubListFrame(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            // Flags are read only here, so changing them later keeps the chosen background. When
            // several are true, the earliest check decides: BgIncoming and BgOutgoing both true
            // gives the left-nip box.
            ClubListFrame objMyFrame = Element as ClubListFrame;
            if (objMyFrame.BgPlain)
                Background = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.bgPlain3);
            else if (objMyFrame.BgTournyPlain)
                Background = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.club_list_bg_tourny);
            else if (objMyFrame.BgIncoming)
                Background = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.box_message_left_nip);
            else if (objMyFrame.BgOutgoing)
                Background = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.box_message_right_nip);
            else
                Background = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, Resource.Drawable.bgPlain2);
        }
    }
}
