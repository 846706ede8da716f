/*
 * Animates side-pot chips from the table to their winners' seats, then hides them, and switches
 * the player's action panel when the player sits out or comes back. MoveSidePotToWinner builds one
 * parent animation from the pot-to-seat map in moveSidePotArray, giving each side pot its own
 * overlapping time slot. Each slot moves one SidePotN view to the seat position from
 * GetChipLocation and zeroes its opacity. When the parent animation ends, OnSidePotsMoved hides
 * all side pots. ONBackStateChanged uses ActionControl's current panel type before replacing it
 * with the new one.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.Views.GameTables.SubViews;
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
using Rg.Plugins.Popup.Extensions;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region   "----- Move Side Pot Action -----"
        /// <summary>
        /// Builds and starts one animation for all side pots, where each entry's key picks the
        /// SidePotN view (1 to 9) and its value is passed to GetChipLocation as the winner.
        /// </summary>
        async Task MoveSidePotToWinner()
        {
            try
            {
                // Slot count is one less than the entry count, and entries with key 0 are skipped
                // below, so nothing runs unless the map has at least two entries.
                var k = (moveSidePotArray.Count() - 1);
                if (k > 0)
                {
                    // Each slot's share of the parent's 0 to 1 progress is 1/k; for example k = 4
                    // gives x = 0.25 and x1 = 0.125.
                    double x = (double)((10d / k) * 0.1);
                    // Half a slot, used to widen each window on both sides so that neighbouring
                    // pots overlap.
                    double x1 = (double)(x / 2);
                    double y = 0f;
                    double y1 = 0f;
                    Xamarin.Forms.Animation MoveSidePot = new Xamarin.Forms.Animation();
                    if ((moveSidePotArray.Count > 1))
                    {
                        // Slots are handed out in the map's enumeration order, so that order
                        // decides which pot moves first.
                        foreach (KeyValuePair<int, int> p in moveSidePotArray)
                        {
                            if (p.Key > 0)
                            {
                                y1 = y;
                                y = y + x;
                                // With k = 2 (x = 0.5, x1 = 0.25), the first pot gets the window 0
                                // to 0.75 and the second gets 0.25 to 1, because y3 is capped at 1
                                // so no window runs past the end of the parent.
                                double y2 = y1 > 0 ? (y1 - x1) : 0;
                                double y3 = ((y + x1) > 1) ? 1 : (y + x1);
                                switch (p.Key)
                                {
                                    case 1:
                                        // The seat location is read once, before the animation
                                        // runs, so each lambda moves its pot to a fixed point.
                                        PlayerChipCoOrdinates PlayerChipLocation1 = GetChipLocation(p.Value);
                                        // While this child's window is active, every tick starts a
                                        // 250 ms TranslateTo toward the seat.
                                        MoveSidePot.Add(y2, y3, new Animation(v => SidePot1.TranslateTo(PlayerChipLocation1.X, PlayerChipLocation1.Y, 250, null)));
                                        // The fade starts and finishes at y3, so the pot is faded
                                        // once its move window ends; FadeSidePot1 maps a value of
                                        // 1 to opacity 0.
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
                    // The total length scales with the slot count, so k = 3 gives 2100 ms at a 16
                    // ms frame rate with CubicInOut easing, and OnSidePotsMoved runs when it ends.
                    MoveSidePot.Commit((IAnimatable)this, "MoveSidePotToWinner", 16, Convert.ToUInt32(k * 700), Easing.CubicInOut, OnSidePotsMoved, null);
                }
            }
            catch (Exception e)
            {
                // Failures are only logged, so no pot is moved and HideSidePots is not called from
                // this path.
                ModCommon.TraceLog("Error MoveSidePotToWinner " + e.Message.ToString() + e.StackTrace);
            }
        }
        /// <summary>
        /// Opacity is obj minus 1, so a value of 1 gives 0 (hidden) and anything below 1 gives a
        /// negative number; FadeSidePot2 to FadeSidePot9 do the same for their own pot.
        /// </summary>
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
        /// Runs whether or not the animation was cancelled, so the pots are hidden in both cases.
        /// </summary>
        private void OnSidePotsMoved(double v, bool cancelled)
        {
            this.HideSidePots();
        }
        #endregion "----------"

        #region  "-----BackGroundStateChanged------------"
        /// <summary>
        /// Updates the action panel for a sit-out (true) or a return to the table (false).
        /// </summary>
        public async Task ONBackStateChanged(bool isSitoutSate)
        {
            try
            {
                // This check reads the panel type before the branches below overwrite it, so it
                // only sees the panel that was showing before this call.
                if (ActionControl.ControlPNLType == UtilityClasses.GameActionPanel.SITBACKPANEL)
                {
                    // Leaving the sit-back panel also clears the view model's stand-up flag.
                    objBaseGameTable?.NotifyPlayerControl(0, "SITBACK", new String[] { "" });
                    objGameTablesViewModel.isStandup = false;
                }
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
                    // On return the panel is set to hidden, and the sit-out flag is cleared above.
                    ActionControl.ControlPNLType = UtilityClasses.GameActionPanel.HIDEPANEL;
                }
            }
            catch (Exception e)
            {
                // Any failure is logged, so the flags and panel type can be left partly updated.
                ModCommon.TraceLog("Error ONBackStateChanged " + e.Message.ToString() + e.StackTrace);
            }
        }
        #endregion "---------------"

    }

}
