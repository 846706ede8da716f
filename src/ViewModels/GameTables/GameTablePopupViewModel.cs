/*
 * Holds what a table's player popup binds to and fills the player's figures from the web API. Each
 * bindable setter goes through SetProperty, so a change refreshes the popup at once.
 * GetProfileDataOnTable posts the user id with the session's skin and deserializes the JSON reply.
 * It then copies hands, games, winner, fish and VPIP onto the career properties, and keeps any
 * image URL that is already set. Text starts as "" and the counts start as "0", so the popup has
 * something to show before a reply or without one. An error is logged and leaves the earlier
 * values in place.
 */
using System;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BriteNo.ViewModels.GameTables
{
    /// <summary>
    /// What the table's profile popups show about a player: his name and id, his figures from the
    /// web API, and the user's note on him (colour, tag, mute).
    /// </summary>
    public class GameTablePopupViewModel : ChangePropertyClass
    {
        string _lblUserName, _PlayerImageURL, _TagText = "", _NoteColorCode = "";
        int _lblUserId;
        bool _IsPlayerMute;
        Color _PlayerCodeColor = Color.Transparent;
        /// <summary>
        /// The counts start at "0" so the popup shows zeros, not blanks, until
        /// GetProfileDataOnTable fills them.
        /// </summary>
        string _Career_TotalHands = "0", _Career_TotalGames = "0", _Career_Winner = "0", _Career_Fish = "0";
        double _Career_VIPI;
        int _lblEmojiCount, _lblTimeBankCount;

        public string lblUserName { get => _lblUserName; set => SetProperty(ref _lblUserName, value); }
        public int lblUserId { get => _lblUserId; set => SetProperty(ref _lblUserId, value); }
        public string PlayerImageURL { get => _PlayerImageURL; set => SetProperty(ref _PlayerImageURL, value); }
        public string FNoteColor { get; set; }
        public string SNoteColor { get; set; }
        public string TNoteColor { get; set; }
        public string FourNoteColor { get; set; }
        public string FifthNoteColor { get; set; }
        public string SixNoteColor { get; set; }
        /// <summary>
        /// A null is stored as "", so bindings and callers never see null here.
        /// </summary>
        public string TagText { get => _TagText; set => SetProperty(ref _TagText, value ?? ""); }
        public string NoteColorCode { get => _NoteColorCode; set => SetProperty(ref _NoteColorCode, value ?? ""); }
        public Color PlayerCodeColor { get => _PlayerCodeColor; set => SetProperty(ref _PlayerCodeColor, value); }
        public bool IsPlayerMute { get => _IsPlayerMute; set => SetProperty(ref _IsPlayerMute, value); }
        public string Career_TotalHands { get => _Career_TotalHands; set => SetProperty(ref _Career_TotalHands, value); }
        public string Career_TotalGames { get => _Career_TotalGames; set => SetProperty(ref _Career_TotalGames, value); }
        public string Career_Winner { get => _Career_Winner; set => SetProperty(ref _Career_Winner, value); }
        public string Career_Fish { get => _Career_Fish; set => SetProperty(ref _Career_Fish, value); }
        public double Career_VIPI { get => _Career_VIPI; set => SetProperty(ref _Career_VIPI, value); }
        public int lblEmojiCount { get => _lblEmojiCount; set => SetProperty(ref _lblEmojiCount, value); }
        public int lblTimeBankCount { get => _lblTimeBankCount; set => SetProperty(ref _lblTimeBankCount, value); }

        /// <summary>The player's figures from the web API, shown on this view model as they arrive.</summary>
        public async Task<ProfileDataOnTable> GetProfileDataOnTable(int userId)
        {
            // Stays null when the call or the deserialization fails, so the caller gets null on
            // any error.
            ProfileDataOnTable data = null;
            try
            {
                // SkinID is read from the session's view model, so the player must already be
                // logged in.
                string result = await WebServiceCall.GetDataFromAPI("GetProfileDataOnTable", new ProfileFilter { UserId = userId, SkinID = App.objMainUserViewModel.SkinID });
                data = JsonConvert.DeserializeObject<ProfileDataOnTable>(result);
                // An empty or unreadable reply can give null, and then the view model keeps its
                // earlier figures.
                if (data != null)
                {
                    Career_TotalHands = data.TotalHands.ToString();
                    Career_TotalGames = data.TotalGames.ToString();
                    Career_Winner = data.Winner.ToString();
                    Career_Fish = data.Fish.ToString();
                    Career_VIPI = data.VPIP;
                    // A URL set before the call, for example from the table seat, wins over the
                    // API's profile image. The API's image is used only while none is set.
                    if (string.IsNullOrEmpty(PlayerImageURL)) PlayerImageURL = data.ProfileImage;
                }
            }
            catch (Exception ex)
            {
                // The error is only logged. The popup keeps whatever it showed before.
                ModCommon.TraceLog("Error GameTablePopupViewModel-GetProfileDataOnTable " + ex.Message);
            }
            // The caller gets the same object whose values were just copied, or null.
            return data;
        }
    }
}
