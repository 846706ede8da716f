/*
 * Animates the end-of-round chip sweep and applies a few table updates on the hand view: dealer
 * button moves, winning-card highlighting, player credit and colour notes. CollectAllChipsToPot
 * slides every player's chip stack to one pot, waits for the slide to finish, and then writes the
 * pot amounts from sidePotArray and ObjMainPot. OnCompleteCollectAllChipsToPot schedules
 * SetPlayerChipAmountZero and SetDeafultChipLocation about a second later. Those two reset the
 * stacks and recompute each chip's default spot from PlayerPositionArray. Every method catches its
 * own exceptions and logs them with ModCommon.TraceLog, so a failure never reaches the caller.
 */
using System;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using System.Drawing;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage
    {
        #region CollectAllChipsToPot with AllPotArray

        /// <summary>
        /// Moves all ten player chip stacks to one pot position, then refreshes the pot labels on
        /// the main thread and marks the player chips hidden in the view model. The 600 ms wait is
        /// what orders these steps: the pot values change only after the 500 ms slides have ended.
        /// Without the wait, the new totals would appear while chips are still in motion.
        /// </summary>
        private async Task CollectAllChipsToPot()
        {
            try
            {
                // The sound call has its own empty catch, so a sound failure cannot stop the chip
                // sweep or the pot update that follow.
                try
                {
                    if (objGameTablesViewModel.IsPlayerChipsVisible)
                    {
                        PlayGameTableSound("Pot");
                    }
                }
                catch (Exception)
                {
                }

                // The target is the pot with the highest index, taken as key count minus one. This
                // assumes the keys run from 0 upward with no gaps.
                var mainPotCoOrdinates = new PlayerChipCoOrdinates();

                // Worked cases: no keys gives -1 and one key gives 0, so both fall to default and
                // use MainPot. Three keys {0,1,2} give 2, so chips fly to SidePot2. Eleven or more
                // keys give 10 or more, which also falls back to MainPot.
                switch (sidePotArray.Keys.Count - 1)
                {
                    case 1:
                        mainPotCoOrdinates.X = SidePot1.TranslationX;
                        mainPotCoOrdinates.Y = SidePot1.TranslationY;
                        break;
                    case 2:
                        mainPotCoOrdinates.X = SidePot2.TranslationX;
                        mainPotCoOrdinates.Y = SidePot2.TranslationY;
                        break;
                    case 3:
                        mainPotCoOrdinates.X = SidePot3.TranslationX;
                        mainPotCoOrdinates.Y = SidePot3.TranslationY;
                        break;
                    case 4:
                        mainPotCoOrdinates.X = SidePot4.TranslationX;
                        mainPotCoOrdinates.Y = SidePot4.TranslationY;
                        break;
                    case 5:
                        mainPotCoOrdinates.X = SidePot5.TranslationX;
                        mainPotCoOrdinates.Y = SidePot5.TranslationY;
                        break;
                    case 6:
                        mainPotCoOrdinates.X = SidePot6.TranslationX;
                        mainPotCoOrdinates.Y = SidePot6.TranslationY;
                        break;
                    case 7:
                        mainPotCoOrdinates.X = SidePot7.TranslationX;
                        mainPotCoOrdinates.Y = SidePot7.TranslationY;
                        break;
                    case 8:
                        mainPotCoOrdinates.X = SidePot8.TranslationX;
                        mainPotCoOrdinates.Y = SidePot8.TranslationY;
                        break;
                    case 9:
                        mainPotCoOrdinates.X = SidePot9.TranslationX;
                        mainPotCoOrdinates.Y = SidePot9.TranslationY;
                        break;
                    default:
                        mainPotCoOrdinates.X = MainPot.TranslationX;
                        mainPotCoOrdinates.Y = MainPot.TranslationY;
                        break;
                }

                // Each chip gets separate X and Y animations at 16 ms per frame for 500 ms with
                // CubicOut easing. They start at the chip's current translation and share one end
                // point. Only the Y animation has a finished callback, and it sets the chip's
                // value to 0. Each animation name is unique per chip and axis, so a new sweep
                // replaces a running one on the same chip instead of doubling it.
                PlayerChip1.Animate("PlayerChip1X", v => PlayerChip1.TranslationX = v, PlayerChip1.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip1.Animate("PlayerChip1Y", v => PlayerChip1.TranslationY = v, PlayerChip1.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip1.PlayerChipValue = 0; });

                PlayerChip2.Animate("PlayerChip2X", v => PlayerChip2.TranslationX = v, PlayerChip2.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip2.Animate("PlayerChip2Y", v => PlayerChip2.TranslationY = v, PlayerChip2.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip2.PlayerChipValue = 0; });

                PlayerChip3.Animate("PlayerChip3X", v => PlayerChip3.TranslationX = v, PlayerChip3.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip3.Animate("PlayerChip3Y", v => PlayerChip3.TranslationY = v, PlayerChip3.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip3.PlayerChipValue = 0; });

                PlayerChip4.Animate("PlayerChip4X", v => PlayerChip4.TranslationX = v, PlayerChip4.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip4.Animate("PlayerChip4Y", v => PlayerChip4.TranslationY = v, PlayerChip4.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip4.PlayerChipValue = 0; });

                PlayerChip5.Animate("PlayerChip5X", v => PlayerChip5.TranslationX = v, PlayerChip5.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip5.Animate("PlayerChip5Y", v => PlayerChip5.TranslationY = v, PlayerChip5.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip5.PlayerChipValue = 0; });

                PlayerChip6.Animate("PlayerChip6X", v => PlayerChip6.TranslationX = v, PlayerChip6.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip6.Animate("PlayerChip6Y", v => PlayerChip6.TranslationY = v, PlayerChip6.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip6.PlayerChipValue = 0; });

                PlayerChip7.Animate("PlayerChip7X", v => PlayerChip7.TranslationX = v, PlayerChip7.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip7.Animate("PlayerChip7Y", v => PlayerChip7.TranslationY = v, PlayerChip7.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip7.PlayerChipValue = 0; });

                PlayerChip8.Animate("PlayerChip8X", v => PlayerChip8.TranslationX = v, PlayerChip8.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip8.Animate("PlayerChip8Y", v => PlayerChip8.TranslationY = v, PlayerChip8.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip8.PlayerChipValue = 0; });

                PlayerChip9.Animate("PlayerChip9X", v => PlayerChip9.TranslationX = v, PlayerChip9.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip9.Animate("PlayerChip9Y", v => PlayerChip9.TranslationY = v, PlayerChip9.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip9.PlayerChipValue = 0; });

                PlayerChip10.Animate("PlayerChip10X", v => PlayerChip10.TranslationX = v, PlayerChip10.TranslationX, mainPotCoOrdinates.X, 16, 500, Easing.CubicOut);
                PlayerChip10.Animate("PlayerChip10Y", v => PlayerChip10.TranslationY = v, PlayerChip10.TranslationY, mainPotCoOrdinates.Y, 16, 500, Easing.CubicOut, (v, c) => { PlayerChip10.PlayerChipValue = 0; });

                // 600 ms is longer than the 500 ms animation length, so every chip has landed and
                // been zeroed before the pot labels change.
                await Task.Delay(600);
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    // Only pots whose key is present are written, so a side pot whose key is
                    // missing keeps its previous value. Slot 0 is written from ObjMainPot, not
                    // from sidePotArray[0].
                    if (sidePotArray.Keys.Count > 0)
                    {
                        if (sidePotArray.ContainsKey(0))
                        {
                            MainPot.PlayerChipValue = ObjMainPot;
                        }
                        if (sidePotArray.ContainsKey(1))
                        {
                            SidePot1.PlayerChipValue = sidePotArray[1];
                        }
                        if (sidePotArray.ContainsKey(2))
                        {
                            SidePot2.PlayerChipValue = sidePotArray[2];
                        }
                        if (sidePotArray.ContainsKey(3))
                        {
                            SidePot3.PlayerChipValue = sidePotArray[3];
                        }
                        if (sidePotArray.ContainsKey(4))
                        {
                            SidePot4.PlayerChipValue = sidePotArray[4];
                        }
                        if (sidePotArray.ContainsKey(5))
                        {
                            SidePot5.PlayerChipValue = sidePotArray[5];
                        }
                        if (sidePotArray.ContainsKey(6))
                        {
                            SidePot6.PlayerChipValue = sidePotArray[6];
                        }
                        if (sidePotArray.ContainsKey(7))
                        {
                            SidePot7.PlayerChipValue = sidePotArray[7];
                        }
                        if (sidePotArray.ContainsKey(8))
                        {
                            SidePot8.PlayerChipValue = sidePotArray[8];
                        }
                        if (sidePotArray.ContainsKey(9))
                        {
                            SidePot9.PlayerChipValue = sidePotArray[9];
                        }
                    }
                    else
                    {
                        // With no side pots at all, the main pot still receives ObjMainPot, so the
                        // pot shows the collected amount in both branches.
                        MainPot.PlayerChipValue = ObjMainPot;
                    }
                });

                // This runs after the awaited main-thread update, so the flag clears only once the
                // pot values have been written.
                objGameTablesViewModel.IsPlayerChipsVisible = false;
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer - CollectAllChipsToPot " + error.Message.ToString() + error.StackTrace);
            }
        }

        /// <summary>
        /// The (double, bool) parameters match a Xamarin.Forms animation finished callback, so this
        /// method can be passed as one; neither parameter is read. It starts two independent
        /// one-second delays, and each posts one reset to the main thread. The code does not order
        /// the two resets against each other.
        /// </summary>
        private void OnCompleteCollectAllChipsToPot(double v1, bool v2)
        {
            try
            {
                Task.Delay(1000).ContinueWith(t =>
                {
                    // UI properties are set through BeginInvokeOnMainThread because ContinueWith
                    // continues on a thread-pool thread, not the UI thread.
                    Device.BeginInvokeOnMainThread(SetPlayerChipAmountZero);
                });
                Task.Delay(1000).ContinueWith(t =>
                {
                    Device.BeginInvokeOnMainThread(SetDeafultChipLocation);
                });
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer - OnCompleteCollectAllChipsToPot " + error.Message.ToString() + error.StackTrace);
            }
        }

        /// <summary>
        /// Sets the value of all ten player chip stacks to zero, whether or not they were animated.
        /// </summary>
        private void SetPlayerChipAmountZero()
        {
            try
            {
                //set Player Amount to Zero invisible
                PlayerChip1.PlayerChipValue = 0;
                PlayerChip2.PlayerChipValue = 0;
                PlayerChip3.PlayerChipValue = 0;
                PlayerChip4.PlayerChipValue = 0;
                PlayerChip5.PlayerChipValue = 0;
                PlayerChip6.PlayerChipValue = 0;
                PlayerChip7.PlayerChipValue = 0;
                PlayerChip8.PlayerChipValue = 0;
                PlayerChip9.PlayerChipValue = 0;
                PlayerChip10.PlayerChipValue = 0;
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer SetPlayerChipAmountZero " + error.Message.ToString() + error.StackTrace);
            }
        }

        /// <summary>
        /// Recomputes the resting position (DefaultX/DefaultY) of each player chip. The seat list
        /// is rotated so that the local player's seat lines up with the first entry of
        /// PlayerPositionArray. The loop walks positions in order with iSeatNoNum and walks seats
        /// from the player's own index with iMySeatIndex, which wraps to 0 at the end. Chip number
        /// PlayerPositionArray[iMySeatIndex] gets the coordinate stored for seat
        /// PlayerPositionArray[i].
        /// </summary>
        private void SetDeafultChipLocation()
        {
            try
            {
                int iSeatNoNum = 0;
                // A negative MySeatNo means the local player has no seat, so the rotation starts
                // at index 0 and no shift is applied. If MySeatNo is not in the list, IndexOf
                // gives -1 and the first indexer access throws, which the catch logs.
                var iMySeatIndex = objGameTablesViewModel.MySeatNo < 0 ? 0 : PlayerPositionArray.IndexOf(objGameTablesViewModel.MySeatNo);
                var iSeatNum = PlayerPositionArray.IndexOf(objGameTablesViewModel.MySeatNo);

                // Example: PlayerPositionArray = [3,1,2] and MySeatNo = 2, so iMySeatIndex starts
                // at 2. Pass 0: PlayerChip2 takes coordinate[3]. Pass 1 wraps to index 0:
                // PlayerChip3 takes coordinate[1]. Pass 2: PlayerChip1 takes coordinate[2].
                for (int i = 0; i < PlayerPositionArray.Count; i++)
                {
                    iSeatNum = PlayerPositionArray[iSeatNoNum];
                    // Only chip numbers 1 to 10 match a case. Any other value in the array leaves
                    // that pass with no effect, though both indexes still advance.
                    switch (PlayerPositionArray[iMySeatIndex])
                    {
                        case 1:
                            PlayerChip1.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip1.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 2:
                            PlayerChip2.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip2.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 3:
                            PlayerChip3.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip3.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 4:
                            PlayerChip4.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip4.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 5:
                            PlayerChip5.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip5.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 6:
                            PlayerChip6.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip6.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 7:
                            PlayerChip7.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip7.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 8:
                            PlayerChip8.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip8.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 9:
                            PlayerChip9.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip9.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                        case 10:
                            PlayerChip10.DefaultX = PlayerChipCoordinate[iSeatNum].X;
                            PlayerChip10.DefaultY = PlayerChipCoordinate[iSeatNum].Y;
                            break;
                    }
                    iSeatNoNum++;
                    iMySeatIndex++;
                    // The wrap keeps iMySeatIndex inside the list, so the walk over seats forms a
                    // full circle starting from the local player.
                    if (iMySeatIndex >= PlayerPositionArray.Count)
                    {
                        iMySeatIndex = 0;
                    }
                }
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer SetDeafultChipLocation " + error.Message.ToString() + error.StackTrace);
            }
        }

        #endregion      

        /// <summary>
        /// Dims the cards that are not part of the winning hand. cmdArray[2] must hold at least
        /// five space-separated card numbers, and ModCommon.GetDeckCard turns each number into a
        /// card source. Any board card whose CardSource equals none of the five gets the
        /// HIGHLIGHTIMAGE value; cards that do match are left as they are. Fewer than five tokens,
        /// or a double space that leaves an empty token, makes the parse throw, so the catch logs
        /// it and no card is changed.
        /// </summary>
        public void SetWinningCards(string[] cmdArray)
        {
            try
            {
                // Trim removes only leading and trailing spaces; spaces between numbers must be
                // single, because Split(' ') keeps empty entries.
                var temp = cmdArray[2].Trim().Split(' ');
                string WinningCard1, WinningCard2, WinningCard3, WinningCard4, WinningCard5;
                WinningCard1 = ModCommon.GetDeckCard(Convert.ToInt32(temp[0]));
                WinningCard2 = ModCommon.GetDeckCard(Convert.ToInt32(temp[1]));
                WinningCard3 = ModCommon.GetDeckCard(Convert.ToInt32(temp[2]));
                WinningCard4 = ModCommon.GetDeckCard(Convert.ToInt32(temp[3]));
                WinningCard5 = ModCommon.GetDeckCard(Convert.ToInt32(temp[4]));
                //Winning card Highlight 

                if (TableCard1.CardSource != WinningCard1 && TableCard1.CardSource != WinningCard2 && TableCard1.CardSource != WinningCard3 && TableCard1.CardSource != WinningCard4 && TableCard1.CardSource != WinningCard5)
                {
                    TableCard1.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                }

                if (TableCard2.CardSource != WinningCard1 && TableCard2.CardSource != WinningCard2 && TableCard2.CardSource != WinningCard3 && TableCard2.CardSource != WinningCard4 && TableCard2.CardSource != WinningCard5)
                {
                    TableCard2.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                }

                if (TableCard3.CardSource != WinningCard1 && TableCard3.CardSource != WinningCard2 && TableCard3.CardSource != WinningCard3 && TableCard3.CardSource != WinningCard4 && TableCard3.CardSource != WinningCard5)
                {
                    TableCard3.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                }

                if (TableCard4.CardSource != WinningCard1 && TableCard4.CardSource != WinningCard2 && TableCard4.CardSource != WinningCard3 && TableCard4.CardSource != WinningCard4 && TableCard4.CardSource != WinningCard5)
                {
                    TableCard4.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                }

                if (TableCard5.CardSource != WinningCard1 && TableCard5.CardSource != WinningCard2 && TableCard5.CardSource != WinningCard3 && TableCard5.CardSource != WinningCard4 && TableCard5.CardSource != WinningCard5)
                {
                    TableCard5.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                }

                //For RIT Layouts 
                if (IsRITTable)
                {
                    if (TableRITCard1.CardSource != WinningCard1 && TableRITCard1.CardSource != WinningCard2 && TableRITCard1.CardSource != WinningCard3 && TableRITCard1.CardSource != WinningCard4 && TableRITCard1.CardSource != WinningCard5)
                    {
                        TableRITCard1.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                    }

                    if (TableRITCard2.CardSource != WinningCard1 && TableRITCard2.CardSource != WinningCard2 && TableRITCard2.CardSource != WinningCard3 && TableRITCard2.CardSource != WinningCard4 && TableRITCard2.CardSource != WinningCard5)
                    {
                        TableRITCard2.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                    }

                    if (TableRITCard3.CardSource != WinningCard1 && TableRITCard3.CardSource != WinningCard2 && TableRITCard3.CardSource != WinningCard3 && TableRITCard3.CardSource != WinningCard4 && TableRITCard3.CardSource != WinningCard5)
                    {
                        TableRITCard3.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                    }

                    if (TableRITCard4.CardSource != WinningCard1 && TableRITCard4.CardSource != WinningCard2 && TableRITCard4.CardSource != WinningCard3 && TableRITCard4.CardSource != WinningCard4 && TableRITCard4.CardSource != WinningCard5)
                    {
                        TableRITCard4.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                    }

                    if (TableRITCard5.CardSource != WinningCard1 && TableRITCard5.CardSource != WinningCard2 && TableRITCard5.CardSource != WinningCard3 && TableRITCard5.CardSource != WinningCard4 && TableRITCard5.CardSource != WinningCard5)
                    {
                        TableRITCard5.SetCardValue(GameCardValues.HIGHLIGHTIMAGE);
                    }
                }
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer - SetWinningCards " + error.Message.ToString() + error.StackTrace);
            }
        }

        /// <summary>
        /// Writes a new credit amount to the player model at seat 1 to 10. Any other seat number is
        /// ignored without being logged.
        /// </summary>
        private void OnSetPlayerCreditAction(int seatPosition, double obj2)
        {
            try
            {
                switch (seatPosition)
                {
                    case 1: Player1.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 2: Player2.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 3: Player3.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 4: Player4.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 5: Player5.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 6: Player6.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 7: Player7.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 8: Player8.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 9: Player9.OBJPlayerModel.PlayerCredit = obj2; break;
                    case 10: Player10.OBJPlayerModel.PlayerCredit = obj2; break;
                }
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetPlayerCreditAction " + error.Message.ToString() + error.StackTrace);
            }
        }

        /// <summary>
        /// Applies a colour note to the player component at a seat. ObjColorData holds the seat
        /// number, a hex colour string and a player id, in that order. The change is applied only
        /// when that seat's current PlayerId equals the given id, so an update meant for a player
        /// who no longer holds the seat is dropped. A non-numeric seat or id throws on conversion
        /// and is logged.
        /// </summary>
        public void SetColorCode(string[] ObjColorData)
        {
            try
            {
                var PlayerSeatNumber = Convert.ToInt32(ObjColorData[0]);
                var ColorCode = ObjColorData[1].ToString();
                var EditPlayerId = Convert.ToInt32(ObjColorData[2]);
                if (GetPlayerComponent(PlayerSeatNumber).PlayerId == EditPlayerId)
                {
                    // An empty colour string clears the note to Transparent. Any other string goes
                    // to Color.FromHex, so it must be a hex colour such as "#FF0000".
                    if (ColorCode != "")
                    {
                        GetPlayerComponent(PlayerSeatNumber).PlayerColorNote = Xamarin.Forms.Color.FromHex(ColorCode);
                    }
                    else
                    {
                        GetPlayerComponent(PlayerSeatNumber).PlayerColorNote = Xamarin.Forms.Color.Transparent;
                    }
                }
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer OnShowMuckButtonClickEvent " + error.Message.ToString() + error.StackTrace);
            }
        }

        /// <summary>
        /// Slides the dealer button to the coordinate stored for the given seat, using one parent
        /// animation that moves X and Y together over 300 ms with SinOut easing. The returned task
        /// is already complete, so awaiting it does not wait for the button to arrive. Committing
        /// again under the name "MoveDealerBtn" on the same view replaces a move that is still
        /// running.
        /// </summary>
        public Task SetDealerChip(int PlayerSeatNo)
        {
            try
            {
                var animation = new Animation();
                var coordinate = PlayerDealerCoordinate[PlayerSeatNo];
                animation.Add(0, 1, new Animation(v => DealerBtn.TranslationX = v, DealerBtn.TranslationX, coordinate.X));
                animation.Add(0, 1, new Animation(v => DealerBtn.TranslationY = v, DealerBtn.TranslationY, coordinate.Y));
                animation.Commit(DealerBtn, "MoveDealerBtn", 16, 300, Easing.SinOut);
            }
            catch (Exception)
            {
                // On any exception, such as a seat with no stored coordinate, the whole call is
                // retried after two seconds. The retry is not awaited: the caller gets a completed
                // task right away, and a seat that keeps failing retries every two seconds.
                Task.Delay(2000).ContinueWith(t =>
                 {
                     return SetDealerChip(PlayerSeatNo);
                 });
            }

            return Task.CompletedTask;
        }

        //Play Sound in Table
        public Task PlayGameTableSound(string SoundName)
        {
            // Completes at once without playing anything. The call in CollectAllChipsToPot neither
            // awaits it nor depends on its result.
            return Task.CompletedTask;
        }
    }
}
