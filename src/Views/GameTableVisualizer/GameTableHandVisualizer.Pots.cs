/*
 * Animates the end of a hand on the table page: community cards flip and slide onto matching
 * TableRITCard views, the main pot slides to the winner's chip spot, and side pots then slide from
 * each winner's chip spot to that player's seat before being emptied. MovePotToWinner starts the
 * chain by rebuilding GameTableChanges.lstHandWinners from sidePotArray and moveSidePotArray. Its
 * finish callback hands off to OnCompleteMovePotToWinner, which starts MoveSidePotToWinner. That
 * method reads the rebuilt list and queues OnCompleteMoveSidePotToWinner for each pot, which in
 * turn queues SetDeafultSidePotChipLocation. Timed steps use Task.Delay continuations, and most
 * view changes are marshalled back with Device.BeginInvokeOnMainThread. Seat numbers map to views
 * through GetChipLocation and GetPlayerLocation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using BriteNo.ViewModels;
using BriteNo.UtilityClasses;
using BriteNo.Models;
using System.Diagnostics;
using BriteNo.Views.GameTables;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage
    {
        /// <summary>
        /// Builds, but does not start, a flip-and-slide animation for community card id 1 to 5. The
        /// card is shown, turns from 0 to 180 degrees, and moves from its current translation to
        /// the matching TableRITCard view's translation. Both positions are read when this method
        /// is called, not when the animation runs, so the views must already hold their final
        /// offsets. Ids outside 1-5 return null, so a caller must check before committing the
        /// result.
        /// </summary>
        public Animation RITAnimTask(int id)
        {
            Animation animation = new Animation();

            switch (id)
            {
                case 1:
                    // The first 1% of progress only sets opacity to 1; the turn and both moves
                    // fill the remaining 99%, so the card is visible before it starts moving.
                    animation.Add(0.00, 0.01, new Animation(vo => TableCard01.Opacity = 1, 0, 1));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard01.Rotation = v1, 0, 180, Easing.Linear));
                    // The moves use SinInOut, easing at both ends, while the rotation above stays
                    // Linear; X and Y share the same window so the card travels in a straight
                    // line.
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard01.TranslationX = v1, TableCard01.TranslationX, TableRITCard1.TranslationX, Easing.SinInOut));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard01.TranslationY = v1, TableCard01.TranslationY, TableRITCard1.TranslationY, Easing.SinInOut));
                    // The concurrent callback covers progress 0.99 to 1, so it acts only as the
                    // slide ends. Each Animate call there has a 1 ms length and behaves as an
                    // immediate set. Together they hide the moving card, return it to X 0 and
                    // defualtCardYLocation for its next use, and reveal the fixed TableRITCard in
                    // its place.
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard01.Animate("TableCard01HD", new Animation(vo => TableCard01.Opacity = 0, 0.0, 1.0), 1, 1);
                        TableCard01.Animate("TableCard01XHD", new Animation(vo => TableCard01.TranslationX = 0, 0, 1, null), 1, 1);
                        TableCard01.Animate("TableCard01YHD", new Animation(vo => TableCard01.TranslationY = this.defualtCardYLocation, 0.0, 1.0), 1, 1);
                        TableRITCard1.Animate("TableRITCard1", new Animation(v1 => TableRITCard1.IsVisible = true, 0, 1, null), 1, 1);
                        // Any exception from the sound is swallowed so that it cannot stop the
                        // hand-off above; only cards 1 and 2 play this sound.
                        try { PlayGameTableSound("DealCCard"); } catch (Exception sex1) { }
                    }
                    , 0, 1, null, 0.99, 1);
                    return animation;

                // Cases 2 to 5 repeat case 1, each with its own card and its own TableRITCard
                // target.
                case 2:
                    animation.Add(0.00, 0.01, new Animation(vo => TableCard02.Opacity = 1, 0, 1));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard02.Rotation = v1, 0, 180, Easing.Linear));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard02.TranslationX = v1, TableCard02.TranslationX, TableRITCard2.TranslationX, Easing.SinInOut));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard02.TranslationY = v1, TableCard02.TranslationY, TableRITCard2.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard02.Animate("TableCard02HD", new Animation(vo => TableCard02.Opacity = 0, 0.0, 1.0), 1, 1);
                        TableCard02.Animate("TableCard02XHD", new Animation(vo => TableCard02.TranslationX = 0, 0, 1, null), 1, 1);
                        TableCard02.Animate("TableCard02YHD", new Animation(vo => TableCard02.TranslationY = this.defualtCardYLocation, 0.0, 1.0), 1, 1);
                        TableRITCard2.Animate("TableRITCard2", new Animation(v1 => TableRITCard2.IsVisible = true, 0, 1, null), 1, 1);
                        try { PlayGameTableSound("DealCCard"); } catch (Exception sex1) { }
                    }
                    , 0, 1, null, 0.99, 1);
                    return animation;

                case 3:
                    animation.Add(0.00, 0.01, new Animation(vo => TableCard03.Opacity = 1, 0, 1));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard03.Rotation = v1, 0, 180, Easing.Linear));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard03.TranslationX = v1, TableCard03.TranslationX, TableRITCard3.TranslationX, Easing.SinInOut));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard03.TranslationY = v1, TableCard03.TranslationY, TableRITCard3.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard03.Animate("TableCard03HD", new Animation(vo => TableCard03.Opacity = 0, 0.0, 1.0), 1, 1);
                        TableCard03.Animate("TableCard03XHD", new Animation(vo => TableCard03.TranslationX = 0, 0, 1, null), 1, 1);
                        TableCard03.Animate("TableCard03YHD", new Animation(vo => TableCard03.TranslationY = this.defualtCardYLocation, 0.0, 1.0), 1, 1);
                        // Cards 3, 4 and 5 finish without the deal sound.
                        TableRITCard3.Animate("TableRITCard3", new Animation(v1 => TableRITCard3.IsVisible = true, 0, 1, null), 1, 1);
                    }
                  , 0, 1, null, 0.99, 1);
                    return animation;

                case 4:
                    animation.Add(0.00, 0.01, new Animation(vo => TableCard04.Opacity = 1, 0, 1));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard04.Rotation = v1, 0, 180, Easing.Linear));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard04.TranslationX = v1, TableCard04.TranslationX, TableRITCard4.TranslationX, Easing.SinInOut));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard04.TranslationY = v1, TableCard04.TranslationY, TableRITCard4.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard04.Animate("TableCard04HD", new Animation(vo => TableCard04.Opacity = 0, 0.0, 1.0), 1, 1);
                        TableCard04.Animate("TableCard04XHD", new Animation(vo => TableCard04.TranslationX = 0, 0, 1, null), 1, 1);
                        TableCard04.Animate("TableCard04YHD", new Animation(vo => TableCard04.TranslationY = this.defualtCardYLocation, 0.0, 1.0), 1, 1);
                        TableRITCard4.Animate("TableRITCard4", new Animation(v1 => TableRITCard4.IsVisible = true, 0, 1, null), 1, 1);
                    }
                    , 0, 1, null, 0.99, 1);
                    return animation;

                case 5:
                    animation.Add(0.00, 0.01, new Animation(vo => TableCard05.Opacity = 1, 0, 1));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard05.Rotation = v1, 0, 180, Easing.Linear));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard05.TranslationX = v1, TableCard05.TranslationX, TableRITCard5.TranslationX, Easing.SinInOut));
                    animation.Add(0.01, 1.00, new Animation(v1 => TableCard05.TranslationY = v1, TableCard05.TranslationY, TableRITCard5.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                  {
                      TableCard05.Animate("TableCard05HD", new Animation(vo => TableCard05.Opacity = 0, 0.0, 1.0), 1, 1);
                      TableCard05.Animate("TableCard05XHD", new Animation(vo => TableCard05.TranslationX = 0, 0, 1, null), 1, 1);
                      TableCard05.Animate("TableCard05YHD", new Animation(vo => TableCard05.TranslationY = this.defualtCardYLocation, 0.0, 1.0), 1, 1);
                      TableRITCard5.Animate("TableRITCard5", new Animation(v1 => TableRITCard5.IsVisible = true, 0, 1, null), 1, 1);
                  }
                    , 0, 1, null, 0.99, 1);
                    return animation;

                // No card matches, so nothing is built.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The main pot slides from its place to the winner's chip spot (WINNER seat); the side
        /// pots (SIDEPOT index amount, MOVESIDEPOT index seat) follow in OnCompleteMovePotToWinner.
        /// Called from a thread-pool continuation, so it runs on the UI thread.
        /// </summary>
        void MovePotToWinner(object seatNumber)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The winner list is rebuilt on every call. Only side-pot keys above 0 that
                    // also have a seat in moveSidePotArray become entries, and each entry gets
                    // exactly one winner. For example, sidePotArray {1: 40, 2: 25} with
                    // moveSidePotArray {1: 3} gives a single entry, pot 1 worth 40 going to seat
                    // 3, and pot 2 is left out.
                    GameTableChanges.lstHandWinners = new System.Collections.Generic.List<HandWinnerPot>();
                    foreach (var sidePot in sidePotArray)
                        if (sidePot.Key > 0 && moveSidePotArray.ContainsKey(sidePot.Key))
                            GameTableChanges.lstHandWinners.Add(new HandWinnerPot { potNo = sidePot.Key, handWinnerAmt = sidePot.Value, handWinners = { new HandWinner { winningSeatNo = moveSidePotArray[sidePot.Key] } } });
                    // The pot view shows the ObjMainPot amount for the whole slide.
                    MainPot.PlayerChipValue = ObjMainPot;
                    // Seats outside 1-10 return a coordinates object with X and Y never set, and
                    // the pot slides to whatever values that new object holds.
                    PlayerChipCoOrdinates lcoordinate = GetChipLocation(Convert.ToInt32(seatNumber));
                    Animation animationPot = new Animation();
                    animationPot.Add(0, 1, new Animation((v) => MainPot.TranslationX = v, MainPot.TranslationX, lcoordinate.X));
                    animationPot.Add(0, 1, new Animation((v) => MainPot.TranslationY = v, MainPot.TranslationY, lcoordinate.Y));
                    // Frames every 16 ms over 300 ms with CubicOut easing. The finished callback
                    // first starts the side-pot chain, then queues a reset of the pot's
                    // translation 1100 ms later on the UI thread.
                    animationPot.Commit(MainPot, "MovePotToWinner", 16, 300, Easing.CubicOut, (v, c) =>
                    {
                        OnCompleteMovePotToWinner(v, c);
                        // The emptied pot goes back to its place for the next hand.
                        Task.Delay(1100).ContinueWith(t => Device.BeginInvokeOnMainThread(() => { MainPot.TranslationX = MainPot.DefaultX; MainPot.TranslationY = MainPot.DefaultY; }));
                    });
                }
                catch (Exception ex)
                {
                    // Only failures raised while building the list or starting the animation land
                    // here; errors inside the finish callback occur later.
                    ModCommon.TraceLog("Error GameTableHandVisualizer MovePotToWinner " + ex.Message);
                }
            });
        }

        /// <summary>
        /// Runs when the main-pot slide finishes and links it to the side-pot sequence.
        /// </summary>
        void OnCompleteMovePotToWinner(double v1, bool v2)
        {
            try
            {

                // SetMainPotDefaultPosition runs from a thread-pool continuation one second later,
                // 100 ms before the UI-thread reset queued in MovePotToWinner.
                Task.Delay(1000).ContinueWith(t => SetMainPotDefaultPosition());

                // The task is not awaited, so this method returns as soon as the first side-pot
                // move starts. An exception raised after that point stays in the returned task
                // instead of reaching the catch below.
                MoveSidePotToWinner();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer OnCompleteMovePotToWinner " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Plays each side pot in list order. Every TranslateTo is awaited, so winners of one pot,
        /// and then the pots themselves, animate one after another at about one second per winner.
        /// </summary>
        async Task MoveSidePotToWinner()
        {

            // Here we will loop the no of side pot 

            if (GameTableChanges.lstHandWinners == null)
            {
                // The list is null until MovePotToWinner has run; an empty list passes this check
                // and the loop below does nothing.
                return;
            }


            // foreach reads the list reference once, so a rebuild by a later MovePotToWinner call
            // does not change the pots already being walked.
            foreach (var lstSidePot in GameTableChanges.lstHandWinners)
            {

                double dblSidePotNo = lstSidePot.potNo;
                double dblPotAmt = lstSidePot.handWinnerAmt;


                // Pot numbers outside 1-9 fall through the switch and keep SidePot1.
                CSTImageChip SelectedPot = SidePot1;

                // The double pot number is compared with the integer case labels after implicit
                // conversion, so 2.0 selects SidePot2.
                switch (dblSidePotNo)
                {
                    case 1:
                        SelectedPot = SidePot1;
                        break;
                    case 2:
                        SelectedPot = SidePot2;
                        break;
                    case 3:
                        SelectedPot = SidePot3;
                        break;
                    case 4:
                        SelectedPot = SidePot4;
                        break;
                    case 5:
                        SelectedPot = SidePot5;
                        break;
                    case 6:
                        SelectedPot = SidePot6;
                        break;
                    case 7:
                        SelectedPot = SidePot7;
                        break;
                    case 8:
                        SelectedPot = SidePot8;
                        break;
                    case 9:
                        SelectedPot = SidePot9;
                        break;

                }


                // With the anchor at 0,0, any scale or rotation on the pot pivots on its top-left
                // corner; translation itself is not affected.
                SelectedPot.AnchorX = 0;
                SelectedPot.AnchorY = 0;
                // The full pot amount is shown, and it stays the same for every winner of that
                // pot.
                SelectedPot.PlayerChipValue = dblPotAmt;


                foreach (var lstWinner in lstSidePot.handWinners)
                {

                    int seatNumberInt = Convert.ToInt32(lstWinner.winningSeatNo);

                    // Get Seat No Of the player where the chips need to move back to 
                    BriteNo.Models.PlayerChipCoOrdinates FromCoOrdinates = GetChipLocation(seatNumberInt);

                    // The pot jumps straight to the winner's chip spot (that chip view's DefaultX
                    // and DefaultY) before sliding, so each winner's move starts from their own
                    // seat.
                    SelectedPot.TranslationX = FromCoOrdinates.X;
                    SelectedPot.TranslationY = FromCoOrdinates.Y;

                    // The target is the player view's current translation, so it follows wherever
                    // that view has been moved.
                    BriteNo.Models.PlayerChipCoOrdinates ToCoOrdinates = GetPlayerLocation(seatNumberInt);

                    // With two winners, the pot slides to the first seat, then jumps to the second
                    // seat's chip spot and slides again.
                    await (SelectedPot as View).TranslateTo(ToCoOrdinates.X, ToCoOrdinates.Y, 1000, Easing.Linear);
                }

                // Not awaited, so the loop moves straight on to the next pot while the clear is
                // queued one second after this pot's last move.
                Task.Delay(1000).ContinueWith(t => OnCompleteMoveSidePotToWinner(dblSidePotNo, false));


            }

        }

        /// <summary>
        /// Only SidePotNo is passed along, and the method it reaches does not depend on it.
        /// </summary>
        void OnCompleteMoveSidePotToWinner(double SidePotNo, bool v2)
        {
            try
            {

                // Adds a second delay, so pots are cleared about 2 seconds after a pot's last
                // move, on the UI thread.
                Task.Delay(1000).ContinueWith(t => Device.BeginInvokeOnMainThread(() => SetDeafultSidePotChipLocation(SidePotNo)));
              
            }
            catch (Exception ex)
            {
                // This catch only covers scheduling the timer; failures inside the queued clear
                // are handled there.
                ModCommon.TraceLog("Error GameTableHandVisualizer MoveSidePotToWinner " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the chip value of all nine side pots to 0 whatever SidePotNo is, and leaves their
        /// translations where the last move put them. A clear queued by an earlier pot therefore
        /// also empties a pot whose move is still running. Exceptions here are swallowed without a
        /// log entry.
        /// </summary>
        void SetDeafultSidePotChipLocation(double SidePotNo)
        {
            try
            {
                SidePot1.PlayerChipValue = 0;
                SidePot2.PlayerChipValue = 0;
                SidePot3.PlayerChipValue = 0;
                SidePot4.PlayerChipValue = 0;
                SidePot5.PlayerChipValue = 0;
                SidePot6.PlayerChipValue = 0;
                SidePot7.PlayerChipValue = 0;
                SidePot8.PlayerChipValue = 0;
                SidePot9.PlayerChipValue = 0;
            }
            catch (Exception ex)
            {
                
            }
            
        }

        /// <summary>
        /// Maps seats 1-10 to the DefaultX and DefaultY of the matching chip view. Any other seat
        /// returns a new object with X and Y left unset. If an exception is logged, the partly
        /// filled object is still returned.
        /// </summary>
        private PlayerChipCoOrdinates GetChipLocation(int SeatNumer)
        {

            BriteNo.Models.PlayerChipCoOrdinates ChipCoOrdinates = new BriteNo.Models.PlayerChipCoOrdinates();

            try
            {

                switch (SeatNumer)
                {
                    case 1:
                        ChipCoOrdinates.X = PlayerChip1.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip1.DefaultY;
                        break;
                    case 2:
                        ChipCoOrdinates.X = PlayerChip2.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip2.DefaultY;
                        break;
                    case 3:
                        ChipCoOrdinates.X = PlayerChip3.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip3.DefaultY;
                        break;
                    case 4:
                        ChipCoOrdinates.X = PlayerChip4.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip4.DefaultY;
                        break;
                    case 5:
                        ChipCoOrdinates.X = PlayerChip5.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip5.DefaultY;
                        break;
                    case 6:
                        ChipCoOrdinates.X = PlayerChip6.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip6.DefaultY;
                        break;
                    case 7:
                        ChipCoOrdinates.X = PlayerChip7.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip7.DefaultY;
                        break;
                    case 8:
                        ChipCoOrdinates.X = PlayerChip8.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip8.DefaultY;
                        break;
                    case 9:
                        ChipCoOrdinates.X = PlayerChip9.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip9.DefaultY;
                        break;
                    case 10:
                        ChipCoOrdinates.X = PlayerChip10.DefaultX;
                        ChipCoOrdinates.Y = PlayerChip10.DefaultY;
                        break;

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  GetChipLocation " + ex.Message.ToString() + ex.StackTrace);
            }
            return ChipCoOrdinates;
        }

        /// <summary>
        /// Works like GetChipLocation, but reads the player view's current TranslationX and
        /// TranslationY rather than stored defaults. It likewise returns an object with X and Y
        /// unset for seats outside 1-10.
        /// </summary>
        private PlayerChipCoOrdinates GetPlayerLocation(int SeatNumer)
        {

            BriteNo.Models.PlayerChipCoOrdinates ChipCoOrdinates = new BriteNo.Models.PlayerChipCoOrdinates();

            try
            {

                switch (SeatNumer)
                {
                    case 1:
                        ChipCoOrdinates.X = Player1.TranslationX;
                        ChipCoOrdinates.Y = Player1.TranslationY;
                        break;
                    case 2:
                        ChipCoOrdinates.X = Player2.TranslationX;
                        ChipCoOrdinates.Y = Player2.TranslationY;
                        break;
                    case 3:
                        ChipCoOrdinates.X = Player3.TranslationX;
                        ChipCoOrdinates.Y = Player3.TranslationY;
                        break;
                    case 4:
                        ChipCoOrdinates.X = Player4.TranslationX;
                        ChipCoOrdinates.Y = Player4.TranslationY;
                        break;
                    case 5:
                        ChipCoOrdinates.X = Player5.TranslationX;
                        ChipCoOrdinates.Y = Player5.TranslationY;
                        break;
                    case 6:
                        ChipCoOrdinates.X = Player6.TranslationX;
                        ChipCoOrdinates.Y = Player6.TranslationY;
                        break;
                    case 7:
                        ChipCoOrdinates.X = Player7.TranslationX;
                        ChipCoOrdinates.Y = Player7.TranslationY;
                        break;
                    case 8:
                        ChipCoOrdinates.X = Player8.TranslationX;
                        ChipCoOrdinates.Y = Player8.TranslationY;
                        break;
                    case 9:
                        ChipCoOrdinates.X = Player9.TranslationX;
                        ChipCoOrdinates.Y = Player9.TranslationY;
                        break;
                    case 10:
                        ChipCoOrdinates.X = Player10.TranslationX;
                        ChipCoOrdinates.Y = Player10.TranslationY;
                        break;

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  GetChipLocation " + ex.Message.ToString() + ex.StackTrace);
            }
            // The caller receives a fresh object on every call, so changing it does not move the
            // player view.
            return ChipCoOrdinates;
        }

    }
}
