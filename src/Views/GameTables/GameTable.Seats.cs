/*
 * Lays out the player seats around the table relative to the local player, and sends chat commands
 * to the server. OnSetPlayerSeatControlAction rotates the seat list so the local player's seat
 * gets the first layout slot, then queues one animation that slides each seat view, chip and emoji
 * mover to its slot. While doing so it also records chip defaults, dealer coordinates and the
 * dealer seat. When the animation finishes, OnCompleteSeatControlAnimation fixes the stacking
 * order, may move the dealer chip, and schedules SetPositionsInPlayerControl. That method polls
 * until the seat views have moved before running the "SETPOSITIONS" action for all players.
 */
using System;
using System.Linq;



using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using BriteNo;
using BriteNo.UtilityClasses;
using BriteNo.Models;
using Rg.Plugins.Popup.Pages;
 

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region "SeatControl"
        /// <summary>
        /// Each pass pairs a layout slot with a seat number. The slot is keyed by
        /// PlayerPositionArray[n], with n running from 0. The seat is PlayerPositionArray[mePos],
        /// with mePos starting at the local player's index and wrapping. Example: array [1,2,3,4]
        /// with MySeatNo 3 gives mePos 2. Seat 3 then gets coordinate 1, seat 4 gets 2, seat 1 gets
        /// 3 and seat 2 gets 4. When the local player has no seat (MySeatNo below 0), mePos starts
        /// at 0, so every seat keeps its own slot.
        /// </summary>
        void OnSetPlayerSeatControlAction()
        {
            try
            {
                // Seat number whose chip lands at X exactly 0. It is raised only after the
                // animation ends, and stays 0 when no chip does.
                double  firstPlayer = 0;
                int n = 0;
                // Emptied so the per-seat dealer coordinates added below are rebuilt from scratch
                // on each call.
                PlayerDealerCoordinate.Clear();

                // Collects every seat's child animations so they all run together under one Commit
                // after the loop.
                Animation animationSet = new Animation();
                int mePos = (objGameTablesViewModel.MySeatNo < 0) ? 0 : PlayerPositionArray.IndexOf(objGameTablesViewModel.MySeatNo);
                // Only a starting value; the loop overwrites pos before reading it.
                int pos = PlayerPositionArray.IndexOf(-1);

                for (int i = 0; i < PlayerPositionArray.Count; i++)
                {
                    try
                    {

                        pos = PlayerPositionArray[n];
                        // Cases 1 to 10 map a seat number to its named view, chip and emoji mover.
                        // A value outside 1..10 matches no case, so nothing moves, but n and mePos
                        // still advance.
                        switch (PlayerPositionArray[mePos])
                        {
                            case 1:
                                // Copied to a fresh local because the lambdas run later, during
                                // the animation. Capturing pos itself would give every seat the
                                // slot of the last iteration.
                                int Pos1 = pos;

                                // The callback ignores the tick value v and starts a TranslateTo
                                // toward the fixed slot. The seat view and the emoji mover share
                                // the seat coordinate, while the chip uses its own chip
                                // coordinate.
                                animationSet.Add(0, 1, new Animation((v) => { Player1.TranslateTo(PlayerSeatCoordinate[Pos1].X, PlayerSeatCoordinate[Pos1].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip1.TranslateTo(PlayerChipCoordinate[Pos1].X, PlayerChipCoordinate[Pos1].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover1.TranslateTo(PlayerSeatCoordinate[Pos1].X, PlayerSeatCoordinate[Pos1].Y); }));
                                // Keyed by seat number, not by slot. Lookups by seat then find
                                // where that seat's dealer marker belongs in the rotated layout.
                                PlayerDealerCoordinate.Add(1, TempPlayerDealerCoordinate[Pos1]);
                                // Stores the chip's resting position at its new slot, so later
                                // chip moves can return to it.
                                PlayerChip1.DefaultX = PlayerChipCoordinate[Pos1].X;
                                PlayerChip1.DefaultY = PlayerChipCoordinate[Pos1].Y;
                                // Set only when this seat is the dealer. Otherwise the value from
                                // earlier seats or earlier calls is kept, so the last dealer seen
                                // in the loop wins.
                                DealerSeatNo = (Player1.OBJPlayerModel.IsDealer) ? 1 : DealerSeatNo;
                                // The chip's X sign picks the stacking order. Seats on the
                                // negative side go behind their siblings and positive ones come to
                                // the front. A seat at exactly 0 is remembered and raised once the
                                // animation completes.
                                if (PlayerChip1.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player1);
                                }
                                else if (PlayerChip1.DefaultX == 0)
                                {
                                    firstPlayer = 1;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player1);
                                }
                                break;
                            case 2:

                                int Pos2 = pos;

                                animationSet.Add(0, 1, new Animation((v) => { Player2.TranslateTo(PlayerSeatCoordinate[Pos2].X, PlayerSeatCoordinate[Pos2].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip2.TranslateTo(PlayerChipCoordinate[Pos2].X, PlayerChipCoordinate[Pos2].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover2.TranslateTo(PlayerSeatCoordinate[Pos2].X, PlayerSeatCoordinate[Pos2].Y); }));
                                PlayerDealerCoordinate.Add(2, TempPlayerDealerCoordinate[Pos2]);
                                PlayerChip2.DefaultX = PlayerChipCoordinate[Pos2].X;
                                PlayerChip2.DefaultY = PlayerChipCoordinate[Pos2].Y;
                                DealerSeatNo = (Player2.OBJPlayerModel.IsDealer) ? 2 : DealerSeatNo;
                                if (PlayerChip2.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player2);
                                }
                                else if (PlayerChip2.DefaultX == 0)
                                {
                                    firstPlayer = 2;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player2);
                                }
                                break;
                            case 3:

                                int Pos3 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player3.TranslateTo(PlayerSeatCoordinate[Pos3].X, PlayerSeatCoordinate[Pos3].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip3.TranslateTo(PlayerChipCoordinate[Pos3].X, PlayerChipCoordinate[Pos3].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover3.TranslateTo(PlayerSeatCoordinate[Pos3].X, PlayerSeatCoordinate[Pos3].Y); }));
                                PlayerDealerCoordinate.Add(3, TempPlayerDealerCoordinate[Pos3]);
                                PlayerChip3.DefaultX = PlayerChipCoordinate[Pos3].X;
                                PlayerChip3.DefaultY = PlayerChipCoordinate[Pos3].Y;
                                DealerSeatNo = (Player3.OBJPlayerModel.IsDealer) ? 3 : DealerSeatNo;
                                if (PlayerChip3.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player3);
                                }
                                else if (PlayerChip3.DefaultX == 0)
                                {
                                    firstPlayer = 3;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player3);
                                }
                                break;

                            case 4:

                                int Pos4 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player4.TranslateTo(PlayerSeatCoordinate[Pos4].X, PlayerSeatCoordinate[Pos4].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip4.TranslateTo(PlayerChipCoordinate[Pos4].X, PlayerChipCoordinate[Pos4].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover4.TranslateTo(PlayerSeatCoordinate[Pos4].X, PlayerSeatCoordinate[Pos4].Y); }));
                                PlayerDealerCoordinate.Add(4, TempPlayerDealerCoordinate[Pos4]);
                                PlayerChip4.DefaultX = PlayerChipCoordinate[Pos4].X;
                                PlayerChip4.DefaultY = PlayerChipCoordinate[Pos4].Y;
                                DealerSeatNo = (Player4.OBJPlayerModel.IsDealer) ? 4 : DealerSeatNo;
                                if (PlayerChip4.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player4);
                                }
                                else if (PlayerChip4.DefaultX == 0)
                                {
                                    firstPlayer = 4;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player4);
                                }
                                break;
                            case 5:

                                int Pos5 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player5.TranslateTo(PlayerSeatCoordinate[Pos5].X, PlayerSeatCoordinate[Pos5].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip5.TranslateTo(PlayerChipCoordinate[Pos5].X, PlayerChipCoordinate[Pos5].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover5.TranslateTo(PlayerSeatCoordinate[Pos5].X, PlayerSeatCoordinate[Pos5].Y); }));
                                PlayerDealerCoordinate.Add(5, TempPlayerDealerCoordinate[Pos5]);
                                PlayerChip5.DefaultX = PlayerChipCoordinate[Pos5].X;
                                PlayerChip5.DefaultY = PlayerChipCoordinate[Pos5].Y;
                                DealerSeatNo = (Player5.OBJPlayerModel.IsDealer) ? 5 : DealerSeatNo;
                                if (PlayerChip5.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player5);
                                }
                                else if (PlayerChip5.DefaultX == 0)
                                {
                                    firstPlayer = 5;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player5);
                                }
                                break;
                            case 6:

                                int Pos6 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player6.TranslateTo(PlayerSeatCoordinate[Pos6].X, PlayerSeatCoordinate[Pos6].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => {PlayerChip6.TranslateTo(PlayerChipCoordinate[Pos6].X, PlayerChipCoordinate[Pos6].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover6.TranslateTo(PlayerSeatCoordinate[Pos6].X, PlayerSeatCoordinate[Pos6].Y); }));
                                PlayerDealerCoordinate.Add(6, TempPlayerDealerCoordinate[Pos6]);
                                PlayerChip6.DefaultX = PlayerChipCoordinate[Pos6].X;
                                PlayerChip6.DefaultY = PlayerChipCoordinate[Pos6].Y;
                                DealerSeatNo = (Player6.OBJPlayerModel.IsDealer) ? 6 : DealerSeatNo;
                                if (PlayerChip6.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player6);
                                }
                                else if (PlayerChip6.DefaultX == 0)
                                {
                                    firstPlayer = 6;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player6);
                                }
                                break;
                            case 7:

                                int Pos7 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player7.TranslateTo(PlayerSeatCoordinate[Pos7].X, PlayerSeatCoordinate[Pos7].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => {PlayerChip7.TranslateTo(PlayerChipCoordinate[Pos7].X, PlayerChipCoordinate[Pos7].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover7.TranslateTo(PlayerSeatCoordinate[Pos7].X, PlayerSeatCoordinate[Pos7].Y); }));
                                PlayerDealerCoordinate.Add(7, TempPlayerDealerCoordinate[Pos7]);
                                PlayerChip7.DefaultX = PlayerChipCoordinate[Pos7].X;
                                PlayerChip7.DefaultY = PlayerChipCoordinate[Pos7].Y;
                                DealerSeatNo = (Player7.OBJPlayerModel.IsDealer) ? 7 : DealerSeatNo;
                                if (PlayerChip7.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player7);
                                }
                                else if (PlayerChip7.DefaultX == 0)
                                {
                                    firstPlayer = 7;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player7);
                                }
                                break;

                            case 8:

                                int Pos8 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player8.TranslateTo(PlayerSeatCoordinate[Pos8].X, PlayerSeatCoordinate[Pos8].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip8.TranslateTo(PlayerChipCoordinate[Pos8].X, PlayerChipCoordinate[Pos8].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover8.TranslateTo(PlayerSeatCoordinate[Pos8].X, PlayerSeatCoordinate[Pos8].Y); }));
                                PlayerDealerCoordinate.Add(8, TempPlayerDealerCoordinate[Pos8]);
                                PlayerChip8.DefaultX = PlayerChipCoordinate[Pos8].X;
                                PlayerChip8.DefaultY = PlayerChipCoordinate[Pos8].Y;
                                DealerSeatNo = (Player8.OBJPlayerModel.IsDealer) ? 8 : DealerSeatNo;
                                if (PlayerChip8.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player8);
                                }
                                else if (PlayerChip8.DefaultX == 0)
                                {
                                    firstPlayer = 8;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player8);
                                }
                                break;

                            case 9:

                                int Pos9 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player9.TranslateTo(PlayerSeatCoordinate[Pos9].X, PlayerSeatCoordinate[Pos9].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip9.TranslateTo(PlayerChipCoordinate[Pos9].X, PlayerChipCoordinate[Pos9].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover9.TranslateTo(PlayerSeatCoordinate[Pos9].X, PlayerSeatCoordinate[Pos9].Y);}));
                                PlayerDealerCoordinate.Add(9, TempPlayerDealerCoordinate[Pos9]);
                                PlayerChip9.DefaultX = PlayerChipCoordinate[Pos9].X;
                                PlayerChip9.DefaultY = PlayerChipCoordinate[Pos9].Y;
                                DealerSeatNo = (Player9.OBJPlayerModel.IsDealer) ? 9 : DealerSeatNo;
                                if (PlayerChip9.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player9);
                                }
                                else if (PlayerChip9.DefaultX == 0)
                                {
                                    firstPlayer = 9;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player9);
                                }
                                break;
                            case 10:

                                int Pos10 = pos;
                                animationSet.Add(0, 1, new Animation((v) => { Player10.TranslateTo(PlayerSeatCoordinate[Pos10].X, PlayerSeatCoordinate[Pos10].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { PlayerChip10.TranslateTo(PlayerChipCoordinate[Pos10].X, PlayerChipCoordinate[Pos10].Y); }));
                                animationSet.Add(0, 1, new Animation((v) => { EmojiMover10.TranslateTo(PlayerSeatCoordinate[Pos10].X, PlayerSeatCoordinate[Pos10].Y); }));
                                PlayerDealerCoordinate.Add(10, TempPlayerDealerCoordinate[Pos10]);
                                PlayerChip10.DefaultX = PlayerChipCoordinate[Pos10].X;
                                PlayerChip10.DefaultY = PlayerChipCoordinate[Pos10].Y;
                                DealerSeatNo = (Player10.OBJPlayerModel.IsDealer) ? 10 : DealerSeatNo;
                                if (PlayerChip10.DefaultX < 0)
                                {
                                    PlayerControlSet.LowerChild(Player10);
                                }
                                else if (PlayerChip10.DefaultX == 0)
                                {
                                    firstPlayer = 10;
                                }
                                else
                                {
                                    PlayerControlSet.RaiseChild(Player10);
                                }
                                break;
                        }
                        // Both counters advance together so the slot index and the rotated seat
                        // index stay one step apart on every pass.
                        n = n  + 1;
                        mePos = mePos + 1;

                        // Wraps mePos so the rotation continues from the start of the array after
                        // the last seat.
                        if (mePos >= PlayerPositionArray.Count)
                        {
                            mePos = 0;
                        }
                    }
                    catch (Exception ex1)
                    {
                        ModCommon.TraceLog("Error OnSetPlayerSeatControlAction1 " + ex1.Message.ToString()+ex1.StackTrace);
                        // The same advance as the success path, so one failing seat does not shift
                        // the slot pairing of the seats after it.
                        n = n + 1;
                        mePos = mePos + 1;

                        if (mePos >= PlayerPositionArray.Count)
                        {
                            mePos = 0;
                        }
                    }
                }
                // Runs all queued seat moves as one named 800 ms linear animation, ticking every
                // 16 ms. Its finished callback receives the firstPlayer value captured at the end
                // of the loop.
                animationSet.Commit(this, "SEATCONTROLANIMATION", rate: 16, length: 800, easing: Easing.Linear, finished: ((v, c) =>
                {
                    OnCompleteSeatControlAnimation(firstPlayer,false);
                }));

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable - OnSetPlayerSeatControlAction " + ex.Message.ToString() + ex.StackTrace);

            }
        }
        /// <summary>
        /// Runs after the seat animation ends. v1 is the seat whose chip sat at X 0, and 0 means
        /// none. The tab bar view is lowered first, and then that seat's view is raised above its
        /// siblings.
        /// </summary>
        void OnCompleteSeatControlAnimation(double v1,bool v2)
        {
            try
            {
 
                PlayerControlSet.LowerChild(MultiTableTabBarView);
                // No case matches 0, so when no seat had X 0 the stacking is left as the loop set
                // it.
                switch(v1)
                {
                    case 1: PlayerControlSet.RaiseChild(Player1);break;
                    case 2: PlayerControlSet.RaiseChild(Player2); break;
                    case 3: PlayerControlSet.RaiseChild(Player3); break;
                    case 4: PlayerControlSet.RaiseChild(Player4); break;
                    case 5: PlayerControlSet.RaiseChild(Player5); break;
                    case 6: PlayerControlSet.RaiseChild(Player6); break;
                    case 7: PlayerControlSet.RaiseChild(Player7); break;
                    case 8: PlayerControlSet.RaiseChild(Player8); break;
                    case 9: PlayerControlSet.RaiseChild(Player9); break;
                    case 10: PlayerControlSet.RaiseChild(Player10); break;

                }
                // Not awaited. After 1200 ms SetPositionsInPlayerControl runs on a continuation,
                // while the dealer-chip step below runs right away.
                Task.Delay(1200).ContinueWith((v) => { SetPositionsInPlayerControl(); });
                // The dealer chip moves only when the view model asks for it and the loop found a
                // dealer (DealerSeatNo above 0).
                if (objGameTablesViewModel.ismoveDealer && DealerSeatNo > 0)
                {
                    SetDealerChip(DealerSeatNo);
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnCompleteSeatControlAnimation " + ex.Message.ToString()+ex.StackTrace);
            }
        }
        /// <summary>
        /// Waits for the seat layout to take effect, then runs the "SETPOSITIONS" action for all
        /// players. A TranslationY on Player1 other than 0 is the sign that the move has applied.
        /// Until then it reschedules itself every 500 ms, and the Task it returns is already
        /// complete, so callers cannot await the final action.
        /// </summary>
        public  Task SetPositionsInPlayerControl()
        {
            try
            {
               
                if (Player1 != null)
                {
                    // An exact 0 is treated as not yet moved, so the method keeps waiting while
                    // Player1 sits at Y 0.
                    if(Player1.TranslationY!=0 )
                    {
                        OnSetAllPlayerAction("SETPOSITIONS", null);
                    }
                    else
                    {
                        Task.Delay(500).ContinueWith((v) => { SetPositionsInPlayerControl(); });
                    }
                }
                else
                {
                    // Player1 not yet created; try again after the same 500 ms delay.
                    Task.Delay(500).ContinueWith((v) => { SetPositionsInPlayerControl(); });
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPositionsInPlayerControl " + ex.Message.ToString()+ex.StackTrace);
            }
            return Task.CompletedTask;
        }


        /// <summary>
        /// cmdArray[0] holds the command and cmdArray[1] the chat text. A short array throws, and
        /// the error is logged. The checks only clear CallChatServer, never set it, so any one that
        /// blocks stops the send.
        /// </summary>
        public void SendChatToServer(string[] cmdArray)
        {
            try
            {

                bool CallChatServer = true;
                // CLOSECHAT sends nothing to the server, but the seat checks below still run and
                // can show their toast.
                if (cmdArray[0] == "CLOSECHAT")
                {
                    CallChatServer = false;
                }
                else if (ModCommon.IsChatBan)
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChatBlocked"));
                    CallChatServer = false;
                }
                // A MySeatNo above 0 counts as seated and is governed by the table chat block.
                // Zero or negative counts as a watcher and is governed by the watcher chat
                // setting. Combined with the ban check above, more than one toast can show for one
                // call.
                if (objGameTablesViewModel.MySeatNo > 0)
                {
                    if (ModCommon.BlockTableChat == "Y")
                    {
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChatBlocked"));
                        CallChatServer = false;
                    }
                }
                else
                {
                    if (ModCommon.AllowWatcherChat == "N")
                    {
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgObserverNotAllowTochat"));
                        CallChatServer = false;
                    }
                }
                if (CallChatServer)
                {
                    // No message is sent when the socket client has no SendCommand.
                    if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
                    {

                        // The server line is tab separated and ends with a newline: the CHAT
                        // keyword, the text, then the sender's seat. For example, text "hi" from
                        // seat 4 becomes "CHAT\thi\t4\n".
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(
                                string.Format("CHAT\t{0}\t{1}\n", cmdArray[1], objGameTablesViewModel.MySeatNo));
                    }
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SendChatToServer " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Maps seat numbers 1 to 10 to that seat view's player model. Any other number returns
        /// null. An exception in the lookup is logged and also returns null, so callers must check
        /// for null.
        /// </summary>
        PlayerModel GetPlayerComponent(int SeatPosition)
        {
            PlayerModel ObjPlayerModel = null;
            try
            {
                switch (SeatPosition)
                {
                    case 1: ObjPlayerModel = Player1.OBJPlayerModel; break;
                    case 2: ObjPlayerModel = Player2.OBJPlayerModel; break;
                    case 3: ObjPlayerModel = Player3.OBJPlayerModel; break;
                    case 4: ObjPlayerModel = Player4.OBJPlayerModel; break;
                    case 5: ObjPlayerModel = Player5.OBJPlayerModel; break;
                    case 6: ObjPlayerModel = Player6.OBJPlayerModel; break;
                    case 7: ObjPlayerModel = Player7.OBJPlayerModel; break;
                    case 8: ObjPlayerModel = Player8.OBJPlayerModel; break;
                    case 9: ObjPlayerModel = Player9.OBJPlayerModel; break;
                    case 10: ObjPlayerModel = Player10.OBJPlayerModel; break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableLayer -  GetPlayerComponent " + ex.Message.ToString() + ex.StackTrace);
            }
            return ObjPlayerModel;
        }
        #endregion
    }
}
