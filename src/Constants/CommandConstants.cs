/*
 * Names, as string constants, the commands the table server sends at the start of each
 * tab-separated line, so the code that switches on a command uses one spelling everywhere.
 */
namespace BriteNo.Constants
{
    /// <summary>The table server's command names (the first tab-separated field of a line), as the hand replayer switches on them.</summary>
    public static class CommandConstants
    {
        /// <summary>
        /// Each value is the same text as its field name. A C# string switch compares ordinally and
        /// with case, so changing a value's spelling or case stops that command from matching,
        /// while renaming only the field does not.
        /// </summary>
        public const string BACK1 = "BACK1";
        public const string BREAKTIME = "BREAKTIME";
        public const string CHANGETABLEID = "CHANGETABLEID";
        public const string CLEARTABLE = "CLEARTABLE";
        public const string CRDCOMBINATION = "CRDCOMBINATION";
        public const string DEALERBTN = "DEALERBTN";
        public const string EMOJI = "EMOJI";
        public const string GEOLOGOUT = "GEOLOGOUT";
        public const string IS_BACK = "IS_BACK";
        public const string IS_SITOUT = "IS_SITOUT";
        public const string LEVEL = "LEVEL";
        public const string LEVELTIME = "LEVELTIME";
        public const string LOGOUT = "LOGOUT";
        public const string MAINCREDIT = "MAINCREDIT";
        public const string MAXPLAYERS = "MAXPLAYERS";
        public const string MESSAGE = "MESSAGE";
        public const string MESSAGECST = "MESSAGECST";
        public const string MOVEANTE = "MOVEANTE";
        public const string MOVESIDEPOT = "MOVESIDEPOT";
        public const string NEWTABLEID = "NEWTABLEID";
        public const string PLAYERBACK = "PLAYERBACK";
        public const string POSTSMALLBLIND = "POSTSMALLBLIND";
        public const string POTAMT = "POTAMT";
        public const string POTCHIP = "POTCHIP";
        public const string RAKE = "RAKE";
        public const string REBUYCOUNT = "REBUYCOUNT";
        public const string REBUYFAILED = "REBUYFAILED";
        public const string REBUYPERIODEXPIRED = "REBUYPERIODEXPIRED";
        public const string REBUYPOPUP = "REBUYPOPUP";
        public const string REBUYTHRESHOLDDONE = "REBUYTHRESHOLDDONE";
        public const string SEATAVAILABLE = "SEATAVAILABLE";
        public const string SIDEPOT = "SIDEPOT";
        public const string SPLIPLAYERCHIP = "SPLIPLAYERCHIP";
        public const string STARTTOURNAMENT = "STARTTOURNAMENT";
        public const string THISHAND = "THISHAND";
        public const string TOURNAMENTFINISHED = "TOURNAMENTFINISHED";
        /// <summary>
        /// The constants are in alphabetical order, which makes a repeated value easy to see; two
        /// equal values used as case labels in one switch would not compile.
        /// </summary>
        public const string WINNER = "WINNER";
    }
}
