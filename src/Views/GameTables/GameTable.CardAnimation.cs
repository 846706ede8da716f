/*
 * Reveals a hand's community cards on the game table. When the game tab is active, a dealt card
 * flies from its deal position onto each table slot; otherwise the slots are set directly.
 * OpenCardAnimation is the entry point: it hides the pre-play controls, waits for the chips to be
 * collected to the pot, then handles round 1 (three cards), round 2 (one card) or round 3 (one
 * card). On the animated path it asks CommunityCardAnimTask for one child animation per slot and
 * commits them. OpenCardGroup1 and OpenCardGroup2 keep the rounds in order, isRoundCommand stays
 * set until a round's last card lands, and the opened cards are recorded on CurrentHandDeatials.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        #region Private methods

        /// <summary>
        /// round selects which cards open. Round 1 puts card1 to card3 into slots 1 to 3, while
        /// rounds 2 and 3 use only card1 for slot 4 or 5 and ignore card2 and card3. Any other
        /// round value matches no case, so only the pre-play hide and the chip collection happen.
        /// An exception from any step, including the awaited chip collection, is logged and
        /// swallowed, so callers never see a failure.
        /// </summary>
        private async Task OpenCardAnimation(int round, int card1, int card2, int card3)
        {
            try
            {
                // The pre-play controls are hidden first; the null-conditional call skips this
                // when there is no pre-play handler object.
                objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new string[] { "HIDEPREPLAY" });
                // Awaited so the chip-to-pot collection finishes before any card is revealed.
                await CollectAllChipsToPot();

                // Only an active game tab gets animations and sounds; otherwise the else branch
                // applies the same slot and state changes at once, with no motion.
                if (objGameTablesViewModel.IsGameTabActive)
                {
                    var opencardanim = new Animation();

                    switch (round)
                    {
                        case 1:
                            // Marks the flop as open; rounds 2 and 3 test this flag and do nothing
                            // while it is false.
                            OpenCardGroup1 = true;
                            // isRoundCommand stays true until the third card's landing callback in
                            // CommunityCardAnimTask clears it.
                            isRoundCommand = true;
                            objGameTablesViewModel.IsPreFlopTable = false;
                            TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                            TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                            TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                            // A slot is given its value only if its CardSource equals BLANKIMAGE
                            // after the clear; otherwise the slot is left as it is.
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

                            // A and B mark consecutive 0.3-wide steps of the parent timeline. Each
                            // window is widened by 0.15 on both sides and clamped to 0..1, so
                            // neighbouring cards overlap in flight.
                            double A = 0.0;
                            double B = 0.0;
                            // Trace: i=1 gives a window of 0 to 0.45, i=2 gives 0.15 to 0.75, and
                            // i=3 gives 0.45 to 1, because B is about 0.9 and 1.05 is clamped.
                            // Over the 650 ms commit that is roughly 0–292, 97–487 and 292–650 ms.
                            for (int i = 1; i <= 3; i++)
                            {
                                A = B;
                                B = B + 0.3;
                                double T1 = (A > 0) ? A - 0.15 : 0.0;
                                double T2 = (B + 0.15 > 1) ? 1 : B + 0.15;
                                opencardanim.Add(T1, T2, CommunityCardAnimTask(i));
                            }

                            // The sound has its own try so that a sound failure is logged but the
                            // animation is still committed.
                            try
                            {
                                PlayGameTableSound("DealCCard");
                            }
                            catch (Exception ex)
                            {
                                ModCommon.TraceLog("Error GameTable  PlayGameTableSound(DealCCard) " + ex.Message.ToString() + ex.StackTrace);
                            }

                            // The flop animation runs on TableCard1 under the handle DEALANIM; the
                            // turn and river commit on TableCard4 and TableCard5, each for 300 ms.
                            opencardanim.Commit(TableCard1, "DEALANIM", length: 650, easing: Easing.Linear);
                            // Count rises once per revealed group and is set back to 1 after the
                            // river.
                            Count++;
                            if (CurrentHandDeatials != null)
                            {
                                // The hand record stores the deck form of each card from
                                // GetDeckCard, not the raw integer.
                                CurrentHandDeatials.OpenCard1 = ModCommon.GetDeckCard(card1);
                                CurrentHandDeatials.OpenCard2 = ModCommon.GetDeckCard(card2);
                                CurrentHandDeatials.OpenCard3 = ModCommon.GetDeckCard(card3);
                            }
                            break;

                        case 2:
                            // The turn opens only after the flop has set OpenCardGroup1; otherwise
                            // this round is ignored.
                            if (OpenCardGroup1)
                            {

                                OpenCardGroup2 = true;
                                isRoundCommand = true;
                                TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                                if (TableCard4.CardSource == GameTableCard.BLANKIMAGE)
                                {
                                    // The turn card arrives in card1.
                                    TableCard4.SetTableCardValue(card1.ToString());
                                }

                                // A single child spans the whole 0–1 timeline, so this card's
                                // flight takes the full 300 ms.
                                opencardanim.Add(0, 1, CommunityCardAnimTask(4));

                                try
                                {
                                    PlayGameTableSound("DealCCard");
                                }
                                catch (Exception ex)
                                {
                                    ModCommon.TraceLog("Error GameTable Case2:- PlayGameTableSound(DealCCard) " + ex.Message.ToString() + ex.StackTrace);
                                }
                                opencardanim.Commit(TableCard4, "DEALANIM", length: 300, easing: Easing.Linear);
                                Count++;

                                if (CurrentHandDeatials != null)
                                {
                                    CurrentHandDeatials.OpenCard4 = ModCommon.GetDeckCard(card1);
                                }

                            }
                            break;
                        case 3:
                            // The river needs both earlier groups to be open, so it cannot show
                            // before the flop and the turn.
                            if (OpenCardGroup1 && OpenCardGroup2)
                            {
                                isRoundCommand = true;
                                TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                                if (TableCard5.CardSource == GameTableCard.BLANKIMAGE)
                                {
                                    TableCard5.SetTableCardValue(card1.ToString());
                                }

                                opencardanim.Add(0, 1, CommunityCardAnimTask(5));

                                try
                                {
                                    PlayGameTableSound("DealCCard");
                                }
                                catch (Exception ex)
                                {
                                    ModCommon.TraceLog("Error GameTable case 3: PlayGameTableSound(DealCCard) " + ex.Message.ToString() + ex.StackTrace);
                                }
                                opencardanim.Commit(TableCard5, "DEALANIM", length: 300, easing: Easing.Linear);
                                Count++;

                                // After the river, Count ends at 1 and both group flags are
                                // cleared, so the next hand has to start again with round 1.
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
                else
                {
                    switch (round)
                    {
                        // Makes the same state changes as the animated flop, but writes the cards
                        // through SetCardValue instead of SetTableCardValue and plays no sound.
                        case 1:
                            OpenCardGroup1 = true;
                            isRoundCommand = true;
                            objGameTablesViewModel.IsPreFlopTable = false;
                            TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                            TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                            TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                            if (TableCard1.CardSource == GameTableCard.BLANKIMAGE)
                            {
                                TableCard1.SetCardValue(card1.ToString());
                            }

                            if (TableCard2.CardSource == GameTableCard.BLANKIMAGE)
                            {
                                TableCard2.SetCardValue(card2.ToString());
                            }

                            if (TableCard3.CardSource == GameTableCard.BLANKIMAGE)
                            {
                                TableCard3.SetCardValue(card3.ToString());
                            }

                            Count++;


                            if (CurrentHandDeatials != null)
                            {
                                CurrentHandDeatials.OpenCard1 = ModCommon.GetDeckCard(card1);
                                CurrentHandDeatials.OpenCard2 = ModCommon.GetDeckCard(card2);
                                CurrentHandDeatials.OpenCard3 = ModCommon.GetDeckCard(card3);
                            }
                            break;
                        case 2:
                            if (OpenCardGroup1)
                            {

                                // Same gating and flag handling as the animated turn, with the
                                // card set in one step.
                                OpenCardGroup2 = true;
                                isRoundCommand = true;
                                TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                                if (TableCard4.CardSource == GameTableCard.BLANKIMAGE)
                                {
                                    TableCard4.SetCardValue(card1.ToString());
                                }

                                Count++;

                                if (CurrentHandDeatials != null)
                                {
                                    CurrentHandDeatials.OpenCard4 = ModCommon.GetDeckCard(card1);
                                }
                            }
                            break;
                        case 3:
                            // Like the animated river, this resets Count and both group flags once
                            // the fifth slot is set.
                            if (OpenCardGroup1 && OpenCardGroup2)
                            {
                                isRoundCommand = true;
                                TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                                if (TableCard5.CardSource == GameTableCard.BLANKIMAGE)
                                {
                                    TableCard5.SetCardValue(card1.ToString());
                                }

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
            }
            catch (Exception ex)
            {
                // The trace records the message and the stack trace; flags or slots changed before
                // the failure are not undone.
                ModCommon.TraceLog("Error OpenCardAnimation " + ex.Message.ToString() + ex.StackTrace);
            }

        }

        /// <summary>
        /// Builds, but does not start, the flight of the dealt card TableCard0N onto table slot
        /// TableCardN for id 1 to 5. The start positions are read from TableCard0N when this method
        /// is called, not when the animation runs, and the end positions are read from TableCardN
        /// at the same moment. The caller commits the result, and the child's 0–1 progress is
        /// mapped into whatever window the caller adds it with.
        /// </summary>
        public Animation CommunityCardAnimTask(int id)
        {
            var t1 = new Animation();
            switch (id)
            {
                case 1:
                    // The first 1% of the child only forces the flying card to full opacity; the
                    // tween value is ignored.
                    t1.Add(0, 0.01, new Animation(vo => { TableCard01.Opacity = 1; }, 0, 1));
                    // From 1% to the end, the card grows from 0.7 to full scale while moving
                    // linearly from its current translation to the slot's translation.
                    t1.Add(0.01, 1, new Animation(v1 => TableCard01.Scale = v1, 0.7, 1, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard01.TranslationX = v1, TableCard01.TranslationX, TableCard1.TranslationX, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard01.TranslationY = v1, TableCard01.TranslationY, TableCard1.TranslationY, Easing.Linear));
                    // During the last 1% of the child's span, this callback starts one-frame
                    // animations. They hide the flying card, return it to X 0 and
                    // defualtCardYLocation for the next deal, and make the real slot card visible.
                    t1.WithConcurrent(obj =>
                        {
                            TableCard01.Animate("TableCard01HD", new Animation(vo => { TableCard01.Opacity = 0; }, 0, 1), 1, 1);
                            TableCard01.Animate("TableCard01XHD", new Animation(vo => { TableCard01.TranslationX = 0; }, 0, 1), 1, 1);
                            TableCard01.Animate("TableCard01YHD", new Animation(vo => { TableCard01.TranslationY = defualtCardYLocation; }, 0, 1), 1, 1);
                            TableCard1.Animate("TableCard1", new Animation(v1 => TableCard1.IsVisible = true, 0, 1), 1, 1);
                            // Cards 1 and 2 play the deal sound when they land, and any sound
                            // error is ignored here.
                            try
                            {
                                PlayGameTableSound("DealCCard");
                            }
                            catch (Exception)
                            {
                            }
                        }, 0, 1, null, 0.99);
                    return t1;
                case 2:
                    // Same flight as card 1, aimed at slot 2.
                    t1.Add(0, 0.01, new Animation(vo => { TableCard02.Opacity = 1; }, 0, 1));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard02.Scale = v1, 0.7, 1, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard02.TranslationX = v1, TableCard02.TranslationX, TableCard2.TranslationX, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard02.TranslationY = v1, TableCard02.TranslationY, TableCard2.TranslationY, Easing.Linear));
                    t1.WithConcurrent(obj =>
                        {
                            TableCard02.Animate("TableCard02HD", new Animation(vo => { TableCard02.Opacity = 0; }, 0, 1), 1, 1);
                            TableCard02.Animate("TableCard02XHD", new Animation(vo => { TableCard02.TranslationX = 0; }, 0, 1), 1, 1);
                            TableCard02.Animate("TableCard02YHD", new Animation(vo => { TableCard02.TranslationY = defualtCardYLocation; }, 0, 1), 1, 1);
                            TableCard2.Animate("TableCard2", new Animation(v1 => TableCard2.IsVisible = true, 0, 1), 1, 1);
                            try
                            {
                                PlayGameTableSound("DealCCard");
                            }
                            catch (Exception)
                            {
                            }
                        }, 0, 1, null, 0.99);
                    return t1;
                case 3:
                    // Same flight, aimed at slot 3, the last flop card.
                    t1.Add(0, 0.01, new Animation(vo => { TableCard03.Opacity = 1; }, 0, 1));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard03.Scale = v1, 0.7, 1, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard03.TranslationX = v1, TableCard03.TranslationX, TableCard3.TranslationX, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard03.TranslationY = v1, TableCard03.TranslationY, TableCard3.TranslationY, Easing.Linear));
                    t1.WithConcurrent(obj =>
                        {
                            TableCard03.Animate("TableCard03HD", new Animation(vo => { TableCard03.Opacity = 0; }, 0, 1), 1, 1);
                            TableCard03.Animate("TableCard03XHD", new Animation(vo => { TableCard03.TranslationX = 0; }, 0, 1), 1, 1);
                            TableCard03.Animate("TableCard03YHD", new Animation(vo => { TableCard03.TranslationY = defualtCardYLocation; }, 0, 1), 1, 1);
                            TableCard3.Animate("TableCard3", new Animation(v1 => TableCard3.IsVisible = true, 0, 1), 1, 1);
                            // The last flop card clears isRoundCommand instead of playing a sound,
                            // which ends the round that OpenCardAnimation started.
                            isRoundCommand = false;
                        }, 0, 1, null, 0.99);
                    return t1;
                case 4:
                    // Flight of the turn card onto slot 4.
                    t1.Add(0, 0.01, new Animation(vo => { TableCard04.Opacity = 1; }, 0, 1));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard04.Scale = v1, 0.7, 1, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard04.TranslationX = v1, TableCard04.TranslationX, TableCard4.TranslationX, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard04.TranslationY = v1, TableCard04.TranslationY, TableCard4.TranslationY, Easing.Linear));
                    t1.WithConcurrent(obj =>
                        {
                            TableCard04.Animate("TableCard04HD", new Animation(vo => { TableCard04.Opacity = 0; }, 0, 1), 1, 1);
                            TableCard04.Animate("TableCard04XHD", new Animation(vo => { TableCard04.TranslationX = 0; }, 0, 1), 1, 1);
                            TableCard04.Animate("TableCard04YHD", new Animation(vo => { TableCard04.TranslationY = defualtCardYLocation; }, 0, 1), 1, 1);
                            TableCard4.Animate("TableCard4", new Animation(v1 => TableCard4.IsVisible = true, 0, 1), 1, 1);
                            // The turn's single card clears isRoundCommand when it lands.
                            isRoundCommand = false;
                        }, 0, 1, null, 0.99);
                    return t1;
                case 5:
                    // Flight of the river card onto slot 5.
                    t1.Add(0, 0.01, new Animation(vo => { TableCard05.Opacity = 1; }, 0, 1));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard05.Scale = v1, 0.7, 1, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard05.TranslationX = v1, TableCard05.TranslationX, TableCard5.TranslationX, Easing.Linear));
                    t1.Add(0.01, 1, new Animation(v1 => TableCard05.TranslationY = v1, TableCard05.TranslationY, TableCard5.TranslationY, Easing.Linear));
                    t1.WithConcurrent(obj =>
                        {
                            TableCard05.Animate("TableCard05HD", new Animation(vo => { TableCard05.Opacity = 0; }, 0, 1), 1, 1);
                            TableCard05.Animate("TableCard05XHD", new Animation(vo => { TableCard05.TranslationX = 0; }, 0, 1), 1, 1);
                            TableCard05.Animate("TableCard05YHD", new Animation(vo => { TableCard05.TranslationY = defualtCardYLocation; }, 0, 1), 1, 1);
                            TableCard5.Animate("TableCard5", new Animation(v1 => TableCard5.IsVisible = true, 0, 1), 1, 1);
                            // The river's single card likewise clears isRoundCommand when it
                            // lands.
                            isRoundCommand = false;
                        }, 0, 1, null, 0.99);
                    return t1;
                // Ids outside 1 to 5 produce no animation; OpenCardAnimation passes only 1 to 5.
                default: return null;
            }
        }

        #endregion
    }
}
