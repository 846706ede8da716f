/*
 * Receives each player command from the server as a seat number, a command name and an array of
 * detail strings, and updates the table page to match. Every command is first forwarded to
 * objBaseGameTable and the seat's player name is looked up. The code then branches on the command
 * text. SETDETAILS loads the local player's hole cards and sit-out state and places the dealer
 * chip. Other commands hide or show the action panel, bet bar, pre-action buttons and bottom menu,
 * while CHAT and MESSAGE feed the chat box. Each section has its own try/catch that logs through
 * TraceLog, so one malformed field stops only that section, and the method returns a completed
 * task once its synchronous work is done.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.Views.GameTables.SubViews;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BriteNo.UtilityClasses.ModCommon;


namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region BaseGameTableAllCommand

        /// <summary>
        /// To Handle all command from Server and update UI 
        /// </summary>
        Task ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl(CmdEventArgs e)
        {
            // There are two layers of try/catch. The inner blocks isolate each step, and this
            // outer one is a last guard so the handler always reaches the completed-task return
            // and never faults its caller.
            try
            {
                string PlayerName = "";
                try
                {
                    // This call comes before any branching, so the base table sees every command,
                    // including ones this switch ignores. The null-conditional call is skipped
                    // when no base table is attached.
                    objBaseGameTable?.NotifyPlayerControl(e.playerSeatNo, e.command, e.objCommandDetails);

                    // Seat numbers map one-to-one onto the Player1 to Player10 views. A seat
                    // outside 1 to 10 matches no case and leaves PlayerName empty.
                    switch (e.playerSeatNo)
                    {
                        case 1:
                            PlayerName = Player1.OBJPlayerModel.PlayerName;
                            break;
                        case 2:
                            PlayerName = Player2.OBJPlayerModel.PlayerName;
                            break;
                        case 3:
                            PlayerName = Player3.OBJPlayerModel.PlayerName;
                            break;
                        case 4:
                            PlayerName = Player4.OBJPlayerModel.PlayerName;
                            break;
                        case 5:
                            PlayerName = Player5.OBJPlayerModel.PlayerName;
                            break;
                        case 6:
                            PlayerName = Player6.OBJPlayerModel.PlayerName;
                            break;
                        case 7:
                            PlayerName = Player7.OBJPlayerModel.PlayerName;
                            break;
                        case 8:
                            PlayerName = Player8.OBJPlayerModel.PlayerName;
                            break;
                        case 9:
                            PlayerName = Player9.OBJPlayerModel.PlayerName;
                            break;
                        case 10:
                            PlayerName = Player10.OBJPlayerModel.PlayerName;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // This catch is kept apart from the command switch below, so a failed seat
                    // lookup, such as a player view with no model, is logged and the command is
                    // still handled.
                    BriteNo.UtilityClasses.ModCommon.TraceLog("Error GameTableNew -  OnSetToSinglePlayerAction " + ex.Message.ToString() + ex.StackTrace);
                }

                try
                {
                    // Command names are matched as exact, case-sensitive strings. An unlisted
                    // command falls through with no effect beyond the forwarding above.
                    switch (e.command)
                    {
                        case "SETDETAILS":

                            // Only the local player's own SETDETAILS row carries cards to show.
                            // Rows for other seats skip straight to the dealer-chip check.
                            if (objGameTablesViewModel.MySeatNo == e.playerSeatNo) //set my cards for myself.
                            {
                                // An open table-credit form is closed as soon as the local
                                // player's seat details arrive.
                                if (ObjTableCreditForm != null && ObjTableCreditForm.IsPageOpen)
                                {
                                    ObjTableCreditForm.AutoCloseForm();
                                }

                                //set for the my cards for hightlight 
                                try
                                {
                                    // Field 7 holds the hole card ids separated by single spaces.
                                    // For example "12 40" for a two-card hand gives Cards[0] =
                                    // "12" and Cards[1] = "40".
                                    string[] Cards = e.objCommandDetails[7].Split(' ');
                                    // Cards are loaded only when the first token does not contain
                                    // "-1", or when it contains "-2". Otherwise the card objects
                                    // from the previous hand are left unchanged.
                                    if (!Cards[0].Contains("-1") || Cards[0].Contains("-2"))
                                    {
                                        // Each id is converted twice: GetMultiTabCard fills the
                                        // on-table card views, and GetDeckCard further down fills
                                        // the hand-history record. A non-numeric token throws in
                                        // Convert.ToInt32 and is logged by the catch below, and
                                        // any cards already assigned are kept.
                                        ObjPlayerCards.PlayerCard1 = GetMultiTabCard(Convert.ToInt32(Cards[0]));
                                        ObjPlayerCards.PlayerCard2 = GetMultiTabCard(Convert.ToInt32(Cards[1]));
                                        // Omaha tables need four tokens, and the 5-, 6- and 7-card
                                        // variants need one, two or three more. If the server
                                        // sends fewer, the index access throws and the remaining
                                        // cards stay unset.
                                        if (IsOmahaTable || IsOmahaTourney || IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                                        {
                                            ObjPlayerCards.PlayerCard3 = GetMultiTabCard(Convert.ToInt32(Cards[2]));
                                            ObjPlayerCards.PlayerCard4 = GetMultiTabCard(Convert.ToInt32(Cards[3]));
                                            if (IsOmahaTable5)
                                            {
                                                ObjPlayerCards.PlayerCard5 = GetMultiTabCard(Convert.ToInt32(Cards[4]));
                                            }
                                            if (IsOmahaTable6)
                                            {
                                                ObjPlayerCards.PlayerCard5 = GetMultiTabCard(Convert.ToInt32(Cards[4]));
                                                ObjPlayerCards.PlayerCard6 = GetMultiTabCard(Convert.ToInt32(Cards[5]));
                                            }
                                            else if (IsOmahaTable7)
                                            {
                                                ObjPlayerCards.PlayerCard5 = GetMultiTabCard(Convert.ToInt32(Cards[4]));
                                                ObjPlayerCards.PlayerCard6 = GetMultiTabCard(Convert.ToInt32(Cards[5]));
                                                ObjPlayerCards.PlayerCard7 = GetMultiTabCard(Convert.ToInt32(Cards[6]));
                                            }
                                        }
                                        // A new record is created for each SETDETAILS that passes
                                        // the check above, named by the local user's email. This
                                        // way the history does not carry cards over from the
                                        // previous deal.
                                        CurrentHandDeatials = new LastHandDetailsList();
                                        CurrentHandDeatials.PlayerName = App.objMainUserViewModel.UserEmail;
                                        CurrentHandDeatials.MyCard1 = GetDeckCard(Convert.ToInt32(Cards[0]));
                                        // The second hole card goes into MyCard4, and MyCard2 and
                                        // MyCard3 are filled only for Omaha tables. So for a
                                        // two-card hand, slots 1 and 4 hold the cards.
                                        CurrentHandDeatials.MyCard4 = GetDeckCard(Convert.ToInt32(Cards[1]));
                                        if (IsOmahaTable || IsOmahaTourney || IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                                        {
                                            CurrentHandDeatials.MyCard2 = GetDeckCard(Convert.ToInt32(Cards[2]));
                                            CurrentHandDeatials.MyCard3 = GetDeckCard(Convert.ToInt32(Cards[3]));
                                            if (IsOmahaTable5)
                                            {
                                                CurrentHandDeatials.MyCard5 = GetDeckCard(Convert.ToInt32(Cards[4]));
                                            }
                                            if (IsOmahaTable6)
                                            {
                                                CurrentHandDeatials.MyCard5 = GetDeckCard(Convert.ToInt32(Cards[4]));
                                                CurrentHandDeatials.MyCard6 = GetDeckCard(Convert.ToInt32(Cards[5]));
                                            }
                                            else if (IsOmahaTable7)
                                            {
                                                CurrentHandDeatials.MyCard5 = GetDeckCard(Convert.ToInt32(Cards[4]));
                                                CurrentHandDeatials.MyCard6 = GetDeckCard(Convert.ToInt32(Cards[5]));
                                                CurrentHandDeatials.MyCard7 = GetDeckCard(Convert.ToInt32(Cards[6]));
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    BriteNo.UtilityClasses.ModCommon.TraceLog("Error GameTable -  SETDETAILS "
                                        + ex.Message.ToString() + ex.StackTrace);
                                }
                                //set sitout when table is new
                                try
                                {
                                    // Field 8 is parsed with Convert.ToBoolean, which accepts
                                    // "True" or "False" in any case. Any other text throws and is
                                    // logged, leaving the seat in play.
                                    if (Convert.ToBoolean(e.objCommandDetails[8]))//I am sit out set for new table
                                    {
                                        // When the player is already sitting out on joining, the
                                        // action controls and bet bar are hidden and the panel
                                        // switches to the IAMBACKPANEL type.
                                        objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new string[] { "" });

                                        ShowHideBetBar(false);
                                        ActionControl.IsPlayerSitout = true;
                                        ActionControl.ControlPNLType = GameActionPanel.IAMBACKPANEL;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    BriteNo.UtilityClasses.ModCommon.TraceLog("Error GameTable SETDETAILS " + ex.Message.ToString() + ex.StackTrace);
                                }

                            }
                            //Show Dealer Chip
                            try
                            {
                                // The dealer-chip flag in field 5 is checked for every seat, not
                                // only the local one, so any seat's SETDETAILS row can move the
                                // chip.
                                if (Convert.ToBoolean(e.objCommandDetails[5]))
                                {
                                    SetDealerChip(Convert.ToInt32(e.playerSeatNo));
                                }
                            }
                            catch (Exception ex)
                            {
                                BriteNo.UtilityClasses.ModCommon.TraceLog("Error GameTable SETDETAILS " + ex.Message.ToString() + ex.StackTrace);
                            }

                            break;
                        case "CALLOUT":

                            // Only the local player's callout closes the bottom menu, and only if
                            // it is showing. Callouts for other seats are ignored here.
                            if (objGameTablesViewModel.MySeatNo == e.playerSeatNo)
                            {
                                if (slideUp.IsVisible)
                                {
                                    ShowBottomMenuAnimation(false);
                                }

                            }
                            break;
                        case "SETMYASEATNUMBER":
                            // Action buttons are hidden before the seat check, so they disappear
                            // even when the local seat number is not yet positive.
                            HideActionControlButtons();
                            if (objGameTablesViewModel.MySeatNo > 0)
                            {
                                // Once seated, the pending reservation is cleared with -1, and the
                                // settings popup handler is invoked with an empty string and zero.
                                objGameTablesViewModel.SeatNoForReserve = -1;

                                ObjTableSettingPopup_OnButtonClickEvent("", 0);
                            }
                            break;

                        case "MOVEPLAYERACTION":
                            try
                            {
                                // The current hand is marked selected unless its cards are already
                                // in the highlight state. A null card object is skipped.
                                if (ObjPlayerCards != null && ObjPlayerCards.HighLightCard != GameTableCard.HIGHTLIGHT)
                                {
                                    ObjPlayerCards.IsSelected = true;
                                }
                                if (slideUp.IsVisible)
                                {
                                    ShowBottomMenuAnimation(false);
                                }

                                // The bet bar and pre/post action button are hidden here as well,
                                // so no stale betting input stays on screen after the move
                                // command.
                                ShowHideBetBar(false);
                                if (PlayerPREPOSTActionButton.IsVisible)
                                    PlayerPREPOSTActionButton.IsVisible = false;
                            }
                            catch (Exception ex)
                            {
                                BriteNo.UtilityClasses.ModCommon.TraceLog("Error GameTable -  MOVEPLAYERACTION " + ex.Message.ToString() + ex.StackTrace);
                            }

                            break;
                        case "HIDECARDSFOLD":
                            // This branch and PREPLAY queue their work on the UI thread and return
                            // at once. Their changes therefore land after the handler has already
                            // returned its completed task.
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                { 
                                    // The seat check runs inside the queued delegate, so it reads
                                    // MySeatNo at the moment the UI thread runs it, not when the
                                    // command arrived.
                                    if (objGameTablesViewModel.MySeatNo == e.playerSeatNo)
                                    {
                                        // The action is marked as taken and both pre-play and
                                        // action controls are hidden for the folding local player,
                                        // and then AddRemovePanGesture(true) is called.
                                        IsActionTaken = true;

                                        objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new string[] { "" });
                                        objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new string[] { "" });
                                        ShowHideBetBar(false);
                                        if (PlayerPREPOSTActionButton.IsVisible)
                                            PlayerPREPOSTActionButton.IsVisible = false;
                                        AddRemovePanGesture(true);
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    BriteNo.UtilityClasses.ModCommon.TraceLog("Error HIDECARDSFOLD " + ex.Message.ToString());
                                }
                            });
                            break;
                        case "PREPLAY":
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                try
                                {
                                    // Existing pre-play and action controls are hidden before the
                                    // new PREPLAY state is sent, so the pre-play control receives
                                    // fields 2 and 3 on a cleared panel.
                                    IsActionTaken = true;

                                    objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new string[] { "" });
                                    objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new string[] { "" });

                                    objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "PREPLAY",
                                        new string[] { e.objCommandDetails[2], e.objCommandDetails[3] });
                                    ShowHideBetBar(false);

                                    if (PlayerPREPOSTActionButton.IsVisible)
                                        PlayerPREPOSTActionButton.IsVisible = false;

                                }
                                catch (Exception ex)
                                {
                                    BriteNo.UtilityClasses.ModCommon.TraceLog("Error PREPLAY " + ex.Message.ToString());
                                }
                            });
                            break;
                        case "SHOWMUCK":
                            // Every control that could take betting input is hidden, and the other
                            // user's name from field 2 is stored, before ShowMuckButtons runs.
                            objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new string[] { "" });
                            ShowHideBetBar(false);
                            HideActionControlButtons();

                            objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new string[] { "" });

                            ShowMuckOtherUserName = e.objCommandDetails[2];

                            ShowMuckButtons();
                            break;

                        case "CHAT":
                            try
                            {
                                try
                                {
                                    // Muted players are found in the player-note map by PlayerId.
                                    // If the player is muted, the break leaves the whole switch
                                    // and the message is never shown. A failed lookup is logged
                                    // and the chat is still displayed.
                                    int PlayerId = GetPlayerComponent(e.playerSeatNo).PlayerId;
                                    if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(PlayerId))
                                    {
                                        var NoteList = SettingsImplementationChanges.ObjPlayerNote[PlayerId];
                                        if (NoteList.IsMutePlayer)
                                        {
                                            break;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TraceLog("Error GameTable case CHAT: " + ex.Message.ToString() + ex.StackTrace);

                                }

                                string ChatImgURL = "";
                                string PlayerDisplayName = "";
                                string[] ExactMessage = e.objCommandDetails[1].Split('>');
                                bool IsOtherPlayer = false;
                                // A sender equal to the local email uses the user's own profile
                                // image. Any other sender takes name and image from the seat view,
                                // and a seat of 0 or below leaves both empty.
                                if (App.objMainUserViewModel.UserEmail == ExactMessage[0].ToString().Trim())
                                {
                                    PlayerDisplayName = ExactMessage[0].ToString().Trim();
                                    ChatImgURL = App.objMainUserViewModel.ProfileImageSource;
                                    IsOtherPlayer = false;
                                }
                                else
                                {
                                    if (e.playerSeatNo > 0)
                                    {
                                        PlayerDisplayName = GetPlayerComponent(e.playerSeatNo).PlayerDisplayName;
                                        ChatImgURL = GetPlayerComponent(e.playerSeatNo).PlayerImageURL;
                                    }

                                    IsOtherPlayer = true;
                                }

                                // An empty image falls back to the Avatar_icon resource, so the
                                // chat row always has a picture.
                                if (string.IsNullOrEmpty(ChatImgURL))
                                {
                                    ChatImgURL = "Avatar_icon";
                                }

                                string PlayerMessage = ExactMessage[1].ToString().Contains("//n") ? ExactMessage[1].ToString().Replace("//n", "\n") : ExactMessage[1].ToString();
                                // The chat box receives a three-item array in the order display
                                // name, message text, image.
                                string[] chat = { "" + PlayerDisplayName.ToString(), "" + PlayerMessage.ToString(), ChatImgURL };

                                if (ObjChatBox != null)
                                    ObjChatBox.ReceiveChat(chat);

                            }
                            catch (Exception ex)
                            {
                                BriteNo.UtilityClasses.ModCommon.TraceLog("Error GAMETABLE CHAT " + ex.Message.ToString());
                            }
                            break;
                        case "MESSAGE":
                            try
                            {
                                // The text in field 1 is added to the chat box first. It is then
                                // compared by substring against fixed server texts to choose any
                                // extra reaction, so a small change to those texts would stop the
                                // match.
                                if (e.objCommandDetails[1] != null)
                                {
                                    if (ObjChatBox != null)
                                        ObjChatBox.AddMessagesToChat(e.objCommandDetails[1]);

                                    if (e.objCommandDetails[1].ToString().Contains("Wait for ADDON time to finish"))
                                    {
                                        // During add-on or rebuy waits, the level countdown is
                                        // stopped and the level-time label shows a translated
                                        // waiting text instead of the time.
                                        if (levelChangeTimer != null)
                                        {
                                            levelChangeTimer.Stop();
                                        }
                                        objGameTablesViewModel.LevelTime = App.translateExtension.TranslateTextValue("chatMsgWaitForAddon");
                                    }
                                    else if (e.objCommandDetails[1].ToString().Contains("Wait for REBUY time to finish"))
                                    {
                                        if (levelChangeTimer != null)
                                        {
                                            levelChangeTimer.Stop();
                                        }
                                        objGameTablesViewModel.LevelTime = App.translateExtension.TranslateTextValue("lblWaitForRebuy");
                                    }
                                    else if (e.objCommandDetails[1].ToString().Contains("Player with same IP already login.Please close the table."))
                                    {
                                        // A same-IP login reloads the table with a translated
                                        // notice.
                                        OnReloadTable(App.translateExtension.TranslateTextValue("El jugador con la misma IP ya ha iniciado sesión.\\en Mesa cerrada"));
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                BriteNo.UtilityClasses.ModCommon.TraceLog("Error CMD-MESSAGE " + ex.Message.ToString());
                            }
                            break;
                        case "CLEARSTANDUPNSITOUT":
                            // This clears the sit-out state and hides the action panel, pre-play
                            // control and bet bar together.
                            ActionControl.IsPlayerSitout = false;
                            ActionControl.ControlPNLType = GameActionPanel.HIDEPANEL;
                            objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new string[] { "" });
                            objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new string[] { "" });
                            ShowHideBetBar(false);
                            break;
                        case "SINGLEBOUNTYUPDATE":
                            // This is only logged; no table state changes for this command.
                            BriteNo.UtilityClasses.ModCommon.TraceLog("COMMAND RECIVIED SINGLEBOUNTYUPDATE = " + e.objCommandDetails?.ToString());
                            break;

                    }
                }
                catch (Exception ex)
                {
                    BriteNo.UtilityClasses.ModCommon.TraceLog(string.Format("Error OnSetToSinglePlayerAction command = {0}, Msg = {1}, Stacktrace = {2} ",
                           e.command, ex.Message.ToString(), ex.StackTrace));
                }
            }
            catch (Exception ex)
            {
                BriteNo.UtilityClasses.ModCommon.TraceLog("Error ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl" + ex.Message.ToString() + ex.StackTrace);
            }
            // This is returned whether or not any step failed, since every exception is caught
            // above. The queued main-thread work may still be pending at this point.
            return Task.CompletedTask;
        }

        #endregion BaseGameTableAllCommand
    }
}
