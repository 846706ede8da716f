/*
 * Spins NativeImage elements that have IsCurrentDay set. When the element is attached, it starts
 * an Animation that rotates the image from 0 to 360 degrees over 3000 ms at a 16 ms frame rate.
 * RepeatDeal is passed as the repeat callback and decides at the end of each turn whether to spin
 * again. Spinning stops once the app's main user view model reports the free chips taken or the
 * popup closed.
 */
using System;
using Android.Content;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeImage), typeof(BriteNo.Droid.CustomRenderer.NativeImageRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeImageRenderer : ImageRenderer
    {
        Animation RotateAnimation;
        public NativeImageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Image> e)
        {
            base.OnElementChanged(e);
            try
            {
                NativeImage objMyImage = Element as NativeImage;

                if (objMyImage.IsCurrentDay)
                {
                    RotateAnimation = new Animation(d => objMyImage.Rotation = d, 0, 360, Easing.Linear);
                    RotateAnimation.Commit(objMyImage, "DailyRewardsLogin", 16, 3000, Easing.Linear, null, () => RepeatDeal());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error DailyRewards Animation-OnCollectChips " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// The return value is the repeat signal: true starts another turn, false ends the spin.
        /// When stopping, the field is cleared so the renderer keeps no animation reference. An
        /// exception is logged and also ends the spin.
        /// </summary>
        public bool RepeatDeal()
        {
            try
            {
                if (App.objMainUserViewModel.IsFreeChipsTaken || App.objMainUserViewModel.IsFreeChipPopupClosed)
                { 
                    if(RotateAnimation!=null)
                    {
                        RotateAnimation.GetCallback();
                    }
                    RotateAnimation = null;
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error DailyRewards Animation-RepeatDeal " + ex.Message.ToString());
                return false;
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
