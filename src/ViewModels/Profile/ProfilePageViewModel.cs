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
                if (profile == null || !profile.Status)
                    return;
                ProfileImageSource = profile.ProfileImageSource;
                App.objMainUserViewModel.ProfileImageSource = profile.ProfileImageSource;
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
                SettingsMenuList = JsonConvert.DeserializeObject<List<SettingsMenu>>(resultData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-ShowSettingList " + ex.Message);
            }
        }
        #endregion

        #region General settings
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
            int _ImageOpacity1, _ImageOpacity2;
            public string SoundID { get; set; }
            public string SoundName { get; set; }
            public int ImageOpacity1 { get { return _ImageOpacity1; } set { SetProperty(ref _ImageOpacity1, value); } }
            public int ImageOpacity2 { get { return _ImageOpacity2; } set { SetProperty(ref _ImageOpacity2, value); } }
        }

        bool _IsMuteAll = SettingsImplementationChanges.IsMuteAll, _IsTurnEnd = SettingsImplementationChanges.IsTurnEnd, _IsCardShuffle = SettingsImplementationChanges.IsCardShuffle,
             _IsYourTurn = SettingsImplementationChanges.IsYourTurn, _IsPlayerFold = SettingsImplementationChanges.IsPlayerFold, _IsPlayerBet = SettingsImplementationChanges.IsPlayerBet,
             _IsPlayerCheck = SettingsImplementationChanges.IsPlayerCheck, _IsPlayerAllIn = SettingsImplementationChanges.IsPlayerAllIn, _IsPlayerRaise = SettingsImplementationChanges.IsPlayerRaise,
             _IsCardDeal = SettingsImplementationChanges.IsCardDeal, _IsChipMove = SettingsImplementationChanges.IsChipMove;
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
                List<AllSoundType> sounds = JsonConvert.DeserializeObject<List<AllSoundType>>(resultData) ?? new List<AllSoundType>();
                foreach (AllSoundType sound in sounds)
                {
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
        public ICommand UpdateNickName => new Command(OnUpdateNickName);

        static readonly Regex NickNameRule = new Regex("^[A-Za-z0-9_]{6,12}$");
        /// <summary>A nickname is 6 to 12 letters, digits or '_'.</summary>
        public static bool IsValidNickName(string nickName)
        {
            return nickName != null && NickNameRule.IsMatch(nickName);
        }

        /// <summary>How often the nickname was changed and what the next change costs.</summary>
        public async Task<NickNameChangeCost> ShowChangeCount()
        {
            string resultData = await WebServiceCall.GetDataFromAPI("GetNickNameChangeCount", NewFilter());
            return JsonConvert.DeserializeObject<NickNameChangeCost>(resultData);
        }

        async void OnUpdateNickName()
        {
            try
            {
                string nickName = (Obj_NickName ?? "").Trim();
                if (!IsValidNickName(nickName))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgInvalidNickName"));
                    return;
                }
                ProfileFilter filter = NewFilter();
                filter.NickName = nickName;
                string resultData = await WebServiceCall.GetDataFromAPI("UpdateNickName", filter);
                OnSuccesCall result = JsonConvert.DeserializeObject<OnSuccesCall>(resultData);
                if (result != null && result.Status)
                {
                    App.objMainUserViewModel.UserName = nickName;
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                    MessagingCenter.Send((App)Application.Current, "UpdatePlayerNickName", nickName);
                    SaveNickName?.Invoke();
                }
                else
                {
                    CustomToast.ShortMessage(result?.Message);
                }
            }
            catch (Exception ex)
            {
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
                return JsonConvert.DeserializeObject<FeedBackData>(resultData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ProfilePageViewModel-BindFeedBackList " + ex.Message);
                return null;
            }
        }
        #endregion
    }
}
