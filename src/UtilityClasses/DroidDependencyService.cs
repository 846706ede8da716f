using System.IO;

namespace BriteNo.Droid
{
    /// <summary>
    /// Where the Android head keeps files that other apps may read (the shared screenshot of a
    /// win): the app's data folder. Shared code sees it under the head's namespace, as its callers
    /// name it; the Android project under src/Droid builds apart from this library.
    /// </summary>
    public static class DroidDependencyService
    {
        public static string ExternalLocation
        {
            get
            {
                string folder = Path.Combine(Xamarin.Essentials.Platform.AppDataDirectory, "shared");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }
    }
}
