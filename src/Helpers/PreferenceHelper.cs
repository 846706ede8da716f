using Xamarin.Essentials;

namespace BriteNo.Helpers
{
    /// <summary>Typed reads of the app's preferences.</summary>
    public static class PreferenceHelper
    {
        public static bool GetValue(string key, bool defaultValue) => Preferences.Get(key, defaultValue);
    }
}
