using System;
using System.Globalization;
using BriteNo.Models;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    public static partial class AnimationCLS
    {
        /// <summary>The background of a list row in popups and lobby lists.</summary>
        public static ImageSource newrowbg { get; } = "newrowbg";

        /// <summary>
        /// Plays one of the game's sounds at the volume of the sound settings, unless all sounds are
        /// muted; the platform's IGameSound does the playing.
        /// </summary>
        public static void PlayGameSoundEffect(string SoundName)
        {
            try
            {
                if (SettingsImplementationChanges.IsMuteAll)
                    return;
                double volume;
                if (!double.TryParse(SettingsImplementationChanges.MaxVolume, NumberStyles.Float, CultureInfo.InvariantCulture, out volume))
                    volume = 1;
                DependencyService.Get<IGameSound>()?.PlaySound(SoundName, volume);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error AnimationCLS-PlayGameSoundEffect " + ex.Message);
            }
        }
    }
}
