/*
 * Pairs each two of the five cards in PlayercardHolderMDL with five given cards, scores all ten
 * combinations through PokerGameLogic.getbestcards, then steps through the results on screen.
 * tapdShoecardslocal starts showdowncards, which asks getpossiblecombination for the ten result
 * lists. It binds each list to CardList and waits on an alert naming its score and card, stopping
 * at the first name that mentions Straight, Flush or Royal. PlayercardHolderMDL must hold its
 * cards before this runs, since every pairing reads from it.
 */
using BriteNo.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using System;
using BriteNo.Models;
using System.Threading.Tasks;
using System.Collections.Generic;
using BriteNo.Resources;

namespace BriteNo.Views.GameTableVisualizer
{
	public partial class GameTableHandVisualizer : ContentPage, IDisposable
	{
        #region Declarations
        #endregion
        #region TableControls
        #endregion
        #region GameLogic
        /// <summary>
        /// Awaits the whole walk-through and drops its result, so the caller resumes only after
        /// every alert shown has been dismissed.
        /// </summary>
        async private Task tapdShoecardslocal(int card1, int card2, int card3, int card4, int card5)
        {
            int Cond = await showdowncards(card1, card2, card3, card4, card5);
        }
        /// <summary>
        /// Each combo list is read as a score at index 0 and a card at index 1, so every list from
        /// getbestcards needs at least two entries. The method resolves to 1 whichever combo ends
        /// the loop.
        /// </summary>
        async private Task<int> showdowncards(int card1, int card2, int card3, int card4, int card5)
        {
            List<List<int>> combos = await getpossiblecombination(card1, card2, card3, card4, card5);
            // Seeding from the first combo gives the text a value even when no combo's name
            // matches.
            int highestScore = combos[0][0], highestCard = combos[0][1];
            string highestScoretxt = GetCardnamebyscore(highestScore) + " - " + CardholderMDL.getValueByCard(highestCard);
            for (int i = 0; i <= combos.Count - 1; i++)
            {
                // Binding the combo before the alert lets CardList show that combination while its
                // alert is open.
                CardList.ItemsSource = combos[i];
                highestScore = combos[i][0];
                highestCard = combos[i][1];
                string highestScoretxttemp = GetCardnamebyscore(highestScore) + " - " + CardholderMDL.getValueByCard(highestCard);
                // Awaiting the alert keeps one open at a time, and the loop moves on only after it
                // is dismissed.
                await DisplayAlert("Alert", highestScoretxttemp, "YES");
                // The stop rule matches substrings of the text built from GetCardnamebyscore, so
                // it follows whatever names that method returns. For example, a name containing
                // "Flush" at the third combo stops the loop there, and combos four to ten are
                // never shown.
                if (highestScoretxttemp.Contains("Straight") == true || highestScoretxttemp.Contains("Flush") == true || highestScoretxttemp.Contains("Royal") == true)
                {
                    // Names with and without "Descending" are handled alike: the text is kept and
                    // the loop ends.
                    if (highestScoretxttemp.Contains("Descending") == false)
                    {
                        highestScoretxt = highestScoretxttemp;
                        break;
                    }
                    else
                    {
                        highestScoretxt = highestScoretxttemp;
                        break;
                    }
                }
            }
            return 1;
        }
        /// <summary>
        /// Returns exactly ten lists, one per pair and in the pair order listed below, each built
        /// from the five given cards, the pair and five match flags.
        /// </summary>
        async private Task<List<List<int>>> getpossiblecombination(int card1, int card2, int card3, int card4, int card5)
        {
            int Scorecard1 = 0, Scorecard2 = 0, Scorecard3 = 0, Scorecard4 = 0, Scorecard5 = 0;
            int card6 = 0, card7 = 0;
            // One instance serves all ten getbestcards calls.
            BriteNo.PokerGameLogic.PokerGameLogic objPokerGameLogic = new BriteNo.PokerGameLogic.PokerGameLogic();
            List<List<int>> allcombos = new List<List<int>>();
            // j runs from 1 to 10, so exactly ten combinations are built, in this order:
            // Card2+Card5, Card1+Card2, Card1+Card3, Card1+Card4, Card1+Card5, Card2+Card3,
            // Card2+Card4, Card3+Card4, Card3+Card5, Card4+Card5.
            for (int j = 1; j <= 10; j++)
            {
                if (j == 2)
                {
                    card6 = PlayercardHolderMDL.Card1;
                    card7 = PlayercardHolderMDL.Card2;
                }
                else if (j == 3)
                {
                    card6 = PlayercardHolderMDL.Card1;
                    card7 = PlayercardHolderMDL.Card3;
                }
                else if (j == 4)
                {
                    card6 = PlayercardHolderMDL.Card1;
                    card7 = PlayercardHolderMDL.Card4;
                }
                else if (j == 5)
                {
                    card6 = PlayercardHolderMDL.Card1;
                    card7 = PlayercardHolderMDL.Card5;
                }
                else if (j == 6)
                {
                    card6 = PlayercardHolderMDL.Card2;
                    card7 = PlayercardHolderMDL.Card3;
                }
                else if (j == 7)
                {
                    card6 = PlayercardHolderMDL.Card2;
                    card7 = PlayercardHolderMDL.Card4;
                }
                else if (j == 1)
                {
                    card6 = PlayercardHolderMDL.Card2;
                    card7 = PlayercardHolderMDL.Card5;
                }
                else if (j == 8)
                {
                    card6 = PlayercardHolderMDL.Card3;
                    card7 = PlayercardHolderMDL.Card4;
                }
                else if (j == 9)
                {
                    card6 = PlayercardHolderMDL.Card3;
                    card7 = PlayercardHolderMDL.Card5;
                }
                else if (j == 10)
                {
                    card6 = PlayercardHolderMDL.Card4;
                    card7 = PlayercardHolderMDL.Card5;
                }
                else
                {
                    card6 = PlayercardHolderMDL.Card1;
                    card7 = PlayercardHolderMDL.Card2;
                }
                // Each flag is 2 when its given card equals either card of the current pair, else
                // 1, and is set again on every pass. For example, if only card2 equals card6, the
                // flags passed are 1, 2, 1, 1, 1. Cards are compared as ints, so any given card
                // equal in value to a pair card gets 2.
                if (card1 == card6 || card1 == card7)
                {
                    Scorecard1 = 2;
                }
                else
                {
                    Scorecard1 = 1;
                }
                if (card2 == card6 || card2 == card7)
                {
                    Scorecard2 = 2;
                }
                else
                {
                    Scorecard2 = 1;
                }
                if (card3 == card6 || card3 == card7)
                {
                    Scorecard3 = 2;
                }
                else
                {
                    Scorecard3 = 1;
                }
                if (card4 == card6 || card4 == card7)
                {
                    Scorecard4 = 2;
                }
                else
                {
                    Scorecard4 = 1;
                }
                if (card5 == card6 || card5 == card7)
                {
                    Scorecard5 = 2;
                }
                else
                {
                    Scorecard5 = 1;
                }
                // Calls run one after another, so list index j-1 holds pairing j.
                allcombos.Add(await objPokerGameLogic.getbestcards(card1, card2, card3, card4, card5, card6, card7,
                    Scorecard1, Scorecard2, Scorecard3, Scorecard4, Scorecard5));
            }
            return allcombos;

        }
        #endregion
    }
}
