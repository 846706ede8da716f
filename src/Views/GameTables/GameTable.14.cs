using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.Views.GameTables.SubViews;
using BriteNo.Views.SubView.CashierView;
using RoundedBoxView.Forms.Plugin.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using static BriteNo.Views.GameTables.GameCommands;
using static BriteNo.Views.GameTables.SubViews.CSTIndicatorAnimation;
using static BriteNo.Views.GameTables.SubViews.CSTWinnersView;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using TouchEffect.Effects;
using Xamarin.Forms.Extensions;
using ProgressRing.Forms.Plugin;
using Microcharts;
using static SkiaSharp.SKPath;
using Rg.Plugins.Popup.Extensions;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region   "----- Move Side Pot Action -----"
        async Task MoveSidePotToWinner()
        {
            try
            {
                // k is one less than the number of entries, so at least two entries are needed
                // before anything animates; with zero or one entry no animation is committed and
                // OnSidePotsMoved never runs.
                var k = (moveSidePotArray.Count() - 1);
                if (k > 0)
                {
                    // Each pot gets an equal slice x of the 0..1 timeline, and x1 is half a slice
                    // used to overlap neighbours. With k = 2, x = 0.5 and x1 = 0.25.
                    double x = (double)((10d / k) * 0.1);
                    double x1 = (double)(x / 2);
                    double y = 0f;
                    double y1 = 0f;
                    Xamarin.Forms.Animation MoveSidePot = new Xamarin.Forms.Animation();
                    // This repeats the k > 0 guard above, so it always holds at this point.
                    if ((moveSidePotArray.Count > 1))
                    {
                        // Entries with a key of 0 or less still count toward k and the total
                        // duration, but they get no slice. Keys above 9 advance no slot either,
                        // because y only moves for keys greater than 0 and the switch ignores
                        // unknown keys.
                        foreach (KeyValuePair<int, int> p in moveSidePotArray)
                        {
                            if (p.Key > 0)
                            {
                                // y1 is where this pot's slot starts and y is where it ends. Each
                                // pot then starts half a slot early (y2) and ends half a slot late
                                // (y3). y3 is clamped to 1 because child animation bounds must
                                // stay within 0..1. With k = 2, the first pot runs from 0 to 0.75
                                // and the second from 0.25 to 1.
                                y1 = y;
                                y = y + x;
                                double y2 = y1 > 0 ? (y1 - x1) : 0;
                                double y3 = ((y + x1) > 1) ? 1 : (y + x1);
                                // The key picks which of the nine SidePot views moves, and the
                                // value is passed to GetChipLocation to find the target chip
                                // position.
                                switch (p.Key)
                                {
                                    case 1:
                                        PlayerChipCoOrdinates PlayerChipLocation1 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot1.TranslateTo(PlayerChipLocation1.X, PlayerChipLocation1.Y, 250, null)));
                                        // With begin and finish both at y3, the fade child starts
                                        // when this pot's move window closes.
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot1(v), 0, 1, null, y3, y3); break;
                                    case 2:
                                        PlayerChipCoOrdinates PlayerChipLocation2 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot2.TranslateTo(PlayerChipLocation2.X, PlayerChipLocation2.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot2(v), 0, 1, null, y3, y3); break;
                                    case 3:
                                        PlayerChipCoOrdinates PlayerChipLocation3 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot3.TranslateTo(PlayerChipLocation3.X, PlayerChipLocation3.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot3(v), 0, 1, null, y3, y3); break;
                                    case 4:
                                        PlayerChipCoOrdinates PlayerChipLocation4 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot4.TranslateTo(PlayerChipLocation4.X, PlayerChipLocation4.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot4(v), 0, 1, null, y3, y3); break;
                                    case 5:
                                        PlayerChipCoOrdinates PlayerChipLocation5 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot5.TranslateTo(PlayerChipLocation5.X, PlayerChipLocation5.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot5(v), 0, 1, null, y3, y3); break;
                                    case 6:
                                        PlayerChipCoOrdinates PlayerChipLocation6 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot6.TranslateTo(PlayerChipLocation6.X, PlayerChipLocation6.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot6(v), 0, 1, null, y3, y3); break;
                                    case 7:
                                        PlayerChipCoOrdinates PlayerChipLocation7 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot7.TranslateTo(PlayerChipLocation7.X, PlayerChipLocation7.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot7(v), 0, 1, null, y3, y3); break;
                                    case 8:
                                        PlayerChipCoOrdinates PlayerChipLocation8 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot8.TranslateTo(PlayerChipLocation8.X, PlayerChipLocation8.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot8(v), 0, 1, null, y3, y3); break;
                                    case 9:
                                        PlayerChipCoOrdinates PlayerChipLocation9 = GetChipLocation(p.Value);
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot9.TranslateTo(PlayerChipLocation9.X, PlayerChipLocation9.Y, 250, null)));
                                        MoveSidePot.WithConcurrent((v) => FadeSidePot9(v), 0, 1, null, y3, y3
                                        ); break;
                                }
                            }
                        }
                    }
                    // The total length scales with the pot count: k * 700 ms, so 1400 ms for k =
                    // 2, ticking every 16 ms. The handler is named "MoveSidePotToWinner", so a new
                    // commit under the same name on this page replaces a running one.
                    MoveSidePot.Commit((IAnimatable)this, "MoveSidePotToWinner", 16, Convert.ToUInt32(k * 700), Easing.CubicInOut, OnSidePotsMoved, null);
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error MoveSidePotToWinner " + e.Message.ToString() + e.StackTrace);
            }
        }
        private void FadeSidePot1(double obj)
        {
            SidePot1.Opacity = (double)(obj - 1);
        }
        private void FadeSidePot2(double obj)
        {
            SidePot2.Opacity = (double)(obj - 1);
        }

        private void FadeSidePot3(double obj)
        {
            SidePot3.Opacity = (double)(obj - 1);
        }

        private void FadeSidePot4(double obj)
        {
            SidePot4.Opacity = (double)(obj - 1);
        }

        private void FadeSidePot5(double obj)
        {
            SidePot5.Opacity = (double)(obj - 1);
        }
        private void FadeSidePot6(double obj)
        {
            SidePot6.Opacity = (double)(obj - 1);
        }
        private void FadeSidePot7(double obj)
        {
            SidePot7.Opacity = (double)(obj - 1);
        }

        private void FadeSidePot8(double obj)
        {
            SidePot8.Opacity = (double)(obj - 1);
        }

        private void FadeSidePot9(double obj)
        {
            SidePot9.Opacity = (double)(obj - 1);
        }
        /// <summary>
        /// The handler ignores the cancelled flag, so the pots are hidden whether the animation
        /// finished or was replaced.
        /// </summary>
        private void OnSidePotsMoved(double v, bool cancelled)
        {
            this.HideSidePots();
        }
        #endregion "----------"

        #region  "-----BackGroundStateChanged------------"
        /// <summary>
        /// If the sit-back panel is showing, it is dismissed and the standing-up flag is cleared
        /// before the new state is applied. This runs whether the player is going out or coming
        /// back.
        /// </summary>
        public async Task ONBackStateChanged(bool isSitoutSate)
        {
            try
            {
                if (ActionControl.ControlPNLType == UtilityClasses.GameActionPanel.SITBACKPANEL)
                {
                    objBaseGameTable?.NotifyPlayerControl(0, "SITBACK", new String[] { "" });
                    objGameTablesViewModel.isStandup = false;
                }
                // Going out hides the action controls, the pre-play buttons and the bet bar before
                // the I-am-back panel is set, so no action can be sent while sitting out.
                if (isSitoutSate)
                {
                    //show I Am BACK
                    objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new String[] { "" });
                    objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new String[] { "" });
                    this.ShowHideBetBar(false);

                    ActionControl.IsPlayerSitout = true;
                    ActionControl.ControlPNLType = UtilityClasses.GameActionPanel.IAMBACKPANEL;
                }
                else
                {
                    //back on table
                    ActionControl.IsPlayerSitout = false;
                    ActionControl.ControlPNLType = UtilityClasses.GameActionPanel.HIDEPANEL;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error ONBackStateChanged " + e.Message.ToString() + e.StackTrace);
            }
        }
        #endregion "---------------"

        #region "-----OnCSTGameTableAction-----"
        /// <summary>
        /// This runs when it is this player's turn. strKeycommand is indexed positionally up to 16,
        /// so a shorter command throws, and the outer catch logs it.
        /// </summary>
        private async Task OnCSTGameTableAction(CmdEventArgs e)
        {
            try
            {
                string[] strKeycommand = e.objCommandDetails;
                // The raw command is kept so the bet bar can be rebuilt later from the same
                // values.
                TempArryForBetbarchange = e.objCommandDetails;


                objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new String[] { "" });

                // A stored pre-play choice, or fold-to-any-bet, is only run when IsPrePlay accepts
                // it for the buttons in index 2 and the value in index 16. Otherwise the normal
                // action buttons are shown.
                if ((!string.IsNullOrEmpty(PlayerPrePlayButton.PreplayActionType)  || (slideUp.IsFoldToAnyBet)) && this.IsPrePlay(strKeycommand[2], strKeycommand[16]))
                {
                        if (ModCommon.isPrintLogs == "Y") { ModCommon.TraceLog(string.Format("PREPLAY CALLED Btns={0} , HandNumber= {1} ", strKeycommand[2], objGameTablesViewModel.HandNumber.ToString())); }

                        objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new String[] { "HIDEPREPLAY" });

                        this.ShowHideBetBar(false);

                        // The pre-play click touches UI, so it must run on the main thread. It is
                        // called directly when already there and queued otherwise.
                        if (MainThread.IsMainThread) { PlayerPrePlayButton.OnButtonClickClicked(PlayerPrePlayButton.PreplayActionType, PlayerPrePlayButton.PreplayActionValue); }
                        else { MainThread.BeginInvokeOnMainThread(() => PlayerPrePlayButton.OnButtonClickClicked(PlayerPrePlayButton.PreplayActionType, PlayerPrePlayButton.PreplayActionValue)); }
                }
                else
                {
                    //SHOW ACTION BUTTONS IF ONLINE FOR THIS GAME TYPE.
                    try
                    {
                        // The buttons are stored before the bet-bar update, so they are saved even
                        // if that update throws into the inner catch.
                        this.ActionButtons = strKeycommand[2];            //SAVE ACTION BUTTONS IN GAME TABLE.
                    // Bet-bar values are only changed for stake type "BL". Any failure here is
                    // logged and does not stop the buttons from showing.
                    if (objTable.StakeType == "BL")
                    {
                            BetBar.ChangeBetBarValues(strKeycommand[2], strKeycommand[16], strKeycommand[6], objGameTablesViewModel.IsPreFlopTable, objGameTablesViewModel.BigBlind, objTable.StakeType, strKeycommand[10]);
                            PlayerPREPOSTActionButton.ChangeBetBarValues(strKeycommand[2], strKeycommand[16], strKeycommand[6], objGameTablesViewModel.IsPreFlopTable, objGameTablesViewModel.BigBlind, objTable.StakeType, strKeycommand[10]);
                        }
                    }
                    catch (Exception Ex)
                    {
                        ModCommon.TraceLog("Error GameTable - No BetBar " + string.Join(",", e.objCommandDetails) + Ex.Message.ToString() + Ex.StackTrace);
                    }
                    //SHOW ACTION BUTTONS

                    long MinBet = (IsTourney ? Convert.ToInt32(strKeycommand[14]) : Convert.ToInt32(strKeycommand[15])) - 5000;
                    // The action panel gets the buttons, the index-16 value, the derived minimum
                    // bet and the current hand number.
                    objBaseGameTableAction?.NotifyPlayerControl(0,"ACTION", new string[] { strKeycommand[2], strKeycommand[16], MinBet.ToString(), objGameTablesViewModel.HandNumber.ToString() });

                    objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new String[] { "HIDEPREPLAY" });
                    {
                        AddRemovePanGesture(false);
                    }
                }
            
                // The flag is reset on both paths, so the next turn starts with no action
                // recorded.
                IsActionTaken = false;
                await Task.CompletedTask;
            }
            catch (Exception Exg)
            {
                ModCommon.TraceLog("Error GameTable -  No Action buttons " + string.Join(",", e.objCommandDetails) + Exg.Message.ToString() + Exg.StackTrace);
            }
        }
        #endregion "------------"

        #region "----OnSeatTakenAction for Hand ...send Event to Game Table Hall View..... object click on the table"
        /// <summary>
        /// Async void, so callers cannot await it, and exceptions only reach the catch below.
        /// </summary>
        private async void OnSeatTakenAction(bool FromTable = false)
        {
           try
            {
                MessagingCenter.Send<string>("GameTable", "SendHandsFromTable");       //send hands to Hall screen....
                MessagingCenter.Send<string>("ActiveTable", "ActiveTab");       //Set the first tab as active

                // The starting command is JT when the table is set to show as full, and SD
                // otherwise.
                string JoinTableCommand = ModCommon.TableSettings.IsShowTableAsFull ? Cmd.jsonJT : Cmd.jsonSD;            //SD is for Show Table Details..(Normal)

                if (FromTable)
                {
                    // From the table, grey or private tables always get SD.
                    if (objTable.TableColor == "Grey" || this.objTable.PrivateTable == "Y")
                        { JoinTableCommand = Cmd.jsonSD; }      //3. If a table is
                    //a. color - grey
                    //b.Private table - set "Y"
                    //then only sent SD
                    //else send JT


                    if (ModCommon.TableSettings.IsShowTableAsFull)   //If the Sitting OB is set then it should always send SD else JT
                    {
                        // When shown as full, JT is sent only if a seated player control is
                        // active. Otherwise it is SD.
                        if (objTable.TableColor == "Grey" || this.objTable.PrivateTable == "Y" )  //Show as Full table and color is grey
                        {
                            JoinTableCommand = Cmd.jsonSD;  
                        }
                        else    //Check if any Player is Active...
                        {
                            // FirstOrDefault on a key-value sequence returns a default pair with a
                            // null Value when nothing matches, which is what the null check relies
                            // on.
                            KeyValuePair<string, object> activePlayer = objGameTablesViewModel.PlayersInfoOnTable.Where(p => p.Value is CSTSeatPlayerDetailsControl && (p.Value as CSTSeatPlayerDetailsControl).SeatPlayer.isActive).FirstOrDefault();
                            if (activePlayer.Value != null)
                            {
                                JoinTableCommand = Cmd.jsonJT;
                            }
                            else
                            {
                                JoinTableCommand = Cmd.jsonSD;
                            }
                        }
                    }
                }
                // Tourney, bounty-tourney and Holdem-on-9 tables always send TJ, overriding the
                // choice above.
                KeyStoneUtility.SendCommand((this.objTable.IsTourney || this.objTable.IsBountyTourney || this.objTable.IsHoldemOn9) ? Cmd.TJ : JoinTableCommand, this.objTable.TableID.ToString());

                if (!_isCurrencyPopupShown)
                {
                    // The currency request goes out only once per popup state and never for grey
                    // tables.
                    if (objTable.TableColor != "Grey")
                    {
                        KeyStoneUtility.SendCommand(Cmd.cgn, objTable.TableID.ToString());    // Cmd.cgn is currency command..so only second cmd param is used...
                        objBaseGameTable?.NotifyPlayerControl(0, "KEYSENDCOMMAND", new string[] { JoinTableCommand , "CGN"});
                    }
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Open Cashier page first time " + e.Message.ToString() + e.StackTrace);
            }
        }
        #endregion  "---------"

        #region "------------"
        async Task JoinTable()
        {
            try
            {
                        // The animation starts before the seat request is sent.
                        objGameTablesViewModel.StartAnimation();
                        KeyStoneUtility.SendCommand(Cmd.jsonST, new string[] { this.objTable.TableID.ToString() });
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error GameTable JoinTable " + e.Message.ToString() + e.StackTrace);
            }
            return;
        }
        const string ELEMENT_NAME_10MIN_SIT_OUT = "L10MIN";
        public bool IfSitOutBtnClick = false;
        #endregion "---------Join Table-----"
    }

}
