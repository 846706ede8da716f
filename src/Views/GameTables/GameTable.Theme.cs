/*
 * Sets up the look and wiring of a poker-style game table page. It registers the table once in the
 * app-wide list of player-card tabs, applies the table and card-back theme from the settings (with
 * fixed defaults), and redraws the face-up community cards. It also resets the main pot, hands the
 * shared table event objects to each seat and action button, and subscribes page handlers to the
 * view-model's callbacks. Seat, chip and dealer coordinates are computed from
 * objGameTablesViewModel.Maxplayers, so that value must be set before PlayersServerActions runs.
 * Each method catches and logs its own exceptions rather than throwing.
 */
using System;
using System.Linq;

using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.GameTables.SubViews;

using Xamarin.Forms;

using static BriteNo.UtilityClasses.ModCommon;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region Functions
        /// <summary>
        /// Builds a key for this table and adds ObjPlayerCards to App.PlayerCardsList only when no
        /// entry already has that key, so repeated calls leave one entry per table. It then tells
        /// listeners to refresh the top header.
        /// </summary>
        public void AddSmallTableTabBar()
        {
            try
            {
                if (!IsTourney)
                {
                    ObjPlayerCards.TableID = Convert.ToString(objTable.tableid);
                    RefererID = Convert.ToString(objTable.tableid);
                }
                else
                {
                    // Tournament tables get a combined key, so the same table number in two
                    // tournaments stays distinct; for example, Tournamentid 7 and tableid 12 give
                    // "7-12".
                    ObjPlayerCards.TableID = Convert.ToString(objTable.Tournamentid + "-" + objTable.tableid);
                    RefererID = Convert.ToString(objTable.Tournamentid + "-" + objTable.tableid);
                }
                // The card is reset to unhighlighted before the lookup, so a newly added tab
                // starts without a highlight.
                ObjPlayerCards.IsHighlight = false;
                ObjPlayerCards.HighLightCard = GameTableCard.HIGHTLIGHT;
                var ListPlayerCard = App.PlayerCardsList.Where(x => x.TableID == ObjPlayerCards.TableID).ToList();
                try
                {
                    // Matching is on TableID only, so an existing entry is kept as it is and this
                    // object is not added again.
                    if (ListPlayerCard == null || ListPlayerCard.Count == 0)
                    {
                        App.PlayerCardsList.Add(ObjPlayerCards);
                    }
                }
                catch (Exception ex)
                {
                    // A failure in the add is logged here and does not stop the header message
                    // below.
                    TraceLog(string.Format("GameTable - AddSmallTableTabBar[INNER] {0} {1}", ex.Message, ex.StackTrace));
                }

                // Sent from the App instance under the "ChangeTopHeader" message name; subscribers
                // must listen for that sender type and name.
                MessagingCenter.Send(((App)Application.Current), "ChangeTopHeader");
            }
            catch (Exception ex)
            {
                TraceLog(string.Format("GameTable - AddSmallTableTabBar {0} {1}", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Copies the chosen table and card-back names into the view model and uses "GameTable1"
        /// and "backcard3" when a setting is an empty string. MainTableBackground is always set to
        /// "Tablebgmain".
        /// </summary>
        public void SetTableTheme()
        {
            try
            {
                if (UtilityClasses.SettingsImplementationChanges.TABLENAME != "")
                {
                    objGameTablesViewModel.TableBackground = UtilityClasses.SettingsImplementationChanges.TABLENAME;
                }
                else
                {
                    objGameTablesViewModel.TableBackground = "GameTable1";
                }

                if (UtilityClasses.SettingsImplementationChanges.BACKCARDNAME != "")
                {
                    objGameTablesViewModel.TableDealCard = UtilityClasses.SettingsImplementationChanges.BACKCARDNAME;
                }
                else
                {
                    objGameTablesViewModel.TableDealCard = "backcard3";
                }
                objGameTablesViewModel.MainTableBackground = "Tablebgmain";
                // Player controls are notified after the view-model values are set, so they read
                // the new theme; seat index 0 is passed with the "CHANGETHEME" command.
                objBaseGameTable?.NotifyPlayerControl(0, "CHANGETHEME", new string[] { "CHANGETHEME" });
            }
            catch (Exception ex)
            {
                // On any error, all three images are reset to their defaults, so a half-applied
                // theme is not left on screen.
                objGameTablesViewModel.MainTableBackground = "Tablebgmain";
                objGameTablesViewModel.TableBackground = "GameTable1";
                objGameTablesViewModel.TableDealCard = "backcard3";
                ModCommon.TraceLog("Error GameTableNew -  SetTableTheme " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Redraws only the community cards that are showing a card; slots still holding BLANKIMAGE
        /// stay blank. The second board of five cards is redrawn only when IsRITTable is true.
        /// </summary>
        public void SetFaceCardTheme()
        {
            try
            {
                if (TableCard1.CardSource != GameTableCard.BLANKIMAGE)
                {
                    TableCard1.SetCardValue("CHANGETHEME");
                }
                if (TableCard2.CardSource != GameTableCard.BLANKIMAGE)
                {
                    TableCard2.SetCardValue("CHANGETHEME");
                }
                if (TableCard3.CardSource != GameTableCard.BLANKIMAGE)
                {
                    TableCard3.SetCardValue("CHANGETHEME");
                }
                if (TableCard4.CardSource != GameTableCard.BLANKIMAGE)
                {
                    TableCard4.SetCardValue("CHANGETHEME");
                }
                if (TableCard5.CardSource != GameTableCard.BLANKIMAGE)
                {
                    TableCard5.SetCardValue("CHANGETHEME");
                }
                if (IsRITTable)
                {
                    if (TableRITCard1.CardSource != GameTableCard.BLANKIMAGE)
                    {
                        TableRITCard1.SetCardValue("CHANGETHEME");
                    }
                    if (TableRITCard2.CardSource != GameTableCard.BLANKIMAGE)
                    {
                        TableRITCard2.SetCardValue("CHANGETHEME");
                    }
                    if (TableRITCard3.CardSource != GameTableCard.BLANKIMAGE)
                    {
                        TableRITCard3.SetCardValue("CHANGETHEME");
                    }
                    if (TableRITCard4.CardSource != GameTableCard.BLANKIMAGE)
                    {
                        TableRITCard4.SetCardValue("CHANGETHEME");
                    }
                    if (TableRITCard5.CardSource != GameTableCard.BLANKIMAGE)
                    {
                        TableRITCard5.SetCardValue("CHANGETHEME");
                    }
                }

                // After its own cards, the table forwards the face-card change to the player
                // controls, using the same call pattern as SetTableTheme.
                objBaseGameTable?.NotifyPlayerControl(0, "CHANGEFACECARDTHEME", new string[] { "CHANGEFACECARDTHEME" });
            }
            catch (Exception ex)
            {
                TraceLog("Error GameTableNew -  SetFaceCardTheme " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Clears the pot in both the view model and the MainPot chip control, so the bound value
        /// and the displayed chips both show zero.
        /// </summary>
        public void SetMainPotDefaultPosition()
        {
            try
            {
                objGameTablesViewModel.PotValue = 0;
                MainPot.PlayerChipValue = 0;
            }
            catch (Exception ex)
            {
                TraceLog("Error GameTableNew -  SetMainPotDefaultPosition " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Connects the ten seats and three action buttons to the shared event objects, then
        /// subscribes the page's handlers to the view-model callbacks. Every call adds a further
        /// set of handlers.
        /// </summary>
        public void PlayersServerActions()
        {
            try
            {
                Player1.SetBaseTableEvent(objBaseGameTable);
                Player2.SetBaseTableEvent(objBaseGameTable);
                Player3.SetBaseTableEvent(objBaseGameTable);
                Player4.SetBaseTableEvent(objBaseGameTable);
                Player5.SetBaseTableEvent(objBaseGameTable);
                Player6.SetBaseTableEvent(objBaseGameTable);
                Player7.SetBaseTableEvent(objBaseGameTable);
                Player8.SetBaseTableEvent(objBaseGameTable);
                Player9.SetBaseTableEvent(objBaseGameTable);
                Player10.SetBaseTableEvent(objBaseGameTable);

                // The main and pre/post action buttons share objBaseGameTableAction, while the
                // pre-play button uses its own event object.
                PlayerActionButton.SetBaseTableEvent(objBaseGameTableAction);
                PlayerPREPOSTActionButton.SetBaseTableEvent(objBaseGameTableAction);
                PlayerPrePlayButton.SetBaseTableEvent(objBaseGameTablePrePlayeAction);

                objGameTablesViewModel.ReserveAction += (obj, obj2) => { OnReserveAction(obj, obj2); };
                objGameTablesViewModel.OpenPlayerSeatControlAction += () => { OnOpenPlayerSeatControlAction(); };
                objGameTablesViewModel.MarkReserveAction += (obj) => { OnMarkReserveAction(obj); };
                objGameTablesViewModel.SetReserveUnReserveAction += (obj, obj2) => { OnSetReserveUnReserveAction(obj, obj2); };
                objGameTablesViewModel.SetPlayerCardsAnimationAction += (obj) => { OnSetPlayerCardsAnimationAction(obj); };
                objGameTablesViewModel.SetPlayerChipsAction += (obj, obj2) => { OnSetPlayerChipsAction(obj, obj2); };
                // The handler is moved onto the UI thread, and it has its own try block because an
                // exception raised there would not reach this method's catch.
                objGameTablesViewModel.SetPlayerSeatControlAction += () => { Device.BeginInvokeOnMainThread(() => { try { OnSetPlayerSeatControlAction(); } catch (Exception ex) { ModCommon.TraceLog("Error GameTableLayer -  SetPlayerSeatControlAction[INNER] " + ex.Message.ToString() + ex.StackTrace); }  }); };
                objGameTablesViewModel.SetClearTableAction += () => { OnSetClearTableAction(); };
                objGameTablesViewModel.SetClearTableActionWithAnimation += () => { OnSetClearTableActionWithAnimation(); };
                // These handlers await inside lambdas, so exceptions raised after the first await
                // are not caught by this method's try block.
                objGameTablesViewModel.OpenCustomCreditPopup += async () => { await OnOpenCustomCreditPopup(); };
                objGameTablesViewModel.SetTableRoundAction += async (obj, boj1, boj2, boj3) => { await OpenCardAnimation(obj, boj1, boj2, boj3); };
                objGameTablesViewModel.SetRITTableRoundAction += async (obj, boj1, boj2, boj3) => { await OpenRITCardAnimation(obj, boj1, boj2, boj3); };
                objGameTablesViewModel.SetAllPlayerAction += (obj, obj2) => { OnSetAllPlayerAction(obj, obj2); };
                objGameTablesViewModel.SetDrawCommunityCards += async (obj, boj1, boj2, boj3, boj4) => { await DrawCommunityCards(obj, boj1, boj2, boj3, boj4); };

                //Initialize Dealer, Player Chip and Player cards values
                PlayerDealerCoordinate = AnimationCLS.GetPlayerDealerCordinateNew(Convert.ToInt32(objGameTablesViewModel.Maxplayers));//Dealer
                // This value is filled from its own call instead of being copied from
                // PlayerDealerCoordinate.
                TempPlayerDealerCoordinate = AnimationCLS.GetPlayerDealerCordinateNew(Convert.ToInt32(objGameTablesViewModel.Maxplayers));//Dealer
                // If Maxplayers cannot be converted to an integer, the exception is logged by the
                // catch below, the coordinates stay unset, and the handlers above remain
                // subscribed.
                PlayerChipCoordinate = AnimationCLS.GetPlayerChipCoordinateNew(Convert.ToInt32(objGameTablesViewModel.Maxplayers));//Players Chips
                PlayerSeatCoordinate = AnimationCLS.GetPlayerControlCordinateNew(Convert.ToInt32(objGameTablesViewModel.Maxplayers));//PlayerControl
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableNew -  PlayersServerActions " + ex.Message + ex.StackTrace);
            }
        }
        #endregion
    }
}
