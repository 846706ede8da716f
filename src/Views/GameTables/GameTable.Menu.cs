/*
 * Builds the table menu. Each item is a button in PlayerMenuControl, and its click hides the menu
 * and shows the popup page its factory returns. The popup is therefore filled with the table's
 * state at the moment of the tap. The factories reuse popup objects held on the table and set
 * their room, game, tournament or seat fields first. Seat taps use the same OwnProfile as the
 * profile item, or fill the other-profile popup from that seat's player component.
 */
using System;
using BriteNo.UtilityClasses;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// The table menu's items (the popups AddPopups created) and the seat taps that open a
    /// player's profile: the user's own seat shows his profile and emojis, another seat that
    /// player's figures, the user's note on him and the emojis to throw at him.
    /// </summary>
    public partial class GameTable
    {
        void AddMenuItems()
        {
            AddMenuItem("btnTableSettings", "lblSettings", () => ObjTableSettingPopup);
            AddMenuItem("btnTableChat", "lblPlayerchat", () => ObjChatBox);
            AddMenuItem("btnHandHistory", "lblHandHistory", () =>
            {
                // A table or game id that doesn't parse as a number goes through as 0. The
                // tournament id stays blank at cash tables.
                PlayerHandHistory.RoomID = int.TryParse(objTable.tableid, out int room) ? room : 0;
                PlayerHandHistory.GameCode = int.TryParse(objTable.GameID, out int game) ? game : 0;
                PlayerHandHistory.TourID = IsTourney ? objTable.Tournamentid : "";
                return ObjPlayerHandHistory;
            });
            // The replayer's search opens (MainLobby) on this table session's hands.
            AddMenuItem("btnHandReplayer", "lblHandReplayer", () =>
            {
                // The message's subscriber opens the replayer, so this factory hands back no page.
                MessagingCenter.Send<App, string[]>(Application.Current as App, "OPENVISUALIZERFILTER", new[] { "1", objTable.tableid, objGameTablesViewModel.SessionID.ToString() });
                return null;
            });
            // The label key is picked once, when the menu is built, so IsTourney must be set
            // before AddMenuItems runs.
            AddMenuItem("btnTableInfo", IsTourney ? "lblTournamentInformation" : "lblTableInfo", () =>
            {
                if (IsTourney)
                {
                    ObjTourneyInfo.TourneyId = objTable.Tournamentid;
                    return ObjTourneyInfo;
                }
                ObjgameTableInfoPopup.SetTableInfo(objTable);
                return ObjgameTableInfoPopup;
            });
            AddMenuItem("btnRealtimeResult", "lblRealtimeResult", () =>
            {
                ObjplayerRealtimeResult.TableId = objTable.tableid;
                return ObjplayerRealtimeResult;
            }).IsVisible = !IsTourney;
            AddMenuItem("btnRunningTourneys", "lblRunningTourneys", () => ObjrunningTourneyInfo);
            AddMenuItem("btnMyProfile", "TabProfile", () => OwnProfile());
        }

        /// <summary>
        /// The factory runs on every click rather than at build time. Any exception from it or from
        /// ShowPopupPage is logged with the item's id, and the menu stays hidden.
        /// </summary>
        Button AddMenuItem(string id, string textKey, Func<PopupPage> popup)
        {
            var item = new Button { StyleId = id, Text = App.translateExtension.TranslateTextValue(textKey) };
            item.Clicked += (s, e) =>
            {
                try
                {
                    PlayerMenuControl.IsVisible = false;
                    ShowPopupPage(popup(), true);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-MenuItem " + id + " " + ex.Message);
                }
            };
            PlayerMenuControl.Children.Add(item);
            return item;
        }

        PopupPage OwnProfile()
        {
            // A seat number of 0 or less counts as not seated, so no page is returned.
            if (objGameTablesViewModel.MySeatNo <= 0) return null;
            ObjShowOwnProfileData.PlayerName = App.objMainUserViewModel.UserName;
            ObjShowOwnProfileData.PlayerID = App.objMainUserViewModel.UserId;
            // The emoji field takes the seat number, as it does for another player's popup.
            ObjShowOwnProfileData.objEmoji = objGameTablesViewModel.MySeatNo;
            return ObjShowOwnProfileData;
        }

        /// <summary>A tap on a seated player: the user's own profile, or the other player's.</summary>
        void OnPlayerTapped(int seat)
        {
            try
            {
                if (seat == objGameTablesViewModel.MySeatNo)
                {
                    ShowPopupPage(OwnProfile(), true);
                    return;
                }
                var player = GetPlayerComponent(seat);
                // If there is no player at that seat, or the other-profile popup isn't built, the
                // tap is ignored.
                if (player == null || ObjShowOtherProfileData == null) return;
                ObjShowOtherProfileData.PlayerName = player.PlayerDisplayName;
                ObjShowOtherProfileData.PlayerID = player.PlayerId;
                ObjShowOtherProfileData.SeatNo = seat;
                ObjShowOtherProfileData.ProfileURL = player.PlayerImageURL;
                ObjShowOtherProfileData.objEmoji = seat;
                ShowPopupPage(ObjShowOtherProfileData, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnPlayerTapped " + ex.Message);
            }
        }
    }
}
