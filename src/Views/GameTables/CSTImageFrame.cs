using System;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// One card on the table: shows a deck card by its number (0–51) in the chosen deck, nothing
    /// (GameCardValues.CLEARIMAGE) or a highlight frame over the card (HIGHLIGHTIMAGE). It rests
    /// at DefaultX/DefaultY from the cell's centre.
    /// </summary>
    public class CSTImageFrame : Grid
    {
        readonly Image card = new Image { Aspect = Aspect.Fill };
        readonly Image highlight = new Image { Aspect = Aspect.Fill, IsVisible = false, Source = GameTableCard.HIGHTLIGHT };
        double _DefaultX, _DefaultY;

        public CSTImageFrame()
        {
            Children.Add(card);
            Children.Add(highlight);
            SetCardValue(GameCardValues.CLEARIMAGE);
        }

        /// <summary>The image now shown (GameTableCard.BLANKIMAGE when no card).</summary>
        public string CardSource { get; private set; }
        /// <summary>The card number now shown, "" when none.</summary>
        public string CardValue { get; private set; } = "";

        public double DefaultX { get => _DefaultX; set { _DefaultX = value; TranslationX = value; } }
        public double DefaultY { get => _DefaultY; set { _DefaultY = value; TranslationY = value; } }

        /// <summary>A card number, CLEARIMAGE, HIGHLIGHTIMAGE, or "CHANGETHEME" to redraw the card in the deck now chosen.</summary>
        public void SetCardValue(string value)
        {
            try
            {
                switch (value)
                {
                    case GameCardValues.CLEARIMAGE:
                        CardValue = "";
                        ShowImage(GameTableCard.BLANKIMAGE);
                        highlight.IsVisible = false;
                        break;
                    case GameCardValues.HIGHLIGHTIMAGE:
                        highlight.IsVisible = CardValue != "";
                        break;
                    case "CHANGETHEME":
                        if (CardValue != "") ShowImage(ModCommon.GetDeckCard(Convert.ToInt32(CardValue)));
                        break;
                    default:
                        int number = Convert.ToInt32(value);
                        CardValue = number < 0 ? "" : number.ToString();
                        ShowImage(ModCommon.GetDeckCard(number));
                        highlight.IsVisible = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTImageFrame-SetCardValue " + ex.Message);
            }
        }

        /// <summary>A board card: shown the same way, and brought to its resting place.</summary>
        public void SetTableCardValue(string value)
        {
            SetCardValue(value);
            TranslationX = DefaultX;
            TranslationY = DefaultY;
        }

        void ShowImage(string source)
        {
            CardSource = source;
            card.Source = source;
            Opacity = source == GameTableCard.BLANKIMAGE ? 0 : 1;
        }
    }
}
