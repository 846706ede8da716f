/*
 * Handles the game table page's popup actions, animates emoji movers and reveals community cards
 * without animation. All_PopupCommand reads the action key from element 0 of its string array and
 * turns it into one or more tab-separated, newline-terminated protocol lines. Those lines go
 * through the table view model's socket client, and credit refreshes go through the app-wide user
 * view model's client. The nested nx class returns emoji movers from seat 6 and seats 7 to 10 to
 * SenderLocation and passes the emoji to the seat's player control. DrawCommunityCards1 sets each
 * blank board slot straight to its card value and records the card on the current hand details.
 */
using DLToolkit.Forms.Controls;
using System.Diagnostics;
using Point = Xamarin.Forms.Point;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.GameTables;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using RoundedBoxView.Forms.Plugin.Abstractions;
using Xamarin.Forms.Shapes;
using Timer = System.Timers.Timer;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage
	{
        #region Private Variables

        #region Structure

        #endregion        

        #endregion

        #region Public Variables
        
        #endregion

        /// <summary>
        /// Dispatches on objCommandParameter[0]; a key that matches no case does nothing. The
        /// element used for the user's value differs by case, so callers must build the array for
        /// the key they send. A missing index or a failing send throws into the outer catch, which
        /// only logs, so no error reaches the caller.
        /// </summary>
        private async Task All_PopupCommand(string[] objCommandParameter)
        {
            try
            {
                // Every case except EXITTABLE, CLOSETABLE and DEPOSIT only writes socket commands
                // or touches controls, and none of them awaits anything.
                switch (objCommandParameter[0])
                {
                    case "ICMACCEPT":
                        // String.Format with no arguments returns the literal unchanged, so this
                        // sends the fixed line "ICMACCEPT\ttrue\n".
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("ICMACCEPT\ttrue\n"));
                        break;
                    case "ICMDECLINED":
                        {
                            // Two protocol lines go out in one Execute call: the decline reply
                            // first, then ICM set to false.
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("ICMDECLINED\tfalse\n" +
                                                                                                    "ICM\tfalse\n"));
                            // Clearing IsReadyToDeal has its own catch, so a failure here is
                            // logged under its own tag and the outer handler is not reached.
                            try
                            {
                                if (slideUp != null)
                                    slideUp.IsReadyToDeal = false;
                            }
                            catch (Exception ex)
                            {
                                ModCommon.TraceLog(string.Format("ERROR ICMDECLINED MESSAGE : {0} STACK STRACE : {1} ", ex.Message, ex.StackTrace));
                            }
                            break;
                        }
                    case "CREDIT":
                        // The null check guards only the reload. The line below still runs through
                        // a different client, App.objMainUserViewModel, so credit info is
                        // requested even when the table client has no SendCommand.
                        if(objGameTablesViewModel.objAsyncSocketClient.SendCommand!=null)
                            objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("RELOADCREDIT\t{0}\t{1}\t{2}\n" +
                                                                                                    "BACK\t{0}\t{2}\n", App.objMainUserViewModel.UserEmail, objCommandParameter[2], objTable.tableid));
                        // Asks the lobby connection for current credit after a reload. For an
                        // amount of 500 at table 12, the table connection first receives
                        // RELOADCREDIT with user, 500 and 12, and then BACK with user and 12.
                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CREDITINFO\n"));
                        break;
                    case "EMOJI":
                        // When the emoticon setting is off, nothing is sent and a translated toast
                        // is shown instead.
                        if (!SettingsImplementationChanges.DisableEmoticons)
                        {
                            // A sender marked ISOWNEMOJI skips the cooldown check and does not
                            // restart the emoji timer.
                            if (objCommandParameter[3] == "ISOWNEMOJI")
                            {
                                if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
                                    objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("EMOJI\t{0}\t{1}\t{2}\n", App.objMainUserViewModel.UserEmail, objCommandParameter[1], objCommandParameter[2]));
                            }
                            else
                            {
                                // Other emoji are rate limited. A send is allowed only after the
                                // view model reports that the emoji timer has ended, and each
                                // allowed send restarts the timer.
                                if (objGameTablesViewModel.IsEmojiTimerEnds)
                                {
                                    if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
                                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("EMOJI\t{0}\t{1}\t{2}\n", App.objMainUserViewModel.UserEmail, objCommandParameter[1], objCommandParameter[2]));
                                    // The cooldown restarts even if SendCommand was null and
                                    // nothing was sent.
                                    objGameTablesViewModel.StartEmojiTimer();
                                }
                                else
                                {
                                    string strMessage = "Please wait...!\nEmoji can not send so frequently";
                                    CustomToast.ShortMessage(strMessage);
                                }
                            }
                        }
                        else
                        {
                            CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgEmoticonsDisable"));
                        }
                        break;
                    case "ADDON":
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute("ADDONCHIPS\tY\n");
                        break;
                    // REBUYBREAK and REBUYBREAK1 send the same line with a count of 1, while
                    // REBUYBREAK2 sends a count of 2.
                    case "REBUYBREAK":
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute("REBUYOK\tY\t1\n");
                        break;
                    case "REBUYBREAK1":
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute("REBUYOK\tY\t1\n");
                        break;
                    case "REBUYBREAK2":
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute("REBUYOK\tY\t2\n");
                        break;
                    case "AUTHORISEPLAYER":
                        // Elements 1 to 3 are passed through in order without checking.
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("AUTHORISEPLAYER\t{0}\t{1}\t{2}\n", objCommandParameter[1], objCommandParameter[2], objCommandParameter[3]));
                        break;
                    case "AUTHORISETABLE":
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("AUTHORISETABLE\t{0}\n", objCommandParameter[1]));
                        break;
                    case "FOLD":
                        // The fold is built from the user's email, the view model's table id and a
                        // constant 0, not from the parameter array. The action buttons, the bet
                        // bar and the pre-play controls are then hidden so no further input is
                        // possible for this hand.
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("FOLD\t{0}\t{1}\t{2}\n", App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid, 0));

                        // Null-conditional calls let this run before the action controls exist.
                        // The empty array only fills the parameter.
                        objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new[] { "" });
                        ShowHideBetBar(false);
                        objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new[] { "" });
                        break;
                    case "CHECK":
                        // Unlike FOLD, CHECK takes both fields from elements 1 and 2 of the
                        // parameter array. It hides the action controls and the bet bar but leaves
                        // the pre-play controls visible.
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CHECK\t{0}\t{1}\n", objCommandParameter[1], objCommandParameter[2]));
                        objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new[] { "" });
                        ShowHideBetBar(false);
                        break;
                    case "AUTOMUCK":
                        objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("AUTOMUCK\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objCommandParameter[1]));
                        break;
                    case "SEATONTABLE":
                        // The order matters: the reservation for the seat value in element 3 is
                        // released first, then the LOGIN for that seat is sent, and then the
                        // auto-blind and auto-muck settings follow for the new seat.
                        try
                        {
                            if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
                            {
                                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("UNRESERVE\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objCommandParameter[3]));
                                // The LOGIN line carries nine fields: the user's email, element 3,
                                // game id, table id, element 2, money type, minimum and maximum
                                // stake, and Min_Limit.
                                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("LOGIN\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\n",
                                                                                                App.objMainUserViewModel.UserEmail,
                                                                                                objCommandParameter[3],
                                                                                                objGameTablesViewModel.GameID,
                                                                                                objGameTablesViewModel.tableid,
                                                                                                objCommandParameter[2],
                                                                                                objGameTablesViewModel.MoneyType,
                                                                                                objGameTablesViewModel.MinStake,
                                                                                                objGameTablesViewModel.MaxStake,
                                                                                                objGameTablesViewModel.Min_Limit));
                                // The AUTOMUCK value comes from the table settings popup's current
                                // AUTOMUCK value as text, so the server gets the user's stored
                                // choice right after seating.
                                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("AUTOPOSTBLINDON\t{0}\n" +
                                                                                                                "AUTOMUCK\t{0}\t{1}\n",
                                                                                                                App.objMainUserViewModel.UserEmail, ObjTableSettingPopup.AUTOMUCK.ToString()));

                            }
                            // Credit info is requested on the lobby connection whether or not the
                            // table connection could send the seating lines.
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CREDITINFO\n"));
                        }
                        catch (Exception ex)
                        {
                            ModCommon.TraceLog($"ERROR CMD SEATONTABLE : {ex.Message} STACK STRACE : {ex.StackTrace} ");
                        }
                        break;
                    case "CLOSECREDITPOPUP":
                        // Releases the reservation only while MySeatNo is below 1, so a seated
                        // player keeps the seat. This case reads element 2 for the UNRESERVE
                        // value, while SEATONTABLE reads element 3.
                        if (objGameTablesViewModel.MySeatNo < 1)
                        {
                            if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
                                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("UNRESERVE\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, objCommandParameter[2]));
                        }
                        break;
                    case "EXITTABLE":
                    // Both keys fall through to the same exit, called with true.
                    case "CLOSETABLE":
                        OnExitTable(true);
                        break;
                    case "DEPOSIT":
                        // Only the topmost modal page is checked. If a CashierHomePage is already
                        // on top, the case breaks so tapping again does not stack a second
                        // cashier. A cashier lower in the stack does not block a new one.
                        if (Navigation.ModalStack.Count != 0)
                        {
                            if (Navigation.ModalStack.Last().GetType() == typeof(Cashier.CashierHomePage))
                            {
                                break;
                            }
                        }
                        // This is the only awaited call in the dispatcher, so the returned task
                        // completes after the cashier page has been pushed.
                        await Navigation.PushModalAsync(new Cashier.CashierHomePage("DEPOSIT"));
                        break;
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers index errors from a short parameter array as well as
                // failures from any send.
                ModCommon.TraceLog(string.Format("ERROR AT All_PopupCommand MESSAGE : {0} STACK STRACE : {1} ", ex.Message, ex.StackTrace));
            }
        }

        #region Public methods

        

		/// <summary>
		/// Runs synchronously because it has no await. The menu is hidden only when it is visible,
		/// and the action control's current sit-out state is passed along.
		/// </summary>
		public async void CloseMenuControl()
		{
            try
            {
                if (PlayerMenuControl.IsVisible)
                {
                    PlayerMenuControl.ShowHideMenuControl(false, ActionControl.IsPlayerSitout);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable - CloseMenuControl" + ex.Message + ex.StackTrace);
            }
        }
        
        #region Method Emoji

        private sealed partial class nx
        {
            /// <summary>
            /// The double argument is ignored. The call starts a 250 ms move of EmojiMover6 to
            /// SenderLocation, and the returned task is not awaited.
            /// </summary>
            internal void TranslateEmojiMover6(double v)
            {
                ViewExtensions.TranslateTo((ebc.dzd.EmojiMover6), SenderLocation.X, SenderLocation.Y, 250);
            }

            /// <summary>
            /// The Task argument is ignored. An Animate with a rate and length of 1 sets Scale from
            /// 0 to 1 almost at once. The mover's image source is then cleared, and the emoji is
            /// forwarded to the player control whose seat number is cmdArray[2].
            /// </summary>
            internal void EmojiMoverAnim7(Task t)
            {
                // The empty catch swallows every exception, for example a cmdArray[2] that
                // Convert.ToInt32 cannot parse. The method then ends silently and the return move
                // does not start.
                try
                {
                    ebc.dzd.EmojiMover7.Animate("EMOJIMOVERANIM77", new Animation((v) => ebc.dzd.EmojiMover7.Scale = v, 0, 1), 1, 1, null, null);//Added For Emoji Animation Scale
                    ebc.dzd.objGameTablesViewModel.EmojiMoverSrc7 = GameTableCard.BLANKIMAGE;
                    ebc.dzd.objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(ebc.cmdArray[2]), "EMOJI", ebc.cmdArray);

                    // Each tick of this 1 ms animation starts another 250 ms TranslateTo toward
                    // SenderLocation. Separate animation names per mover keep one mover's
                    // animations from replacing another's.
                    ebc.dzd.EmojiMover7.Animate("EMOJIMOVERTRANLATERE7",
                        new Animation((v) => ViewExtensions.TranslateTo((ebc.dzd.EmojiMover7), SenderLocation.X, SenderLocation.Y, 250), 0, 1), 1, 1, null, null);
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Same steps as EmojiMoverAnim7, applied to EmojiMover8 and EmojiMoverSrc8 under their
            /// own animation names.
            /// </summary>
            internal void EmojiMoverAnim8(Task t)
            {
                try
                {
                    ebc.dzd.EmojiMover8.Animate("EMOJIMOVERANIM88", new Animation((v) => ebc.dzd.EmojiMover8.Scale = v, 0, 1), 1, 1, null, null);//Added For Emoji Animation Scale
                    ebc.dzd.objGameTablesViewModel.EmojiMoverSrc8 = GameTableCard.BLANKIMAGE;
                    ebc.dzd.objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(ebc.cmdArray[2]), "EMOJI", ebc.cmdArray);

                    ebc.dzd.EmojiMover8.Animate("EMOJIMOVERTRANLATERE8",
                        new Animation((v) => ViewExtensions.TranslateTo((ebc.dzd.EmojiMover8), SenderLocation.X, SenderLocation.Y, 250), 0, 1), 1, 1, null, null);
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Same steps as EmojiMoverAnim7, applied to EmojiMover9 and EmojiMoverSrc9.
            /// </summary>
            internal void EmojiMoverAnim9(Task t)
            {
                try
                {
                    ebc.dzd.EmojiMover9.Animate("EMOJIMOVERANIM99", new Animation((v) => ebc.dzd.EmojiMover9.Scale = v, 0, 1), 1, 1, null, null);//Added For Emoji Animation Scale
                    ebc.dzd.objGameTablesViewModel.EmojiMoverSrc9 = GameTableCard.BLANKIMAGE;
                    ebc.dzd.objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(ebc.cmdArray[2]), "EMOJI", ebc.cmdArray);

                    ebc.dzd.EmojiMover9.Animate("EMOJIMOVERTRANLATERE9",
                        new Animation((v) => ViewExtensions.TranslateTo((ebc.dzd.EmojiMover9), SenderLocation.X, SenderLocation.Y, 250), 0, 1), 1, 1, null, null);
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// Same steps as EmojiMoverAnim7, applied to EmojiMover10 and EmojiMoverSrc10.
            /// </summary>
            internal void EmojiMoverAnim10(Task t)
            {
                try
                {
                    ebc.dzd.EmojiMover10.Animate("EMOJIMOVERANIM1110", new Animation((v) => ebc.dzd.EmojiMover10.Scale = v, 0, 1), 1, 1, null, null);//Added For Emoji Animation Scale
                    ebc.dzd.objGameTablesViewModel.EmojiMoverSrc10 = GameTableCard.BLANKIMAGE;
                    ebc.dzd.objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(ebc.cmdArray[2]), "EMOJI", ebc.cmdArray);

                    ebc.dzd.EmojiMover10.Animate("EMOJIMOVERTRANLATERE110",
                        new Animation((v) => ViewExtensions.TranslateTo((ebc.dzd.EmojiMover10), SenderLocation.X, SenderLocation.Y, 250), 0, 1), 1, 1, null, null);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// A slot is revealed only if it still shows the blank image, isRoundCommand is false, its
        /// card is not -1 and its animation is not running. The slots are checked one by one, so a
        /// call can open some slots and skip others. Runs synchronously despite being async.
        /// </summary>
        private async Task DrawCommunityCards1(int card1, int card2, int card3, int card4, int card5)
        {
            try
            {
                // Example: with all slots blank, a call with 10, 20, 30, -1 and -1 opens slots 1
                // to 3 and sets OpenCardGroup1. A later call with 10, 20, 30, 40 and -1 skips the
                // three slots that are no longer blank, opens slot 4 and sets OpenCardGroup2.
                if (TableCard1.CardSource == GameTableCard.BLANKIMAGE && !isRoundCommand)
                {
                    if (card1 != -1)
                    {
                        // The running check uses the TableCard01 control under the key TABLECARD1,
                        // while the value is set on TableCard1. A slot whose reveal animation is
                        // running is left to that animation.
                        if (!TableCard01.AnimationIsRunning("TABLECARD1"))
                        {
                            TableCard1.SetCardValue(GameCardValues.CLEARIMAGE); //in case if user quickly opened without animation
                            TableCard1.SetCardValue(card1.ToString());
                            // Only the first slot clears IsPreFlopTable. The flag stays set until
                            // a card appears in slot 1.
                            objGameTablesViewModel.IsPreFlopTable = false;
                            OpenCardGroup1 = true;
                            if (CurrentHandDeatials != null)
                                CurrentHandDeatials.OpenCard1 = ModCommon.GetDeckCard(card1);
                        }
                    }
                }
                // Slots 2 and 3 follow the same rule as slot 1 and also set OpenCardGroup1.
                if (TableCard2.CardSource == GameTableCard.BLANKIMAGE && !isRoundCommand)
                {
                    if (card2 != -1)
                    {
                        if (!TableCard02.AnimationIsRunning("TABLECARD2"))
                        {
                            TableCard2.SetCardValue(GameCardValues.CLEARIMAGE); //in case if user quickly opened without animation
                            TableCard2.SetCardValue(card2.ToString());
                            OpenCardGroup1 = true;
                            if (CurrentHandDeatials != null)
                                CurrentHandDeatials.OpenCard2 = ModCommon.GetDeckCard(card2);
                        }
                    }
                }
                if (TableCard3.CardSource == GameTableCard.BLANKIMAGE && !isRoundCommand)
                {
                    if (card3 != -1)
                    {
                        if (!TableCard03.AnimationIsRunning("TABLECARD3"))
                        {
                            TableCard3.SetCardValue(GameCardValues.CLEARIMAGE); //in case if user quickly opened without animation
                            TableCard3.SetCardValue(card3.ToString());
                            OpenCardGroup1 = true;
                            if (CurrentHandDeatials != null)
                                CurrentHandDeatials.OpenCard3 = ModCommon.GetDeckCard(card3);
                        }
                    }
                }
                // Slot 4 sets OpenCardGroup2 instead of OpenCardGroup1.
                if (TableCard4.CardSource == GameTableCard.BLANKIMAGE && !isRoundCommand)
                {
                    if (card4 != -1)
                    {
                        if (!TableCard04.AnimationIsRunning("TABLECARD4"))
                        {
                            TableCard4.SetCardValue(GameCardValues.CLEARIMAGE); //in case if user quickly opened without animation
                            TableCard4.SetCardValue(card4.ToString());
                            OpenCardGroup2 = true;
                            if (CurrentHandDeatials != null)
                                CurrentHandDeatials.OpenCard4 = ModCommon.GetDeckCard(card4);
                        }
                    }
                }
                // Opening slot 5 clears both group flags, whatever slots 1 to 4 set earlier in the
                // same call.
                if (TableCard5.CardSource == GameTableCard.BLANKIMAGE && !isRoundCommand)
                {
                    if (card5 != -1)
                    {
                        if (!TableCard05.AnimationIsRunning("TABLECARD5"))
                        {
                            TableCard5.SetCardValue(GameCardValues.CLEARIMAGE); //in case if user quickly opened without animation
                            TableCard5.SetCardValue(card5.ToString());
                            OpenCardGroup1 = false;
                            OpenCardGroup2 = false;
                            // Each opened slot is recorded on CurrentHandDeatials through
                            // GetDeckCard. When CurrentHandDeatials is null, the card is shown but
                            // not recorded.
                            if (CurrentHandDeatials != null)
                                CurrentHandDeatials.OpenCard5 = ModCommon.GetDeckCard(card5);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and swallows any failure. Slots opened before the failure keep their new
                // values.
                ModCommon.TraceLog("Error DrawCommunityCards1 " + ex.Message + ex.StackTrace);
            }
        }
        #region private methods

        #endregion
    }
}
