/*
 * Backs the profile tab and its settings popups: each list or save action builds a fresh filter
 * with the current user's UserId and SkinID plus the app language, calls a named web API method,
 * deserializes the JSON reply, and writes the result into properties or raises an event. Most
 * toggles, colours and theme names start from the values held in SettingsImplementationChanges
 * when the view model is built, and the server lists mark the entry matching those values by
 * setting its ImageOpacity2 to 1. Avatar and nickname changes also update the shared
 * App.objMainUserViewModel so other screens read the new values. Most errors are traced, and the
 * user-started save actions also show a toast.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BriteNo.ViewModels.Profile
{
    /// <summary>
    /// The profile tab and its settings popups.
    /// </summary>
    public class ProfilePageViewModel : ChangePropertyClass
    {
        string _SelectedLang;
        /// <summary>The language picked in the language choice ("en" or "hi"), stored on save.</summary>
        public string SelectedLang
        {
            get { return _SelectedLang; }
            set { SetProperty(ref _SelectedLang, value); }
        }

        #region Profile tab
        string _lblUserName, _lblUserId, _ProfileImageSource;
        public string lblUserName { get { return _lblUserName; } set { SetProperty(ref _lblUserName, value); } }
        public string lblUserId { get { return _lblUserId; } set { SetProperty(ref _lblUserId, value); } }
        public string ProfileImageSource { get { return _ProfileImageSource; } set { SetProperty(ref _ProfileImageSource, value); } }
        // Sizes of the avatar and the tiles, from the 1080x1920 design canvas.
        public double AvatarBGHeight => App.ConvertHeightPixelsToDp(420);
        public double AvatarBGWidth => App.ConvertWidthPixelsToDp(420);
        public double AvatarHeight => App.ConvertHeightPixelsToDp(330);
        public double AvatarWidth => App.ConvertWidthPixelsToDp(330);
        public double ProfileMenuHeight => App.ConvertHeightPixelsToDp(220);
        public double ProfileMenuWidth => App.ConvertWidthPixelsToDp(220);

        /// <summary>
        /// Each call gets a new filter, so a request never carries a NickName left over from an
        /// earlier one; the ids are read from the shared main view model at the moment of the call.
        /// </summary>
        ProfileFilter NewFilter()
        {
            return new ProfileFilter { UserId = App.objMainUserViewModel.UserId, SkinID = App.objMainUserViewModel.SkinID, Lang = SettingsImplementationChanges.Lang };
        }

        /// <summary>The player's avatar (and nickname, once one is set) from the server.</summary>
        public async Task GetProfileImage()
        {
            try
            {
                string resultData = await WebServiceCall.GetDataFromAPI("GetProfileImage", NewFilter());
                PlayerProfile profile = JsonConvert.DeserializeObject<PlayerProfile>(resultData);
                // A null body or a false Status leaves the current picture and name untouched.
                if (profile == null || !profile.Status)
                    return;
                ProfileImageSource = profile.ProfileImageSource;
                // Copied to the main view model as well, so screens reading it there, such as the
                // winner card through PlayerProfilePic, get the new picture.
                App.objMainUserViewModel.ProfileImageSource = profile.ProfileImageSource;
                // An empty or missing nickname keeps lblUserName as it was.
                if (!string.IsNullOrEmpty(profile.NickName))
                    lblUserName = profile.NickName;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-GetProfileImage " + ex.Message);
            }
        }
        #endregion

        #region Settings list
        IEnumerable<SettingsMenu> _SettingsMenuList;
        public IEnumerable<SettingsMenu> SettingsMenuList { get { return _SettingsMenuList; } set { SetProperty(ref _SettingsMenuList, value); } }

        /// <summary>The entries of the settings popup this player gets, from the server.</summary>
        public async Task ShowSettingList()
        {
            try
            {
                string resultData = await WebServiceCall.GetDataFromAPI("GetSettingsMenu", NewFilter());
                // The list is replaced as a whole; a JSON null reply sets it to null, and an
                // exception keeps the previous list.
                SettingsMenuList = JsonConvert.DeserializeObject<List<SettingsMenu>>(resultData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ShowSettingList " + ex.Message);
            }
        }
        #endregion

        #region General settings
        /// <summary>
        /// Only _IsPopTable is seeded from the stored setting; the other three flags start false
        /// and LangStatus starts null.
        /// </summary>
        bool _IsDisablePopup, _IsEnableSponsor, _IsBlockInvite, _IsPopTable = SettingsImplementationChanges.IsPopTable;
        string _LangStatus;
        public bool IsDisablePopup { get { return _IsDisablePopup; } set { SetProperty(ref _IsDisablePopup, value); } }
        public bool IsEnableSponsor { get { return _IsEnableSponsor; } set { SetProperty(ref _IsEnableSponsor, value); } }
        public bool IsBlockInvite { get { return _IsBlockInvite; } set { SetProperty(ref _IsBlockInvite, value); } }
        public bool IsPopTable { get { return _IsPopTable; } set { SetProperty(ref _IsPopTable, value); } }
        /// <summary>"YES"/"NO": show the language choice at start.</summary>
        public string LangStatus { get { return _LangStatus; } set { SetProperty(ref _LangStatus, value); } }
        #endregion

        #region Sound settings
        /// <summary>One row of the sound settings: ImageOpacity2 = 1 when the sound is on, ImageOpacity1 = 1 when off.</summary>
        public class AllSoundType : ChangePropertyClass
        {
            /// <summary>
            /// ShowSoundList sets these two as complements (1/0 or 0/1); GetChatColorList sets only
            /// ImageOpacity2, so ImageOpacity1 keeps whatever the JSON gave or its default 0.
            /// </summary>
            int _ImageOpacity1, _ImageOpacity2;
            public string SoundID { get; set; }
            public string SoundName { get; set; }
            public int ImageOpacity1 { get { return _ImageOpacity1; } set { SetProperty(ref _ImageOpacity1, value); } }
            public int ImageOpacity2 { get { return _ImageOpacity2; } set { SetProperty(ref _ImageOpacity2, value); } }
            /// <summary>The colour of a chat colour choice (the colour pickers list these rows too).</summary>
            public string BackColor { get; set; }
        }

        /// <summary>
        /// Each sound flag starts from its stored value; nothing in this class writes a changed
        /// flag back to SettingsImplementationChanges.
        /// </summary>
        bool _IsMuteAll = SettingsImplementationChanges.IsMuteAll, _IsTurnEnd = SettingsImplementationChanges.IsTurnEnd, _IsCardShuffle = SettingsImplementationChanges.IsCardShuffle,
             _IsYourTurn = SettingsImplementationChanges.IsYourTurn, _IsPlayerFold = SettingsImplementationChanges.IsPlayerFold, _IsPlayerBet = SettingsImplementationChanges.IsPlayerBet,
             _IsPlayerCheck = SettingsImplementationChanges.IsPlayerCheck, _IsPlayerAllIn = SettingsImplementationChanges.IsPlayerAllIn, _IsPlayerRaise = SettingsImplementationChanges.IsPlayerRaise,
             _IsCardDeal = SettingsImplementationChanges.IsCardDeal, _IsChipMove = SettingsImplementationChanges.IsChipMove;
        /// <summary>
        /// The volume label starts as the stored MaxVolume text.
        /// </summary>
        string _lblVolume = SettingsImplementationChanges.MaxVolume;
        public bool IsMuteAll { get { return _IsMuteAll; } set { SetProperty(ref _IsMuteAll, value); } }
        public bool IsTurnEnd { get { return _IsTurnEnd; } set { SetProperty(ref _IsTurnEnd, value); } }
        public bool IsCardShuffle { get { return _IsCardShuffle; } set { SetProperty(ref _IsCardShuffle, value); } }
        public bool IsYourTurn { get { return _IsYourTurn; } set { SetProperty(ref _IsYourTurn, value); } }
        public bool IsPlayerFold { get { return _IsPlayerFold; } set { SetProperty(ref _IsPlayerFold, value); } }
        public bool IsPlayerBet { get { return _IsPlayerBet; } set { SetProperty(ref _IsPlayerBet, value); } }
        public bool IsPlayerCheck { get { return _IsPlayerCheck; } set { SetProperty(ref _IsPlayerCheck, value); } }
        public bool IsPlayerAllIn { get { return _IsPlayerAllIn; } set { SetProperty(ref _IsPlayerAllIn, value); } }
        public bool IsPlayerRaise { get { return _IsPlayerRaise; } set { SetProperty(ref _IsPlayerRaise, value); } }
        public bool IsCardDeal { get { return _IsCardDeal; } set { SetProperty(ref _IsCardDeal, value); } }
        public bool IsChipMove { get { return _IsChipMove; } set { SetProperty(ref _IsChipMove, value); } }
        public string lblVolume { get { return _lblVolume; } set { SetProperty(ref _lblVolume, value); } }

        IEnumerable<AllSoundType> _SoundList;
        public IEnumerable<AllSoundType> SoundList { get { return _SoundList; } set { SetProperty(ref _SoundList, value); } }

        /// <summary>The game's sounds from the server, each marked on or off from this view model's flags.</summary>
        public async Task ShowSoundList()
        {
            try
            {
                string resultData = await WebServiceCall.GetDataFromAPI("GetSoundList", NewFilter());
                // A JSON null reply becomes an empty list, so the loop and SoundList never see
                // null.
                List<AllSoundType> sounds = JsonConvert.DeserializeObject<List<AllSoundType>>(resultData) ?? new List<AllSoundType>();
                foreach (AllSoundType sound in sounds)
                {
                    // Example with IsMuteAll false: SoundID "FOLD" and IsPlayerFold false give
                    // isOn false, so ImageOpacity2 is 0 and ImageOpacity1 is 1. With IsMuteAll
                    // true every row gets ImageOpacity2 1 whatever its own flag.
                    bool isOn = IsMuteAll || IsSoundOn(sound.SoundID);
                    sound.ImageOpacity2 = isOn ? 1 : 0;
                    sound.ImageOpacity1 = isOn ? 0 : 1;
                }
                SoundList = sounds;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ShowSoundList " + ex.Message);
            }
        }

        /// <summary>
        /// Maps a server SoundID to its flag by exact, case-sensitive match; any id not listed
        /// counts as off, so such a row is only marked when IsMuteAll is true.
        /// </summary>
        bool IsSoundOn(string soundId)
        {
            switch (soundId)
            {
                case "ENDTURN": return IsTurnEnd;
                case "CARDSHUFF": return IsCardShuffle;
                case "YOURTURN": return IsYourTurn;
                case "POT": return IsChipMove;
                case "DEALCARD": return IsCardDeal;
                case "CHECK": return IsPlayerCheck;
                case "BET": return IsPlayerBet;
                case "RAISE": return IsPlayerRaise;
                case "FOLD": return IsPlayerFold;
                case "ALLIN": return IsPlayerAllIn;
                default: return false;
            }
        }
        #endregion

        #region Nickname
        string _Obj_NickName, _ShowCostMessage;
        public string Obj_NickName { get { return _Obj_NickName; } set { SetProperty(ref _Obj_NickName, value); } }
        public string ShowCostMessage { get { return _ShowCostMessage; } set { SetProperty(ref _ShowCostMessage, value); } }
        /// <summary>Raised once the server has taken the new nickname.</summary>
        public event Action SaveNickName;
        /// <summary>
        /// Each read of this property builds a new Command bound to OnUpdateNickName.
        /// </summary>
        public ICommand UpdateNickName => new Command(OnUpdateNickName);

        /// <summary>
        /// Anchored at both ends, so "abc_123" (7 characters) passes, while "ab-123" (hyphen) and
        /// "abcde" (5 characters) fail; only ASCII letters and digits count.
        /// </summary>
        static readonly Regex NickNameRule = new Regex("^[A-Za-z0-9_]{6,12}$");
        /// <summary>A nickname is 6 to 12 letters, digits or '_'.</summary>
        public static bool IsValidNickName(string nickName)
        {
            // Null is rejected before the regex is asked, since Regex.IsMatch throws on a null
            // input.
            return nickName != null && NickNameRule.IsMatch(nickName);
        }

        /// <summary>How often the nickname was changed and what the next change costs.</summary>
        public async Task<NickNameChangeCost> ShowChangeCount()
        {
            // There is no try/catch here: network and JSON errors reach the caller, and a JSON
            // null reply returns null.
            string resultData = await WebServiceCall.GetDataFromAPI("GetNickNameChangeCount", NewFilter());
            return JsonConvert.DeserializeObject<NickNameChangeCost>(resultData);
        }

        async void OnUpdateNickName()
        {
            try
            {
                // Surrounding spaces are trimmed before the check, and the trimmed name is the one
                // sent and stored.
                string nickName = (Obj_NickName ?? "").Trim();
                if (!IsValidNickName(nickName))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgInvalidNickName"));
                    return;
                }
                ProfileFilter filter = NewFilter();
                filter.NickName = nickName;
                // The server gets the user, skin and language from NewFilter plus the new
                // nickname.
                string resultData = await WebServiceCall.GetDataFromAPI("UpdateNickName", filter);
                OnSuccesCall result = JsonConvert.DeserializeObject<OnSuccesCall>(resultData);
                if (result != null && result.Status)
                {
                    // On success the shared UserName changes first, then CREDITINFO goes out over
                    // the lobby socket (the trailing newline ends the command line), then
                    // subscribers get the name through the UpdatePlayerNickName message, and
                    // SaveNickName is raised last.
                    App.objMainUserViewModel.UserName = nickName;
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                    MessagingCenter.Send((App)Application.Current, "UpdatePlayerNickName", nickName);
                    SaveNickName?.Invoke();
                }
                else
                {
                    // A refusal shows the server's Message; a null reply passes null to the toast.
                    CustomToast.ShortMessage(result?.Message);
                }
            }
            catch (Exception ex)
            {
                // Any exception, network or bad JSON alike, shows the generic could-not-connect
                // text and traces the real message.
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error ProfilePageViewModel-OnUpdateNickName " + ex.Message);
            }
        }
        #endregion

        #region Feedback
        string _FeedbackType, _FeedbackMessage;
        public string FeedbackType { get { return _FeedbackType; } set { SetProperty(ref _FeedbackType, value); } }
        public string FeedbackMessage { get { return _FeedbackMessage; } set { SetProperty(ref _FeedbackMessage, value); } }

        /// <summary>The feedback this player has sent, from the server.</summary>
        public async Task<FeedBackData> BindFeedBackList()
        {
            try
            {
                string resultData = await WebServiceCall.GetDataFromAPI("GetFeedBackList", NewFilter());
                // A JSON null reply returns null just as a failure does, so callers cannot tell
                // the two apart.
                return JsonConvert.DeserializeObject<FeedBackData>(resultData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-BindFeedBackList " + ex.Message);
                return null;
            }
        }
        #endregion

        #region Game settings
        /// <summary>
        /// All game-setting values start from SettingsImplementationChanges when the view model is
        /// built; nothing in this class saves them back.
        /// </summary>
        string _LoginStatus = SettingsImplementationChanges.APPLOGINSTATUS, _DefaultCreditForSit = SettingsImplementationChanges.DefaultCreditSit,
               _PreFlop1 = SettingsImplementationChanges.PreFlopBtn1, _PreFlop2 = SettingsImplementationChanges.PreFlopBtn2,
               _PreFlop3 = SettingsImplementationChanges.PreFlopBtn3, _PreFlop4 = SettingsImplementationChanges.PreFlopBtn4,
               _PostFlopS1 = SettingsImplementationChanges.PostFlopBtn1, _PostFlopS2 = SettingsImplementationChanges.PostFlopBtn2,
               _PostFlopS3 = SettingsImplementationChanges.PostFlopBtn3, _PostFlopS4 = SettingsImplementationChanges.PostFlopBtn4,
               _lblBigBlind1 = SettingsImplementationChanges.PreRange1, _lblBigBlind2 = SettingsImplementationChanges.PreRange2,
               _lblBigBlind3 = SettingsImplementationChanges.PreRange3, _lblBigBlind4 = SettingsImplementationChanges.PreRange4,
               _lblPostFlop1 = SettingsImplementationChanges.PostRange1, _lblPostFlop2 = SettingsImplementationChanges.PostRange2,
               _lblPostFlop3 = SettingsImplementationChanges.PostRange3, _lblPostFlop4 = SettingsImplementationChanges.PostRange4;
        /// <summary>
        /// MuckPostBlindS is seeded from IsAutopPostBlind and MuckBlindS from AUTOMUCK.
        /// </summary>
        bool _IsAllIn = SettingsImplementationChanges.IsAllIn, _MuckPostBlindS = SettingsImplementationChanges.IsAutopPostBlind, _MuckBlindS = SettingsImplementationChanges.AUTOMUCK;
        /// <summary>
        /// The pre-flop slider range starts at 1 to 20.
        /// </summary>
        double _MinVolume = 1, _MaxV = 20;
        /// <summary>"Online"/"Invisible": how the lobby shows this player.</summary>
        public string LoginStatus { get { return _LoginStatus; } set { SetProperty(ref _LoginStatus, value); } }
        /// <summary>"CUSTOMCREDIT", "SITMINILIMIT" or "SITMAXLIMIT": the buy-in a seat offers first.</summary>
        public string DefaultCreditForSit { get { return _DefaultCreditForSit; } set { SetProperty(ref _DefaultCreditForSit, value); } }
        public string PreFlop1 { get { return _PreFlop1; } set { SetProperty(ref _PreFlop1, value); } }
        public string PreFlop2 { get { return _PreFlop2; } set { SetProperty(ref _PreFlop2, value); } }
        public string PreFlop3 { get { return _PreFlop3; } set { SetProperty(ref _PreFlop3, value); } }
        public string PreFlop4 { get { return _PreFlop4; } set { SetProperty(ref _PreFlop4, value); } }
        public string PostFlopS1 { get { return _PostFlopS1; } set { SetProperty(ref _PostFlopS1, value); } }
        public string PostFlopS2 { get { return _PostFlopS2; } set { SetProperty(ref _PostFlopS2, value); } }
        public string PostFlopS3 { get { return _PostFlopS3; } set { SetProperty(ref _PostFlopS3, value); } }
        public string PostFlopS4 { get { return _PostFlopS4; } set { SetProperty(ref _PostFlopS4, value); } }
        public string lblBigBlind1 { get { return _lblBigBlind1; } set { SetProperty(ref _lblBigBlind1, value); } }
        public string lblBigBlind2 { get { return _lblBigBlind2; } set { SetProperty(ref _lblBigBlind2, value); } }
        public string lblBigBlind3 { get { return _lblBigBlind3; } set { SetProperty(ref _lblBigBlind3, value); } }
        public string lblBigBlind4 { get { return _lblBigBlind4; } set { SetProperty(ref _lblBigBlind4, value); } }
        public string lblPostFlop1 { get { return _lblPostFlop1; } set { SetProperty(ref _lblPostFlop1, value); } }
        public string lblPostFlop2 { get { return _lblPostFlop2; } set { SetProperty(ref _lblPostFlop2, value); } }
        public string lblPostFlop3 { get { return _lblPostFlop3; } set { SetProperty(ref _lblPostFlop3, value); } }
        public string lblPostFlop4 { get { return _lblPostFlop4; } set { SetProperty(ref _lblPostFlop4, value); } }
        /// <summary>Ask before an all-in.</summary>
        public bool IsAllIn { get { return _IsAllIn; } set { SetProperty(ref _IsAllIn, value); } }
        /// <summary>Post the blinds automatically.</summary>
        public bool MuckPostBlindS { get { return _MuckPostBlindS; } set { SetProperty(ref _MuckPostBlindS, value); } }
        /// <summary>Muck losing hands automatically.</summary>
        public bool MuckBlindS { get { return _MuckBlindS; } set { SetProperty(ref _MuckBlindS, value); } }
        /// <summary>The range of the pre-flop (big blind) sliders.</summary>
        public double MinVolume { get { return _MinVolume; } set { SetProperty(ref _MinVolume, value); } }
        public double MaxV { get { return _MaxV; } set { SetProperty(ref _MaxV, value); } }
        #endregion

        #region Theme settings
        /// <summary>
        /// The chosen theme names start from the stored choices and are compared exactly, case
        /// included, with the names in the server lists.
        /// </summary>
        string _SelectedTable = SettingsImplementationChanges.TABLENAME, _SelectedFaceCard = SettingsImplementationChanges.CARDDECK, _SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME;
        public string SelectedTable { get { return _SelectedTable; } set { SetProperty(ref _SelectedTable, value); } }
        public string SelectedFaceCard { get { return _SelectedFaceCard; } set { SetProperty(ref _SelectedFaceCard, value); } }
        public string SelectedBackCard { get { return _SelectedBackCard; } set { SetProperty(ref _SelectedBackCard, value); } }
        /// <summary>
        /// The lists start empty, so a view can bind to them before the server answers.
        /// </summary>
        public List<TableThemeItem> TableList { get; private set; } = new List<TableThemeItem>();
        public List<FaceCardItem> CardList { get; private set; } = new List<FaceCardItem>();
        public List<BackCardItem> BackCardList { get; private set; } = new List<BackCardItem>();

        /// <summary>
        /// Shared by the three theme lists: T is the item type the JSON is read into, and themeType
        /// ("TABLE", "FACECARD" or "BACKCARD") selects the list on the server. A JSON null reply
        /// gives an empty list; errors propagate to the Show methods, which trace them.
        /// </summary>
        async Task<List<T>> GetThemeList<T>(string themeType)
        {
            SettingsFilter filter = NewSettingsFilter();
            filter.ThemeType = themeType;
            string resultData = await WebServiceCall.GetDataFromAPI("GetThemeList", filter);
            return JsonConvert.DeserializeObject<List<T>>(resultData) ?? new List<T>();
        }

        /// <summary>The table themes from the server, the chosen one marked.</summary>
        public async Task ShowTableList()
        {
            try
            {
                List<TableThemeItem> list = await GetThemeList<TableThemeItem>("TABLE");
                // Every entry whose TableName equals SelectedTable gets ImageOpacity2 1 and all
                // others 0, so a stored name missing from the list leaves no entry marked.
                list.ForEach(x => x.ImageOpacity2 = x.TableName == SelectedTable ? 1 : 0);
                // The list is replaced rather than filled in place, and after a failure the
                // previous list stays.
                TableList = list;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ShowTableList " + ex.Message);
            }
        }

        /// <summary>The card decks from the server, the chosen one marked.</summary>
        public async Task ShowFaceCardList()
        {
            try
            {
                List<FaceCardItem> list = await GetThemeList<FaceCardItem>("FACECARD");
                // Same marking rule as the table list, matched on CardName.
                list.ForEach(x => x.ImageOpacity2 = x.CardName == SelectedFaceCard ? 1 : 0);
                CardList = list;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ShowFaceCardList " + ex.Message);
            }
        }

        /// <summary>The card backs from the server, the chosen one marked.</summary>
        public async Task ShowBackCardList()
        {
            try
            {
                List<BackCardItem> list = await GetThemeList<BackCardItem>("BACKCARD");
                // Same marking rule again, matched on BackCardName.
                list.ForEach(x => x.ImageOpacity2 = x.BackCardName == SelectedBackCard ? 1 : 0);
                BackCardList = list;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ShowBackCardList " + ex.Message);
            }
        }
        #endregion

        #region Chat settings
        /// <summary>
        /// _SelectedThemeColor is the only colour not seeded from stored settings; it starts null.
        /// </summary>
        string _SelectedDealerColor = SettingsImplementationChanges.DColor, _SelectedPlayerColor = SettingsImplementationChanges.PColor,
               _SelectedWinningTextColor = SettingsImplementationChanges.WColor, _SelectedFontColor = SettingsImplementationChanges.FColor,
               _SelectedThemeColor, _ChatFontSize = SettingsImplementationChanges.ChatFontSize, _ChatFontSizeText = SettingsImplementationChanges.ChatFontSizeText;
        bool _DisableEmo = SettingsImplementationChanges.DisableEmoticons;
        public string SelectedDealerColor { get { return _SelectedDealerColor; } set { SetProperty(ref _SelectedDealerColor, value); } }
        public string SelectedPlayerColor { get { return _SelectedPlayerColor; } set { SetProperty(ref _SelectedPlayerColor, value); } }
        public string SelectedWinningTextColor { get { return _SelectedWinningTextColor; } set { SetProperty(ref _SelectedWinningTextColor, value); } }
        public string SelectedFontColor { get { return _SelectedFontColor; } set { SetProperty(ref _SelectedFontColor, value); } }
        /// <summary>The colour last picked in the winning-text picker.</summary>
        public string SelectedThemeColor { get { return _SelectedThemeColor; } set { SetProperty(ref _SelectedThemeColor, value); } }
        public string ChatFontSize { get { return _ChatFontSize; } set { SetProperty(ref _ChatFontSize, value); } }
        /// <summary>"Small", "Medium" or "Large".</summary>
        public string ChatFontSizeText { get { return _ChatFontSizeText; } set { SetProperty(ref _ChatFontSizeText, value); } }
        public bool DisableEmo { get { return _DisableEmo; } set { SetProperty(ref _DisableEmo, value); } }
        /// <summary>
        /// These are public fields, not properties, so assigning a new list to one raises no change
        /// notification.
        /// </summary>
        public List<AllSoundType> _ChooseDealerColor = new List<AllSoundType>();
        public List<AllSoundType> _ChoosePlayerColor = new List<AllSoundType>();
        public List<AllSoundType> _ChooseWinningTextColor = new List<AllSoundType>();

        /// <summary>The chat colours of one kind ("DEALER", "PLAYER", "WINNINGTEXT") from the server, the saved one marked.</summary>
        async Task<List<AllSoundType>> GetChatColorList(string colorType, string selectedColor)
        {
            try
            {
                SettingsFilter filter = NewSettingsFilter();
                filter.ColorType = colorType;
                string resultData = await WebServiceCall.GetDataFromAPI("GetChatColorList", filter);
                List<AllSoundType> list = JsonConvert.DeserializeObject<List<AllSoundType>>(resultData) ?? new List<AllSoundType>();
                // Matching ignores case, so a stored "#ff0000" marks a row whose BackColor is
                // "#FF0000"; only ImageOpacity2 is set.
                list.ForEach(x => x.ImageOpacity2 = string.Equals(x.BackColor, selectedColor, StringComparison.OrdinalIgnoreCase) ? 1 : 0);
                return list;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-GetChatColorList " + ex.Message);
                // A failure returns an empty list, so the Show methods below replace the old list
                // with an empty one rather than keeping it.
                return new List<AllSoundType>();
            }
        }

        /// <summary>
        /// Each picker is marked from the stored colour in SettingsImplementationChanges, not from
        /// this view model's Selected...Color properties, so changing SelectedDealerColor alone
        /// does not move the mark.
        /// </summary>
        public async Task ShowDealerColorList() { _ChooseDealerColor = await GetChatColorList("DEALER", SettingsImplementationChanges.DColor); }
        public async Task ShowPlayerColorList() { _ChoosePlayerColor = await GetChatColorList("PLAYER", SettingsImplementationChanges.PColor); }
        public async Task ShowWinningTextColorList() { _ChooseWinningTextColor = await GetChatColorList("WINNINGTEXT", SettingsImplementationChanges.WColor); }
        #endregion

        #region Avatar
        string _AvatarName;
        public string AvatarName { get { return _AvatarName; } set { SetProperty(ref _AvatarName, value); } }
        /// <summary>The picture the player picked, to upload as the avatar.</summary>
        public byte[] ImageArray { get; set; }

        /// <summary>
        /// Carries the same ids and language as NewFilter, but as a SettingsFilter for the theme,
        /// colour, avatar and password calls.
        /// </summary>
        SettingsFilter NewSettingsFilter()
        {
            return new SettingsFilter { UserId = App.objMainUserViewModel.UserId, SkinID = App.objMainUserViewModel.SkinID, Lang = SettingsImplementationChanges.Lang };
        }

        /// <summary>
        /// Used by both avatar paths, with methodName choosing the server action. On success the
        /// returned image source goes to this page and to the main view model; otherwise the
        /// server's Message is shown. Exceptions go to the caller, which shows the
        /// could-not-connect text.
        /// </summary>
        async Task SaveAvatar(string methodName, SettingsFilter filter)
        {
            string resultData = await WebServiceCall.GetDataFromAPI(methodName, filter);
            PlayerProfile result = JsonConvert.DeserializeObject<PlayerProfile>(resultData);
            if (result != null && result.Status)
            {
                ProfileImageSource = result.ProfileImageSource;
                App.objMainUserViewModel.ProfileImageSource = result.ProfileImageSource;
            }
            else
            {
                CustomToast.ShortMessage(result?.Message);
            }
        }

        /// <summary>Makes the default avatar AvatarName the player's avatar.</summary>
        public async Task SavePlayerAvatar()
        {
            try
            {
                SettingsFilter filter = NewSettingsFilter();
                filter.AvatarName = AvatarName;
                await SaveAvatar("SavePlayerAvatar", filter);
            }
            catch (Exception ex)
            {
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error ProfilePageViewModel-SavePlayerAvatar " + ex.Message);
            }
        }

        /// <summary>Uploads the picture in ImageArray as the player's avatar.</summary>
        public async Task UploadProfileImage()
        {
            try
            {
                // With no picture picked, nothing is sent and no message is shown.
                if (ImageArray == null || ImageArray.Length == 0)
                    return;
                SettingsFilter filter = NewSettingsFilter();
                // The bytes travel base64-encoded inside the filter, so every 3 bytes become 4
                // characters; a 300 KB picture is sent as about 400 KB of text.
                filter.ProfileImage = Convert.ToBase64String(ImageArray);
                await SaveAvatar("UploadProfileImage", filter);
            }
            catch (Exception ex)
            {
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error ProfilePageViewModel-UploadProfileImage " + ex.Message);
            }
        }
        #endregion

        #region Change password
        /// <summary>
        /// Empty start values make an untouched form fail the first check in CheckNewPassword.
        /// </summary>
        string _OldPassword = "", _NewPassword = "", _ConfirmPassword = "";
        public string OldPassword { get { return _OldPassword; } set { SetProperty(ref _OldPassword, value); } }
        public string NewPassword { get { return _NewPassword; } set { SetProperty(ref _NewPassword, value); } }
        public string ConfirmPassword { get { return _ConfirmPassword; } set { SetProperty(ref _ConfirmPassword, value); } }
        /// <summary>Raised once the server has taken the new password.</summary>
        public event Action PasswordChanged;
        /// <summary>
        /// Each read builds a new Command that awaits OnChangePassword.
        /// </summary>
        public ICommand ChangePassword => new Command(async () => await OnChangePassword());

        /// <summary>A new password has 6 characters or more and differs from the old one; the confirmation repeats it.</summary>
        public static string CheckNewPassword(string oldPassword, string newPassword, string confirmPassword)
        {
            // The checks run in this order and the first failure wins; the result is a translation
            // key, with "" meaning valid. Example: old "aaaaaa" with new and confirm "bbbbb"
            // returns TMsgPasswordTooShort before the match is tested; old, new and confirm all
            // "aaaaaa" returns TMsgSamePassword.
            if (string.IsNullOrEmpty(oldPassword) || string.IsNullOrEmpty(newPassword))
                return "TMsgEnterPassword";
            // Length counts UTF-16 characters; only this minimum is checked, with no maximum and
            // no character rule.
            if (newPassword.Length < 6)
                return "TMsgPasswordTooShort";
            // A null confirmation never equals a non-empty new password, so it returns
            // TMsgPasswordNotMatch.
            if (newPassword != confirmPassword)
                return "TMsgPasswordNotMatch";
            if (newPassword == oldPassword)
                return "TMsgSamePassword";
            return "";
        }

        async Task OnChangePassword()
        {
            try
            {
                string error = CheckNewPassword(OldPassword, NewPassword, ConfirmPassword);
                // While any check fails, its key is translated and shown and nothing is sent to
                // the server.
                if (error != "")
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue(error));
                    return;
                }
                SettingsFilter filter = NewSettingsFilter();
                filter.OldPassword = OldPassword;
                filter.NewPassword = NewPassword;
                // The old and new passwords go to the ChangePassword method inside the filter;
                // this class leaves the three properties as they are afterwards.
                string resultData = await WebServiceCall.GetDataFromAPI("ChangePassword", filter);
                OnSuccesCall result = JsonConvert.DeserializeObject<OnSuccesCall>(resultData);
                // The server's Message is shown for success and refusal alike, and PasswordChanged
                // is raised only when Status is true.
                CustomToast.ShortMessage(result?.Message);
                if (result != null && result.Status)
                    PasswordChanged?.Invoke();
            }
            catch (Exception ex)
            {
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error ProfilePageViewModel-OnChangePassword " + ex.Message);
            }
        }
        #endregion
    }
}
