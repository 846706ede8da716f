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
        private async Task MoveSidePotToWinner()
        {
            try
            {
                int Count = moveSidePotArray.Count();
                // With zero or one entry nothing is committed and onSidePotMergeFinished is never
                // called.
                if (Count - 1 > 0)
                {
                    // The step is 10 / (Count - 1) * 0.1, which is 1 / (Count - 1) of the
                    // timeline. With 3 entries it is 0.5 and the half offset is 0.25. Count
                    // includes every entry, even though only keys above 0 get a slot.
                    var animationOffset = ((10.0 / (Count - 1)) * 0.1);
                    var animationHalfOffset = animationOffset / 2;
                    double CurrentProb = 0;
                    double Prob = 0; 
                    Animation animationSidePotMerge = new Animation();
                    // This is always true once the outer check has passed.
                    if (moveSidePotArray.Count > 1)
                    {
                        foreach (var hashData in moveSidePotArray)
                        {
                            // Only keys 1 to 9 have a side-pot view. Key 0 and any key above 9
                            // schedule nothing.
                            if (hashData.Key > 0)
                            {   
                                Prob = CurrentProb;
                                CurrentProb = CurrentProb + animationOffset;
                                // Each window starts half a step early so that consecutive pots
                                // overlap. With 3 entries the first window runs 0 to 0.75 and the
                                // second runs 0.25 to 1.
                                var StartAnimOffest = Prob > 0 ? Prob - animationHalfOffset : 0;
                                // The end is clamped to 1 because child animation bounds must stay
                                // within the parent's 0 to 1 range.
                                var EndAnimOffest = CurrentProb + animationHalfOffset > 1 ? 1 : CurrentProb + animationHalfOffset;
                                switch (hashData.Key)
                                {
                                    case 1:
                                        PlayerChipCoOrdinates PlayerChipLocation1 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot1.TranslateTo(PlayerChipLocation1.X, PlayerChipLocation1.Y, 250)));
                                        // Begin and end are both the window end, so this pot's
                                        // fade starts just as its move window closes.
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 2:
                                        PlayerChipCoOrdinates PlayerChipLocation2 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot2.TranslateTo(PlayerChipLocation2.X, PlayerChipLocation2.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation2, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 3:
                                        PlayerChipCoOrdinates PlayerChipLocation3 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot3.TranslateTo(PlayerChipLocation3.X, PlayerChipLocation3.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation3, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 4:
                                        PlayerChipCoOrdinates PlayerChipLocation4 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot4.TranslateTo(PlayerChipLocation4.X, PlayerChipLocation4.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation4, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 5:
                                        PlayerChipCoOrdinates PlayerChipLocation5 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot5.TranslateTo(PlayerChipLocation5.X, PlayerChipLocation5.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation5, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 6:
                                        PlayerChipCoOrdinates PlayerChipLocation6 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot6.TranslateTo(PlayerChipLocation6.X, PlayerChipLocation6.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation6, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 7:
                                        PlayerChipCoOrdinates PlayerChipLocation7 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot7.TranslateTo(PlayerChipLocation7.X, PlayerChipLocation7.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation7, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 8:
                                        PlayerChipCoOrdinates PlayerChipLocation8 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot8.TranslateTo(PlayerChipLocation8.X, PlayerChipLocation8.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation8, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                    case 9:
                                        PlayerChipCoOrdinates PlayerChipLocation9 = GetChipLocation(hashData.Value);
                                        animationSidePotMerge.Add(StartAnimOffest, EndAnimOffest, new Animation(v => SidePot9.TranslateTo(PlayerChipLocation9.X, PlayerChipLocation9.Y, 250)));
                                        animationSidePotMerge.WithConcurrent(fadeSidePotAnimation9, 0, 1, Easing.Linear, EndAnimOffest, EndAnimOffest);
                                        break;
                                }
                            }
                        }
                    }
                    // Total duration is (Count - 1) * 700 ms at a 16 ms frame rate, so 3 entries
                    // take 1400 ms. The completion callback only runs when this commit happens.
                    animationSidePotMerge.Commit(this, "MoveSidePotToWinner", 16, Convert.ToUInt32((Count - 1) * 700), Easing.CubicInOut, onSidePotMergeFinished);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers awaiting this method never
                // see a failure.
                ModCommon.TraceLog("Error GameTableHandVisualizer MoveSidePotToWinner " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private async Task OnOpenCustomCreditPopup1()
        {
            try
            {
                // The reserved seat number is passed as the only string argument.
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
                // Seat 0 is passed with a single empty-string argument. Nothing happens when there
                // is no base table.
                objBaseGameTable?.NotifyPlayerControl(0, obj, new string[] { "" });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetAllPlayerAction " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private async Task OpenRITCardAnimation(int round, int card1, int card2, int card3)
        {
            try
            {
                // Chips are gathered into the pot before the extra board cards appear.
                CollectAllChipsToPot();
                Animation CardAnimation = new Animation();
                double CurrentProb, Prob;
                switch (round)
                {
                    case 1:
                        OpenRITCardGroup1 = true;
                        // Each slot is cleared first. A card value is written only when the slot
                        // then reports the blank image.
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

                        // The delegate ignores its progress value, so the main board card jumps
                        // straight to -28 scaled units, rounded to whole units. This shifts it up
                        // to leave room for the extra row.
                        new Animation((v) => TableCard1.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard1, "TableCard1Y", 16, 300, Easing.CubicInOut);
                        new Animation((v) => TableCard2.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard2, "TableCard2Y", 16, 300, Easing.CubicInOut);
                        new Animation((v) => TableCard3.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard3, "TableCard3Y", 16, 300, Easing.CubicInOut);

                        CurrentProb = 0;
                        Prob = 0;
                        for (int i = 1; i <= 3; i++)
                        {
                            Prob = CurrentProb;
                            CurrentProb = CurrentProb + (.3);
                            var StartAnimOffest = Prob > 0 ? Prob - (.15) : 0;
                            var EndAnimOffest = CurrentProb + (.15) > 1 ? 1 : CurrentProb + (.15);
                            // Three overlapping windows of width 0.3 with 0.15 padding: 0 to 0.45,
                            // 0.15 to 0.75, and 0.45 to 1 (1.05 clamped). They play over 700 ms.
                            CardAnimation.Add(StartAnimOffest, EndAnimOffest, RITAnimTask(i));
                        }
                        try
                        {
                            // A sound failure is swallowed so the deal animation still commits.
                            PlayGameTableSound("DealCCard");
                        }
                        catch (System.Exception) {; }
                        CardAnimation.Commit(this, "DEALRITANIM", 16, 700, Easing.Linear);
                        // Each round bumps Count.
                        Count++;
                        // Cards are recorded on the hand record only when one exists. The
                        // animation runs regardless.
                        if (CurrentHandDeatials != null)
                        {
                            CurrentHandDeatials.OpenRITCard1 = ModCommon.GetDeckCard(card1);
                            CurrentHandDeatials.OpenRITCard2 = ModCommon.GetDeckCard(card2);
                            CurrentHandDeatials.OpenRITCard3 = ModCommon.GetDeckCard(card3);

                        }
                        break;
                    case 2:
                        // Round 3 does not set a group flag. It only clears both flags.
                        OpenRITCardGroup2 = true;
                        TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                        if (TableRITCard4.CardSource == GameTableCard.BLANKIMAGE)
                        {
                            TableRITCard4.SetTableCardValue(card1.ToString());
                        }                                              
                        new Animation((v) => TableCard4.TranslationY = Math.Round(App.DisplayScaleY * -28), 0, 1).Commit(TableCard4, "TableCard4Y", 16, 300, Easing.CubicInOut);                        
                        // The turn and river rounds each animate a single card across the whole 0
                        // to 1 range in 300 ms.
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
                        // After the river round, Count is reset to 1 and both group flags are
                        // cleared, so the next run starts from round 1 state. The increment just
                        // above is overwritten.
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

        private async Task RunCardAniation(string[] cardArry)
        {
            try
            {
                // An index 1 value of -1 or -2 means no hole cards to record, and the hand record
                // is left untouched. Index 0 is never read here.
                if ((Convert.ToInt32(cardArry[1]) != -1) && (Convert.ToInt32(cardArry[1]) != -2))
                {
                    // CurrentHandDeatials is not null-checked here. A null record is caught and
                    // logged below.
                    CurrentHandDeatials.HandNumber = HandNum;
                    CurrentHandDeatials.PlayerName = App.objMainUserViewModel.UserEmail;
                    // Index 1 goes to MyCard1 and index 2 goes to MyCard4. For Omaha variants,
                    // indices 3 and 4 fill MyCard2 and MyCard3.
                    CurrentHandDeatials.MyCard1 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[1]));
                    CurrentHandDeatials.MyCard4 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[2]));
                    // Hold'em needs at least 3 entries. Omaha needs 5, the 5-card table needs 6,
                    // the 6-card table needs 7 and the 7-card table needs 8. A short array or a
                    // non-numeric entry throws and is logged, and any fields already set stay as
                    // they are.
                    if (IsOmahaTable || IsOmahaTourney || IsOmahaTable5 || IsOmahaTable6 || IsOmahaTable7)
                    {
                        CurrentHandDeatials.MyCard2 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[3]));
                        CurrentHandDeatials.MyCard3 = ModCommon.GetDeckCard(Convert.ToInt32(cardArry[4]));
                        // This is a separate if rather than part of the else-if chain below, so a
                        // table flagged both 5 and 6 still ends with the 6-card values.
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
                ModCommon.TraceLog("Error GameTableHandVisualizer RunCardAniation (inner) " + ex.Message.ToString() + ex.StackTrace);
            }
        }
    }
}
