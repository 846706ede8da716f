/*
 * Animates dealing the shared table cards for one betting round and records the dealt cards on the
 * current hand. OpenCardAnimation first waits for the chips to be gathered. It then fills the
 * target table slots for the given round and commits one timed Animation built from AnimTask
 * pieces: three overlapping pieces for round 1, one piece for round 2 or 3. Each AnimTask piece
 * spins and slides a separate moving card view onto its target slot, then resets that moving view
 * and reveals the slot. Rounds must arrive in order: OpenCardGroup1 and OpenCardGroup2 gate rounds
 * 2 and 3, round 3 clears both and sets Count back to 1, and isRoundCommand is raised when a round
 * starts and lowered by that round's final piece.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using BriteNo.Views.GameTables;
using BriteNo.Views.GameTableVisualizer;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using BriteNo.Models;
using BriteNo.ViewModels.GameTables;
using System.Diagnostics;
using BriteNo.UtilityClasses;
using System.Threading.Tasks;
using BriteNo.ViewModels.GameTableVisualizer;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        /// <summary>
        /// round selects which slots are dealt, and card1 to card3 are the values passed to
        /// SetTableCardValue and ModCommon.GetDeckCard; rounds 2 and 3 use only card1. Commit is
        /// not awaited, so the task completes once the animation has started, not when it ends. A
        /// round that arrives out of order does nothing beyond the chip collection.
        /// </summary>
        private async Task OpenCardAnimation(int round, int card1, int card2, int card3)
        {
            // Any exception from the chip collection or the card updates is caught below and
            // logged, so the caller gets no exception from this body.
            try
            {
                // Awaited before any card is touched, so the chip collection finishes before the
                // deal starts.
                await CollectAllChipsToPot();
                // Parent animation that the chosen round fills with AnimTask children and commits
                // once.
                Animation animSumInt = new Animation();

                switch (round)
                {
                    // Round 1 deals the first three slots. OpenCardGroup1 marks it as done so that
                    // rounds 2 and 3 can run, and IsPreFlopTable is turned off on the view model.
                    case (1):
                        OpenCardGroup1 = true;
                        isRoundCommand = true;
                        objGameTablesViewModel.IsPreFlopTable = false;
                        // Each slot is set to the clear image first. After that, a face value is
                        // written only where the slot still reports the blank image, so a slot
                        // that already shows a face keeps it.
                        TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                        if (TableCard1.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableCard1.SetTableCardValue(card1.ToString());
                        }
                        if (TableCard2.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableCard2.SetTableCardValue(card2.ToString());
                        }
                        if (TableCard3.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableCard3.SetTableCardValue(card3.ToString());
                        }

                        // Start and End step through windows 0.30 wide, and each window is widened
                        // by 0.15 on both sides and clamped to 0..1 so that consecutive cards
                        // overlap. Traced: card 1 gets 0 to 0.45, card 2 gets 0.15 to 0.75, and
                        // card 3 gets 0.45 to 1, because 0.90 + 0.15 clamps to 1. Over the 700 ms
                        // commit this is roughly 0–315 ms, 105–525 ms and 315–700 ms.
                        double Start = 0;
                        double End = 0;
                        for (int i = 1; i <= 3; i++)
                        {
                            Start = End;
                            End = End + 0.30;

                            var StartW = Start > 0 ? Start - 0.15 : 0;
                            var EndW = End + 0.15 > 1 ? 1 : End + 0.15;

                            // AnimTask reads the current translations of both views at this point,
                            // so each flight path is fixed when the child is built, before Commit
                            // runs.
                            animSumInt.Add(StartW, EndW, AnimTask(i));
                        }

                        // Sound failures are swallowed on their own, so they cannot skip the
                        // commit and the hand bookkeeping that follow.
                        try
                        {
                            PlayGameTableSound("DealCCard");
                        }
                        catch (Exception) { }

                        // TableCard1 owns this animation under the name DEALANIM. It runs 700 ms
                        // at a 16 ms frame interval with linear easing, and each child's own
                        // easing still applies inside its window. The finished callback does
                        // nothing.
                        animSumInt.Commit(TableCard1, "DEALANIM", length: 700,
                                                              rate: 16,
                                                              easing: Easing.Linear,
                                                              finished: (v, d) =>
                                                              {
                                                              });

                        // Count goes up once for each round that is dealt.
                        Count++;

                        // The dealt cards are recorded only when a current hand object exists;
                        // otherwise the animation still runs but nothing is recorded.
                        if (CurrentHandDeatials != null)
                        {
                            CurrentHandDeatials.OpenCard1 = ModCommon.GetDeckCard(card1);
                            CurrentHandDeatials.OpenCard2 = ModCommon.GetDeckCard(card2);
                            CurrentHandDeatials.OpenCard3 = ModCommon.GetDeckCard(card3);
                        }
                        break;

                    // Round 2 deals slot 4 only after round 1 has set OpenCardGroup1. Otherwise
                    // the whole case is skipped, including Count and the hand record.
                    case (2):
                        if (OpenCardGroup1)
                        {
                            OpenCardGroup2 = true;
                            isRoundCommand = true;
                            TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                            if (TableCard4.CardSource == GameTableCard.BLANKIMAGE)
                            {
                                TableCard4.SetTableCardValue(card1.ToString());
                            }

                            // A single child fills the whole 0..1 range, so the 350 ms commit is
                            // spent entirely on card 4.
                            animSumInt.Add(0, 1, AnimTask(4));

                            try
                            {
                                PlayGameTableSound("DealCCard");
                            }
                            catch (Exception) { }

                            animSumInt.Commit(TableCard4, "DEALANIM", length: 350,
                                                                      rate: 16,
                                                                      easing: Easing.Linear,
                                                                      finished: (v, d) =>
                                                                      {
                                                                      });

                            Count++;

                            if (CurrentHandDeatials != null)
                            {
                                CurrentHandDeatials.OpenCard4 = ModCommon.GetDeckCard(card1);
                            }
                        }
                        break;

                    // Round 3 deals slot 5 only after both earlier rounds have run. It closes the
                    // sequence by clearing both group flags, so any further round 2 or 3 is
                    // ignored until round 1 runs again.
                    case (3):
                        if (OpenCardGroup1 && OpenCardGroup2)
                        {
                            isRoundCommand = true;
                            TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                            if (TableCard5.CardSource == GameTableCard.BLANKIMAGE)
                            {
                                TableCard5.SetTableCardValue(card1.ToString());
                            }

                            // Same single-window setup as round 2, this time for slot 5.
                            animSumInt.Add(0, 1, AnimTask(5));

                            try
                            {
                                PlayGameTableSound("DealCCard");
                            }
                            catch (Exception) { }

                            animSumInt.Commit(TableCard5, "DEALANIM", length: 350,
                                                                      rate: 16,
                                                                      easing: Easing.Linear,
                                                                      finished: (v, d) =>
                                                                      {
                                                                      });

                            // Count ends at 1, whatever value it had before this round.
                            Count++;
                            Count = 1;
                            OpenCardGroup1 = false;
                            OpenCardGroup2 = false;
                            
                            if (CurrentHandDeatials != null)
                            {
                                CurrentHandDeatials.OpenCard5 = ModCommon.GetDeckCard(card1);
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {

                // Only logged, and the method returns normally; any flags already set before the
                // failure stay as they are.
                ModCommon.TraceLog("Error GameTableHandVisualizer OpenCardAnimation " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the flight for one dealt card: id 1 to 5 selects the moving view TableCard0N and
        /// its target slot TableCardN. The 0..1 ranges of the pieces are fractions of whatever
        /// window the caller gives this child on the parent timeline.
        /// </summary>
        public Animation AnimTask(int id)
        {
            Animation animation = new Animation();
            switch (id)
            {
                case 1:
                    // During the first 1% the moving view is made fully opaque. The callback
                    // ignores the animated value and sets 1 on every tick.
                    animation.Add(0, 0.01, new Animation(vo =>
                    {
                        TableCard01.Opacity = 1;
                    }, 0, 1));

                    // From 1% to the end, the view turns one full circle at even speed while X and
                    // Y ease from the moving view's current offset to the target slot's offset.
                    // Both ends of each path are read now, when AnimTask runs.
                    animation.Add(0.01, 1, new Animation(v1 => TableCard01.Rotation = v1, 0, 360, Easing.Linear));
                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard01.TranslationX = v1;
                    }, TableCard01.TranslationX, TableCard1.TranslationX, Easing.SinInOut));

                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard01.TranslationY = v1;
                    }, TableCard01.TranslationY, TableCard1.TranslationY, Easing.SinInOut));
                    // Runs during the last 1% of this child's window (beginAt 0.99, finishAt 1).
                    // Each Animate call in here is a 1 ms animation that snaps the moving view
                    // back: hidden, X at 0, Y at defualtCardYLocation, ready for the next deal.
                    // Every one-shot has its own name, so none of them replaces another on the
                    // same view.
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard01.Animate("TableCard01HD", new Animation(vo =>
                        {
                            TableCard01.Opacity = 0;
                        }, 0, 1), 1, 1, null);
                        TableCard01.Animate("TableCard01XHD", new Animation(vo =>
                        {
                            TableCard01.TranslationX = 0;
                        }, 0, 1), 1, 1, null);

                        TableCard01.Animate("TableCard01YHD", new Animation(vo =>
                        {
                            TableCard01.TranslationY = defualtCardYLocation;
                        }, 0, 1), 1, 1, null);

                        // The target slot is made visible in the same callback, so it appears as
                        // the moving copy vanishes.
                        TableCard1.Animate("TableCard1", new Animation(v1 => TableCard1.IsVisible = true, 0, 1), 1, 1, null);

                        // Cards 1 and 2 play the deal sound again when they land; card 3 clears
                        // isRoundCommand instead.
                        try
                        {
                            PlayGameTableSound("DealCCard");
                        }
                        catch (Exception) { }



                    }, 0, 1, null, 0.99, 1);

                    return animation;


                case 2:
                    animation.Add(0, 0.01, new Animation(vo =>
                    {
                        TableCard02.Opacity = 1;
                    }, 0, 1));

                    animation.Add(0.01, 1, new Animation(v1 => TableCard02.Rotation = v1, 0, 360, Easing.Linear));
                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard02.TranslationX = v1;
                    }, TableCard02.TranslationX, TableCard2.TranslationX, Easing.SinInOut));

                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard02.TranslationY = v1;
                    }, TableCard02.TranslationY, TableCard2.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard02.Animate("TableCard02HD", new Animation(vo =>
                        {
                            TableCard02.Opacity = 0;
                        }, 0, 1), 1, 1, null);
                        TableCard02.Animate("TableCard02XHD", new Animation(vo =>
                        {
                            TableCard02.TranslationX = 0;
                        }, 0, 1), 1, 1, null);

                        TableCard02.Animate("TableCard02YHD", new Animation(vo =>
                        {
                            TableCard02.TranslationY = defualtCardYLocation;
                        }, 0, 1), 1, 1, null);


                        TableCard2.Animate("TableCard2", new Animation(v1 => TableCard2.IsVisible = true, 0, 1), 1, 1, null);

                        try
                        {
                            PlayGameTableSound("DealCCard");
                        }
                        catch (Exception) { }


                    }, 0, 1, null, 0.99, 1);


                    return animation;


                case 3:
                    animation.Add(0, 0.01, new Animation(vo =>
                    {
                        TableCard03.Opacity = 1;
                    }, 0, 1));

                    animation.Add(0.01, 1, new Animation(v1 => TableCard03.Rotation = v1, 0, 360, Easing.Linear));
                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard03.TranslationX = v1;
                    }, TableCard03.TranslationX, TableCard3.TranslationX, Easing.SinInOut));

                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard03.TranslationY = v1;
                    }, TableCard03.TranslationY, TableCard3.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard03.Animate("TableCard03HD", new Animation(vo =>
                        {
                            TableCard03.Opacity = 0;
                        }, 0, 1), 1, 1, null);
                        TableCard03.Animate("TableCard03XHD", new Animation(vo =>
                        {
                            TableCard03.TranslationX = 0;
                        }, 0, 1), 1, 1, null);

                        TableCard03.Animate("TableCard03YHD", new Animation(vo =>
                        {
                            TableCard03.TranslationY = defualtCardYLocation;
                        }, 0, 1), 1, 1, null);


                        TableCard3.Animate("TableCard3", new Animation(v1 => TableCard3.IsVisible = true, 0, 1), 1, 1, null);
                        // The last flop card lowers isRoundCommand, so the flag stays raised until
                        // all three flop cards have landed.
                        isRoundCommand = false;
                    }, 0, 1, null, 0.99, 1);

                    return animation;


                case 4:
                    animation.Add(0, 0.01, new Animation(vo =>
                    {
                        TableCard04.Opacity = 1;
                    }, 0, 1));

                    animation.Add(0.01, 1, new Animation(v1 => TableCard04.Rotation = v1, 0, 360, Easing.Linear));
                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard04.TranslationX = v1;
                    }, TableCard04.TranslationX, TableCard4.TranslationX, Easing.SinInOut));

                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard04.TranslationY = v1;
                    }, TableCard04.TranslationY, TableCard4.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard04.Animate("TableCard04HD", new Animation(vo =>
                        {
                            TableCard04.Opacity = 0;
                        }, 0, 1), 1, 1, null);
                        TableCard04.Animate("TableCard04XHD", new Animation(vo =>
                        {
                            TableCard04.TranslationX = 0;
                        }, 0, 1), 1, 1, null);

                        TableCard04.Animate("TableCard04YHD", new Animation(vo =>
                        {
                            TableCard04.TranslationY = defualtCardYLocation;
                        }, 0, 1), 1, 1, null);


                        TableCard4.Animate("TableCard4", new Animation(v1 => TableCard4.IsVisible = true, 0, 1), 1, 1, null);
                        // The turn card and the river card each clear isRoundCommand when their
                        // single card lands.
                        isRoundCommand = false;
                    }, 0, 1, null, 0.99, 1);

                    return animation;

                case 5:
                    animation.Add(0, 0.01, new Animation(vo =>
                    {
                        TableCard05.Opacity = 1;
                    }, 0, 1));

                    animation.Add(0.01, 1, new Animation(v1 => TableCard05.Rotation = v1, 0, 360, Easing.Linear));
                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard05.TranslationX = v1;
                    }, TableCard05.TranslationX, TableCard5.TranslationX, Easing.SinInOut));

                    animation.Add(0.01, 1, new Animation(v1 =>
                    {
                        TableCard05.TranslationY = v1;
                    }, TableCard05.TranslationY, TableCard5.TranslationY, Easing.SinInOut));
                    animation.WithConcurrent((obj) =>
                    {
                        TableCard05.Animate("TableCard05HD", new Animation(vo =>
                        {
                            TableCard05.Opacity = 0;
                        }, 0, 1), 1, 1, null);
                        TableCard05.Animate("TableCard05XHD", new Animation(vo =>
                        {
                            TableCard05.TranslationX = 0;
                        }, 0, 1), 1, 1, null);

                        TableCard05.Animate("TableCard05YHD", new Animation(vo =>
                        {
                            TableCard05.TranslationY = defualtCardYLocation;
                        }, 0, 1), 1, 1, null);


                        TableCard5.Animate("TableCard5", new Animation(v1 => TableCard5.IsVisible = true, 0, 1), 1, 1, null);
                        isRoundCommand = false;
                    }, 0, 1, null, 0.99, 1);

                    return animation;
            }

            // Reached only for an id outside 1 to 5.
            return null;
        }

    }
}
