/*
 * Keeps each user setting as an entry in Xamarin.Essentials Preferences, keyed by the property's
 * own name through nameof, so renaming a property leaves the stored value behind and its default
 * returns. Every getter reads the store on each call, except the player notes, which are parsed
 * from JSON once and cached until PlayerNoteData is written again. The small helpers choose the
 * string or bool Preferences overload, and a null string is stored as "".
 */
using Xamarin.Essentials;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// The player's settings on this phone, each kept through Xamarin.Essentials' Preferences so that
    /// they survive a restart. The defaults are what a first start shows.
    /// </summary>
    public static class SettingsImplementationChanges
    {
        /// <summary>
        /// Returns the stored string for key, or value when the key has never been written.
        /// </summary>
        static string GetString(string key, string value) => Preferences.Get(key, value);
        /// <summary>
        /// Because null is stored as "", a later read returns "" and not the property's default.
        /// </summary>
        static void SetString(string key, string value) => Preferences.Set(key, value ?? "");
        /// <summary>
        /// Returns the stored flag, or value when the key has never been written.
        /// </summary>
        static bool GetBool(string key, bool value) => Preferences.Get(key, value);
        static void SetBool(string key, bool value) => Preferences.Set(key, value);

        // Servers, "host:port" each, written on the phone before the app starts.
        public static string APIServer { get => GetString(nameof(APIServer), ""); set => SetString(nameof(APIServer), value); }
        public static string LobbyServer { get => GetString(nameof(LobbyServer), ""); set => SetString(nameof(LobbyServer), value); }

        // General
        public static string Lang { get => GetString(nameof(Lang), "en"); set => SetString(nameof(Lang), value); }
        /// <summary>"" until a language has been chosen, then "YES"/"NO": show the language choice at start.</summary>
        public static string ShowLangPopup { get => GetString(nameof(ShowLangPopup), ""); set => SetString(nameof(ShowLangPopup), value); }
        public static bool IsDisablePopup { get => GetBool(nameof(IsDisablePopup), false); set => SetBool(nameof(IsDisablePopup), value); }
        public static bool IsEnableSponsor { get => GetBool(nameof(IsEnableSponsor), false); set => SetBool(nameof(IsEnableSponsor), value); }
        public static bool IsBlockInvite { get => GetBool(nameof(IsBlockInvite), false); set => SetBool(nameof(IsBlockInvite), value); }
        /// <summary>
        /// Defaults to true, unlike the other flags in this group, so gestures show on a first
        /// start.
        /// </summary>
        public static bool IsShowGameLobbyGestures { get => GetBool(nameof(IsShowGameLobbyGestures), true); set => SetBool(nameof(IsShowGameLobbyGestures), value); }
        /// <summary>
        /// Read and written through Preferences directly, since the helpers only cover strings and
        /// bools. It is 0 until set.
        /// </summary>
        public static int GiftVersionCode { get => Preferences.Get(nameof(GiftVersionCode), 0); set => Preferences.Set(nameof(GiftVersionCode), value); }

        // Theme
        public static string TABLENAME { get => GetString(nameof(TABLENAME), "GameTable1"); set => SetString(nameof(TABLENAME), value); }
        /// <summary>
        /// ModCommon.GetDeckCard reads this on every call, so a new deck shows at once there.
        /// ModCommon.FaceCardDeck keeps its copy until SetFaceCard runs.
        /// </summary>
        public static string CARDDECK { get => GetString(nameof(CARDDECK), "facecards1"); set => SetString(nameof(CARDDECK), value); }
        public static string BACKCARDNAME { get => GetString(nameof(BACKCARDNAME), "backcard3"); set => SetString(nameof(BACKCARDNAME), value); }

        // Chat
        public static bool DisableEmoticons { get => GetBool(nameof(DisableEmoticons), false); set => SetBool(nameof(DisableEmoticons), value); }
        /// <summary>
        /// Colours are kept as "#RRGGBB" text. This one defaults to cyan, while PColor, WColor and
        /// FColor default to white.
        /// </summary>
        public static string DColor { get => GetString(nameof(DColor), "#00ffff"); set => SetString(nameof(DColor), value); }
        public static string PColor { get => GetString(nameof(PColor), "#FFFFFF"); set => SetString(nameof(PColor), value); }
        public static string WColor { get => GetString(nameof(WColor), "#FFFFFF"); set => SetString(nameof(WColor), value); }
        public static string FColor { get => GetString(nameof(FColor), "#FFFFFF"); set => SetString(nameof(FColor), value); }
        /// <summary>
        /// The size ("15") and its label ("Medium" in ChatFontSizeText) are stored as separate
        /// keys. A caller must write both to keep them matching.
        /// </summary>
        public static string ChatFontSize { get => GetString(nameof(ChatFontSize), "15"); set => SetString(nameof(ChatFontSize), value); }
        public static string ChatFontSizeText { get => GetString(nameof(ChatFontSizeText), "Medium"); set => SetString(nameof(ChatFontSizeText), value); }

        // Sound
        public static bool IsMuteAll { get => GetBool(nameof(IsMuteAll), false); set => SetBool(nameof(IsMuteAll), value); }
        /// <summary>
        /// Stored apart from IsMuteAll, so each flag keeps its own value whatever the other holds.
        /// </summary>
        public static bool IsMuteGameSound { get => GetBool(nameof(IsMuteGameSound), false); set => SetBool(nameof(IsMuteGameSound), value); }
        /// <summary>
        /// The volume is kept as text ("1" by default), so a reader has to parse it.
        /// </summary>
        public static string MaxVolume { get => GetString(nameof(MaxVolume), "1"); set => SetString(nameof(MaxVolume), value); }
        /// <summary>
        /// Each sound event from here to IsYourTurn has its own switch, all on by default and
        /// stored separately from the two mute flags.
        /// </summary>
        public static bool IsAllIn { get => GetBool(nameof(IsAllIn), true); set => SetBool(nameof(IsAllIn), value); }
        public static bool IsCardDeal { get => GetBool(nameof(IsCardDeal), true); set => SetBool(nameof(IsCardDeal), value); }
        public static bool IsCardShuffle { get => GetBool(nameof(IsCardShuffle), true); set => SetBool(nameof(IsCardShuffle), value); }
        public static bool IsChipMove { get => GetBool(nameof(IsChipMove), true); set => SetBool(nameof(IsChipMove), value); }
        public static bool IsPlayerAllIn { get => GetBool(nameof(IsPlayerAllIn), true); set => SetBool(nameof(IsPlayerAllIn), value); }
        public static bool IsPlayerBet { get => GetBool(nameof(IsPlayerBet), true); set => SetBool(nameof(IsPlayerBet), value); }
        public static bool IsPlayerCheck { get => GetBool(nameof(IsPlayerCheck), true); set => SetBool(nameof(IsPlayerCheck), value); }
        public static bool IsPlayerFold { get => GetBool(nameof(IsPlayerFold), true); set => SetBool(nameof(IsPlayerFold), value); }
        public static bool IsPlayerRaise { get => GetBool(nameof(IsPlayerRaise), true); set => SetBool(nameof(IsPlayerRaise), value); }
        public static bool IsPopTable { get => GetBool(nameof(IsPopTable), true); set => SetBool(nameof(IsPopTable), value); }
        public static bool IsTurnEnd { get => GetBool(nameof(IsTurnEnd), true); set => SetBool(nameof(IsTurnEnd), value); }
        public static bool IsYourTurn { get => GetBool(nameof(IsYourTurn), true); set => SetBool(nameof(IsYourTurn), value); }

        // Game
        public static bool AUTOMUCK { get => GetBool(nameof(AUTOMUCK), false); set => SetBool(nameof(AUTOMUCK), value); }
        /// <summary>
        /// Blinds are posted automatically unless this has been turned off; the default is on.
        /// </summary>
        public static bool IsAutopPostBlind { get => GetBool(nameof(IsAutopPostBlind), true); set => SetBool(nameof(IsAutopPostBlind), value); }
        public static string APPLOGINSTATUS { get => GetString(nameof(APPLOGINSTATUS), "Online"); set => SetString(nameof(APPLOGINSTATUS), value); }
        public static string DefaultCreditSit { get => GetString(nameof(DefaultCreditSit), "SITMINILIMIT"); set => SetString(nameof(DefaultCreditSit), value); }
        /// <summary>
        /// The four pre-flop buttons and PreRange1–4 are stored as independent strings. Nothing
        /// here ties a button to a range or checks that a range is numeric.
        /// </summary>
        public static string PreFlopBtn1 { get => GetString(nameof(PreFlopBtn1), "Min"); set => SetString(nameof(PreFlopBtn1), value); }
        public static string PreFlopBtn2 { get => GetString(nameof(PreFlopBtn2), "Big Blind"); set => SetString(nameof(PreFlopBtn2), value); }
        public static string PreFlopBtn3 { get => GetString(nameof(PreFlopBtn3), "Big Blind"); set => SetString(nameof(PreFlopBtn3), value); }
        public static string PreFlopBtn4 { get => GetString(nameof(PreFlopBtn4), "Big Blind"); set => SetString(nameof(PreFlopBtn4), value); }
        /// <summary>
        /// The ranges are text ("2" to "5" by default), so readers must parse them, and a null
        /// write reads back as "".
        /// </summary>
        public static string PreRange1 { get => GetString(nameof(PreRange1), "2"); set => SetString(nameof(PreRange1), value); }
        public static string PreRange2 { get => GetString(nameof(PreRange2), "3"); set => SetString(nameof(PreRange2), value); }
        public static string PreRange3 { get => GetString(nameof(PreRange3), "4"); set => SetString(nameof(PreRange3), value); }
        public static string PreRange4 { get => GetString(nameof(PreRange4), "5"); set => SetString(nameof(PreRange4), value); }
        /// <summary>
        /// The post-flop buttons work like the pre-flop ones, with their own ranges in
        /// PostRange1–4.
        /// </summary>
        public static string PostFlopBtn1 { get => GetString(nameof(PostFlopBtn1), "Min"); set => SetString(nameof(PostFlopBtn1), value); }
        public static string PostFlopBtn2 { get => GetString(nameof(PostFlopBtn2), "1/2 Pot"); set => SetString(nameof(PostFlopBtn2), value); }
        public static string PostFlopBtn3 { get => GetString(nameof(PostFlopBtn3), "3/4 Pot"); set => SetString(nameof(PostFlopBtn3), value); }
        public static string PostFlopBtn4 { get => GetString(nameof(PostFlopBtn4), "% of Pot"); set => SetString(nameof(PostFlopBtn4), value); }
        public static string PostRange1 { get => GetString(nameof(PostRange1), "10"); set => SetString(nameof(PostRange1), value); }
        public static string PostRange2 { get => GetString(nameof(PostRange2), "50"); set => SetString(nameof(PostRange2), value); }
        public static string PostRange3 { get => GetString(nameof(PostRange3), "75"); set => SetString(nameof(PostRange3), value); }
        public static string PostRange4 { get => GetString(nameof(PostRange4), "100"); set => SetString(nameof(PostRange4), value); }

        // The table's quick bet buttons (CSTBetActionButtons): the pot fraction each one bets.
        public static string ActionBtnBetValueInPot1 { get => GetString(nameof(ActionBtnBetValueInPot1), "1/2 Pot"); set => SetString(nameof(ActionBtnBetValueInPot1), value); }
        /// <summary>
        /// These are labels, not amounts. "2/3 Pot" and "Pot" are the defaults of the second and
        /// third quick bet buttons.
        /// </summary>
        public static string ActionBtnBetValueInPot2 { get => GetString(nameof(ActionBtnBetValueInPot2), "2/3 Pot"); set => SetString(nameof(ActionBtnBetValueInPot2), value); }
        public static string ActionBtnBetValueInPot3 { get => GetString(nameof(ActionBtnBetValueInPot3), "Pot"); set => SetString(nameof(ActionBtnBetValueInPot3), value); }

        // The user's notes on other players (colour, tag, mute) by player id, kept as JSON.
        public static string PlayerNoteData { get => GetString(nameof(PlayerNoteData), ""); set { SetString(nameof(PlayerNoteData), value); objPlayerNote = null; } }
        /// <summary>
        /// The cache of parsed notes. Null means PlayerNoteData must be parsed again, and its
        /// setter forces that by clearing this field.
        /// </summary>
        static System.Collections.Generic.Dictionary<int, BriteNo.Models.PlayerNoteDetails> objPlayerNote;
        /// <summary>
        /// Never returns null. Edits made to the returned dictionary stay in memory only, because
        /// nothing here writes them back to PlayerNoteData.
        /// </summary>
        public static System.Collections.Generic.Dictionary<int, BriteNo.Models.PlayerNoteDetails> ObjPlayerNote
        {
            get
            {
                if (objPlayerNote == null)
                {
                    // Malformed JSON throws and is traced. In either case a null result is
                    // replaced just below.
                    try { objPlayerNote = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<int, BriteNo.Models.PlayerNoteDetails>>(PlayerNoteData); }
                    catch (System.Exception ex) { ModCommon.TraceLog("Error SettingsImplementationChanges-ObjPlayerNote " + ex.Message); }
                    // An empty store or the JSON "null" leaves the field null, so an empty
                    // dictionary is created. It is cached, so later reads return the same instance
                    // until the next write.
                    if (objPlayerNote == null) objPlayerNote = new System.Collections.Generic.Dictionary<int, BriteNo.Models.PlayerNoteDetails>();
                }
                return objPlayerNote;
            }
        }
    }
}
