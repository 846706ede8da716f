/*
 * Gives the filter panel's captions as properties. Each read looks its own name up in the app's
 * resources in the player's chosen language, so a caption follows a language change the next time
 * it is read.
 */
using BriteNo.LanguageHelpers;

namespace BriteNo.Lang
{
    /// <summary>The filter panel's captions, read from the app's string resources in the chosen language.</summary>
    public static class AppResources
    {
        /// <summary>
        /// A key with no text comes back as the key itself. While App.MultiLangCultureInfo is still
        /// null, ResourceManager uses the current UI culture.
        /// </summary>
        static string Get(string key) => MultilingualResource.ResourceManager.GetString(key, App.MultiLangCultureInfo) ?? key;

        /// <summary>
        /// nameof makes each property's name its resource key, so renaming a property changes which
        /// string it shows.
        /// </summary>
        public static string AllGamesConst => Get(nameof(AllGamesConst));
        public static string Omaha5Card => Get(nameof(Omaha5Card));
        public static string Omaha5CardNoFlopNoDrop => Get(nameof(Omaha5CardNoFlopNoDrop));
        public static string Omaha6Card => Get(nameof(Omaha6Card));
        public static string Omaha6CardNoFlopNoDrop => Get(nameof(Omaha6CardNoFlopNoDrop));
        public static string Omaha7Card => Get(nameof(Omaha7Card));
        public static string Omaha7CardNoFlopNoDrop => Get(nameof(Omaha7CardNoFlopNoDrop));
        public static string NinePlayersTournamentConst => Get(nameof(NinePlayersTournamentConst));
        public static string EightPlayersTournamentConst => Get(nameof(EightPlayersTournamentConst));
        public static string SixPlayersTournamentConst => Get(nameof(SixPlayersTournamentConst));
        public static string FourPlayersTournamentConst => Get(nameof(FourPlayersTournamentConst));
        public static string TwoPlayersTournamentConst => Get(nameof(TwoPlayersTournamentConst));
        public static string PrivateTablesConst => Get(nameof(PrivateTablesConst));
        public static string HideTablesConst => Get(nameof(HideTablesConst));
        public static string HideEmptyTablesConst => Get(nameof(HideEmptyTablesConst));
        public static string BadTablesConst => Get(nameof(BadTablesConst));
    }
}
