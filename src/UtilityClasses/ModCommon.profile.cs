namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        /// <summary>The app's version as the contact popup shows it; the lobby sets it from the platform's build.</summary>
        public static string CurrentVersion = typeof(App).Assembly.GetName().Version.ToString();
    }
}
