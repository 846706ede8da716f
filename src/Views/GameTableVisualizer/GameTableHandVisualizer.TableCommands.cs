/*
 * Applies table commands from the game server to this page's state. Each command arrives as a
 * CmdEventArgs holding a command name and string details, which are read by index after conversion
 * to an array. A switch maps each command to its effect: seat and chip coordinates, pot and
 * side-pot bookkeeping, credit limits, hand number, rebuy and tournament messages, or the
 * tournament countdown timers. The pot dictionaries and the two timers are shared by several
 * commands, so order matters. MAXPLAYERS must come before DEALERBTN or POSTSMALLBLIND can place
 * the dealer chip, and SIDEPOT entries decide how POTAMT sets the main pot.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using BriteNo.Constants;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTableVisualizer;
using BriteNo.Views.GameTables;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage
    {
        /// <summary>
        /// Handles one command per call with no awaits, so it finishes synchronously. A bad index
        /// or failed number parse in any case jumps to the outer catch, which logs it and skips
        /// that case's remaining steps.
        /// </summary>
        private async Task ObjBaseGameTableAllCommandAction_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                var cmdArray = e.objCommandDetails.ToArray();
                switch (e.command)
                {
                    case CommandConstants.MAXPLAYERS:
                        // cmdArray[1] is the seat count, and all four coordinate sets are derived
                        // from it. The temporary dealer set comes from its own call rather than
                        // sharing the reference assigned on the line above.
                        PlayerDealerCoordinate = AnimationCLS.GetPlayerDealerCordinateNew(Convert.ToInt32(cmdArray[1]));
                        TempPlayerDealerCoordinate = AnimationCLS.GetPlayerDealerCordinateNew(Convert.ToInt32(cmdArray[1]));
                        PlayerChipCoordinate = AnimationCLS.GetPlayerChipCoordinateNew(Convert.ToInt32(cmdArray[1]));
                        PlayerSeatCoordinate = AnimationCLS.GetPlayerControlCordinateNew(Convert.ToInt32(cmdArray[1]));
                        break;

                    case CommandConstants.LOGOUT:
                        break;

                    case CommandConstants.SEATAVAILABLE:
                        // Both emails are upper-cased for a case-insensitive match, but only the
                        // command's value is trimmed. The credit popup opens only if the seat at
                        // index cmdArray[2] is still in the available-to-seat state.
                        if (App.objMainUserViewModel.UserEmail.ToUpper() == cmdArray[1].Trim().ToUpper() &&
                            GetPlayerComponent2(Convert.ToInt32(cmdArray[2])).PlayerControlState == PlayerState.AVIALABLETOSEAT)
                        {
                            OnOpenCustomCreditPopup();
                        }
                        break;

                    case CommandConstants.POSTSMALLBLIND:
                        // The dealer chip needs the coordinates built by MAXPLAYERS, so it is
                        // skipped while none exist. For this command the dealer seat is at index
                        // 4.
                        if (PlayerDealerCoordinate.Count > 0)
                        {
                            SetDealerChip(Convert.ToInt32(cmdArray[4]));
                        }
                        break;

                    case CommandConstants.SPLIPLAYERCHIP:
                        // The counter is raised before the Add. If a seat key repeats, Add throws
                        // into the outer catch, and the count stays raised without a matching
                        // entry.
                        SplitPotCount++;
                        splitPotList.Add(int.Parse(cmdArray[2]), float.Parse(cmdArray[1]));
                        break;

                    case CommandConstants.MOVESIDEPOT:
                        try
                        {
                            // Dictionary.Add throws on a repeated key, so the first mapping for a
                            // side pot is kept and later ones are dropped without logging.
                            moveSidePotArray.Add(int.Parse(cmdArray[1]), Convert.ToInt32(cmdArray[2]));
                        }
                        catch (Exception e1)
                        {
                            /*To avoid Duplicate Key for moveSidePot*/
                        }
                        break;

                    case CommandConstants.SIDEPOT:
                        // Side pots are upserted, so a later value replaces an earlier one. For
                        // example, SIDEPOT 0 120 followed by SIDEPOT 0 150 leaves sidePotArray[0]
                        // at 150.
                        var potindex = int.Parse(cmdArray[1]);
                        var potvalue = float.Parse(cmdArray[2]);

                        if (sidePotArray.ContainsKey(potindex))
                        {
                            sidePotArray[potindex] = potvalue;
                        }
                        else
                        {
                            sidePotArray.Add(potindex, potvalue);
                        }
                        break;

                    case CommandConstants.MESSAGECST:
                        var value = cmdArray[1];
                        // Toasts are shown only while a game table is open and popups are not
                        // disabled in settings. The other toast cases use the same guard, except
                        // GEOLOGOUT.
                        if (ModCommon.IsGameTableOpen && !SettingsImplementationChanges.IsDisablePopup)
                        {
                            CustomToast.ShortMessage(value);
                        }
                        break;

                    case CommandConstants.MESSAGE:
                        var value2 = cmdArray[1];
                        if (ModCommon.IsGameTableOpen && !SettingsImplementationChanges.IsDisablePopup)
                        {
                            CustomToast.ShortMessage(value2);
                        }
                        break;

                    case CommandConstants.MAINCREDIT:
                        // Credit limits and the credit balance come from indexes 2 to 4, and index
                        // 1 is not read.
                        ObjCreditData.Min_Limit = Convert.ToDouble(cmdArray[2]);
                        ObjCreditData.Max_Limit = Convert.ToDouble(cmdArray[3]);
                        ObjCreditData.Credit = Convert.ToDouble(cmdArray[4]);
                        break;

                    case CommandConstants.DEALERBTN:
                        if (PlayerDealerCoordinate.Count > 0)
                        {
                            SetDealerChip(Convert.ToInt32(cmdArray[1]));
                        }
                        break;

                    case CommandConstants.EMOJI:
                        // When indexes 2 and 4 hold the same seat, the emoji goes to that seat's
                        // player control. Otherwise it is animated as another player's emoji, and
                        // errors from that animation are logged here so they do not reach the
                        // outer catch.
                        if (Convert.ToInt32(cmdArray[2]) == Convert.ToInt32(cmdArray[4]))
                        {
                            objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(cmdArray[2]), CommandConstants.EMOJI, cmdArray);
                        }
                        else
                        {
                            try
                            {
                                PlayOtherPlayerEmoji(cmdArray);
                            }
                            catch (Exception e2)
                            {
                                ModCommon.TraceLog("Error GameTableHandVisualizer CMD EMOJI " + e2.Message.ToString() + e2.StackTrace);
                            }
                        }
                        break;

                    case CommandConstants.CLEARTABLE:
                        // The page-level clear runs first, then the set-clear action.
                        OnClearTableAction();
                        OnSetClearTableAction();
                        break;

                    case CommandConstants.THISHAND:
                        // The view model takes an int while HandNum is a long. A hand number
                        // beyond int range throws here, before HandNum or the current hand details
                        // are updated.
                        objGameTablesViewModel.HandNumber = Convert.ToInt32(cmdArray[1]);
                        this.HandNum = Convert.ToInt64(cmdArray[1]);
                        if (CurrentHandDeatials != null)
                            CurrentHandDeatials.HandNumber = HandNum;
                        break;

                    case CommandConstants.RAKE:
                        currentHandRake = Convert.ToDouble(cmdArray[1]);
                        break;

                    case CommandConstants.POTCHIP:
                        ObjMainPot = Convert.ToDouble(cmdArray[1]);
                        break;

                    case CommandConstants.POTAMT:
                        // When cmdArray[5] is below 1, the pot shown is cmdArray[1] minus
                        // cmdArray[3]. For example, 500, 50 and 0 give PotValue 450. With more
                        // than one side-pot key, ObjMainPot takes the entry at key 0 instead of
                        // this figure.
                        if (Convert.ToInt32(cmdArray[5]) < 1)
                        {
                            objGameTablesViewModel.PotValue = (float)(Convert.ToDouble(cmdArray[1]) - Convert.ToDouble(cmdArray[3]));
                            if (sidePotArray.Keys.Count > 1)
                            {
                                ObjMainPot = sidePotArray[0];
                            }
                            else
                            {
                                ObjMainPot = Convert.ToDouble(cmdArray[1]) - Convert.ToDouble(cmdArray[3]);
                            }
                        }
                        else
                        {
                            // Otherwise cmdArray[1] is used as the pot as-is, with the same
                            // side-pot rule for ObjMainPot.
                            objGameTablesViewModel.PotValue = (float)Convert.ToDouble(cmdArray[1]);
                            if (sidePotArray.Keys.Count > 1)
                            {
                                ObjMainPot = sidePotArray[0];
                            }
                            else
                            {
                                ObjMainPot = Convert.ToDouble(cmdArray[1]);
                            }
                        }
                        break;

                    case CommandConstants.WINNER:
                        // Chips are gathered into the pot first, and 800 ms later the pot moves to
                        // the seat in cmdArray[3]. The continuation runs after this method
                        // returns, so exceptions in it are not caught by the surrounding try.
                        CollectAllChipsToPot();
                        Task.Delay(800).ContinueWith((v) =>
                        {
                            MovePotToWinner(Convert.ToInt32(cmdArray[3]));
                        });
                        break;

                    case CommandConstants.CRDCOMBINATION:
                        SetWinningCards(cmdArray);
                        break;

                    case CommandConstants.IS_BACK:
                    case CommandConstants.BACK1:
                        // IS_BACK and BACK1 share one path: the seat's control gets PLAYERBACK
                        // with "true". If the seat is this user's own, the stand-up flag is
                        // cleared.
                        objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(cmdArray[1]), CommandConstants.PLAYERBACK, new string[] { "true" });
                        if (objGameTablesViewModel.MySeatNo == Convert.ToInt32(cmdArray[1]))
                        {
                            objGameTablesViewModel.isStandup = false;
                        }
                        break;

                    case CommandConstants.IS_SITOUT:
                        // Sit-out reuses the PLAYERBACK notification with "false", so one control
                        // path handles both states.
                        objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(cmdArray[1]), CommandConstants.PLAYERBACK, new string[] { "false" });
                        break;

                    case CommandConstants.REBUYTHRESHOLDDONE:
                        if (ModCommon.IsGameTableOpen && !SettingsImplementationChanges.IsDisablePopup)
                        {
                            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("rebuymessage2"));
                        }
                        break;

                    case CommandConstants.REBUYPERIODEXPIRED:
                        if (ModCommon.IsGameTableOpen && !SettingsImplementationChanges.IsDisablePopup)
                        {
                            CustomToast.LongMessage(App.translateExtension.TranslateTextValue("TMsgRebuyPeriodOver"));
                        }
                        break;

                    case CommandConstants.REBUYCOUNT:
                        // Shown as used over allowed, for example "2/3".
                        objGameTablesViewModel.RebuyCount = $"{cmdArray[1]}/{cmdArray[2]}";
                        break;

                    case CommandConstants.REBUYPOPUP:
                        if (ModCommon.IsGameTableOpen && !SettingsImplementationChanges.IsDisablePopup)
                        {
                            CustomToast.ShortMessage(cmdArray[1]);
                        }
                        break;

                    case CommandConstants.REBUYFAILED:
                        if (ModCommon.IsGameTableOpen && !SettingsImplementationChanges.IsDisablePopup)
                        {
                            CustomToast.ShortMessage(cmdArray[1]);
                        };
                        break;

                    case CommandConstants.NEWTABLEID:
                        // When the table id changes, subscribers get the old and new
                        // "TourneyID-tableid" pair before the id is overwritten. For example,
                        // tourney 7 moving from table 3 to 5 sends {"7-3","7-5"} and sets
                        // TableNameId to "Name [7-5]".
                        if (objGameTablesViewModel.tableid != cmdArray[1])
                        {
                            string[] ArrString = { objGameTablesViewModel.TourneyID + "-" + objGameTablesViewModel.tableid, objGameTablesViewModel.TourneyID + "-" + cmdArray[1] };
                            MessagingCenter.Send<App, string[]>((App)Xamarin.Forms.Application.Current, CommandConstants.CHANGETABLEID, ArrString);
                        }
                        objGameTablesViewModel.tableid = cmdArray[1];
                        objGameTablesViewModel.TableNameId = $"{objGameTablesViewModel.TourneyName} [{objGameTablesViewModel.TourneyID}-{objGameTablesViewModel.tableid}]";
                        // Outside tournaments the referrer is the bare table id, and inside
                        // tournaments it is the combined "TourneyID-tableid" form.
                        if (!IsTourney)
                            RefererID = Convert.ToString(objGameTablesViewModel.tableid);
                        else
                            RefererID = Convert.ToString(objGameTablesViewModel.TourneyID + "-" + objGameTablesViewModel.tableid);
                        break;

                    case CommandConstants.LEVEL:
                        // Formats the blinds as small, big and the third value in brackets, for
                        // example "50 / 100 (10)".
                        objGameTablesViewModel.Blinds = $"{cmdArray[1]} / {cmdArray[2]} ({cmdArray[3]})";
                        break;

                    case CommandConstants.TOURNAMENTFINISHED:
                        try
                        {
                            // The winner name is read in its own try, so a missing index does not
                            // skip the timer teardown below.
                            objGameTablesViewModel.TourenyWinnerName = cmdArray[1].ToString();
                        }
                        catch (Exception ex1)
                        {

                        }
                        // Both timers are stopped, disposed and nulled, so any later command that
                        // needs one builds a fresh timer.
                        if (TournamentStartTimer != null)
                        {
                            TournamentStartTimer.Stop();
                            TournamentStartTimer.Dispose();
                            TournamentStartTimer = null;
                        }
                        if (this.levelChangeTimer != null)
                        {
                            this.levelChangeTimer.Stop();
                            this.levelChangeTimer.Dispose();
                            this.levelChangeTimer = null;
                        }
                        objGameTablesViewModel.LevelTime = "Tournament finished";
                        break;

                    case CommandConstants.STARTTOURNAMENT:
                        // The counter is reset to 55 each time, whether the start timer is new or
                        // reused.
                        levelChangeCounter = 55;
                        if (TournamentStartTimer == null)
                        {
                            // The timer is reused if it already exists. OnTourneyStart is
                            // subscribed only when the timer is created, so a repeated
                            // STARTTOURNAMENT just restarts the same ticking.
                            TournamentStartTimer = new System.Timers.Timer(1000);
                            TournamentStartTimer.Elapsed += OnTourneyStart;
                        }
                        TournamentStartTimer.Start();
                        break;

                    case CommandConstants.LEVELTIME:
                        // A level time ends the pre-start countdown: its timer is torn down and
                        // the start-time text is cleared.
                        if (TournamentStartTimer != null)
                        {
                            TournamentStartTimer.Stop();
                            TournamentStartTimer.Dispose();
                            TournamentStartTimer = null;
                            objGameTablesViewModel.LevelTime = "";
                        }
                        objGameTablesViewModel.RunningLevelTime = cmdArray[1];
                        // The remaining level time from cmdArray[1] seeds the counter the tick
                        // handler works from, for example "600".
                        levelChangeCounter = int.Parse(cmdArray[1]);
                        if (this.levelChangeTimer == null)
                        {
                            this.levelChangeTimer = new System.Timers.Timer(1000);
                        }
                        // During a level the timer carries only OnTimedEvent, so repeated
                        // LEVELTIME commands just restart the same ticking.
                        this.levelChangeTimer.Elapsed -= OnTourneyBreak;
                        // Removing a handler that is not attached does nothing, so these removals
                        // also work on a newly created timer.
                        this.levelChangeTimer.Elapsed -= OnTimedEvent;
                        this.levelChangeTimer.Elapsed += OnTimedEvent;
                        if (this.levelChangeTimer != null)
                            this.levelChangeTimer.Start();
                        break;

                    case CommandConstants.MOVEANTE:
                        // The ante total from cmdArray[1] is written to the view model pot, the
                        // main pot control and ObjMainPot before the chips are animated into the
                        // pot.
                        objGameTablesViewModel.PotValue = (float)Convert.ToDouble(cmdArray[1]);
                        MainPot.PlayerChipValue = (float)Convert.ToDouble(cmdArray[1]);
                        ObjMainPot = Convert.ToDouble(cmdArray[1]);
                        CollectAllChipsToPot();

                        break;

                    case CommandConstants.BREAKTIME:
                        if (this.levelChangeTimer != null)
                        {
                            // The shared timer is stopped before its handlers are swapped from
                            // level ticking to break ticking.
                            this.levelChangeTimer.Stop();
                        }
                        // The break length from cmdArray[1] seeds the counter that OnTourneyBreak
                        // works from.
                        tourneyCounter = Convert.ToInt32(cmdArray[1]);
                        if (this.levelChangeTimer == null)
                        {
                            this.levelChangeTimer = new System.Timers.Timer(1000);
                        }
                        // During a break the shared timer carries only OnTourneyBreak, so each
                        // tick runs one handler once.
                        this.levelChangeTimer.Elapsed -= OnTimedEvent;
                        this.levelChangeTimer.Elapsed -= OnTourneyBreak;
                        this.levelChangeTimer.Elapsed += OnTourneyBreak;
                        if (this.levelChangeTimer != null)
                        {
                            this.levelChangeTimer.Start();
                        }
                        break;

                    case CommandConstants.GEOLOGOUT:
                        // Unlike the other toasts, this one checks only whether a table is open
                        // and ignores the popup-disable setting.
                        if (ModCommon.IsGameTableOpen)
                        {
                            CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgPlayeLocationClose"));
                        }
                        break;
                }
            }
            catch (Exception exec)
            {
                // One log line records the failing command name together with the exception
                // message and stack trace.
                ModCommon.TraceLog("Error GameTableHandVisualizer OnSetTableCommandeAction CMD = " + e.command + exec.Message
                    .ToString() + exec.StackTrace);
            }
        }

        /// <summary>
        /// Blanks both five-card boards, the main cards and then the RIT cards, before resetting
        /// the view model's deal card and clear state. An exception partway through leaves the
        /// later cards as they were and is only logged.
        /// </summary>
        private void ClearTableOnDisconnect()
        {
            try
            {
                TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);

                TableRITCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard5.SetCardValue(GameCardValues.CLEARIMAGE);

                objGameTablesViewModel.TableDealCard = GameTableCard.BLANKIMAGE;
                objGameTablesViewModel.SetClearTableAction();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"Error GameTableHandVisualizer ClearTableOnDisconnect : {ex.Message.ToString()}{ex.StackTrace}");
            }
        }

        private async Task ObjGameTablesViewModel_UpdateGameTableMove(CmdEventArgs e)
        {
            try
            {
                await Task.CompletedTask;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  No Action buttons " + string.Join(",", e.objCommandDetails) + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private void TabCardCommand(string TableID)
        {
            try
            {
                // MessagingCenter delivers this only to subscribers registered with sender type
                // App, message "CardTabInfo" and a string argument.
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "CardTabInfo", TableID);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("GameTable - TabCardCommand" + ex.Message.ToString() + ex.StackTrace));
            }
        }
    }
}
