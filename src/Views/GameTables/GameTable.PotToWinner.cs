/*
 * Moves the pot's chips to the winning seat or seats at the end of a hand and calls
 * OnCompleteMovePotToWinner(0, false) once the movement finishes. When there is a single pot
 * (SplitPotCount of 0 or 1), the MainPot chip view is given the ObjMainPot value and slides to the
 * winner's seat over 300 ms. Otherwise each entry in splitPotList, keyed by seat number, drives
 * that seat's PlayerChip view. The chip first snaps onto the pot, is given its share, and then
 * travels to its seat, with all seats moving in one 1500 ms animation. Exceptions are logged
 * through ModCommon.TraceLog and not rethrown.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using static BriteNo.Views.GameTables.GameTable;
namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        /// <summary>
        /// seatNumber arrives as object and is unboxed with (int), so anything other than a boxed
        /// int throws here, and the catch below logs it. It is only read on the single-pot path.
        /// </summary>
        private async void MovePotToWinner(object seatNumber) {
            try
            {
                // One parent Animation collects every child movement. Each child's begin and
                // finish ratios are fractions of the parent's progress, so a single Commit runs
                // them all on one clock.
                Animation animationPot = new Animation();
                // A count of 0 is handled like 1, meaning the whole pot goes to the one seat
                // passed in.
                if (SplitPotCount == 1 || SplitPotCount == 0)
                {
                    // The pot total is pushed to both the view model and the MainPot chip view
                    // before it moves, so the travelling chip shows the full amount.
                    objGameTablesViewModel.PotValue = (float)ObjMainPot;
                    MainPot.PlayerChipValue = (float)ObjMainPot;
                    PlayerChipCoOrdinates lcoordinate = GetChipLocation((int)seatNumber);
                    // X and Y both span the full 0–1 range and run together, starting from
                    // MainPot's current translation and ending at the winner's chip location,
                    // which gives a straight-line move.
                    animationPot.Add(0, 1, new Animation((v) => MainPot.TranslationX = v, MainPot.TranslationX, lcoordinate.X));
                    animationPot.Add(0, 1, new Animation((v) => MainPot.TranslationY = v, MainPot.TranslationY, lcoordinate.Y));
                    PlayGameTableSound("Pot");
                    // The animation is named "MovePotToWinner" on MainPot, with a 16 ms frame rate
                    // and a 300 ms length. Committing another animation with the same name on the
                    // same view aborts the running one. The completion callback ignores both of
                    // its arguments.
                    animationPot.Commit(MainPot, "MovePotToWinner", 16, 300, Easing.CubicOut, (v, c) => OnCompleteMovePotToWinner(0, false));
                }
                else
                {
                    // Keys are seat numbers and values are each seat's share. A key outside 1–10
                    // matches no case, so it adds no movement but still triggers the sound and pot
                    // reset below.
                    foreach (KeyValuePair<int, float> splitPot in splitPotList)
                    {
                        switch (splitPot.Key)
                        {
                            // Each case follows the same two-phase pattern, aimed at the chip view
                            // that belongs to that seat.
                            case 1:
                                // The target is looked up by seat key, so the share lands where
                                // that seat's bet chip normally sits.
                                PlayerChipCoOrdinates lcoordinate1 = GetChipLocation(splitPot.Key);
                                // Phase one covers 0–0.15 of the parent's progress. The start
                                // value is the chip's translation at the moment this child is
                                // built, not when it runs. The end value is MainPot's position.
                                // With 1500 ms and before the parent's CubicOut easing, this is
                                // roughly the first 225 ms.
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip1.TranslationX = v, PlayerChip1.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip1.TranslationY = v, PlayerChip1.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                // The share is assigned right away, while the movements are only
                                // queued, so the chip already shows its amount while it gathers at
                                // the pot.
                                PlayerChip1.PlayerChipValue = splitPot.Value;
                                // Phase two starts from MainPot's position rather than the chip's,
                                // covering 0.2–1 of progress. The 0.15–0.2 gap holds the chip on
                                // the pot briefly before it leaves; before easing, that is about
                                // 225–300 ms.
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip1.TranslationX = v, MainPot.TranslationX, lcoordinate1.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip1.TranslationY = v, MainPot.TranslationY, lcoordinate1.Y, Easing.CubicOut));
                                break;
                            // Seat 2 repeats seat 1's sequence using PlayerChip2.
                            case 2:
                                PlayerChipCoOrdinates lcoordinate2 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip2.TranslationX = v, PlayerChip2.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip2.TranslationY = v, PlayerChip2.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip2.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip2.TranslationX = v, MainPot.TranslationX, lcoordinate2.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip2.TranslationY = v, MainPot.TranslationY, lcoordinate2.Y, Easing.CubicOut));
                                break;
                            case 3:
                                PlayerChipCoOrdinates lcoordinate3 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip3.TranslationX = v, PlayerChip3.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip3.TranslationY = v, PlayerChip3.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip3.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip3.TranslationX = v, MainPot.TranslationX, lcoordinate3.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip3.TranslationY = v, MainPot.TranslationY, lcoordinate3.Y, Easing.CubicOut));
                                break;
                            case 4:
                                PlayerChipCoOrdinates lcoordinate4 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip4.TranslationX = v, PlayerChip4.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip4.TranslationY = v, PlayerChip4.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip4.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip4.TranslationX = v, MainPot.TranslationX, lcoordinate4.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip4.TranslationY = v, MainPot.TranslationY, lcoordinate4.Y, Easing.CubicOut));
                                break;
                            case 5:
                                PlayerChipCoOrdinates lcoordinate5 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip5.TranslationX = v, PlayerChip5.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip5.TranslationY = v, PlayerChip5.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip5.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip5.TranslationX = v, MainPot.TranslationX, lcoordinate5.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip5.TranslationY = v, MainPot.TranslationY, lcoordinate5.Y, Easing.CubicOut));
                                break;
                            // Seat 6 uses PlayerChip6 with the same timings, so all shares move in
                            // step.
                            case 6:
                                PlayerChipCoOrdinates lcoordinate6 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip6.TranslationX = v, PlayerChip6.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip6.TranslationY = v, PlayerChip6.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip6.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip6.TranslationX = v, MainPot.TranslationX, lcoordinate6.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip6.TranslationY = v, MainPot.TranslationY, lcoordinate6.Y, Easing.CubicOut));
                                break;
                            case 7:
                                PlayerChipCoOrdinates lcoordinate7 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip7.TranslationX = v, PlayerChip7.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip7.TranslationY = v, PlayerChip7.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip7.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip7.TranslationX = v, MainPot.TranslationX, lcoordinate7.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip7.TranslationY = v, MainPot.TranslationY, lcoordinate7.Y, Easing.CubicOut));
                                break;
                            case 8:
                                PlayerChipCoOrdinates lcoordinate8 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip8.TranslationX = v, PlayerChip8.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip8.TranslationY = v, PlayerChip8.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip8.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip8.TranslationX = v, MainPot.TranslationX, lcoordinate8.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip8.TranslationY = v, MainPot.TranslationY, lcoordinate8.Y, Easing.CubicOut));
                                break;
                            case 9:
                                PlayerChipCoOrdinates lcoordinate9 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip9.TranslationX = v, PlayerChip9.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip9.TranslationY = v, PlayerChip9.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip9.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip9.TranslationX = v, MainPot.TranslationX, lcoordinate9.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip9.TranslationY = v, MainPot.TranslationY, lcoordinate9.Y, Easing.CubicOut));
                                break;
                            // Seat 10 is the highest seat handled. A split entry for any larger
                            // key is ignored by the switch.
                            case 10:
                                PlayerChipCoOrdinates lcoordinate10 = GetChipLocation(splitPot.Key);
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip10.TranslationX = v, PlayerChip10.TranslationX, MainPot.TranslationX, Easing.CubicOut));
                                animationPot.Add(0, 0.15, new Animation((v) => PlayerChip10.TranslationY = v, PlayerChip10.TranslationY, MainPot.TranslationY, Easing.CubicOut));
                                PlayerChip10.PlayerChipValue = splitPot.Value;
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip10.TranslationX = v, MainPot.TranslationX, lcoordinate10.X, Easing.CubicOut));
                                animationPot.Add(0.2, 1, new Animation((v) => PlayerChip10.TranslationY = v, MainPot.TranslationY, lcoordinate10.Y, Easing.CubicOut));
                                break;
                        }
                        // This runs once per split entry, inside the loop, so three winning seats
                        // play the sound three times back to back.
                        PlayGameTableSound("Pot");
                        // Clearing the pot display on every pass is harmless, because the shares
                        // now live on the seat chip views. MainPot itself keeps its position,
                        // since no child targets it on this path.
                        objGameTablesViewModel.PotValue = 0;
                        MainPot.PlayerChipValue = 0;
                    }
                    // The commit happens only after the loop has added every seat's children. If
                    // splitPotList is empty, the animation still runs for 1500 ms with no movement
                    // and then fires the completion callback.
                    animationPot.Commit(MainPot, "MovePotToWinner", 16, 1500, Easing.CubicOut, (v, c) => OnCompleteMovePotToWinner(0, false));
                }
            }
            catch (Exception ex)
            {
                // The message and stack trace are joined into one log line. If the exception
                // occurs before a Commit, OnCompleteMovePotToWinner never runs for this hand.
                ModCommon.TraceLog("Error MovePotToWinner " + ex.Message.ToString() + ex.StackTrace);
            }           
        }
    }
}
