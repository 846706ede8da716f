/*
 * Drives the table's per-hand visuals: seat and pot chip amounts, the level, break and
 * tournament-start countdown text, resetting the table between hands, and the deal and return
 * animations for the community cards. Seat chips are written straight into the PlayerChip1 to
 * PlayerChip10 controls. The countdown handlers decrement the shared levelChangeCounter or
 * tourneyCounter once per tick, format the remaining seconds through convertToHHMMSS and
 * doubleDigitFormat, and write the result to the view model's LevelTime. There are two clear
 * paths: an immediate reset, and an animated one that sets IsClearTableWithAnimation, which makes
 * the immediate reset return without doing anything while that flag is true. Every method except
 * OnClearTableAction catches its own exceptions and writes them to ModCommon.TraceLog rather than
 * rethrowing.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Timers;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.Models;
using BriteNo.Views.GameTables;
using Xamarin.Essentials;
using BriteNo.Helpers;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage
    {
        #region Public Action events

        /// <summary>
        /// Sets the player chips.
        /// </summary>
        /// <param name="seatNo"></param>
        /// <param name="ChipValue"></param>
        private void OnSetPlayerChipsAction(int seatNo, double ChipValue)
        {
            try
            {
                // Seats are numbered 1 to 10 and map one-to-one onto the ten PlayerChip controls;
                // any other seat number, including 0 or a negative value, matches no case and is
                // ignored without logging.
                switch (seatNo)
                {
                    case (1):
                        PlayerChip1.PlayerChipValue = ChipValue;
                        break;
                    case (2):
                        PlayerChip2.PlayerChipValue = ChipValue;
                        break;
                    case (3):
                        PlayerChip3.PlayerChipValue = ChipValue;
                        break;
                    case (4):
                        PlayerChip4.PlayerChipValue = ChipValue;
                        break;
                    case (5):
                        PlayerChip5.PlayerChipValue = ChipValue;
                        break;
                    case (6):
                        PlayerChip6.PlayerChipValue = ChipValue;
                        break;
                    case (7):
                        PlayerChip7.PlayerChipValue = ChipValue;
                        break;
                    case (8):
                        PlayerChip8.PlayerChipValue = ChipValue;
                        break;
                    case (9):
                        PlayerChip9.PlayerChipValue = ChipValue;
                        break;
                    case (10):
                        PlayerChip10.PlayerChipValue = ChipValue;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures such as a chip control's setter throwing are logged and swallowed, so
                // the caller never sees an exception from this method.
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetPlayerChipsAction " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Convert To HHMMSS
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        string convertToHHMMSS(double seconds)
        {
            try
            {
                // Splits a second count into clock parts, for example 3725 gives sec_num 5,
                // minutes floor(125 / 60) = 2 and hours floor(3725 / 3600) = 1, which produces
                // "01:02:05"; 65 gives 5, 1 and 0, which produces "01:05".
                double sec_num = seconds % 60;
                double minutes = Math.Floor((seconds % 3600) / 60);
                double hours = Math.Floor(seconds / 3600);

                // The hours part and its colon are left out when hours is zero, so anything under
                // one hour is shown as MM:SS. Minutes and seconds are always shown, so 0 seconds
                // formats as "00:00".
                string hours_str = (hours == 0 ? "" : doubleDigitFormat(hours) + ":");
                string minutes_str = doubleDigitFormat(minutes) + ":";
                string seconds_str = doubleDigitFormat(sec_num);

                string timestring = hours_str + minutes_str + seconds_str;
                return timestring;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  convertToHHMMSS " + ex.Message.ToString() + ex.StackTrace);
                // On any failure the caller gets the string "0" instead of a formatted time.
                return "0";
            }
        }

        /// <summary>
        /// Converts double to Double Digit Format
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string doubleDigitFormat(double num)
        {
            try
            {
                // Pads a single-digit value with a leading zero, so 7 becomes "07" and 12 stays
                // "12". The value goes through double.ToString, so a whole-number input prints
                // with no decimal part.
                if (num < 10)
                    return "0" + num.ToString();
                else
                    return num.ToString();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  doubleDigitFormat " + ex.Message.ToString() + ex.StackTrace);
                return num.ToString();
            }
        }

        /// <summary>
        /// Updates the level time countdown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(Object sender, ElapsedEventArgs e)
        {
            try
            {
                // The handler's signature matches System.Timers.Timer.Elapsed, and
                // levelChangeCounter holds the remaining seconds of the level. Once the counter is
                // at or below zero, the translated text for the key lblLavelChangeHand is shown on
                // every tick and the counter is no longer changed.
                if (levelChangeCounter <= 0)
                {
                    objGameTablesViewModel.LevelTime = App.translateExtension.TranslateTextValue("lblLavelChangeHand");
                }
                else
                {
                    // The counter is decremented before it is formatted, so the text shows the
                    // value after this tick: a counter of 3 becomes 2 and displays as "00:02"
                    // after the translated lblLavelTime prefix.
                    levelChangeCounter--;
                    objGameTablesViewModel.LevelTime = App.translateExtension.TranslateTextValue("lblLavelTime") + convertToHHMMSS(Convert.ToDouble(levelChangeCounter));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer OnTimedEvent2 " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the OnTourneyBreak.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTourneyBreak(Object sender, ElapsedEventArgs e)
        {
            try
            {
                // tourneyCounter counts down the remaining seconds of the break. At or below zero
                // the LevelTime text is cleared on each tick instead of being counted further.
                if (tourneyCounter <= 0)
                {
                    objGameTablesViewModel.LevelTime = "";
                }
                else
                {
                    tourneyCounter--;
                    objGameTablesViewModel.LevelTime = "Tournament resumes in: " + convertToHHMMSS(Convert.ToDouble(tourneyCounter));
                    // When the decremented counter reaches 0, the formatted text is exactly
                    // "Tournament resumes in: 00:00", because the hours part is dropped. In that
                    // case the text is blanked, levelChangeTimer is stopped if it exists, and the
                    // field is set to null.
                    if (objGameTablesViewModel.LevelTime == "Tournament resumes in: 00:00")
                    {
                        objGameTablesViewModel.LevelTime = "";
                        if (levelChangeTimer != null)
                            levelChangeTimer.Stop();
                        levelChangeTimer = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnTourneyBreak " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets the OnTourneyStart.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTourneyStart(Object sender, ElapsedEventArgs e)
        {
            try
            {
                // Shares levelChangeCounter with OnTimedEvent; here the counter is a countdown to
                // the tournament start. At or below zero the text is cleared instead of counted.
                if (levelChangeCounter <= 0)
                {
                    objGameTablesViewModel.LevelTime = "";
                }
                else
                {
                    levelChangeCounter--;
                    // As in OnTimedEvent, the value is decremented first, so a counter of 61 shows
                    // "Tournament starting in 01:00".
                    objGameTablesViewModel.LevelTime = "Tournament starting in " + convertToHHMMSS(Convert.ToDouble(levelChangeCounter));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnTourneyStart " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Clears the table.
        /// </summary>
        private void OnClearTableAction()
        {
            // Tells the player controls to clear their details through seat 0 with the
            // CLEARDETAILS command. The single argument is "1" when the local user holds a seat
            // (MySeatNo above 0) and "0" otherwise. Nothing is sent when objBaseGameTable is null,
            // and this method has no exception handler.
            if (objGameTablesViewModel.MySeatNo > 0)
            {
                objBaseGameTable?.NotifyPlayerControl(0, "CLEARDETAILS", new string[] { "1" });
            }
            else
            {
                objBaseGameTable?.NotifyPlayerControl(0, "CLEARDETAILS", new string[] { "0" });
            }
        }

        /// <summary>
        /// Sets the clear table.
        /// </summary>
        private void OnSetClearTableAction()
        {
            try
            {
                // OnSetClearTableActionWithAnimation sets this flag to true, and here it is set
                // back to false only in that method's catch block. While the flag is true this
                // method returns before resetting anything.
                if (objGameTablesViewModel.IsClearTableWithAnimation)
                    return;
                // Zeroes the bet chips in front of all ten seats, then the pot value, and hides
                // the chip layer.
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
                objGameTablesViewModel.PotValue = 0;
                objGameTablesViewModel.IsPlayerChipsVisible = false;
                // Forces the table back to its pre-flop state for the next hand; the check avoids
                // writing the property when it already holds true.
                if (!objGameTablesViewModel.IsPreFlopTable)
                {
                    objGameTablesViewModel.IsPreFlopTable = true;
                }
                MainPot.PlayerChipValue = 0;
                // Clears the pending action buttons and all side-pot bookkeeping. splitPotList may
                // be null, so it is cleared only if it exists, while SplitPotCount is reset either
                // way.
                ActionButtons = string.Empty;
                moveSidePotArray.Clear();
                sidePotArray.Clear();
                splitPotList?.Clear(); SplitPotCount = 0;
                // Zeroes the nine side-pot chip displays that sit beside MainPot.
                SidePot1.PlayerChipValue = 0;
                SidePot2.PlayerChipValue = 0;
                SidePot3.PlayerChipValue = 0;
                SidePot4.PlayerChipValue = 0;
                SidePot5.PlayerChipValue = 0;
                SidePot6.PlayerChipValue = 0;
                SidePot7.PlayerChipValue = 0;
                SidePot8.PlayerChipValue = 0;
                SidePot9.PlayerChipValue = 0;

                // Blanks the five community cards at once with no animation. The second row of
                // five run-it-twice cards is cleared only when IsRITTable is true.
                TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                if (IsRITTable)
                {
                    TableRITCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableRITCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableRITCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableRITCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                }
                // Sent last, after all chips and cards are reset, so the player controls also hide
                // their cards as part of the same clear.
                objBaseGameTable?.NotifyPlayerControl(0, "HIDECARDS", new string[] { "HIDECARDS" });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetClearTableAction" + ex.Message.ToString() + ex.StackTrace);
            }
        }
        /// <summary>
        /// Sets the clear table with animation.
        /// </summary>
        private void OnSetClearTableActionWithAnimation()
        {
            try
            {

                // Setting the flag first makes any OnSetClearTableAction call from here on return
                // early, so it cannot reset cards that this method is still animating. On success
                // the flag stays true when this method returns.
                objGameTablesViewModel.IsClearTableWithAnimation = true;
                // The chip, pot and side-pot reset matches OnSetClearTableAction and happens at
                // once; only the community cards are animated.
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
                objGameTablesViewModel.PotValue = 0;
                objGameTablesViewModel.IsPlayerChipsVisible = false;
                if (!objGameTablesViewModel.IsPreFlopTable)
                {
                    objGameTablesViewModel.IsPreFlopTable = true;
                }
                MainPot.PlayerChipValue = 0;
                ActionButtons = string.Empty;
                moveSidePotArray.Clear();
                sidePotArray.Clear();
                splitPotList?.Clear(); SplitPotCount = 0;
                SidePot1.PlayerChipValue = 0; SidePot2.PlayerChipValue = 0; SidePot3.PlayerChipValue = 0;
                SidePot4.PlayerChipValue = 0; SidePot5.PlayerChipValue = 0; SidePot6.PlayerChipValue = 0;
                SidePot7.PlayerChipValue = 0; SidePot8.PlayerChipValue = 0; SidePot9.PlayerChipValue = 0;

                // Each Add call places a child animation on a slice of the whole run, given as
                // fractions from 0 to 1 of the 500 ms committed length. 0.01 to 0.03 is roughly
                // the 5 to 15 ms window, and 0.095 to 1.00 is about 47 to 500 ms.
                Animation scaleUpDown = new Animation();
                // For each card, the scale first pops up to 1.20 in the opening slice. Then, over
                // almost the full run, the card slides from its current translation to the
                // translation of its matching TableCard0N element and shrinks to 0.7. Every start
                // value is read when the Animation object is built, not when it runs.
                scaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableCard1.Scale = v1, TableCard1.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard1.TranslationX = v1, TableCard1.TranslationX, TableCard01.TranslationX, easing: Easing.SpringIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard1.TranslationY = v1, TableCard1.TranslationY, TableCard01.TranslationY, easing: Easing.SpringIn));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard1.Scale = v1, TableCard1.Scale, 0.7, easing: Easing.CubicIn));
                scaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableCard2.Scale = v1, TableCard2.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard2.TranslationX = v1, TableCard2.TranslationX, TableCard02.TranslationX, easing: Easing.SpringIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard2.TranslationY = v1, TableCard2.TranslationY, TableCard02.TranslationY, easing: Easing.SpringIn));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard2.Scale = v1, TableCard2.Scale, 0.7, easing: Easing.CubicIn));
                scaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableCard3.Scale = v1, TableCard3.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard3.TranslationX = v1, TableCard3.TranslationX, TableCard03.TranslationX, easing: Easing.SpringIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard3.TranslationY = v1, TableCard3.TranslationY, TableCard03.TranslationY, easing: Easing.SpringIn));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard3.Scale = v1, TableCard3.Scale, 0.7, easing: Easing.CubicIn));
                scaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableCard4.Scale = v1, TableCard4.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard4.TranslationX = v1, TableCard4.TranslationX, TableCard04.TranslationX, easing: Easing.SpringIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard4.TranslationY = v1, TableCard4.TranslationY, TableCard04.TranslationY, easing: Easing.SpringIn));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard4.Scale = v1, TableCard4.Scale, 0.7, easing: Easing.CubicIn));

                scaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableCard5.Scale = v1, TableCard5.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard5.TranslationX = v1, TableCard5.TranslationX, TableCard05.TranslationX, easing: Easing.SpringIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard5.TranslationY = v1, TableCard5.TranslationY, TableCard05.TranslationY, easing: Easing.SpringIn));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard5.Scale = v1, TableCard5.Scale, 0.7, easing: Easing.CubicIn));
                // The deal sound plays only when the first community card does not show the blank
                // image. Any exception from the sound call is swallowed here, so a sound failure
                // cannot stop the clear animation from being committed.
                try
                {
                    if (TableCard1.CardSource != GameTableCard.BLANKIMAGE)
                        PlayGameTableSound("DealCCard");
                }
                catch (Exception exSound)
                {
                }
                // Commit runs the whole set on TableCard1 under the handle DEALANIMRETURN, ticking
                // every 16 ms for 500 ms with linear overall easing. Committing under the same
                // name on the same owner replaces a running animation of that name, which
                // DrawCommunityCards also uses. The card images are blanked in the finished
                // callback, so they stay visible while they move.
                scaleUpDown.Commit(TableCard1, "DEALANIMRETURN", 16, Convert.ToUInt32(500), Easing.Linear, (v, c) =>
                {
                    TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                    TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                });
                // Run-it-twice tables animate their second row the same way, toward the same
                // TableCard0N targets as the main row, in a separate animation owned by
                // TableRITCard1 under the same name.
                if (IsRITTable)
                {
                    Animation RITscaleUpDown = new Animation();
                    RITscaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableRITCard1.Scale = v1, TableRITCard1.Scale, 1.20, easing: Easing.BounceOut));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard1.TranslationX = v1, TableRITCard1.TranslationX, TableCard01.TranslationX, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard1.TranslationY = v1, TableRITCard1.TranslationY, TableCard01.TranslationY, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableRITCard1.Scale = v1, TableRITCard1.Scale, 0.7, easing: Easing.CubicIn));
                    RITscaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableRITCard2.Scale = v1, TableRITCard2.Scale, 1.20, easing: Easing.BounceOut));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard2.TranslationX = v1, TableRITCard2.TranslationX, TableCard02.TranslationX, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard2.TranslationY = v1, TableRITCard2.TranslationY, TableCard02.TranslationY, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableRITCard2.Scale = v1, TableRITCard2.Scale, 0.7, easing: Easing.CubicIn));
                    RITscaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableRITCard3.Scale = v1, TableRITCard3.Scale, 1.20, easing: Easing.BounceOut));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard3.TranslationX = v1, TableRITCard3.TranslationX, TableCard03.TranslationX, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard3.TranslationY = v1, TableRITCard3.TranslationY, TableCard03.TranslationY, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableRITCard3.Scale = v1, TableRITCard3.Scale, 0.7, easing: Easing.CubicIn));
                    RITscaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableRITCard4.Scale = v1, TableRITCard4.Scale, 1.20, easing: Easing.BounceOut));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard4.TranslationX = v1, TableRITCard4.TranslationX, TableCard04.TranslationX, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard4.TranslationY = v1, TableRITCard4.TranslationY, TableCard04.TranslationY, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableRITCard4.Scale = v1, TableRITCard4.Scale, 0.7, easing: Easing.CubicIn));

                    RITscaleUpDown.Add(0.01, 0.03, new Animation(v1 => TableRITCard5.Scale = v1, TableRITCard5.Scale, 1.20, easing: Easing.BounceOut));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard5.TranslationX = v1, TableRITCard5.TranslationX, TableCard05.TranslationX, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableRITCard5.TranslationY = v1, TableRITCard5.TranslationY, TableCard05.TranslationY, easing: Easing.SpringIn));
                    RITscaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableRITCard5.Scale = v1, TableRITCard5.Scale, 0.7, easing: Easing.CubicIn));
                    try
                    {
                        // As with the main row, the sound depends only on the first run-it-twice
                        // card not showing the blank image, and sound exceptions are ignored.
                        if (TableRITCard1.CardSource != GameTableCard.BLANKIMAGE)
                            PlayGameTableSound("DealCCard");
                    }
                    catch (Exception exSound)
                    {
                    }
                    RITscaleUpDown.Commit(TableRITCard1, "DEALANIMRETURN", 16, Convert.ToUInt32(500), Easing.Linear, (v, c) =>
                    {
                        TableRITCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableRITCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableRITCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                        TableRITCard5.SetCardValue(GameCardValues.CLEARIMAGE);
                    });
                }
                // Commit returns at once, so this command is sent while the cards are still
                // animating, not after they have been blanked.
                objBaseGameTable?.NotifyPlayerControl(0, "HIDECARDS", new string[] { "HIDECARDS" });
            }
            catch (Exception ex)
            {
                // A failure anywhere above sets the flag back to false, so OnSetClearTableAction
                // works again after a failed animated clear. On success the flag is left true
                // here.
                objGameTablesViewModel.IsClearTableWithAnimation = false;
                ModCommon.TraceLog("Error GameTableHandVisualizer -  OnSetClearTableAction" + ex.Message.ToString() + ex.StackTrace);
            }
        }

        #endregion

        #region UI Actions Integration

        #region =Private Helper Methods=

        /// <summary>
        /// Draws the community cards.
        /// </summary>
        /// <param name="card1">The card1.</param>
        /// <param name="card2">The card2.</param>
        /// <param name="card3">The card3.</param>
        /// <param name="card4">The card4.</param>
        /// <param name="card5">The card5.</param>
        /// <returns></returns>
        private async Task DrawCommunityCards(int card1, int card2, int card3, int card4, int card5)
        {
            try
            {
                // Blanks all five cards before the animation is built. The card1 to card5
                // arguments are not read in this body.
                TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);

                // This runs in the reverse direction of the clear animation: each card starts at
                // its TableCard0N translation and moves to the translation it held when this
                // method was called. Its scale pops to 1.20 early, then runs from 0.7 back to its
                // captured scale.
                Animation scaleUpDown = new Animation();
                scaleUpDown.Add(0.01, 0.05, new Animation(v1 => TableCard1.Scale = v1, TableCard1.Scale, 1.20, easing: Easing.BounceOut));
                // The X slide uses BounceIn and the Y slide uses SpringOut, so the two axes follow
                // different curves toward the same end point.
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard1.TranslationX = v1, TableCard01.TranslationX, TableCard1.TranslationX, easing: Easing.BounceIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard1.TranslationY = v1, TableCard01.TranslationY, TableCard1.TranslationY, easing: Easing.SpringOut));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard1.Scale = v1, 0.7, TableCard1.Scale, easing: Easing.CubicIn));


                scaleUpDown.Add(0.01, 0.05, new Animation(v1 => TableCard2.Scale = v1, TableCard2.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard2.TranslationX = v1, TableCard02.TranslationX, TableCard2.TranslationX, easing: Easing.BounceIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard2.TranslationY = v1, TableCard02.TranslationY, TableCard2.TranslationY, easing: Easing.SpringOut));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard2.Scale = v1, 0.7, TableCard2.Scale, easing: Easing.CubicIn));

                scaleUpDown.Add(0.01, 0.05, new Animation(v1 => TableCard3.Scale = v1, TableCard3.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard3.TranslationX = v1, TableCard03.TranslationX, TableCard3.TranslationX, easing: Easing.BounceIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard3.TranslationY = v1, TableCard03.TranslationY, TableCard3.TranslationY, easing: Easing.SpringOut));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard3.Scale = v1, 0.7, TableCard3.Scale, easing: Easing.CubicIn));

                scaleUpDown.Add(0.01, 0.05, new Animation(v1 => TableCard4.Scale = v1, TableCard4.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard4.TranslationX = v1, TableCard04.TranslationX, TableCard4.TranslationX, easing: Easing.BounceIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard4.TranslationY = v1, TableCard04.TranslationY, TableCard4.TranslationY, easing: Easing.SpringOut));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard4.Scale = v1, 0.7, TableCard4.Scale, easing: Easing.CubicIn));


                scaleUpDown.Add(0.01, 0.05, new Animation(v1 => TableCard5.Scale = v1, TableCard5.Scale, 1.20, easing: Easing.BounceOut));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard5.TranslationX = v1, TableCard05.TranslationX, TableCard5.TranslationX, easing: Easing.BounceIn));
                scaleUpDown.Add(0.01, 1.00, new Animation(v1 => TableCard5.TranslationY = v1, TableCard05.TranslationY, TableCard5.TranslationY, easing: Easing.SpringOut));
                scaleUpDown.Add(0.095, 1.00, new Animation(v1 => TableCard5.Scale = v1, 0.7, TableCard5.Scale, easing: Easing.CubicIn));
                // The sound and artwork choices depend on the sound preference, which defaults to
                // false. With sounds enabled, the deal sound plays if card 1 is not blank and
                // isDrawArts becomes false. With sounds disabled, no sound plays and isDrawArts
                // stays true.
                bool isDrawArts = true;
                if (PreferenceHelper.GetValue(PreferenceConstants.KEY_ENABLESOUNDS, false) == true)
                {
                    if (TableCard1.CardSource != GameTableCard.BLANKIMAGE) //Added for Dynamic CardDeck
                        PlayGameTableSound("DealCCard");
                    isDrawArts = false;
                }
                // The FLOP artwork is drawn only when IsArtworkFrameDelete is false and sounds are
                // disabled. With sounds on, the artwork is skipped even if the frame still exists.
                if (!IsArtworkFrameDelete)
                {
                    if (isDrawArts)
                        DrawArtwork("FLOP");
                }
                // Uses the same owner and handle name as the animated clear, so a deal started
                // while the return animation is still running replaces it.
                scaleUpDown.Commit(TableCard1, "DEALANIMRETURN", 16, Convert.ToUInt32(500), Easing.Linear);
                // Commit does not wait for the animation, so the 500 ms delay, equal to the
                // committed length, lets awaiting callers resume roughly when the cards reach
                // their places.
                await Task.Delay(500);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer  - DrawCommunityCards " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        #endregion

        #region Rabbit Hunt

        #endregion
        #endregion
        #region Custom credits
        /// <summary>
        /// Called when [open custom credit popup].
        /// </summary>
        private async Task OnOpenCustomCreditPopup()
        {
            try
            {
                // Builds the credits popup around the current BuyInPot value and pushes it onto
                // the Rg.Plugins.Popup stack with animation enabled. If the constructor or the
                // push throws, only the exception message is logged, without the stack trace, and
                // no popup is shown.
                var ccInformationsPopup = new CustomCreditsPopup(BuyInPot);
                await Navigation.PushPopupAsync(ccInformationsPopup, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer - OnOpenCustomCreditPopup " + ex.Message);
            }
        }
        #endregion
    }
}
