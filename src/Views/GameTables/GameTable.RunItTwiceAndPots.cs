/*
 * Builds the GameTable animations that fly a board card onto its run-it-twice slot, and returns
 * pots and chips to their rest positions. RITCommunityCardAnimTask returns an Animation that has
 * not been started: one board card flies onto its RIT slot, then in the last moment it is hidden,
 * snapped back, and the slot card is shown. The two pot handlers take the (double, bool) shape of
 * an animation finished callback. The main-pot handler calls MoveSidePotToWinner at once and
 * resets the main pot about a second later; each side-pot handler clears every side-pot chip value
 * about a second later on the UI thread. The two lookup methods map seat numbers 1–10 to a chip's
 * stored rest coordinates or to the player view's current translation.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using BriteNo.ViewModels.GameTables;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using TouchEffect;
using Xamarin.Forms.Internals;
namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// Game Table UI Element
    /// </summary>
    public partial class GameTable : ContentPage
    {
        // Community card display options
        public Animation RITCommunityCardAnimTask(int id)
        {
            // Builds, but does not start, the animation for board card id 1–5, so the caller must
            // commit or nest it. Start positions are read from TableCardNN when this method runs,
            // not when the animation plays. If the card moves in between, it jumps back to the
            // captured start on the first tick.
            var animation = new Animation();
            switch (id)
            {
                case 1:
                    // The first 1% of the timeline only forces the card fully opaque. The lambda
                    // ignores v, so the 0..1 range only gives this step a duration.
                    animation.Add(0.0, 0.01, new Animation((v) => this.TableCard01.Opacity = 1.0, 0.0, 1.0));
                    // From 1% to the end the card grows from 70% to full size while it travels.
                    // For example, at 0.505 (halfway through that span) Scale is 0.7 + 0.5 × 0.3 =
                    // 0.85.
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard01.Scale = v, 0.7, 1.0, Easing.Linear));
                    // X and Y move from the card's current translation to the matching
                    // TableRITCard1 translation, so the card ends exactly over its run-it-twice
                    // slot.
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard01.TranslationX = v, this.TableCard01.TranslationX, this.TableRITCard1.TranslationX, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard01.TranslationY = v, this.TableCard01.TranslationY, this.TableRITCard1.TranslationY, Easing.Linear));
                    // With beginAt 0.99, this block runs only in the last 1% of the timeline. Each
                    // Animate call inside uses length 1, so its change takes effect almost
                    // immediately rather than as a visible tween.
                    animation.WithConcurrent((obj) =>
                    {
                        // Hiding the flown card and restoring X to 0 and Y to defualtCardYLocation
                        // returns it to its normal board position, while the RIT slot card becomes
                        // visible in its place.
                        this.TableCard01.Animate("TableCard01HD", new Animation((vo) => this.TableCard01.Opacity = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard01.Animate("TableCard01XHD", new Animation((vo) => this.TableCard01.TranslationX = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard01.Animate("TableCard01YHD", new Animation((vo) => this.TableCard01.TranslationY = defualtCardYLocation, 0, 1), rate: 1, length: 1);
                        // Each handle name is distinct per card and property, so starting these
                        // one-frame tweens together does not abort one another, since
                        // Xamarin.Forms cancels a running animation with the same handle.
                        this.TableRITCard1.Animate("TableRITCard1", new Animation((v1) => this.TableRITCard1.IsVisible = true), rate: 1, length: 1);

                        // The deal sound is best effort: any exception from it is swallowed so the
                        // reset above still completes. In this method only cards 1 and 2 play it.
                        try { PlayGameTableSound("DealCCard"); } catch (Exception ex) { }

                    }, 0.0, 1.0, null, 0.99);

                    // Each case returns its own animation, and none falls through to the next.
                    return animation;
                case 2:
                    // Card 2 repeats the card 1 sequence against TableCard02 and TableRITCard2,
                    // including the deal sound.
                    animation.Add(0.0, 0.01, new Animation((v) => this.TableCard02.Opacity = 1.0, 0.0, 1.0));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard02.Scale = v, 0.7, 1.0, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard02.TranslationX = v, this.TableCard02.TranslationX, this.TableRITCard2.TranslationX, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard02.TranslationY = v, this.TableCard02.TranslationY, this.TableRITCard2.TranslationY, Easing.Linear));
                    animation.WithConcurrent((obj) =>
                    {
                        this.TableCard02.Animate("TableCard02HD", new Animation((vo) => this.TableCard02.Opacity = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard02.Animate("TableCard02XHD", new Animation((vo) => this.TableCard02.TranslationX = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard02.Animate("TableCard02YHD", new Animation((vo) => this.TableCard02.TranslationY = defualtCardYLocation, 0, 1), rate: 1, length: 1);
                        this.TableRITCard2.Animate("TableRITCard2", new Animation((v1) => this.TableRITCard2.IsVisible = true), rate: 1, length: 1);
                        try { PlayGameTableSound("DealCCard"); } catch (Exception ex) { }
                    }, 0.0, 1.0, null, 0.99);

                    return animation;
                case 3:
                    // Card 3 follows the same steps as cards 1 and 2 but plays no deal sound.
                    animation.Add(0.0, 0.01, new Animation((v) => this.TableCard03.Opacity = 1.0, 0.0, 1.0));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard03.Scale = v, 0.7, 1.0, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard03.TranslationX = v, TableCard03.TranslationX, TableRITCard3.TranslationX, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard03.TranslationY = v, TableCard03.TranslationY, TableRITCard3.TranslationY, Easing.Linear));
                    animation.WithConcurrent((obj) =>
                    {
                        this.TableCard03.Animate("TableCard03HD", new Animation((vo) => this.TableCard03.Opacity = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard03.Animate("TableCard03XHD", new Animation((vo) => this.TableCard03.TranslationX = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard03.Animate("TableCard03YHD", new Animation((vo) => TableCard03.TranslationY = defualtCardYLocation, 0, 1), rate: 1, length: 1);
                        this.TableRITCard3.Animate("TableRITCard3", new Animation((v1) => this.TableRITCard3.IsVisible = true), rate: 1, length: 1);
                    }, 0.0, 1.0, null, 0.99);

                    return animation;
                case 4:
                    animation.Add(0.0, 0.01, new Animation((v) => this.TableCard04.Opacity = 1.0, 0.0, 1.0));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard04.Scale = v, 0.7, 1.0, Easing.Linear));
                    // Unlike the other cards, card 4 eases its flight with SinInOut, so it speeds
                    // up and slows down at the ends instead of moving at constant speed.
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard04.TranslationX = v, TableCard04.TranslationX, TableRITCard4.TranslationX, Easing.SinInOut));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard04.TranslationY = v, TableCard04.TranslationY, this.TableRITCard4.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        this.TableCard04.Animate("TableCard04HD", new Animation((vo) => this.TableCard04.Opacity = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard04.Animate("TableCard04XHD", new Animation((vo) => this.TableCard04.TranslationX = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard04.Animate("TableCard04YHD", new Animation((vo) => this.TableCard04.TranslationY = defualtCardYLocation, 0, 1), rate: 1, length: 1);
                        this.TableRITCard4.Animate("TableRITCard4", new Animation((v1) => this.TableRITCard4.IsVisible = true), rate: 1, length: 1);
                    }, 0.0, 1.0, null, 0.99);

                    return animation;

                case 5:
                    // Card 5 mirrors card 3: the same linear flight and reset, with no sound.
                    animation.Add(0.0, 0.01, new Animation((v) => this.TableCard05.Opacity = 1.0, 0.0, 1.0));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard05.Scale = v, 0.7, 1.0, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard05.TranslationX = v, TableCard05.TranslationX, TableRITCard5.TranslationX, Easing.Linear));
                    animation.Add(0.01, 1.0, new Animation((v) => this.TableCard05.TranslationY = v, TableCard05.TranslationY, TableRITCard5.TranslationY, Easing.Linear));
                    animation.WithConcurrent((obj) =>
                    {
                        this.TableCard05.Animate("TableCard05HD", new Animation((vo) => this.TableCard05.Opacity = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard05.Animate("TableCard05XHD", new Animation((vo) => this.TableCard05.TranslationX = 0.0, 0, 1), rate: 1, length: 1);
                        this.TableCard05.Animate("TableCard05YHD", new Animation((vo) => this.TableCard05.TranslationY = defualtCardYLocation, 0, 1), rate: 1, length: 1);
                        this.TableRITCard5.Animate("TableRITCard5", new Animation((v1) => this.TableRITCard5.IsVisible = true), rate: 1, length: 1);
                    }, 0.0, 1.0, null, 0.99);

                    return animation;
                // Any id outside 1–5 returns null, so callers that commit or add the result have
                // to allow for that.
                default:
                    return null;

            }
        }

        /// <summary>
        /// Both callback arguments are ignored. The method returns immediately; the main-pot reset
        /// runs after the one-second delay.
        /// </summary>
        private void OnCompleteMovePotToWinner(double v1, bool v2)
        {
            try
            {
                // Delay 1 Second
                Task.Delay(1000).ContinueWith(t =>
                {
                    // SetMainPotDefaultPosition runs inside the continuation, so an exception from
                    // it never reaches the catch below. That catch only covers scheduling and the
                    // MoveSidePotToWinner call.
                    SetMainPotDefaultPosition();
                }
                );
                // Called before the delay elapses, so side-pot movement starts without waiting for
                // the main-pot reset.
                MoveSidePotToWinner();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace and carries on; the handler does not rethrow.
                ModCommon.TraceLog("Error OnCompleteMovePotToWinner " + ex.Message.ToString() + ex.StackTrace);
            }
        }


        /// <summary>
        /// Also shaped as an animation finished callback. SidePotNo is forwarded unchanged to the
        /// reset, which does not read it.
        /// </summary>
        private void OnCompleteMoveSidePotToWinner(double SidePotNo, bool v2)
        {
            try
            {
                // Delay 1 Second
                Task.Delay(1000).ContinueWith(t =>
                {
                    // Each landing pot schedules its own clear 1000 ms later, on the UI thread.
                    // With nine pots this can run up to nine times, and every run writes the
                    // same zeros.
                    Device.BeginInvokeOnMainThread(() => SetDeafultSidePotChipLocation(SidePotNo));
                }
                );
            }
            catch (Exception ex)
            {
                // Only failures while scheduling reach this catch. The delayed reset handles its
                // own exceptions.
                ModCommon.TraceLog("Error MoveSidePotToWinner " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Zeros the chip value of all nine side pots regardless of SidePotNo. Calling it once per
        /// pot or once in total leaves the same end state. Exceptions are swallowed without
        /// logging.
        /// </summary>
        private void SetDeafultSidePotChipLocation(double SidePotNo)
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
            catch (Exception ex) { }
        }
        /// <summary>
        /// Maps a seat number to the rest coordinates stored in PlayerChipN.DefaultX and DefaultY.
        /// Seats outside 1–10 match no case and return the object as constructed, which callers
        /// cannot tell apart from a real position.
        /// </summary>
        private BriteNo.Models.PlayerChipCoOrdinates GetChipLocation(Int32 SeatNumer)
        {
            // Created before the try, so there is an object to return even when reading a chip
            // view throws.
            BriteNo.Models.PlayerChipCoOrdinates STPVC = new BriteNo.Models.PlayerChipCoOrdinates();

            try
            {
                switch (SeatNumer)
                {
                    // For example, seat 3 yields (PlayerChip3.DefaultX, PlayerChip3.DefaultY).
                    // Seat numbers are 1-based, matching PlayerChip1 to PlayerChip10.
                    case 1:
                        {
                            STPVC.X = PlayerChip1.DefaultX;
                            STPVC.Y = PlayerChip1.DefaultY;
                            break;
                        }
                    case 2:
                        {
                            STPVC.X = PlayerChip2.DefaultX;
                            STPVC.Y = PlayerChip2.DefaultY;
                            break;
                        }
                    case 3:
                        {
                            STPVC.X = PlayerChip3.DefaultX;
                            STPVC.Y = PlayerChip3.DefaultY;
                            break;
                        }
                    case 4:
                        {
                            STPVC.X = PlayerChip4.DefaultX;
                            STPVC.Y = PlayerChip4.DefaultY;
                            break;
                        }
                    case 5:
                        {
                            STPVC.X = PlayerChip5.DefaultX;
                            STPVC.Y = PlayerChip5.DefaultY;
                            break;
                        }
                    case 6:
                        {
                            STPVC.X = PlayerChip6.DefaultX;
                            STPVC.Y = PlayerChip6.DefaultY;
                            break;
                        }
                    case 7:
                        {
                            STPVC.X = PlayerChip7.DefaultX;
                            STPVC.Y = PlayerChip7.DefaultY;
                            break;
                        }
                    case 8:
                        {
                            STPVC.X = PlayerChip8.DefaultX;
                            STPVC.Y = PlayerChip8.DefaultY;
                            break;
                        }
                    case 9:
                        {
                            STPVC.X = PlayerChip9.DefaultX;
                            STPVC.Y = PlayerChip9.DefaultY;
                            break;
                        }
                    case 10:
                        {
                            STPVC.X = PlayerChip10.DefaultX;
                            STPVC.Y = PlayerChip10.DefaultY;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // After logging, the partly filled object is still returned instead of an error.
                ModCommon.TraceLog("Error GameTableLayer -  GetChipLocation " + ex.Message.ToString() + ex.StackTrace);
            }

            // The same instance is returned in every path: a known seat, an unknown seat, or an
            // error.
            return STPVC;
        }

        /// <summary>
        /// Uses the same seat mapping as GetChipLocation, but reads the player view's current
        /// TranslationX and TranslationY. The result therefore follows wherever that view has been
        /// moved, not a stored default.
        /// </summary>
        private BriteNo.Models.PlayerChipCoOrdinates GetPlayerLocation(Int32 SeatNumer)
        {
            BriteNo.Models.PlayerChipCoOrdinates STPVC = new BriteNo.Models.PlayerChipCoOrdinates();

            try
            {
                switch (SeatNumer)
                {
                    case 1:
                        {
                            // Seat 1 reads Player1's translation. Seats outside 1–10 fall through
                            // and return the object as constructed.
                            STPVC.X = Player1.TranslationX;
                            STPVC.Y = Player1.TranslationY;
                            break;
                        }
                    case 2:
                        {
                            STPVC.X = Player2.TranslationX;
                            STPVC.Y = Player2.TranslationY;
                            break;
                        }
                    case 3:
                        {
                            STPVC.X = Player3.TranslationX;
                            STPVC.Y = Player3.TranslationY;
                            break;
                        }
                    case 4:
                        {
                            STPVC.X = Player4.TranslationX;
                            STPVC.Y = Player4.TranslationY;
                            break;
                        }
                    case 5:
                        {
                            STPVC.X = Player5.TranslationX;
                            STPVC.Y = Player5.TranslationY;
                            break;
                        }
                    case 6:
                        {
                            STPVC.X = Player6.TranslationX;
                            STPVC.Y = Player6.TranslationY;
                            break;
                        }
                    case 7:
                        {
                            STPVC.X = Player7.TranslationX;
                            STPVC.Y = Player7.TranslationY;
                            break;
                        }
                    case 8:
                        {
                            STPVC.X = Player8.TranslationX;
                            STPVC.Y = Player8.TranslationY;
                            break;
                        }
                    case 9:
                        {
                            STPVC.X = Player9.TranslationX;
                            STPVC.Y = Player9.TranslationY;
                            break;
                        }
                    case 10:
                        {
                            STPVC.X = Player10.TranslationX;
                            STPVC.Y = Player10.TranslationY;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Logs, then returns whatever was filled in before the failure.
                ModCommon.TraceLog("Error GameTableLayer -  GetChipLocation " + ex.Message.ToString() + ex.StackTrace);
            }

            return STPVC;
        }
    }
}
