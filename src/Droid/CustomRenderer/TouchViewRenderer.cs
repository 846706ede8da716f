/*
 * Turns touches on a SubmitImage into calls to its HandleTouch. Down, up and cancel map to
 * Started, Completed and Canceled; other actions, such as moves, are ignored.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using BriteNo.Droid.CustomRenderer;
using BriteNo.Views.ActionButton;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SubmitImage), typeof(TouchViewRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    /// <summary>
    /// Preserve keeps every member from being removed by the linker.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TouchViewRenderer : VisualElementRenderer<SubmitImage>
    {
        #region Constructors
        [Obsolete("Forms 2.4 support")]
        public TouchViewRenderer()
        {
        }

        public TouchViewRenderer(Context context) : base(context)
        {
        }
        #endregion

        public override bool OnTouchEvent(MotionEvent e)
        {
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    Element?.HandleTouch(TouchEffect.Enums.TouchStatus.Started);
                    break;
                case MotionEventActions.Up:
                    Element?.HandleTouch(TouchEffect.Enums.TouchStatus.Completed);
                    break;
                case MotionEventActions.Cancel:
                    Element?.HandleTouch(TouchEffect.Enums.TouchStatus.Canceled);
                    break;
            }
            // Returning true for every event, including the down, keeps the rest of the gesture
            // coming to this view.
            return true;
        }
    }
}
