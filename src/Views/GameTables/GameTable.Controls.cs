/*
 * Handles the game table's control surface: action-panel button clicks become tab-separated,
 * newline-terminated commands sent over the table's socket client, and several methods toggle
 * overlays, menus and popups on the page. Most state is shared through objGameTablesViewModel
 * (seat number, table id, blinds, game id) and through ActionControl's panel type, which the click
 * handler recomputes after every action. Bet-bar changes flow through DisplayAllMaxButton to
 * decide the all-in or bet/raise labels. Nearly every method wraps its work in try/catch and logs
 * through ModCommon.TraceLog, so failures stay inside the page instead of reaching callers.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.UtilityClasses;
using BriteNo.Models;
using BriteNo.Views.GameTables.SubViews;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.CommanPages;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region "Swich Pn Types"
        /// <summary>
        /// Dispatches an action-panel button by its ActionType string; ActionValue is not read
        /// here. Each case either sends a socket command or changes local state. After the switch
        /// the panel type is recomputed. An unknown action type matches no case and only gets that
        /// recompute. Any exception is logged with the command name and swallowed.
        /// </summary>
        private void ActionControl_OnButtonClickEvent(string ActionType, double ActionValue)
        {
            try
            {
                switch (ActionType)
                {
                    case ("SITBACK"):
                        {
                            // SITBACK goes through objBaseGameTable rather than the socket. With
                            // the null-conditional, nothing is sent when there is no base table,
                            // but isStandup and the panel still change. The recompute after the
                            // switch then replaces IAMBACKPANEL based on IsPlayerSitout and
                            // MySeatNo.
                            objBaseGameTable?.NotifyPlayerControl(0, "SITBACK", new string[] { "" });
                            objGameTablesViewModel.isStandup = false;
                            ActionControl.ControlPNLType = GameActionPanel.IAMBACKPANEL;
                            break;
                        }
                    case ("STANDUP"):
                        {
                            // STANDUPWATCHER carries only the user email, not the table id.
                            // isStandup is set to true straight after sending, without waiting for
                            // any reply.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                             string.Format("STANDUPWATCHER\t{0}\n", App.objMainUserViewModel.UserEmail));
                            objGameTablesViewModel.isStandup = true;
                            break;
                        }
                    case ("UNJOINWAITLIST"):
                        {
                            // Both waiting-list commands carry the user email and this table's id.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                            string.Format("UNJOINWAIT\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid));
                            break;
                        }
                    case ("JOINWAITLIST"):
                        {
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                            string.Format("JOINWAIT\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid));
                            break;
                        }
                    case ("SHOW"):
                        {
                            // SHOW and MUCK both send the user email plus ShowMuckOtherUserName, a
                            // field of this class filled elsewhere.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("SHOWCARDS\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, ShowMuckOtherUserName));
                            break;
                        }
                    case ("MUCK"):
                        {
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("MUCKCARDS\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, ShowMuckOtherUserName));
                            break;
                        }
                    case ("ACCEPT"):
                        {
                            // The run-it-twice replies carry no arguments; string.Format with no
                            // placeholders returns the literal text unchanged.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                                                       string.Format("RUNITTWICEACCEPT\n"));
                            break;
                        }
                    case ("REJECT"):
                        {
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                                                       string.Format("RUNITTWICEREJECT\n"));
                            break;
                        }
                    case ("BACK"):
                        {
                            try
                            {
                                // BACK acts only for a seated player (MySeatNo > 0). An unseated
                                // user gets no command and no message.
                                if (objGameTablesViewModel.MySeatNo > 0)
                                {
                                    // The player must hold strictly more chips than the big blind
                                    // unless the table is a tournament. Example: with BigBlind 2,
                                    // credit 2 fails and a cash-table player gets the out-of-chips
                                    // toast, while credit 2.5 passes.
                                    if (GetPlayerComponent(objGameTablesViewModel.MySeatNo).PlayerCredit > objGameTablesViewModel.BigBlind || IsTourney)
                                    {
                                        // Implement GPS Restricted table
                                        if (IsGpsRestrictedTable)
                                        {
                                            //--- Get permission to GPS detail.
                                            IGPSPermission locPermission = DependencyService.Get<IGPSPermission>();
                                            // On GPS-restricted tables, location services must be
                                            // on before BACK is sent. Otherwise a GPSPopup is
                                            // pushed, not awaited, and neither the command nor
                                            // ONBackStateChanged runs.
                                            IsDeviceGPSIsEnable = locPermission.IsLocationEnabled();
                                            if (!IsDeviceGPSIsEnable)
                                            {
                                                PopupNavigation.PushAsync(new GPSPopup(false, false));
                                            }
                                            else
                                            {
                                                // Same send as the unrestricted branch: BACK with
                                                // email and table id, then ONBackStateChanged(false)
                                                // updates local state.
                                                string mystring = string.Format("BACK\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid);
                                                if (!string.IsNullOrWhiteSpace(mystring))
                                                {
                                                    objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(mystring);
                                                }
                                                ONBackStateChanged(false);
                                            }
                                        }
                                        else
                                        {
                                            string mystring = string.Format("BACK\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid);
                                            if (!string.IsNullOrWhiteSpace(mystring))
                                            {
                                                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(mystring);
                                            }
                                            ONBackStateChanged(false);
                                        }
                                    }
                                    else
                                    {
                                        // Reached only when credit is at or below the big blind on
                                        // a non-tournament table. The out-of-chips text comes from
                                        // the translation key.
                                        if (!IsTourney)
                                        {
                                            CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgOutofChips"));
                                        }
                                    }
                                }
                            }
                          catch (Exception ex)
                            {

                                // This inner catch logs and then breaks, so a failure inside BACK
                                // still lets the panel recompute after the switch run.
                                ModCommon.TraceLog(String.Format("GameTable OnIamBackClicked1() {0} {1}", ex.Message, ex.StackTrace));
                            }
                            break;
                        }
                    case ("POSTBB"):
                        {
                            // The amount depends on StakeType: "NL" sends BigBlind, and any other
                            // stake type sends SmallBlind. Example: with blinds 1/2, an NL table
                            // posts 2 and other tables post 1. BigBlindCount counts these local
                            // posts.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                                       string.Format("POSTBIGBLIND\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objTable.StakeType == "NL" ? objGameTablesViewModel.BigBlind : objGameTablesViewModel.SmallBlind));
                            objGameTablesViewModel.BigBlindCount++;
                            break;
                        }
                    // Three action names share one handler that sends POSTSMALLBLIND. The amount
                    // uses the same StakeType rule as POSTBB, so on an "NL" table this command
                    // carries the BigBlind value.
                    case ("POSTSB"):
                    case ("POSTMBBB"):
                    case ("POSTMSBB"):
                        {
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                                       string.Format("POSTSMALLBLIND\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objTable.StakeType == "NL" ? objGameTablesViewModel.BigBlind : objGameTablesViewModel.SmallBlind));
                            objGameTablesViewModel.SmallBlindCount++;
                            break;
                        }
                    case ("SITOUT"):
                        {
                            // SITOUT is sent first, then a long bottom toast built from the
                            // TMsgSitOutNextHand translation key is shown.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("SITOUT\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid));
                            CustomToast.LongMessageBottom(App.translateExtension.TranslateTextValue("TMsgSitOutNextHand"));
                            break;
                        }
                    case ("INVITEFRIEND"):
                        {
                            // The invitation goes through the app-level socket client
                            // (App.objMainUserViewModel), not the table's. It carries the skin id
                            // and a text built from the email, table name, game type and blinds.
                            // The invite panel is then disabled.
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("BROADCASTINVITATION\t{0}\t{1}\n", App.objMainUserViewModel.SkinID, App.objMainUserViewModel.UserEmail + " invites you to join him at |"
                                + objGameTablesViewModel.TableName + " | " + objGameTablesViewModel.ShowGameType + " " + objGameTablesViewModel.Blinds));
                            ActionControl.OnDisableInviteFriendPanel(true);
                            break;
                        }
                }

                // After any action the panel is recomputed unless it is SITBACKPANEL or
                // INVITEFRIENDPANEL. A seated player who is sitting out gets IAMBACKPANEL;
                // everyone else gets HIDEPANEL.
                if (ActionControl.ControlPNLType != GameActionPanel.SITBACKPANEL && ActionControl.ControlPNLType != GameActionPanel.INVITEFRIENDPANEL)
                {
                    ActionControl.ControlPNLType = ActionControl.IsPlayerSitout && objGameTablesViewModel.MySeatNo > 0 ? GameActionPanel.IAMBACKPANEL : GameActionPanel.HIDEPANEL;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(String.Format("Error ActionControl_OnButtonClickEvent Command = {0} ,Msg={1} ,StackTrace={2} ", ActionType, ex.Message.ToString(), ex.StackTrace));
            }
        }

        #endregion
        #region Page Load event

        #region "11- Credit Page "

        /// <summary>
        /// Method is used to open the credit page to player with the amopount value to up the player
        /// </summary>
        /// <param name="CreditData"> which can be used to indicate amount time and table id</param>

        public void OpenCreditPopup(AskCreditData CreditData, bool IsShow, int timeToWait)
        {
            // While an earlier credit form still reports IsPageOpen, later calls return here, so a
            // second form is never stacked on top.
            if (ObjTableCreditForm != null)
            {
                if (ObjTableCreditForm.IsPageOpen == true)
                    return;
            }
            try
            {
                // The form is built only while ModCommon.IsGameTableOpen is true. Otherwise
                // nothing happens and the previous form reference is kept.
                if (ModCommon.IsGameTableOpen == true)
                {
                    // Setup happens before the push. The countdown goes to the constructor, popup
                    // commands are routed to All_PopupCommand, and the seat button follows IsShow.
                    // IsSeated comes from MySeatNo, and the credit data is assigned last.
                    ObjTableCreditForm = new CreditForm(timeToWait);
                    ObjTableCreditForm.IsPageOpen = true;
                    ObjTableCreditForm.PopupCommand += (obj) => { return All_PopupCommand(obj); };
                    ObjTableCreditForm.IsShowSeatButton(IsShow);
                    ObjTableCreditForm.IsSeated = (objGameTablesViewModel.MySeatNo > 0);
                    ObjTableCreditForm.ObjCreditBox = CreditData;

                    // PushAsync is not awaited, so this method returns before the popup appears.
                    PopupNavigation.Instance.PushAsync(ObjTableCreditForm);

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(("Error OpenCreditPopup ") + ((object)ex.Message).ToString() + ex.StackTrace);
            }
        }

        #endregion
        #endregion
        #region Shared While Player Sit Down

        /// <summary>
        /// Method is used to set the note about the player according to the pop up by player in the profile settings.
        /// </summary>
        /// <param name="ObjColorData">which can be used to indicate the data about the color</param>

        public void SetColorCode(string[] ObjColorData)
        {
            try
            {
                // ObjColorData holds three items: [0] is the seat position, [1] is a hex color or
                // empty, and [2] is the player id. A bad integer makes Convert.ToInt32 throw,
                // which the catch logs.
                int SelectedPosition = Convert.ToInt32(ObjColorData[0]);
                string colorValue = ((object)ObjColorData[1]).ToString();
                int PlayerID = Convert.ToInt32(ObjColorData[2]);
                // The note is applied only if the seat still belongs to the given player id. A
                // message meant for a previous occupant of that seat is therefore ignored.
                if (GetPlayerComponent(SelectedPosition).PlayerId == PlayerID)
                {
                    // A non-empty hex sets the color and a matching background image from
                    // ModCommon.GetColorImageBG. An empty value resets the seat to transparent
                    // with the default name_chips.png image.
                    if (colorValue != "")
                    {
                        GetPlayerComponent(SelectedPosition).PlayerColorNote = (System.Drawing.Color)Color.FromHex(colorValue);
                        GetPlayerComponent(SelectedPosition).PlayerColorNoteSource = ModCommon.GetColorImageBG(colorValue);
                    }
                    else
                    {
                        GetPlayerComponent(SelectedPosition).PlayerColorNote = (System.Drawing.Color)Color.Transparent;
                        GetPlayerComponent(SelectedPosition).PlayerColorNoteSource = "name_chips.png";
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error SetColorCode ") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }
        #endregion
        #region "Dealer Btn Position Logic"

        /// <summary>
        /// Method is used to change the dealer chips with the player with the animations on the table
        /// </summary>

        public Task SetDealerChip(int PlayerSeatNo)
        {
            // Moves DealerBtn from its current translation to the seat's entry in
            // PlayerDealerCoordinate. The move takes 300 ms, in 16 ms steps, with SinOut easing.
            // The X and Y child animations both span 0 to 1, so they run together. The returned
            // task is already complete and does not wait for the animation.
            try
            {
                Animation animation = new Animation();
                var p = PlayerDealerCoordinate[PlayerSeatNo];

                animation.Add(0, 1, new Animation((v) => { DealerBtn.TranslationX = v; }, DealerBtn.TranslationX, p.X, null, null));
                animation.Add(0, 1, new Animation((v) => { DealerBtn.TranslationY = v; }, DealerBtn.TranslationY, p.Y, null, null));
                animation.Commit(DealerBtn, "MoveDealerBtn", 16, 300, Easing.SinOut);
            }
            catch (Exception)
            {
                // If the lookup or the commit throws, the whole call is retried 2 seconds later.
                // That retry can itself schedule another one if it throws again.
                Task.Delay(2000).ContinueWith(t => SetDealerChip(PlayerSeatNo));
            }
            return Task.CompletedTask;
        }

        #endregion
        #region "Show Player Menu"

        /// <summary>
        /// Method is used to Open menu and close in the game
        /// </summary>
        /// <param name="Show"> it is true for open and false for close in the game screent</param>

        public void ShowMenuControl(Boolean Show)
        {
            try
            {
                if (Show)
                {
                    // Animate with a rate and length of 1 ms acts as a near-immediate visibility
                    // switch. The menu and the slider image are always set to opposite states.
                    // Show and hide use different animation names.
                    PlayerMenuControl.Animate("MenuControlVisible", new Animation(d => PlayerMenuControl.IsVisible = true), 1, 1, Easing.Linear);
                    imgSlider.Animate("SliderButtonVisible", new Animation(d => imgSlider.IsVisible = false), 1, 1, Easing.Linear);
                }
                else
                {
                    PlayerMenuControl.Animate("MenuControlVisible1", new Animation(d => PlayerMenuControl.IsVisible = false), 1, 1, Easing.Linear);
                    imgSlider.Animate("SliderButtonVisible1", new Animation(d => imgSlider.IsVisible = true), 1, 1, Easing.Linear);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error ShowMenuControl ") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }
        #endregion
        #region "Play Appropriate sound"

        /// <summary>
        /// Method is used to play different type of sounds in the game
        /// </summary>
        /// <param name="SoundName"> indicate thr sound name.</param>
        public Task PlayGameTableSound(string SoundName)
        {
            try
            {
                // A sound plays only when all four checks pass: the app is not closing, game sound
                // is not muted, a game table is open, and this table's tab is active. The returned
                // task is complete whether or not a sound played.
                if (objGameTablesViewModel.isCloseApplication == false && SettingsImplementationChanges.IsMuteGameSound == false)
                {
                    if (ModCommon.IsGameTableOpen)
                    {
                        if (objGameTablesViewModel.IsGameTabActive)
                        {
                            AnimationCLS.PlayGameSoundEffect(SoundName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error PlayGameTableSound ") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
            return Task.CompletedTask;
        }
        #endregion
        #region "New Comanded Use From Cocos - For Do Action Butoon Controll"

        // On BetBar Slider Changed
        private void BetBar_OnBetbarValueChange(string ActionType, float val)
        {
            try
            {
                PlayerPREPOSTActionButton.BetBar_UpdateButtonValue(ActionType, val);
                var CurrentValueFlag = DisplayAllMaxButton(val);

                if (CurrentValueFlag == "ALLIN")
                {
                    // For the listed game ids, reaching the slider maximum keeps the Bet/Raise
                    // labels while PotValue is at or below the player's credit. Example: GameID
                    // "2", pot 50, credit 80, slider at max keeps Bet/Raise; with credit 40 it
                    // shows the all-in labels.
                    if (((objGameTablesViewModel.GameID == "2" || objGameTablesViewModel.GameID == "14" || objGameTablesViewModel.GameID == "18" || objGameTablesViewModel.GameID == "19" || objGameTablesViewModel.GameID == "23" || objGameTablesViewModel.GameID == "24" || objGameTablesViewModel.GameID == "25" || objGameTablesViewModel.GameID == "26") ||
                        (objGameTablesViewModel.GameID == "3" || objGameTablesViewModel.GameID == "6")) &&
                        objGameTablesViewModel.PotValue <= GetPlayerComponent(objGameTablesViewModel.MySeatNo).PlayerCredit)
                    {
                        BetBar.AllINButtonDisplay = GameActionPanel.HIDEPANEL;
                        // The labels are literal Spanish strings when Lang is "es" and English
                        // strings otherwise; they are not run through translateExtension.
                        if (SettingsImplementationChanges.Lang == "es")
                        {
                            PlayerPREPOSTActionButton.AssignBetValue(val, "Apostar");
                            PlayerPREPOSTActionButton.AssignRaiseValue(val, "Subir");
                        }
                        else
                        {
                            PlayerPREPOSTActionButton.AssignBetValue(val, "Bet");
                            PlayerPREPOSTActionButton.AssignRaiseValue(val, "Raise");
                        }
                    }
                    else
                    {
                        // Any other game id at the maximum, or a listed one whose pot exceeds the
                        // player's credit, shows the all-in button and all-in labels.
                        BetBar.AllINButtonDisplay = GameActionPanel.ALLINBUTTONSHOW;
                        PlayerPREPOSTActionButton.AssignBetValue(val, "ALL IN");
                        PlayerPREPOSTActionButton.AssignRaiseValue(val, "All IN");
                    }
                }
                else
                {
                    BetBar.AllINButtonDisplay = GameActionPanel.HIDEPANEL;
                    if (SettingsImplementationChanges.Lang == "es")
                    {
                        PlayerPREPOSTActionButton.AssignBetValue(val, "Apostar");
                        PlayerPREPOSTActionButton.AssignRaiseValue(val, "Subir");
                    }
                    else
                    {
                        PlayerPREPOSTActionButton.AssignBetValue(val, "Bet");
                        PlayerPREPOSTActionButton.AssignRaiseValue(val, "Raise");
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error BetBar_OnBetbarValueChange ") + ((object)ex.Message).ToString() + ex.StackTrace));
            }
        }
        /// <summary>
        /// Returns "ALLIN" when currentValue and TempMaxValue round to the same whole number, and
        /// "" otherwise. Math.Round uses banker's rounding by default. Example: 79.6 against a
        /// maximum of 80.4 gives 80 and 80, so "ALLIN"; 79.4 against 80 gives 79 and 80, so "".
        /// </summary>
        public string DisplayAllMaxButton(double currentValue)
        {
            string ImageNameToReturn = "";
            try
            {
                if (Math.Round(currentValue).Equals(Math.Round(TempMaxValue)))
                {
                    ImageNameToReturn = "ALLIN";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error DisplayAllMaxButton ") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
            return ImageNameToReturn;
        }
        #endregion
        #region "Change Player Profile View"

        public void ChangePlayerProfile(string Avatar)
        {
            try
            {
                // Only a seated player sends MYAVATAR. The command carries the user id and seat
                // number, not an avatar value.
                if (objGameTablesViewModel.MySeatNo > 0)
                {
                    string mystring = string.Format("MYAVATAR\t{0}\t{1}\n", App.objMainUserViewModel.UserId, objGameTablesViewModel.MySeatNo);
                    objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(mystring);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error ChangePlayerProfile ") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }
        #endregion
        #region "Send Logout EVent - Using In Base Game Table Class Destructor"

        /// <summary>
        /// Sends LOGGEDOUTPLAYER with the game id, table id, email and current MySeatNo. Only
        /// SendCommand is null-checked; if objAsyncSocketClient itself is null, the exception is
        /// logged.
        /// </summary>
        public void SendLogout()
        {
            try
            {
                if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
                {
                    objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("LOGGEDOUTPLAYER\t{0}\t{1}\t{2}\t{3}\n", objGameTablesViewModel.GameID, objGameTablesViewModel.tableid, App.objMainUserViewModel.UserEmail, objGameTablesViewModel.MySeatNo));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error SendLogout ") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }
        #endregion
        #region "Close Table After Getting Pops Closure"
        /// <summary>
        /// This is async void, so callers cannot await it and its errors cannot reach them.
        /// Exceptions after the await are caught and logged here.
        /// </summary>
        private async void OnReloadTable(string Message)
        {
            try
            {

                // Only a modal page on top of the table is closed before the close-table overlay
                // is shown (the table itself is a modal page). Any deeper modals stay.
                if (this.Navigation.ModalStack.Count > 0 && this.Navigation.ModalStack.Last() != this)
                {
                    await this.Navigation.PopModalAsync();
                }

                // The message is handed to the close-table overlay first. The overlay is then made
                // visible through a 1 ms animation, after any modal page on top has been popped so
                // it appears on the table page.
                ObjCloseGameTableView.UpdateCloseTableStatus(Message);
                ObjCloseGameTableView.Animate("SHOWCloseGameTableView", new Animation(d => ObjCloseGameTableView.IsVisible = true), 1, 1);


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error GameTable - OnReloadTable") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }
        #endregion
        #region "Show/Hide No Internet View"
        /// <summary>
        /// Method is used to open and close the no internet view
        /// </summary>
        /// <param name="IsShow">true is used to open and false is used to close the no internet view</param>
        public Task ShowNoInternetView(bool IsShow)
        {
            try
            {
                // Showing animates only when the view is hidden, while hiding always runs.
                // Exceptions here are swallowed without logging, unlike most methods on this page.
                if (IsShow)
                {
                    if (!NoInterNetConnectionView.IsVisible)
                        NoInterNetConnectionView.Animate("SHOWNoInterNetConnectionView", new Animation(d => NoInterNetConnectionView.IsVisible = true), 1, 1);
                }
                else
                {
                    NoInterNetConnectionView.Animate("HIDENoInterNetConnectionView", new Animation(d => NoInterNetConnectionView.IsVisible = false), 1, 1);
                }
            }
            catch (Exception)
            { }
            return Task.CompletedTask;
        }
        #endregion
        #region "Show/Hide Gps Lodder View"
        /// <summary>
        /// Method is used to open and close the getting Gps Lodder View
        /// </summary>
        /// <param name="IsShow">true is used to open and false is used to close the Getting Gps Info View</param>
        public Task ShowGpsLodderView(bool IsShow)
        {
            try
            {
                // Same pattern as the no-internet view. The loader is shown only if hidden and
                // hidden unconditionally, and errors are silently ignored.
                if (IsShow)
                {
                    if (!GettingLocatioLodderView.IsVisible)
                        GettingLocatioLodderView.Animate("SHOWGpsLodderView", new Animation(d => GettingLocatioLodderView.IsVisible = true), 1, 1);
                }
                else
                {
                    GettingLocatioLodderView.Animate("HIDEGpsLodderView", new Animation(d => GettingLocatioLodderView.IsVisible = false), 1, 1);
                }
            }
            catch (Exception)
            { }
            return Task.CompletedTask;
        }
        #endregion
        public void IsShowTournamentWatcher(bool IsWatcher)
        {
            try
            {
                // The watcher flag is always passed to the menu control. For a watcher, objTable
                // is converted to TournamentInfo by a JSON round trip, so properties with matching
                // names carry across. The result is sent through MessagingCenter with App as the
                // sender.
                PlayerMenuControl.IsTournamentWatcher(IsWatcher);
                // A tournament table watched without a seat is listed on the Active tab's Watching list.
                if (IsWatcher)
                    MessagingCenter.Send((App)Application.Current, "AddTourneyWatcherTables", Newtonsoft.Json.JsonConvert.DeserializeObject<TournamentInfo>(Newtonsoft.Json.JsonConvert.SerializeObject(objTable)));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error GameTable - IsShowTournamentWatcher") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }

        public void SetDefaultSponserSize(bool Exists)
        {
            try
            {
                // When Exists is true, only iOS gets the fixed 246 by 100 size, and other
                // platforms keep their current size. When it is false, every platform gets the
                // size converted from pixel values through the App helpers.
                if (Exists)
                {
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        SponserLogo.WidthRequest = 246;
                        SponserLogo.HeightRequest = 100;
                    }
                }
                else
                {
                    SponserLogo.WidthRequest = App.ConvertWidthPixelsToDp(558);
                    SponserLogo.HeightRequest = App.ConvertHeightPixelsToDp(131);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog((("Error GameTable - SetDefaultSponserSize") + ((object)ex.Message).ToString()) + ex.StackTrace);
            }
        }
    }
}
