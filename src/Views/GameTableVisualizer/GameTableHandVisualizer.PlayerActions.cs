/*
 * Wires one poker table page's ten seat controls and view model to the game server's commands and
 * keeps a record of the current hand. PlayersServerActions hands the base game table to every
 * seat, subscribes page handlers to the view model's action events, and loads seat, chip and
 * dealer coordinates for the table size. SetGameTypeToPlayerControl and SetTableTheme push the
 * table's Omaha variant, tournament, anonymity and theme settings to the seats and view model.
 * ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl forwards each seat command to the base
 * table. It then builds CurrentHandDeatials from the local player's SETDETAILS cards and the other
 * players' ALLPLAYERCARDS cards.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.ViewModels.GameTableVisualizer;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.Views.GameTables;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        /// <summary>
        /// Copies the table-level flags onto each of the ten seat models so every seat control
        /// shows the same game variant and table mode. An exception on any seat stops the remaining
        /// assignments and is only logged.
        /// </summary>
        public void SetGameTypeToPlayerControl()
        {
            try
            {
                // IsOmaha is set from IsOmahaTable first; the IsOmahaTourney block further down
                // can only raise it to true, never clear it.
                this.Player1.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player2.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player3.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player4.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player5.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player6.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player7.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player8.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player9.OBJPlayerModel.IsOmaha = IsOmahaTable;
                this.Player10.OBJPlayerModel.IsOmaha = IsOmahaTable;

                this.Player1.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player2.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player3.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player4.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player5.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player6.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player7.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player8.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player9.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
                this.Player10.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;

                this.Player1.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player2.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player3.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player4.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player5.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player6.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player7.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player8.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player9.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
                this.Player10.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;

                this.Player1.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player2.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player3.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player4.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player5.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player6.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player7.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player8.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player9.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
                this.Player10.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;

                this.Player1.OBJPlayerModel.IsTourney = IsTourney;
                this.Player2.OBJPlayerModel.IsTourney = IsTourney;
                this.Player3.OBJPlayerModel.IsTourney = IsTourney;
                this.Player4.OBJPlayerModel.IsTourney = IsTourney;
                this.Player5.OBJPlayerModel.IsTourney = IsTourney;
                this.Player6.OBJPlayerModel.IsTourney = IsTourney;
                this.Player7.OBJPlayerModel.IsTourney = IsTourney;
                this.Player8.OBJPlayerModel.IsTourney = IsTourney;
                this.Player9.OBJPlayerModel.IsTourney = IsTourney;
                this.Player10.OBJPlayerModel.IsTourney = IsTourney;

                this.Player1.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player2.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player3.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player4.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player5.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player6.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player7.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player8.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player9.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
                this.Player10.OBJPlayerModel.IsAnonymousTable = IsAnonymous;

                // This override must run after the IsOmahaTable pass, or that pass would overwrite
                // it. When IsOmahaTourney is false, nothing is reassigned and each seat keeps the
                // IsOmahaTable value.
                if (IsOmahaTourney)
                {
                    this.Player1.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player2.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player3.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player4.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player5.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player6.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player7.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player8.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player9.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                    this.Player10.OBJPlayerModel.IsOmaha = IsOmahaTourney;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog(string.Format("GameTable - SetGameTypeToPlayerControl() {0} {1}", e.Message, e.StackTrace));
            }
        }

        /// <summary>
        /// Picks the felt and card-back images from the saved settings, falling back to built-in
        /// defaults when a setting is an empty string. It then tells the base table to redraw the
        /// seats with the new theme.
        /// </summary>
        public void SetTableTheme()
        {
            try
            {
                // Only an exact empty string selects the default. Any other stored value is used
                // as the image name unchanged.
                if (SettingsImplementationChanges.TABLENAME != "")
                {
                    this.objGameTablesViewModel.TableBackground = SettingsImplementationChanges.TABLENAME;
                }
                else
                {
                    this.objGameTablesViewModel.TableBackground = "GameTable4";
                }
                if (SettingsImplementationChanges.BACKCARDNAME != "")
                {
                    this.objGameTablesViewModel.TableDealCard = SettingsImplementationChanges.BACKCARDNAME;
                }
                else
                {
                    this.objGameTablesViewModel.TableDealCard = "backcard3";
                }
                this.objGameTablesViewModel.MainTableBackground = "Tablebgmain";
                // Seat 0 with the CHANGETHEME command targets the table as a whole rather than a
                // single seat. The null-conditional skips the notification when no base table has
                // been attached yet.
                objBaseGameTable?.NotifyPlayerControl(0, "CHANGETHEME", new string[] { "CHANGETHEME" });
            }
            catch (Exception)
            {
                this.objGameTablesViewModel.MainTableBackground = "Tablebgmain";
                this.objGameTablesViewModel.TableBackground = "GameTable4";
            }
        }

        /// <summary>
        /// Zeroes both the view model's pot total and the MainPot control's chip value so the pot
        /// display starts empty. Any exception is ignored.
        /// </summary>
        public void SetMainPotDefaultPosition()
        {
            try
            {
                objGameTablesViewModel.PotValue = 0;
                MainPot.PlayerChipValue = 0;

            }
            catch (Exception)
            {
            }
        }

	    /// <summary>
	    /// Must run once the base table, view model and objTable exist, because every step reads
	    /// them. Each call adds another subscription to every view model event, so calling it twice
	    /// makes each handler run twice per event. A failure anywhere is swallowed silently and
	    /// skips all later steps.
	    /// </summary>
	    public void PlayersServerActions()
        {
            try
            {
                // Every seat control receives the same base table, so commands that table raises
                // reach all ten seats.
                this.Player1.SetBaseTableEvent(this.objBaseGameTable);
                this.Player2.SetBaseTableEvent(this.objBaseGameTable);
                this.Player3.SetBaseTableEvent(this.objBaseGameTable);
                this.Player4.SetBaseTableEvent(this.objBaseGameTable);
                this.Player5.SetBaseTableEvent(this.objBaseGameTable);
                this.Player6.SetBaseTableEvent(this.objBaseGameTable);
                this.Player7.SetBaseTableEvent(this.objBaseGameTable);
                this.Player8.SetBaseTableEvent(this.objBaseGameTable);
                this.Player9.SetBaseTableEvent(this.objBaseGameTable);
                this.Player10.SetBaseTableEvent(this.objBaseGameTable);
               
                this.objGameTablesViewModel.ReserveAction += (obj, obj2) => { OnReserveAction(obj, obj2); };
                this.objGameTablesViewModel.MarkReserveAction += (obj) => { OnMarkReserveAction(obj); };

                this.objGameTablesViewModel.SetReserveUnReserveAction += (obj, obj2) => { OnSetReserveUnReserveAction(obj, obj2);};                
                this.objGameTablesViewModel.SetPlayerCardsAnimationAction += (obj) => { OnSetPlayerCardsAnimationAction(obj); };
                this.objGameTablesViewModel.SetPlayerChipsAction += (obj, obj2) => { OnSetPlayerChipsAction(obj, obj2); };
                // Seat layout touches UI elements, so the open and set steps are marshalled to the
                // main thread and run in that order. Their errors are logged here because an
                // exception inside the queued lambda would not reach the surrounding try.
                this.objGameTablesViewModel.SetPlayerSeatControlAction += () => { Device.BeginInvokeOnMainThread(() => { try { OnOpenPlayerSeatControlAction(); OnSetPlayerSeatControlAction(); } catch (Exception e) { ModCommon.TraceLog("Error GameTableHandVisualizer -  SetPlayerSeatControlAction " + e.Message.ToString() + e.StackTrace); } }); };
                this.objGameTablesViewModel.SetClearTableAction += () => { OnSetClearTableAction(); };
                this.objGameTablesViewModel.SetClearTableActionWithAnimation += () => { OnSetClearTableActionWithAnimation(); };
                // These handlers are async lambdas on events. The raiser does not wait for the
                // card animations to finish, so several animations can overlap.
                this.objGameTablesViewModel.OpenCustomCreditPopup += async () => { await OnOpenCustomCreditPopup(); };
                this.objGameTablesViewModel.SetTableRoundAction += async (obj, boj1, boj2, boj3) => { await OpenCardAnimation(obj, boj1, boj2, boj3); };
                this.objGameTablesViewModel.SetRITTableRoundAction += async (obj, boj1, boj2, boj3) => { await OpenRITCardAnimation(obj,boj1,boj2,boj3); };
                this.objGameTablesViewModel.SetAllPlayerAction += (obj, obj2) => { OnSetAllPlayerAction(obj, obj2); };
                this.objGameTablesViewModel.SetDrawCommunityCards += async (obj, boj1, boj2, boj3, boj4) => { await DrawCommunityCards(obj, boj1, boj2, boj3, boj4); };
          

                // All four coordinate sets are derived from the table's maximum player count,
                // converted to int. A non-numeric Maxplayers throws here and leaves the seat
                // layout below unqueued. The dealer coordinates are loaded twice, into two
                // separate fields.
                this.PlayerDealerCoordinate = AnimationCLS.GetPlayerDealerCordinateNew(Convert.ToInt32(objTable.Maxplayers));
                this.TempPlayerDealerCoordinate = AnimationCLS.GetPlayerDealerCordinateNew(Convert.ToInt32(objTable.Maxplayers));
                this.PlayerChipCoordinate = AnimationCLS.GetPlayerChipCoordinateNew(Convert.ToInt32(objTable.Maxplayers));
                this.PlayerSeatCoordinate = AnimationCLS.GetPlayerControlCordinateNew(Convert.ToInt32(objTable.Maxplayers));

                // Lays out the seats once at setup, with the same open-then-set order as the
                // SetPlayerSeatControlAction handler.
                Device.BeginInvokeOnMainThread
                (
                    () =>
                        {
                            try
                            {
                                OnOpenPlayerSeatControlAction();
                                OnSetPlayerSeatControlAction();
                            }
                            catch (Exception e)
                            {
                                ModCommon.TraceLog("Error GameTableHandVisualizer -  SetPlayerSeatControlAction " + e.Message.ToString() + e.StackTrace);
                            }
                        }
                );
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Handles one server command for one seat synchronously and returns an already completed
        /// task. Forwarding to the base table always happens first. The command-specific
        /// bookkeeping that follows only updates local hand records: the dealer chip, the reserve
        /// seat number and the muck name.
        /// </summary>
        private Task ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                // Stays empty when the seat number is outside 1–10 or when the forwarding call
                // above throws before the lookup runs. An ALLPLAYERCARDS entry would then be
                // recorded with an empty player name.
                string mUser = "";
                try
                {
                    // Runs before any command handling below, so every seat control sees the raw
                    // command even if the local bookkeeping later fails.
                    objBaseGameTable?.NotifyPlayerControl(e.playerSeatNo, e.command, e.objCommandDetails);

                    switch (e.playerSeatNo)
					{
                        case 1:
                            mUser = Player1.OBJPlayerModel.PlayerName;
                            break;
                        case 2:
                            mUser = Player2.OBJPlayerModel.PlayerName;
                            break;
                        case 3:
                            mUser = Player3.OBJPlayerModel.PlayerName;
                            break;
                        case 4:
                            mUser = Player4.OBJPlayerModel.PlayerName;
                            break;
                        case 5:
                            mUser = Player5.OBJPlayerModel.PlayerName;
                            break;
                        case 6:
                            mUser = Player6.OBJPlayerModel.PlayerName;
                            break;
                        case 7:
                            mUser = Player7.OBJPlayerModel.PlayerName;
                            break;
                        case 8:
                            mUser = Player8.OBJPlayerModel.PlayerName;
                            break;
                        case 9:
                            mUser = Player9.OBJPlayerModel.PlayerName;
                            break;
                        case 10:
                            mUser = Player10.OBJPlayerModel.PlayerName;
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetToSinglePlayerAction " + ex.Message.ToString() + ex.StackTrace);
                }
                // A separate try, so a failure in forwarding or in the name lookup does not
                // prevent the command from being processed.
                try
                {
                    switch (e.command)
                    {
                        case "SETDETAILS":
                            // Hand details are only built for the local player's own seat. Other
                            // seats' SETDETAILS only affect the dealer chip below.
                            if (objGameTablesViewModel.MySeatNo == e.playerSeatNo)
                            {
                                try
                                {
                                    // Element 7 holds the player's hole cards as space-separated
                                    // integer card indexes. For a four-card Omaha table, "12 40 7
                                    // 3" gives MyCard1 = card 12, MyCard4 = card 40, MyCard2 =
                                    // card 7 and MyCard3 = card 3.
                                    var sCards = e.objCommandDetails[7].Split(' ');

                                    // A new hand record is started when the first token does not
                                    // contain "-1", or when it contains "-2". Any earlier record,
                                    // together with its other-player list, is replaced.
                                    if (!sCards[0].Contains("-1") || sCards[0].Contains("-2"))
                                    {
                                        CurrentHandDeatials = new LastHandDetailsList();
                                        CurrentHandDeatials.otherPlayerDetails = new ObservableCollection<OtherPlayerDetails>();
                                        CurrentHandDeatials.PlayerName = App.objMainUserViewModel.UserEmail;
                                        CurrentHandDeatials.MyCard1 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[0]));
                                        // The second token always goes to MyCard4, even for
                                        // two-card games. MyCard2 and MyCard3 are only filled for
                                        // Omaha variants.
                                        CurrentHandDeatials.MyCard4 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[1]));
                                        if (IsOmahaTable || IsOmahaTourney || IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                                        {
                                            CurrentHandDeatials.MyCard2 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[2]));
                                            CurrentHandDeatials.MyCard3 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[3]));
                                            // A five-card table reads the fifth token. Six- and
                                            // seven-card tables are handled by the separate
                                            // if/else below, which also reads token five and then
                                            // tokens six and seven as needed.
                                            if (IsOmahaTable5)
                                            {
                                                CurrentHandDeatials.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[4]));
                                            }
                                            if (IsOmahaTable6)
                                            {
                                                CurrentHandDeatials.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[4]));
                                                CurrentHandDeatials.MyCard6 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[5]));
                                            }
                                            else if (IsOmahaTable7)
                                            {
                                                CurrentHandDeatials.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[4]));
                                                CurrentHandDeatials.MyCard6 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[5]));
                                                CurrentHandDeatials.MyCard7 = ModCommon.GetDeckCard(Convert.ToInt32(sCards[6]));
                                            }
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    ModCommon.TraceLog("Error GameTableHandVisualizer -  SETDETAILS " + ex.Message.ToString() + ex.StackTrace);
                                }
                            }
                            // Runs for every seat, not just the local one. Element 5 is parsed
                            // with Convert.ToBoolean, so only "True" or "False" strings (in any
                            // case) are accepted. Any other value, or a missing element, throws
                            // and is silently ignored, leaving the dealer chip unchanged.
                            try
                            {
                                if (Convert.ToBoolean(e.objCommandDetails[5]))
                                {
                                    this.SetDealerChip(Convert.ToInt32(e.playerSeatNo));
                                }
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        case "SETMYASEATNUMBER":
                            // Once the local player has a seat (MySeatNo greater than zero), the
                            // pending reserve seat is cleared to -1. A seat number of zero or less
                            // leaves it untouched.
                            if (this.objGameTablesViewModel.MySeatNo > 0)
                            {
                                objGameTablesViewModel.SeatNoForReserve = -1;
                            }
                            break;
                        case "ALLPLAYERCARDS":
                            // The local player's own cards are already recorded from SETDETAILS,
                            // so a seat whose PlayerName equals the user's email is skipped.
                            if (App.objMainUserViewModel.UserEmail == mUser)
                            {
                                break;
                            }
                            OtherPlayerDetails oDetails = new OtherPlayerDetails();
                            oDetails.PlayerName = mUser;
                            // Here the cards arrive as separate array elements starting at index
                            // 2, not as one space-separated string. Four-card Omaha reads indexes
                            // 2–5 into MyCard1–MyCard4. Five, six and seven cards extend the read
                            // through indexes 6, 7 and 8.
                            if (IsOmahaTable || IsOmahaTourney || IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                            {
                                oDetails.MyCard1 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[2]));
                                oDetails.MyCard2 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[3]));
                                oDetails.MyCard3 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[4]));
                                oDetails.MyCard4 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[5]));
                                if (IsOmahaTable5)
                                {
                                    oDetails.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[6]));
                                }
                                if (IsOmahaTable6)
                                {
                                    oDetails.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[6]));
                                    oDetails.MyCard6 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[7]));
                                }
                                else if (IsOmahaTable7)
                                {
                                    oDetails.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[6]));
                                    oDetails.MyCard6 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[7]));
                                    oDetails.MyCard7 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[8]));
                                }
                            }
                            else
                            {
                                // Non-Omaha tables read only two cards, into MyCard1 and MyCard2.
                                // This differs from the local player's record, which puts its
                                // second card in MyCard4.
                                oDetails.MyCard1 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[2]));
                                oDetails.MyCard2 = ModCommon.GetDeckCard(Convert.ToInt32(e.objCommandDetails[3]));
                            }

                            // Entries are only kept after a SETDETAILS for the local seat has
                            // created the hand record. Cards arriving before that are dropped.
                            // Repeated commands for the same seat are appended again, since no
                            // duplicate check is made.
                            if (CurrentHandDeatials!=null && CurrentHandDeatials.otherPlayerDetails != null)
                                CurrentHandDeatials.otherPlayerDetails.Add(oDetails);

                            break;
                        case "SHOWMUCK":
                            // Stores the name sent in element 2 of the show/muck command. This
                            // overwrites the name from any earlier SHOWMUCK.
                            ShowMuckOtherUserName = e.objCommandDetails[2];
                            break;
                        case "SINGLEBOUNTYUPDATE":
                            ModCommon.TraceLog("GameTableHandVisualizer COMMAND RECIVIED SINGLEBOUNTYUPDATE = " + e.objCommandDetails);
                            break;
                        default:
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // Logs the failing command name so that malformed card or index data in one
                    // command does not stop later commands from being handled.
                    ModCommon.TraceLog($"Error OnSetToSinglePlayerAction command = {e.command}, Msg = {ex.Message.ToString()}, Stacktrace = {ex.StackTrace} ");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl" + ex.Message.ToString() + ex.StackTrace);
            }
            // No work is awaited, so callers receive a finished task once all of the above has
            // already run.
            return Task.CompletedTask;
        }
    }
}
