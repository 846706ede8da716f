/*
 * Reveals the RIT community cards in three rounds and records the cards of the current hand. Round
 * 1 shows three cards, and rounds 2 and 3 show one card each. Each round gathers the chips, raises
 * the matching main table cards, plays staggered flip animations and a deal sound, then stores the
 * cards on CurrentHandDeatials. OpenRITCardGroup1, OpenRITCardGroup2 and Count carry state between
 * rounds, and round 3 resets them. RunCardAniation stores the player's own cards, and every method
 * logs its exceptions through ModCommon.TraceLog instead of throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Share;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        /// <summary>
        /// Wraps the reserve seat number in a one-element string array, because OnMarkReserveAction
        /// takes string arguments. There is no await, so the returned task completes once
        /// OnMarkReserveAction returns.
        /// </summary>
        private async Task OnOpenCustomCreditPopup1()
        {
            try
            {
                string[] strArgs = { objGameTablesViewModel.SeatNoForReserve.ToString() };
                OnMarkReserveAction(strArgs);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer OnOpenCustomCreditPopup1 " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private async void OnSetAllPlayerAction(string obj)
        {
            try
            {
                // The null-conditional call skips the notification when no base table is set. The
                // obj string is passed with 0 and an array holding one empty string.
                objBaseGameTable?.NotifyPlayerControl(0, obj, new string[] { "" });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetAllPlayerAction " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// round chooses the slots: 1 fills RIT slots 1–3 from card1–card3, while 2 and 3 fill slot
        /// 4 or 5 from card1 alone and ignore card2 and card3. Any other round value only collects
        /// chips.
        /// </summary>
        private async Task OpenRITCardAnimation(int round, int card1, int card2, int card3)
        {
            try
            {
                // Runs before the switch, so chips are gathered even when round matches no case.
                CollectAllChipsToPot();
                Animation CardAnimation = new Animation();
                double CurrentProb, Prob;
                switch (round)
                {
                    case 1:
                        OpenRITCardGroup1 = true;
                        // Each slot is cleared first, and the new value is written only if
                        // CardSource then equals BLANKIMAGE. A slot that still shows another image
                        // after the clear keeps it.
                        TableRITCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableRITCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableRITCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                        if (TableRITCard1.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableRITCard1.SetTableCardValue(card1.ToString());
                        }
                        if (TableRITCard2.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableRITCard2.SetTableCardValue(card2.ToString());
                        }
                        if (TableRITCard3.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableRITCard3.SetTableCardValue(card3.ToString());
                        }

                        // The lambda ignores v, so each tick sets the same fixed offset and the
                        // card jumps straight to it. For example, DisplayScaleY 1.5 gives
                        // Math.Round(-42.0) = -42.
                        new Animation((v) => TableCard1.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard1, "TableCard1Y", 16, 300, Easing.CubicInOut);
                        new Animation((v) => TableCard2.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard2, "TableCard2Y", 16, 300, Easing.CubicInOut);
                        new Animation((v) => TableCard3.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard3, "TableCard3Y", 16, 300, Easing.CubicInOut);

                        CurrentProb = 0;
                        Prob = 0;
                        // Builds overlapping time windows for the three flips within the 700 ms
                        // run. i=1 covers 0 to .45, i=2 covers .15 to .75, and i=3 covers .45 to
                        // 1.05, which is capped to 1. That is about 0–315 ms, 105–525 ms and
                        // 315–700 ms.
                        for (int i = 1; i <= 3; i++)
                        {
                            Prob = CurrentProb;
                            CurrentProb = CurrentProb + (.3);
                            var StartAnimOffest = Prob > 0 ? Prob - (.15) : 0;
                            var EndAnimOffest = CurrentProb + (.15) > 1 ? 1 : CurrentProb + (.15);
                            CardAnimation.Add(StartAnimOffest, EndAnimOffest, RITAnimTask(i));
                        }
                        // A failing sound is swallowed so the flip animation is still committed.
                        try
                        {
                            PlayGameTableSound("DealCCard");
                        }
                        catch (System.Exception) {; }
                        CardAnimation.Commit(this, "DEALRITANIM", 16, 700, Easing.Linear);
                        // Count rises once per round. Round 3 then forces it to 1, so a full
                        // three-round sequence leaves Count at 1.
                        Count++;
                        // The deck cards are stored only when a hand record exists; the visual
                        // reveal above happens either way.
                        if (CurrentHandDeatials != null)
                        {
                            CurrentHandDeatials.OpenRITCard1 = ModCommon.GetDeckCard(card1);
                            CurrentHandDeatials.OpenRITCard2 = ModCommon.GetDeckCard(card2);
                            CurrentHandDeatials.OpenRITCard3 = ModCommon.GetDeckCard(card3);

                        }
                        break;
                    case 2:
                        OpenRITCardGroup2 = true;
                        TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                        if (TableRITCard4.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableRITCard4.SetTableCardValue(card1.ToString());
                        }                                              
                        new Animation((v) => TableCard4.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard4, "TableCard4Y", 16, 300, Easing.CubicInOut);                        
                        // The single flip spans the whole 300 ms run, since only one card is shown
                        // in this round.
                        CardAnimation.Add(0, 1, RITAnimTask(4));
                        try
                        {
                            PlayGameTableSound("DealCCard");
                        }
                        catch (System.Exception) { }
                        CardAnimation.Commit(this, "DEALRITANIM4", 16, 300, Easing.Linear);
                        Count++;
                        if (CurrentHandDeatials != null)
                        {
                            CurrentHandDeatials.OpenRITCard4 = ModCommon.GetDeckCard(card1);                            
                        }
                        break;
                    case 3:
                        TableRITCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                        if (TableRITCard5.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableRITCard5.SetTableCardValue(card1.ToString());
                        }
                        new Animation((v) => TableCard5.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard5, "TableCard5Y", 16, 300, Easing.CubicInOut);
                        CardAnimation.Add(0, 1, RITAnimTask(5));
                        try
                        {
                            PlayGameTableSound("DealCCard");
                        }
                        catch (System.Exception) { }
                        CardAnimation.Commit(this, "DEALRITANIM5", 16, 300, Easing.Linear);
                        Count++;
                        // Round 3 is the last one, so both group flags are cleared along with the
                        // reset of Count.
                        Count = 1;
                        OpenRITCardGroup1 = false;
                        OpenRITCardGroup2 = false;
                        if (CurrentHandDeatials != null)
                        {
                            CurrentHandDeatials.OpenRITCard5 = ModCommon.GetDeckCard(card1);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer OpenRITCardAnimation " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Records the player's cards without animating anything. cardArry[0] is not read. Index 1
        /// goes to MyCard1 and index 2 to MyCard4. When index 1 parses to -1 or -2, nothing is
        /// recorded.
        /// </summary>
        private async Task RunCardAniation(string[] cardArry)
        {
            try
            {
                if ((Convert.ToInt32(cardArry[1]) != -1) && (Convert.ToInt32(cardArry[1]) != -2))
                {
                    // CurrentHandDeatials is used here without a null check. A null record throws,
                    // and the catch below logs it.
                    CurrentHandDeatials.HandNumber = HandNum;
                    CurrentHandDeatials.PlayerName = App.objMainUserViewModel.UserEmail;
                    CurrentHandDeatials.MyCard1 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[1]));
                    CurrentHandDeatials.MyCard4 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[2]));
                    // Any Omaha flag needs at least five entries, with indexes 3 and 4 going to
                    // MyCard2 and MyCard3. A short array or non-numeric text throws in
                    // Convert.ToInt32 or in the indexing, and the catch below logs it.
                    if (IsOmahaTable || IsOmahaTourney || IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                    {
                        CurrentHandDeatials.MyCard2 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[3]));
                        CurrentHandDeatials.MyCard3 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[4]));
                        // IsOmahaTable5 is tested on its own, while IsOmahaTable6 and
                        // IsOmahaTable7 form an else-if pair. The required array length is six
                        // entries for 5, seven for 6 and eight for 7.
                        if (IsOmahaTable5)
                        {
                            CurrentHandDeatials.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[5]));
                        }
                        if (IsOmahaTable6)
                        {
                            CurrentHandDeatials.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[5]));
                            CurrentHandDeatials.MyCard6 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[6]));
                        }
                        else if (IsOmahaTable7)
                        {
                            CurrentHandDeatials.MyCard5 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[5]));
                            CurrentHandDeatials.MyCard6 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[6]));
                            CurrentHandDeatials.MyCard7 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[7]));
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Cards assigned before the failure stay on CurrentHandDeatials, so a partly
                // filled hand record can remain.
                ModCommon.TraceLog("Error GameTableHandVisualizer RunCardAniation (inner) " + ex.Message.ToString() + ex.StackTrace);
            }
        }
    }
}
