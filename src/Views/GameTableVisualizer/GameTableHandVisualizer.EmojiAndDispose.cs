/*
 * Plays an emoji animation between two seats at the game table, and holds the page's disposal
 * logic. PlayOtherPlayerEmoji reads a command array: element 4 is the sender's seat, element 2 the
 * receiver's seat, and element 3 the key for the emoji sprite in AnimationCLS.objEmojiSpriteBtn.
 * The sender's seat also picks which of the ten EmojiMover views and EmojiMoverSrc view-model
 * properties to use. That mover is shown, moved from the sender's location to the receiver's, and
 * hidden again after a delay. The finalizer and Dispose both end in Dispose(bool), which only sets
 * the disposed flag.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

using Newtonsoft.Json;

using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.ViewModels.GameTableVisualizer;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.GameTables;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Timer = System.Timers.Timer;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage , IDisposable
    {
        #region Play Players Emoji

        /// <summary>
        /// Plays the other player emoji.
        /// </summary>
        /// <param name="cmdArray">The command array.</param>
        public Task PlayOtherPlayerEmoji(string[] cmdArray)
        {
            // Every exception in the body is swallowed, so the method still returns normally. Such
            // failures include a non-numeric seat that Convert.ToInt32 rejects, an array shorter
            // than five elements, or a failing sprite lookup.
            try
            {
                // GetPlayerLocation receives the seat number as an integer, while the switch below
                // matches the raw string. For example, "01" resolves to seat 1's location but
                // matches no case, so no emoji is shown.
                var SenderLocation = GetPlayerLocation(Convert.ToInt32(cmdArray[4]));

                ////ReceiverPlayer Chip Location..
                PlayerChipCoOrdinates ReceiverLocation = GetPlayerLocation(Convert.ToInt32(cmdArray[2]));

                // Only seats "1" through "10" are handled. Any other sender value falls out of the
                // switch with no animation and no error.
                switch (cmdArray[4].ToString().Trim())
                {
                    // The sender is seat 1, so the work uses EmojiMover1 and EmojiMoverSrc1.
                    // Because each seat has its own mover, emojis from different senders can be in
                    // flight at the same time.
                    case "1":
                        {
                            // The sprite is assigned to the view-model before the mover is made
                            // visible, so the new image is the one that appears.
                            objGameTablesViewModel.EmojiMoverSrc1 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            // The rate and length are both 1 ms, so opacity goes from 0 to 1
                            // almost at once rather than as a visible fade.
                            EmojiMover1.Animate("EMOJIMOVERANIM1", x => { EmojiMover1.Opacity = x; }, 0, 1, 1, 1, null, null);
                            // X and Y use separate handle names so both run at once, each over
                            // 1000 ms at a 16 ms rate. Each starts from the sender's seat
                            // location, so every emoji from this seat leaves from the sender.
                            EmojiMover1.Animate("EMOJIMOVERTRANLATERX1", x => EmojiMover1.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            // Both translations start at the same moment and end together after
                            // about 1000 ms, leaving the mover at the receiver's coordinates.
                            EmojiMover1.Animate("EMOJIMOVERTRANLATERY1", y => EmojiMover1.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            // The 1200 ms delay is 200 ms longer than the 1000 ms flight, so the
                            // emoji rests at the receiver briefly before it is hidden. The
                            // continuation is not awaited, so this method returns before the hide
                            // happens.
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                // This reuses the fade-in's handle name "EMOJIMOVERANIM1" and sets
                                // opacity from 1 to 0 over 1 ms, which hides the mover without
                                // removing it from the layout.
                                EmojiMover1.Animate("EMOJIMOVERANIM1", x => { EmojiMover1.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            // The mover keeps its final translation at the receiver until the next
                            // emoji from this seat starts it again from the sender's location.
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover2 and EmojiMoverSrc2.
                    // Every handle name ends in the seat number, so animations on different movers
                    // do not replace one another.
                    case "2":
                        {
                            objGameTablesViewModel.EmojiMoverSrc2 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover2.Animate("EMOJIMOVERANIM2", x => { EmojiMover2.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover2.Animate("EMOJIMOVERTRANLATERX2", x => EmojiMover2.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover2.Animate("EMOJIMOVERTRANLATERY2", y => EmojiMover2.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover2.Animate("EMOJIMOVERANIM2", x => { EmojiMover2.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover3 and EmojiMoverSrc3.
                    case "3":
                        {
                            objGameTablesViewModel.EmojiMoverSrc3 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover3.Animate("EMOJIMOVERANIM3", x => { EmojiMover3.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover3.Animate("EMOJIMOVERTRANLATERX3", x => EmojiMover3.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover3.Animate("EMOJIMOVERTRANLATERY3", y => EmojiMover3.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover3.Animate("EMOJIMOVERANIM3", x => { EmojiMover3.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover4 and EmojiMoverSrc4.
                    case "4":
                        {
                            objGameTablesViewModel.EmojiMoverSrc4 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover4.Animate("EMOJIMOVERANIM4", x => { EmojiMover4.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover4.Animate("EMOJIMOVERTRANLATERX4", x => EmojiMover4.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover4.Animate("EMOJIMOVERTRANLATERY4", y => EmojiMover4.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover4.Animate("EMOJIMOVERANIM4", x => { EmojiMover4.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover5 and EmojiMoverSrc5.
                    case "5":
                        {
                            objGameTablesViewModel.EmojiMoverSrc5 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover5.Animate("EMOJIMOVERANIM5", x => { EmojiMover5.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover5.Animate("EMOJIMOVERTRANLATERX5", x => EmojiMover5.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover5.Animate("EMOJIMOVERTRANLATERY5", y => EmojiMover5.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover5.Animate("EMOJIMOVERANIM5", x => { EmojiMover5.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover6 and EmojiMoverSrc6.
                    case "6":
                        {
                            objGameTablesViewModel.EmojiMoverSrc6 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover6.Animate("EMOJIMOVERANIM6", x => { EmojiMover6.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover6.Animate("EMOJIMOVERTRANLATERX6", x => EmojiMover6.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover6.Animate("EMOJIMOVERTRANLATERY6", y => EmojiMover6.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover6.Animate("EMOJIMOVERANIM6", x => { EmojiMover6.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover7 and EmojiMoverSrc7.
                    case "7":
                        {
                            objGameTablesViewModel.EmojiMoverSrc7 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover7.Animate("EMOJIMOVERANIM7", x => { EmojiMover7.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover7.Animate("EMOJIMOVERTRANLATERX7", x => EmojiMover7.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover7.Animate("EMOJIMOVERTRANLATERY7", y => EmojiMover7.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover7.Animate("EMOJIMOVERANIM7", x => { EmojiMover7.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover8 and EmojiMoverSrc8.
                    case "8":
                        {
                            objGameTablesViewModel.EmojiMoverSrc8 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover8.Animate("EMOJIMOVERANIM8", x => { EmojiMover8.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover8.Animate("EMOJIMOVERTRANLATERX8", x => EmojiMover8.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover8.Animate("EMOJIMOVERTRANLATERY8", y => EmojiMover8.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover8.Animate("EMOJIMOVERANIM8", x => { EmojiMover8.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover9 and EmojiMoverSrc9.
                    case "9":
                        {
                            objGameTablesViewModel.EmojiMoverSrc9 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover9.Animate("EMOJIMOVERANIM9", x => { EmojiMover9.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover9.Animate("EMOJIMOVERTRANLATERX9", x => EmojiMover9.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover9.Animate("EMOJIMOVERTRANLATERY9", y => EmojiMover9.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                EmojiMover9.Animate("EMOJIMOVERANIM9", x => { EmojiMover9.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                    // The steps are the same as for seat 1, using EmojiMover10 and
                    // EmojiMoverSrc10. A new case must follow this pattern: a matching mover, a
                    // matching view-model property, and handle names carrying the seat number.
                    case "10":
                        {
                            objGameTablesViewModel.EmojiMoverSrc10 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
                            EmojiMover10.Animate("EMOJIMOVERANIM10", x => { EmojiMover10.Opacity = x; }, 0, 1, 1, 1, null, null);
                            EmojiMover10.Animate("EMOJIMOVERTRANLATERX10", x => EmojiMover10.TranslationX = x, SenderLocation.X, ReceiverLocation.X, 16, 1000, Easing.SpringIn);
                            EmojiMover10.Animate("EMOJIMOVERTRANLATERY10", y => EmojiMover10.TranslationY = y, SenderLocation.Y, ReceiverLocation.Y, 16, 1000, Easing.SpringIn);
                            Task.Delay(1200).ContinueWith(p =>
                            {
                                // As with the other seats, this hide runs about 1.2 seconds after
                                // the method has already returned.
                                EmojiMover10.Animate("EMOJIMOVERANIM10", x => { EmojiMover10.Opacity = x; }, 1, 0, 1, 1, null, null);
                            });
                            break;
                        }

                }
            }
            catch (Exception) { }
            // The task is already complete whether an animation started, no seat matched, or an
            // exception was swallowed. Awaiting it therefore never waits for the emoji to arrive
            // or disappear.
            return Task.CompletedTask;
        }
        #endregion

        #region Destructor

        /// <summary>
        /// The finalizer goes through the public Dispose, so finalization and explicit disposal
        /// share the same path into Dispose(bool).
        /// </summary>
        ~GameTableHandVisualizer()
        {
            // This call reaches Dispose(true), not Dispose(false), even when the garbage collector
            // runs it.
            this.Dispose();
        }

        #endregion

        #region Dispose Base Methods

        /// <summary>
        /// Dispose the base method.
        /// </summary>
        public void Dispose()
        {
            // All disposal work goes through the virtual overload, so a derived class can extend
            // it and still run the base logic.
            this.Dispose(true);
            // Once disposal has run, the finalizer is no longer needed, so suppressing it avoids a
            // second trip through Dispose during collection.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the specified disposing.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> disposing.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The guard makes repeated calls harmless. Only the first call sets the flag, and
            // later calls return at once, including calls through the finalizer.
            if (this.disposed)
                return;

            // Setting this flag is the whole of the disposal step here. No animations, timers or
            // view-model references are released or cleared by this method.
            this.disposed = true;
        }

        #endregion

    }
}
