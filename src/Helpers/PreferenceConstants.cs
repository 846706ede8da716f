namespace BriteNo.Helpers
{
    /// <summary>Keys of the app's preferences.</summary>
    public static class PreferenceConstants
    {
        public const string KEY_ENABLESOUNDS = "EnableSounds";
    }
}
