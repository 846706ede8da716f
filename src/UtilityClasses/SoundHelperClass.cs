using Java.Lang;
using Android.Media;
using BriteNo.Models;

namespace BriteNo.UtilityClasses
{
    public class SoundHelperClass : IGameSound
    {
        /// <summary>
        /// Static, so shared by every instance; both stay null until assigned.
        /// </summary>
        public static MediaPlayer Click, DealCard;

        /// <summary>
        /// Plays the game's sound from the app's raw resources (its name in lower case) at the
        /// volume of the sound settings (0 to 1); the player is released once it has played.
        /// </summary>
        public void PlaySound(string SoundName, double Volume)
        {
            try
            {
                var context = Android.App.Application.Context;
                int id = context.Resources.GetIdentifier(SoundName.ToLowerInvariant(), "raw", context.PackageName);
                if (id == 0)
                    return;
                MediaPlayer player = MediaPlayer.Create(context, id);
                player.SetVolume((float)Volume, (float)Volume);
                player.Completion += (s, e) => player.Release();
                player.Start();
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error SoundHelperClass-PlaySound " + ex.Message);
            }
        }
    }
}
