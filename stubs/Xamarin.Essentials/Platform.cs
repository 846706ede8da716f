// Stand-in for the Xamarin.Essentials package: what the phone answers. Only the phone stand-in and tests set these.
using System.IO;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        static string appDataDirectory = Path.Combine(Path.GetTempPath(), "xamarin-essentials-appdata");

        /// <summary>The app's private data folder. Setting it makes Preferences read that folder's file.</summary>
        public static string AppDataDirectory
        {
            get => appDataDirectory;
            set
            {
                appDataDirectory = value;
                Preferences.Unload();
            }
        }

        public static DisplayInfo MainDisplay { get; set; } = new DisplayInfo(1080, 1920, 3);

        public static Location LastKnownLocation { get; set; } = new Location(28.6139, 77.2090);
    }
}
