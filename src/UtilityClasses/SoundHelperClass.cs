using Java.Lang;
using Android.Media;

namespace BriteNo.UtilityClasses
{
    public class SoundHelperClass
    {
        /// <summary>
        /// Static, so shared by every instance; both stay null until assigned.
        /// </summary>
        public static MediaPlayer Click, DealCard;
    }
}
