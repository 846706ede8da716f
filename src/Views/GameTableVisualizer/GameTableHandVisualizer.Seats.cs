/*
 * Rotates the ten seat controls of the game table so that the walk of seat numbers starts at the
 * local player's seat, then finishes the layout once the move has played out.
 * OnSetPlayerSeatControlAction walks PlayerPositionArray and queues a translation for each player,
 * chip and emoji control. It also records dealer coordinates and chip home positions, and sets the
 * drawing order inside playercontrolset. When the committed animation ends,
 * OnCompleteSeatControlAnimation raises one remembered control, places the dealer chip and
 * schedules SetPositionsInPlayerControl. That method polls until Player1 has moved, then sends
 * "SETPOSITIONS" to all players. GetPlayerComponent and GetPlayerComponent2 map a seat number from
 * 1 to 10 to the matching model or control.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using System.Linq;

using BriteNo.ViewModels.GameTables;
using BriteNo.UtilityClasses;
using BriteNo.Models;
using System.Diagnostics;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        /// <summary>
        /// Every value in PlayerPositionArray is used as a key into PlayerSeatCoordinate,
        /// PlayerChipCoordinate and TempPlayerDealerCoordinate, so those tables need an entry for
        /// each value. A missing entry throws inside that pass, which is logged and skipped,
        /// leaving that seat's controls where they were.
        /// </summary>
        private void OnSetPlayerSeatControlAction()
        {
            // Holds the seat whose chip X target is exactly 0, for the completion callback to
            // raise after the animation. It stays 0 when no chip has that X, and if several do,
            // the last one walked wins.
            double firstPlayer = 0;
            try
            {
                // i supplies the target position and always starts at index 0, whatever index k
                // starts from.
                int i = 0;
                // Cleared first so each call rebuilds the map from scratch, with one entry per
                // seat number added in the passes below.
                PlayerDealerCoordinate.Clear();
                // animation1 is a parent that collects child animations, each spanning its whole
                // run from 0 to 1. Nothing moves until it is committed after the loop.
                Animation animation1 = new Animation();
                // k is the index in PlayerPositionArray where the walk of seat numbers starts: the
                // local player's seat when MySeatNo is 0 or more, otherwise index 0.
                int k = objGameTablesViewModel.MySeatNo < 0 ? 0 : PlayerPositionArray.IndexOf(objGameTablesViewModel.MySeatNo);
                int j = PlayerPositionArray.IndexOf(-1);
                // One pass per entry. i walks the array from index 0 and supplies the target key,
                // while k walks it from the start index and wraps, supplying which seat's controls
                // move there. Example: array [1,2,3,4] with MySeatNo 3 gives k = 2. Player3 goes
                // to key 1, Player4 to key 2, Player1 to key 3 and Player2 to key 4.
                for (int x = 0; x < PlayerPositionArray.Count; x++)
                {
                    try
                    {
                        // The value stored at index i, not the index itself, is the key used into
                        // the coordinate tables.
                        j = PlayerPositionArray[i];
                        // The seat number stored at k picks which set of controls moves. Values
                        // outside 1 to 10 match no case, so that pass moves nothing but still
                        // advances i and k.
                        switch (PlayerPositionArray[k])
                        {
                            case 1:
                                #region controlmove
                                // Copying j into a local per case matters. The lambdas below run
                                // later, when the committed animation ticks, and j is declared
                                // outside the loop. Capturing j directly would make every lambda
                                // read its last value.
                                int Pos1 = j;
                                // The player control, its chip and its emoji mover head to their
                                // targets together, with the emoji mover sharing the player's seat
                                // coordinate. Each callback starts a 250 ms TranslateTo when the
                                // parent animation invokes it.
                                animation1.Add(0, 1, new Animation((v) => Player1.TranslateTo(PlayerSeatCoordinate[Pos1].X, PlayerSeatCoordinate[Pos1].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip1.TranslateTo(PlayerChipCoordinate[Pos1].X, PlayerChipCoordinate[Pos1].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover1.TranslateTo(PlayerSeatCoordinate[Pos1].X, PlayerSeatCoordinate[Pos1].Y, 250)));
                                // Records where the dealer marker goes for this seat. The entry is
                                // keyed by seat number, the same kind of number DealerSeatNo
                                // holds, not by target position.
                                PlayerDealerCoordinate.Add(1, TempPlayerDealerCoordinate[Pos1]);
                                // The chip's new home coordinates are stored right away, before
                                // the animation runs, so code reading DefaultX and DefaultY sees
                                // the target even mid-move. They also drive the layering check
                                // below.
                                PlayerChip1.DefaultX = PlayerChipCoordinate[Pos1].X;
                                PlayerChip1.DefaultY = PlayerChipCoordinate[Pos1].Y;
                                // DealerSeatNo only changes when this seat's model is marked
                                // dealer. Otherwise it keeps its earlier value, including one from
                                // a previous call, and if several seats are marked the last one
                                // walked wins.
                                DealerSeatNo = Player1.OBJPlayerModel.IsDealer ? 1 : DealerSeatNo;
                                // Layering follows the chip's X target. A negative X sends the
                                // player behind its siblings in playercontrolset and a positive X
                                // brings it to the front. Exactly 0 defers the raise until the
                                // animation ends, so that seat lands above every control raised
                                // here.
                                if (PlayerChip1.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player1);
                                }
                                else if (PlayerChip1.DefaultX == 0)
                                {
                                    // Only the seat number is kept here; the raise happens in
                                    // OnCompleteSeatControlAnimation once every control has
                                    // finished moving.
                                    firstPlayer = 1;
                                }
                                else
                                { playercontrolset.RaiseChild(Player1); }
                                #endregion
                                break;
                            // Cases 2 to 10 repeat case 1 with their own Player, PlayerChip and
                            // EmojiMover controls and their own seat number, so a change to one
                            // case has to be made in all ten.
                            case 2:
                                #region controlmove
                                int Pos2 = j;
                                animation1.Add(0, 1, new Animation((v) => Player2.TranslateTo(PlayerSeatCoordinate[Pos2].X, PlayerSeatCoordinate[Pos2].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip2.TranslateTo(PlayerChipCoordinate[Pos2].X, PlayerChipCoordinate[Pos2].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover2.TranslateTo(PlayerSeatCoordinate[Pos2].X, PlayerSeatCoordinate[Pos2].Y, 250)));
                                PlayerDealerCoordinate.Add(2, TempPlayerDealerCoordinate[Pos2]);
                                PlayerChip2.DefaultX = PlayerChipCoordinate[Pos2].X;
                                PlayerChip2.DefaultY = PlayerChipCoordinate[Pos2].Y;
                                DealerSeatNo = Player2.OBJPlayerModel.IsDealer ? 2 : DealerSeatNo;

                                if (PlayerChip2.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player2);
                                }
                                else if (PlayerChip2.DefaultX == 0)
                                {
                                    firstPlayer = 2;
                                }
                                else
                                { playercontrolset.RaiseChild(Player2); }
                                #endregion
                                break;
                            case 3:
                                #region controlmove
                                int Pos3 = j;
                                animation1.Add(0, 1, new Animation((v) => Player3.TranslateTo(PlayerSeatCoordinate[Pos3].X, PlayerSeatCoordinate[Pos3].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip3.TranslateTo(PlayerChipCoordinate[Pos3].X, PlayerChipCoordinate[Pos3].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover3.TranslateTo(PlayerSeatCoordinate[Pos3].X, PlayerSeatCoordinate[Pos3].Y, 250)));
                                PlayerDealerCoordinate.Add(3, TempPlayerDealerCoordinate[Pos3]);
                                PlayerChip3.DefaultX = PlayerChipCoordinate[Pos3].X;
                                PlayerChip3.DefaultY = PlayerChipCoordinate[Pos3].Y;
                                DealerSeatNo = Player3.OBJPlayerModel.IsDealer ? 3 : DealerSeatNo;

                                if (PlayerChip3.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player3);
                                }
                                else if (PlayerChip3.DefaultX == 0)
                                {
                                    firstPlayer = 3;
                                }
                                else { playercontrolset.RaiseChild(Player3); }
                                #endregion
                                break;
                            case 4:
                                #region controlmove
                                int Pos4 = j;
                                animation1.Add(0, 1, new Animation((v) => Player4.TranslateTo(PlayerSeatCoordinate[Pos4].X, PlayerSeatCoordinate[Pos4].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip4.TranslateTo(PlayerChipCoordinate[Pos4].X, PlayerChipCoordinate[Pos4].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover4.TranslateTo(PlayerSeatCoordinate[Pos4].X, PlayerSeatCoordinate[Pos4].Y, 250)));
                                PlayerDealerCoordinate.Add(4, TempPlayerDealerCoordinate[Pos4]);
                                PlayerChip4.DefaultX = PlayerChipCoordinate[Pos4].X;
                                PlayerChip4.DefaultY = PlayerChipCoordinate[Pos4].Y;
                                DealerSeatNo = Player4.OBJPlayerModel.IsDealer ? 4 : DealerSeatNo;
                                if (PlayerChip4.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player4);
                                }
                                else if (PlayerChip4.DefaultX == 0)
                                {
                                    firstPlayer = 4;
                                }
                                else { playercontrolset.RaiseChild(Player4); }
                                #endregion
                                break;
                            case 5:
                                #region controlmove
                                int Pos5 = j;
                                animation1.Add(0, 1, new Animation((v) => Player5.TranslateTo(PlayerSeatCoordinate[Pos5].X, PlayerSeatCoordinate[Pos5].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip5.TranslateTo(PlayerChipCoordinate[Pos5].X, PlayerChipCoordinate[Pos5].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover5.TranslateTo(PlayerSeatCoordinate[Pos5].X, PlayerSeatCoordinate[Pos5].Y, 250)));
                                PlayerDealerCoordinate.Add(5, TempPlayerDealerCoordinate[Pos5]);
                                PlayerChip5.DefaultX = PlayerChipCoordinate[Pos5].X;
                                PlayerChip5.DefaultY = PlayerChipCoordinate[Pos5].Y;
                                DealerSeatNo = Player5.OBJPlayerModel.IsDealer ? 5 : DealerSeatNo;
                                if (PlayerChip5.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player5);
                                }
                                else if (PlayerChip5.DefaultX == 0)
                                {
                                    firstPlayer = 5;
                                }
                                else { playercontrolset.RaiseChild(Player5); }
                                #endregion
                                break;
                            case 6:
                                #region controlmove
                                int Pos6 = j;
                                animation1.Add(0, 1, new Animation((v) => Player6.TranslateTo(PlayerSeatCoordinate[Pos6].X, PlayerSeatCoordinate[Pos6].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip6.TranslateTo(PlayerChipCoordinate[Pos6].X, PlayerChipCoordinate[Pos6].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover6.TranslateTo(PlayerSeatCoordinate[Pos6].X, PlayerSeatCoordinate[Pos6].Y, 250)));
                                PlayerDealerCoordinate.Add(6, TempPlayerDealerCoordinate[Pos6]);
                                PlayerChip6.DefaultX = PlayerChipCoordinate[Pos6].X;
                                PlayerChip6.DefaultY = PlayerChipCoordinate[Pos6].Y;
                                DealerSeatNo = Player6.OBJPlayerModel.IsDealer ? 6 : DealerSeatNo;
                                if (PlayerChip6.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player6);
                                }
                                else if (PlayerChip6.DefaultX == 0)
                                {
                                    firstPlayer = 6;
                                }
                                else { playercontrolset.RaiseChild(Player6); }
                                #endregion
                                break;
                            case 7:
                                #region controlmove
                                int Pos7 = j;
                                animation1.Add(0, 1, new Animation((v) => Player7.TranslateTo(PlayerSeatCoordinate[Pos7].X, PlayerSeatCoordinate[Pos7].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip7.TranslateTo(PlayerChipCoordinate[Pos7].X, PlayerChipCoordinate[Pos7].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover7.TranslateTo(PlayerSeatCoordinate[Pos7].X, PlayerSeatCoordinate[Pos7].Y, 250)));
                                PlayerDealerCoordinate.Add(7, TempPlayerDealerCoordinate[Pos7]);
                                PlayerChip7.DefaultX = PlayerChipCoordinate[Pos7].X;
                                PlayerChip7.DefaultY = PlayerChipCoordinate[Pos7].Y;
                                DealerSeatNo = Player7.OBJPlayerModel.IsDealer ? 7 : DealerSeatNo;
                                if (PlayerChip7.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player7);
                                }
                                else if (PlayerChip7.DefaultX == 0)
                                {
                                    firstPlayer = 7;
                                }
                                else { playercontrolset.RaiseChild(Player7); }
                                #endregion
                                break;
                            case 8:
                                #region controlmove
                                int Pos8 = j;
                                animation1.Add(0, 1, new Animation((v) => Player8.TranslateTo(PlayerSeatCoordinate[Pos8].X, PlayerSeatCoordinate[Pos8].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip8.TranslateTo(PlayerChipCoordinate[Pos8].X, PlayerChipCoordinate[Pos8].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover8.TranslateTo(PlayerSeatCoordinate[Pos8].X, PlayerSeatCoordinate[Pos8].Y, 250)));
                                PlayerDealerCoordinate.Add(8, TempPlayerDealerCoordinate[Pos8]);
                                PlayerChip8.DefaultX = PlayerChipCoordinate[Pos8].X;
                                PlayerChip8.DefaultY = PlayerChipCoordinate[Pos8].Y;
                                DealerSeatNo = Player8.OBJPlayerModel.IsDealer ? 8 : DealerSeatNo;

                                if (PlayerChip8.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player8);
                                }
                                else if (PlayerChip8.DefaultX == 0)
                                {
                                    firstPlayer = 8;
                                }
                                else { playercontrolset.RaiseChild(Player8); }
                                #endregion
                                break;
                            case 9:
                                #region controlmove
                                int Pos9 = j;
                                animation1.Add(0, 1, new Animation((v) => Player9.TranslateTo(PlayerSeatCoordinate[Pos9].X, PlayerSeatCoordinate[Pos9].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip9.TranslateTo(PlayerChipCoordinate[Pos9].X, PlayerChipCoordinate[Pos9].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover9.TranslateTo(PlayerSeatCoordinate[Pos9].X, PlayerSeatCoordinate[Pos9].Y, 250)));
                                PlayerDealerCoordinate.Add(9, TempPlayerDealerCoordinate[Pos9]);
                                PlayerChip9.DefaultX = PlayerChipCoordinate[Pos9].X;
                                PlayerChip9.DefaultY = PlayerChipCoordinate[Pos9].Y;
                                DealerSeatNo = Player9.OBJPlayerModel.IsDealer ? 9 : DealerSeatNo;
                                if (PlayerChip9.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player9);
                                }
                                else if (PlayerChip9.DefaultX == 0)
                                {
                                    firstPlayer = 9;
                                }
                                else { playercontrolset.RaiseChild(Player9); }
                                #endregion
                                break;
                            case 10:
                                #region controlmove
                                int Pos10 = j;
                                animation1.Add(0, 1, new Animation((v) => Player10.TranslateTo(PlayerSeatCoordinate[Pos10].X, PlayerSeatCoordinate[Pos10].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => PlayerChip10.TranslateTo(PlayerChipCoordinate[Pos10].X, PlayerChipCoordinate[Pos10].Y, 250)));
                                animation1.Add(0, 1, new Animation((v) => EmojiMover10.TranslateTo(PlayerSeatCoordinate[Pos10].X, PlayerSeatCoordinate[Pos10].Y, 250)));
                                PlayerDealerCoordinate.Add(10, TempPlayerDealerCoordinate[Pos10]);
                                PlayerChip10.DefaultX = PlayerChipCoordinate[Pos10].X;
                                PlayerChip10.DefaultY = PlayerChipCoordinate[Pos10].Y;
                                DealerSeatNo = Player10.OBJPlayerModel.IsDealer ? 10 : DealerSeatNo;
                                if (PlayerChip10.DefaultX < 0)
                                {
                                    playercontrolset.LowerChild(Player10);
                                }
                                else if (PlayerChip10.DefaultX == 0)
                                {
                                    firstPlayer = 10;
                                }
                                else { playercontrolset.RaiseChild(Player10); }
                                #endregion
                                break;
                        }
                        // These run when the switch completes. If it throws, the catch advances
                        // i and k the same way so the next pass moves on to the next seat.
                        i++;
                        k++;
                        // Wrapping k back to 0 keeps the walk circular. Over Count passes, k then
                        // visits every index exactly once from any start index within the array.
                        if (k >= PlayerPositionArray.Count) k = 0;
                    }
                    catch (Exception ex)
                    {
                        // A failing pass is logged and skipped, and the loop continues with the
                        // next seat instead of abandoning the whole layout.
                        ModCommon.TraceLog("Error GameTableHandVisualizer OnSetPlayerSeatControlAction1 " + ex.Message + ex.StackTrace);
                        i++;
                        k++;
                        if (k >= PlayerPositionArray.Count) k = 0;
                    }
                }
                // Runs all queued children on a 16 ms tick for 800 ms with linear easing, under
                // the name "SEATCONTROLANIMATION" on this page. The finished callback passes
                // firstPlayer on, which is why the loop tracked it.
                animation1.Commit(this, "SEATCONTROLANIMATION", 16, 800, Easing.Linear, (v, c) =>
                {
                    OnCompleteSeatControlAnimation(firstPlayer, false);
                });
            }
            catch (Exception ex)
            {
                // Reached for failures outside a single pass, such as building or committing the
                // animation. In that case nothing is moved and the completion step does not run.
                ModCommon.TraceLog("Error GameTableHandVisualizer - OnSetPlayerSeatControlAction " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Finishes the seat move. v1 is the seat number taken from firstPlayer and is compared
        /// against integer case labels, so 0 or any value outside 1 to 10 raises nothing.
        /// </summary>
        private void OnCompleteSeatControlAnimation(double v1, bool v2)
        {
            try
            {
                // Because this raise runs after the animation, this control ends up above every
                // control raised during the loop.
                switch (v1)
                {
                    case 1: playercontrolset.RaiseChild(Player1); break;
                    case 2: playercontrolset.RaiseChild(Player2); break;
                    case 3: playercontrolset.RaiseChild(Player3); break;
                    case 4: playercontrolset.RaiseChild(Player4); break;
                    case 5: playercontrolset.RaiseChild(Player5); break;
                    case 6: playercontrolset.RaiseChild(Player6); break;
                    case 7: playercontrolset.RaiseChild(Player7); break;
                    case 8: playercontrolset.RaiseChild(Player8); break;
                    case 9: playercontrolset.RaiseChild(Player9); break;
                    case 10: playercontrolset.RaiseChild(Player10); break;
                }
                // The SETPOSITIONS step is scheduled 1300 ms out and is not awaited. The dealer
                // chip below is set first, and this method returns before the positions step runs.
                System.Threading.Tasks.Task.Delay(1300).ContinueWith(v =>
                {
                    SetPositionsInPlayerControl();
                });
                // DealerSeatNo above 0 means some seat was found marked dealer, in this layout or
                // an earlier one. At 0 or below, no dealer chip is placed.
                if (DealerSeatNo > 0)
                {
                    SetDealerChip(DealerSeatNo);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer OnCompleteSeatControlAnimation " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Waits for the seat controls to have moved before telling every player control to apply
        /// "SETPOSITIONS". Readiness is judged on Player1 alone: it must exist and have a nonzero
        /// TranslationY, which the seat animation sets.
        /// </summary>
        public Task SetPositionsInPlayerControl()
        {
            try
            {
                // run only if ready
                if (Player1 != null)
                {
                    // A TranslationY of 0 is read as not yet moved, and the check then retries
                    // every 500 ms with no cap on attempts.
                    if (Player1.TranslationY != 0)
                    {
                        OnSetAllPlayerAction("SETPOSITIONS", null);
                    }
                    else
                    {
                        // The retry is fire-and-forget. Each attempt schedules the next, so the
                        // chain ends only when the ready branch runs.
                        System.Threading.Tasks.Task.Delay(500).ContinueWith(v =>
                        {
                            SetPositionsInPlayerControl();
                        });
                    }
                }
                else
                {
                    // A null Player1 means the seat controls are not available yet, so this waits
                    // 500 ms and tries again the same way.
                    System.Threading.Tasks.Task.Delay(500).ContinueWith(v =>
                    {
                        SetPositionsInPlayerControl();
                    });
                }
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer SetPositionsInPlayerControl " + ex.Message + ex.StackTrace);
            }
            // Always returns an already completed task, so awaiting this method does not wait for
            // the delayed retries or for SETPOSITIONS.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Maps a seat number to that seat's PlayerModel. Seats outside 1 to 10 give null, and so
        /// does any exception while reading the control, which is logged, so callers have to handle
        /// null.
        /// </summary>
        private PlayerModel GetPlayerComponent(int SeatPosition)
        {
            PlayerModel playerModel = null;
            try
            {
                switch (SeatPosition)
                {
                    case 1:playerModel = Player1.OBJPlayerModel;break;
                    case 2: playerModel = Player2.OBJPlayerModel; break;
                    case 3: playerModel = Player3.OBJPlayerModel; break;
                    case 4: playerModel = Player4.OBJPlayerModel; break;
                    case 5: playerModel = Player5.OBJPlayerModel; break;
                    case 6: playerModel = Player6.OBJPlayerModel; break;
                    case 7: playerModel = Player7.OBJPlayerModel; break;
                    case 8: playerModel = Player8.OBJPlayerModel; break;
                    case 9: playerModel = Player9.OBJPlayerModel; break;
                    case 10: playerModel = Player10.OBJPlayerModel; break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  GetPlayerComponent " + ex.Message + ex.StackTrace);
            }
            // playerModel keeps its initial null when no case matched or the lookup threw before
            // assigning it.
            return playerModel;
        }

        /// <summary>
        /// Works like GetPlayerComponent but returns the seat's control itself rather than its
        /// model. Seat numbers outside 1 to 10 give the same null result.
        /// </summary>
        private CSTVisualizerPlayerControl GetPlayerComponent2(int SeatPosition)
        {
            CSTVisualizerPlayerControl viewModel = null;
            try
            {
                switch (SeatPosition)
                {
                    case 1: viewModel = Player1; break;
                    case 2: viewModel = Player2; break;
                    case 3: viewModel = Player3; break;
                    case 4: viewModel = Player4; break;
                    case 5: viewModel = Player5; break;
                    case 6: viewModel = Player6; break;
                    case 7: viewModel = Player7; break;
                    case 8: viewModel = Player8; break;
                    case 9: viewModel = Player9; break;
                    case 10: viewModel = Player10; break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  GetPlayerComponent " + ex.Message + ex.StackTrace);
            }
            // Null here means the seat number was outside 1 to 10 or the matching field itself was
            // null.
            return viewModel;
        }
    }
}
