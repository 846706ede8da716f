/*
 * Drains queued game-table messages from the server and turns each into view-model state changes,
 * toasts or events for the table view. ProcessAllCommands dequeues tab-separated strings from
 * MessageQueue, splits them into fields and switches on the first field. Most commands are
 * forwarded unchanged to UpdateGameTableAllCommands with seat 0, or to
 * UpdateGameTablePlayerCommands with a seat number read from a field. The rest update shared
 * fields such as MySeatNo, SessionID, SeatNoForReserve and the blinds, or send a follow-up request
 * through a socket. Draining stops when the queue is empty or IsAnimating is true, and the finally
 * block clears isrunning whichever way the method ends.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using Xamarin.Forms;

namespace BriteNo.ViewModels.GameTables
{
    public partial class GameTablesViewModel : Table
    {
        /// <summary>
        /// Runs synchronously and handles messages one after another in queue order. A message that
        /// throws is logged and skipped, and the loop moves on to the next one. It returns an
        /// already completed task, so a caller that awaits it does not wait for the delayed
        /// ADDONCHIPS and REBUYBREAK work.
        /// </summary>
        public Task ProcessAllCommands()
        {
            // This outer try catches anything thrown outside the per-command try, such as a
            // failure in the loop condition. Such an exception ends draining for this call and
            // leaves any remaining messages in the queue.
            try
            {
                // IsAnimating is read again before every dequeue. When it is true the loop stops
                // and leaves the remaining messages queued, so a later call can continue in the
                // same order.
                while (MessageQueue.Count != 0 
                    && !IsAnimating)
                {
                    // FullCommand is empty when TryDequeue is skipped (a null queue) or finds the
                    // queue already emptied by another drain. An empty string splits into one empty
                    // field, which matches no case and leaves nothing behind.
                    string FullCommand = string.Empty;
                    if (MessageQueue != null)
                    MessageQueue.TryDequeue(out FullCommand);
                    // Fields are tab-separated and cmd[0] is the command name. For example,
                    // "SESSION\t123" gives ["SESSION","123"]. Split always returns at least one
                    // element, so cmd[0] is always present, but every higher index a case reads
                    // depends on what the server sent.
                    string[] cmd = (FullCommand ?? string.Empty).Split('\t').ToArray();
                    // Kept in a field so the outer catch, where cmd is out of scope, can still log
                    // which command was being handled.
                    CaptureCommand = cmd[0];
                    Console.WriteLine("GAME COMMAND ->" + FullCommand);
                    // Set to true for every message. Only the OK case sets it back to false, and
                    // it does so before calling SetPlayerSeatControlAction.
                    ismoveDealer = true;
                    // Missing fields (IndexOutOfRangeException) and non-numeric fields
                    // (FormatException from Convert) in any case end up here. The message is
                    // dropped and the while loop continues with the next one.
                    try
                    {
                        // Command names are compared exactly and are case-sensitive. The switch
                        // has no default branch, so an unknown command name changes nothing except
                        // CaptureCommand and ismoveDealer.
                        switch (cmd[0])
                        {
                            case "BOMBPOT":
                                // Only ever sets the flag to true; nothing in this method sets it
                                // back to false.
                                IsVisibleBombPot = true;
                                break;
                            case "INVITEALL":
                                // Forwarded cases pass seat 0 and the whole field array, command
                                // name included, so handlers read their arguments from index 1
                                // onward. Because of the null-conditional call, a message that
                                // arrives while nothing is subscribed is consumed and lost.
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "RELOADINFO":
                                // This three-part gate appears in several cases: a toast is shown
                                // only while the game table is open, its tab is active and popups
                                // are not disabled in settings.
                                if (ModCommon.IsGameTableOpen && IsGameTabActive && !SettingsImplementationChanges.IsDisablePopup)
                                {
                                    CustomToast.LongMessageTop(App.translateExtension.TranslateTextValue("TMsgCreditReload"));
                                }
                                break;
                            case "SEATAVAILABLE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "TABLENOTIFICATION":
                                try
                                {
                                    // cmd[2] is the notification type, and type "1" is ignored
                                    // entirely. If the field is missing, the index throws and the
                                    // outer TABLENOTIFICATION catch logs it.
                                    if (cmd[2].ToString() != "1")
                                    {
                                        try
                                        {

                                            if (ModCommon.IsGameTableOpen && IsGameTabActive && !SettingsImplementationChanges.IsDisablePopup)
                                            {
                                                string message = ""; string msg;
                                                // Type "0" gives a short toast, "2" a long toast at
                                                // the top, "3" a long toast at the bottom, and any
                                                // other type a short toast. Types "0" and "3" first
                                                // swap known English phrases for translated text;
                                                // when no phrase matches, the raw cmd[1] text is
                                                // shown.
                                                switch (cmd[2].ToString())
                                                {
                                                    case "0":
                                                        // The big-blind match needs both "Waiting for" and
                                                        // "to post BB.", while the small-blind match needs
                                                        // only "to post SB.". In either case the chain below
                                                        // replaces all three phrases. For example, "Waiting
                                                        // for seat 4 to post SB." keeps " seat 4 " and
                                                        // translates the text on both sides of it.
                                                        if ((cmd[1].Contains("Waiting for") && cmd[1].Contains("to post BB.")) || (cmd[1].Contains("to post SB.")))
                                                        {
                                                            msg = cmd[1].Replace("Waiting for", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgWaitingfor")))
                                                            .Replace("to post BB.", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgtoPostBB")))
                                                            .Replace("to post SB.", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgtoPostSB")));
                                                            CustomToast.ShortMessage(msg);
                                                        }
                                                        else if (cmd[1].Contains("Waiting for") && cmd[1].Contains("to muck or show cards"))
                                                        {
                                                            // Besides the "Waiting for" prefix, "secs. for" is
                                                            // also replaced, so the seconds count and player
                                                            // name stay in place between the translated parts.
                                                            msg = cmd[1].Replace("Waiting for", App.translateExtension.TranslateTextValue("chatMsgWaitingfor5sec"))
                                                            .Replace("secs. for", App.translateExtension.TranslateTextValue("chatMsgforsec"))
                                                            .Replace("to muck or show cards", App.translateExtension.TranslateTextValue("chatMsgMuckOrShow"));
                                                            CustomToast.ShortMessage(msg);
                                                        }
                                                        else if (cmd[1].Contains("Insufficient Players to start game."))
                                                        {
                                                            // The whole server text is replaced by one fixed
                                                            // translated string, so any details after the
                                                            // matched phrase are dropped.
                                                            msg = Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgInsufficientPlayers")).ToString();
                                                            CustomToast.ShortMessage(msg);
                                                        }
                                                        else
                                                        {
                                                            CustomToast.ShortMessage(cmd[1]);
                                                        }
                                                        break;
                                                    case "2":
                                                        CustomToast.LongMessageTop(cmd[1]);
                                                        break;
                                                    case "3":
                                                        if (cmd[1].ToString().Contains("Level will change after this hand."))
                                                        {
                                                            // The first pattern leaves out the trailing period,
                                                            // so the "." from the server text stays after the
                                                            // translated phrase. The blind amounts that follow
                                                            // "Small Blind:" and "Big Blind:" are kept as they
                                                            // were sent.
                                                            message = cmd[1].ToString().Replace("Level will change after this hand", App.translateExtension.TranslateTextValue("lblLavelChangeafterThisHand"))
                                                                .Replace("Your next level is Small Blind:", App.translateExtension.TranslateTextValue("lblLavelSmallBlind"))
                                                                .Replace("Big Blind:", App.translateExtension.TranslateTextValue("lblLavelBigBlind"))
                                                                .Replace("Countdown starts", App.translateExtension.TranslateTextValue("lblLavelCountDownStart"));
                                                            CustomToast.LongMessageBottom(message);
                                                        }
                                                        else if (cmd[1].ToString().Contains("Congratulations! We congratulate"))
                                                        {
                                                            message = cmd[1].ToString().Replace("Congratulations! We congratulate", App.translateExtension.TranslateTextValue("chatMsgCongratulations"))
                                                                .Replace("for the outstanding performance in the Tournament", App.translateExtension.TranslateTextValue("chatMsgOutstandingPerformance"));
                                                            CustomToast.LongMessageBottom(message);
                                                        }
                                                        else if (cmd[1].Contains("[Rebuy/ADD ON] ended B'coz last player paid out for"))
                                                        {
                                                            message = cmd[1].Replace("[Rebuy/ADD ON] ended B'coz last player paid out for", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgRebuyADDON")));
                                                            CustomToast.LongMessageBottom(message);
                                                        }
                                                        else
                                                        {
                                                            CustomToast.LongMessageBottom(cmd[1]);
                                                        }
                                                        break;
                                                    default:
                                                        CustomToast.ShortMessage(cmd[1]);
                                                        break;
                                                }
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            ModCommon.TraceLog("Error GameTableVM - TABLENOTIFICATION[INNER]" + ex.Message.ToString() + ex.StackTrace);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The outer handler catches failures before the type check,
                                    // such as a missing cmd[2]. The inner handler at the catch
                                    // above catches failures while building the toast.
                                    ModCommon.TraceLog("Error GameTableVM - TABLENOTIFICATION" + ex.Message.ToString() + ex.StackTrace);
                                }
                                break;
                            case "SITOUTMSG":
                                if (ModCommon.IsGameTableOpen && IsGameTabActive && !SettingsImplementationChanges.IsDisablePopup)
                                {
                                    // The text is built in Spanish when the language setting is
                                    // "es" and in English otherwise. cmd[1] is trimmed and
                                    // inserted as the number of hands.
                                    CustomToast.LongMessageBottom(SettingsImplementationChanges.Lang == "es" ? "Has sido eliminado de la mesa porque estabas sentado durante " + cmd[1].Trim() + " Manos." : "You are removed from the table because you were sitting out for " + cmd[1].Trim() + " Hands.");
                                }
                                break;
                            case "DISABLEINVITE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "HIDERELOADPANEL":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SPLIPLAYERCHIP":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SIDEPOT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "MOVESIDEPOT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "CLOSETABLE":
                                // Only the command name is passed as the argument array, so
                                // handlers get no further fields.
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], new string[] { cmd[0] }));
                                break;
                            case "CLOSETBL":
                                // The event's command name stays "CLOSETBL", but the argument
                                // array is rewritten to {"CLOSETABLE"}. A handler that reads
                                // args[0] therefore treats it the same as CLOSETABLE.
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], new string[] { "CLOSETABLE" }));
                                break;
                            case "ISAUTHORISED":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "MAINCREDIT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "ASK_CREDIT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "DEALERBTN":
                                // The animation duration is set before the event is raised, so the
                                // handler runs with the new value.
                                SetAnimationDuration(300);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "CHAT":
                                // The seat comes from cmd[2]. A non-numeric value throws in
                                // Convert.ToInt32 and the chat message is dropped.
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[2]), cmd[0], cmd));
                                break;
                            case "MESSAGECST":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "MESSAGE":
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SOUNDCHAT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "TABLEINFOPLAYER":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "TABLEINFOWATCHER":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "RUNITTWICEALLOW":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "RUNITTWICECLOSE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "HANDSTRENGTH":
                                // Hand strength is forwarded only while the user holds a seat
                                // (MySeatNo above 0). It is sent under the name "HH" with the
                                // user's own seat.
                                if (MySeatNo > 0)
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(MySeatNo, "HH", cmd));
                                break;
                            case "EMOJI":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "CLEARTABLE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SESSION":
                                // SESSION only stores the id; nothing is forwarded to the view.
                                SessionID = Convert.ToInt64(cmd[1]);
                                break;
                            case "THISHAND":
                                // The hand number is stored before the event is raised, so
                                // handlers that read HandNumber see the new value.
                                HandNumber = Convert.ToInt64(cmd[1]);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "CLEARSTANDUPNSITOUT":
                                // MySeatNo is cleared before the seat-wide action and the player
                                // event are raised, so their handlers already see the user as
                                // unseated. In a tournament the view then switches to watcher
                                // mode.
                                MySeatNo = -1;
                                SetAllPlayerAction("CLEARMYSEATNUMBER", cmd);
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(0, "CLEARSTANDUPNSITOUT", cmd));
                                if (IsTourney)
                                {
                                    IsTourneyWatcher(true);
                                }
                                break;
                            case "OK":
                                try
                                {
                                    // OK first clears any seat the user held and reopens the seat
                                    // controls. Only after that does it apply the session from
                                    // cmd[3] and the seat from cmd[2]. For example,
                                    // "OK\tx\t4\t987" gives SessionID 987 and MySeatNo 4, while a
                                    // seat of 0 leaves the user unseated at -1.
                                    MySeatNo = -1;
                                    SetAllPlayerAction("CLEARMYSEATNUMBER", cmd);
                                    OpenPlayerSeatControlAction();

                                    // A session value of 0 or less keeps the existing SessionID.
                                    if (Convert.ToInt64(cmd[3]) > 0)
                                    {
                                        SessionID = Convert.ToInt64(cmd[3]);
                                    }
                                    if (Convert.ToInt32(cmd[2]) > 0)
                                    {
                                        MySeatNo = Convert.ToInt32(cmd[2]);
                                        isStandup = false;
                                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(MySeatNo, "SETMYASEATNUMBER", cmd));
                                        // Once seated, a CREDITINFO request goes out through the
                                        // main user connection, not through this table's socket.
                                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CREDITINFO\n"));
                                    }
                                    ismoveDealer = false;
                                    // This runs after MySeatNo is final and after ismoveDealer has
                                    // been set to false.
                                    SetPlayerSeatControlAction();
                                    // Watcher mode is turned on only for a tournament when no seat
                                    // was assigned. It is turned off in every other case,
                                    // including all non-tournament tables.
                                    if (IsTourney && MySeatNo <= 0)
                                    {
                                        IsTourneyWatcher(true);
                                    }
                                    else
                                    {
                                        IsTourneyWatcher(false);
                                    }
                                    if (IsTourney)
                                    {
                                        SetDefaultSponserSize(false);
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // The full raw command is logged here, because a half-applied
                                    // OK can leave the seat controls and MySeatNo out of step.
                                    ModCommon.TraceLog(String.Format("ERROR AT OK cmd = {0} , [MESSAGE : {1} ,STACK TRACE : {2}]", FullCommand, ex.Message, ex.StackTrace));
                                }
                                break;
                            case "JOINTBL":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "WAITRANK":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "CLEARJOINWAITLIST":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "TABLEFULL":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "NOTTABLEFULL":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "RESERVED":
                                // cmd[1] is a comma-separated list that is passed on as an array;
                                // cmd[2] is passed as given.
                                ReserveAction(cmd[1].Split(','), cmd[2]);
                                break;
                            case "RESERVEDSEATS":
                                MarkReserveAction(cmd[1].Split(','));
                                break;
                            case "SEATRESERVED":
                                // The seat number is cmd[1]; true marks the seat as reserved and
                                // false clears it.
                                SetReserveUnReserveAction(Convert.ToInt32(cmd[1]), true);
                                break;
                            case "SEATUNRESERVED":
                                SetReserveUnReserveAction(Convert.ToInt32(cmd[1]), false);
                                break;
                            case "SEATUNRESERVEDTOME":
                                // Handled the same as SEATUNRESERVED: the seat in cmd[1] is shown
                                // as unreserved.
                                SetReserveUnReserveAction(Convert.ToInt32(cmd[1]), false);
                                break;
                            case "PLAYERS":
                                // The email comparison ignores case because both sides are
                                // upper-cased. Only a match updates MySeatNo from cmd[3]; every
                                // other row only fills in the details of its seat.
                                if (App.objMainUserViewModel.UserEmail.ToUpper() == Convert.ToString(cmd[4]).ToUpper())
                                {
                                    MySeatNo = Convert.ToInt32(cmd[3]);
                                }
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[3]), "SETDETAILS", cmd));
                                // Convert.ToBoolean accepts "True" or "False" in any case and
                                // throws on other text such as "1". A true value raises a
                                // synthetic DEALERBTN event whose only argument is this player's
                                // seat.
                                if (Convert.ToBoolean(cmd[5]))
                                {
                                    string[] Player_Command = new[] { "DEALERBTN", cmd[3] };
                                    UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, Player_Command[0], Player_Command));
                                }
                                break;
                            case "INSUFFICIENTCREDIT":
                                // A failed credit check releases the seat the user tried to
                                // reserve, if there was one, and always resets SeatNoForReserve to
                                // -1. The server text in cmd[2] is shown only when the popup gate
                                // passes.
                                if (SeatNoForReserve > 0)
                                    SetReserveUnReserveAction(SeatNoForReserve, false);
                                SeatNoForReserve = -1;
                                if (ModCommon.IsGameTableOpen && IsGameTabActive && !SettingsImplementationChanges.IsDisablePopup)
                                    CustomToast.LongMessage(cmd[2]);
                                break;
                            case "INSUFFICIENTBALANCE":
                                if (SeatNoForReserve > 0)
                                    SetReserveUnReserveAction(SeatNoForReserve, false);
                                SeatNoForReserve = -1;
                                if (ModCommon.IsGameTableOpen && IsGameTabActive && !SettingsImplementationChanges.IsDisablePopup)
                                    CustomToast.LongMessage(cmd[2]);
                                break;
                            case "CREDIT":
                                // The seat comes from cmd[2] and the event is renamed to
                                // PLAYERCREDIT for the player handlers.
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[2]), "PLAYERCREDIT", cmd));
                                break;
                            // Both command names share one branch and are forwarded with their own
                            // name.
                            case "IS_BACK":
                            case "BACK1":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "IS_SITOUT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SWAPSEATANDROID":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));

                                // The CLEARDETAILS flag is "1" when the user is seated or the
                                // table is a tournament, and "0" otherwise. It is computed before
                                // MySeatNo may be cleared below, so it reflects the seat held
                                // before this message.
                                if (MySeatNo > 0 || IsTourney)
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[4]), "CLEARDETAILS", new string[] { "1" }));
                                else
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[4]), "CLEARDETAILS", new string[] { "0" }));
                                // The leaving seat is in cmd[4]. When it is the user's own seat,
                                // MySeatNo is cleared.
                                if (Convert.ToInt32(cmd[4]) == MySeatNo)
                                    this.MySeatNo = -1;
                                break;
                            case "ALREADY_LOGIN":
                                // The table socket is disconnected, closed and detached here, and
                                // Connected is set to false. The CREDITINFO request below uses the
                                // main user connection, which this teardown does not touch.
                                if (objAsyncSocketClient != null)
                                {
                                    objAsyncSocketClient.ObjSocket.Disconnect(false);
                                    objAsyncSocketClient.ObjSocket.Close();
                                    objAsyncSocketClient.ObjSocket = null;
                                    objAsyncSocketClient.Connected = false;
                                    objAsyncSocketClient.OnCommandReceived -= async (Newobj) => await ObjAsyncSocketClient_CommandReceivedAsync(Newobj);
                                    objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
                                    objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
                                }
                                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CREDITINFO\n"));
                                break;
                            case "FREESEAT":
                                // The occupied-seat message is shown only for seats 1 through 9.
                                // CREDITINFO is requested for any seat value.
                                if ((Convert.ToInt32(cmd[1]) > 0) && (Convert.ToInt32(cmd[1]) < 10))
                                {
                                    CustomToast.LongMessage(SettingsImplementationChanges.Lang == "es" ? "Asiento# " + cmd[1] + " ya está ocupado por otro jugador. Por favor, inténtelo con otro asiento libre." : "Seat# " + cmd[1] + " is already occupied by other player. \n Please try other open seat.");
                                }
                                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CREDITINFO\n"));
                                break;
                            case "LOGOUT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));

                                // The same flag rule as in SWAPSEATANDROID applies, and it uses
                                // MySeatNo from before this logout.
                                if (MySeatNo > 0 || IsTourney)
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[4]), "CLEARDETAILS", new string[] { "1" }));
                                else
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[4]), "CLEARDETAILS", new string[] { "0" }));
                                // Only the user's own logout does more than update the view. In a
                                // tournament the seat is simply cleared. When the application is
                                // closing, pending messages are discarded and the socket is
                                // closed. Otherwise handlers are detached, the queue is cleared
                                // and the socket reconnects for standing up.
                                if (Convert.ToInt32(cmd[4]) == MySeatNo)
                                {
                                    if (IsTourney)
                                    {
                                        this.MySeatNo = -1;
                                    }
                                    else if (isCloseApplication)
                                    {
                                        SetAnimationDuration(true);
                                        // Clearing the queue here means the while condition finds
                                        // it empty after this break, so draining stops with this
                                        // message.
                                        MessageQueue.Clear();
                                        CloseSocketConnection();
                                        this.MySeatNo = -1;
                                    }
                                    else if (!IsTourney)
                                    {
                                        // The keep-alive counter is set to 5 before the handlers
                                        // are detached and the reconnect starts.
                                        objAsyncSocketClient.KeepAliveCounter = 5;
                                        objAsyncSocketClient.OnCommandReceived -= async (obj2) => await ObjAsyncSocketClient_CommandReceivedAsync(obj2);
                                        objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
                                        objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
                                        MessageQueue.Clear();
                                        SocketReconnectForStandUp();
                                    }
                                }
                                // Runs for every LOGOUT, whether or not it was the user's seat,
                                // and is followed by a broadcast asking for the active table list
                                // and count.
                                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("CREDITINFO\n"));
                                MessagingCenter.Send((App)Application.Current, "ActiveTableListAndCount");
                                break;
                            case "ALLPLAYERCARDS":
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "ALLPLAYERCARDS", cmd));
                                break;
                            case "POSTBIGBLIND":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "POSTSMALLBLIND":
                                SetAnimationDuration(300);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SHUFFLECARDS":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "PLAYERCARDS":
                                // UpdateGameTable is called directly rather than through an event,
                                // with the name ALLPLAYERCARDS. The animation duration is set only
                                // afterwards, so the card animation and table update start before
                                // the 1900 value applies.
                                IsClearTableWithAnimation = false;
                                SetPlayerCardsAnimationAction(cmd);
                                UpdateGameTable(new CmdEventArgs(0, "ALLPLAYERCARDS", cmd));
                                SetAnimationDuration(1900);
                                break;
                            case "PLAYERCARDSINGAME":
                                // The seat is cmd[1]. Only cmd[3], split on spaces, is passed on
                                // as the arguments.
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "PLAYERCARDSINGAME", cmd[3].Split(' ')));
                                break;
                            case "VIEWCHIPS":
                                IsPlayerChipsVisible = true;
                                SetPlayerChipsAction(Convert.ToInt32(cmd[1]), Convert.ToDouble(cmd[2]));
                                break;
                            case "POTCHIP":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "POTAMT":
                                // The pot total is stored before the event is raised, so handlers
                                // can read PotValue.
                                PotValue = Convert.ToDouble(cmd[1]);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "RAKE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "MOVE":
                                SetAnimationDuration(50);
                                // A MOVE raises two events with the same arguments: a table-level
                                // move event and a player event for the seat in cmd[1].
                                UpdateGameTableMove?.Invoke(new CmdEventArgs(0, "MOVEPLAYERACTION", cmd));
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "MOVEPLAYERACTION", cmd));
                                break;
                            case "PREPLAYBTNS":
                                SetAnimationDuration(50);
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(0, "PREPLAY", cmd));
                                break;
                            case "PLAYERACTION":
                                SetAnimationDuration(50);
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "PLAYERACTION", cmd));
                                break;
                            case "PLAYERSTATUS":
                                // Only cmd[2] is passed, as a one-element array, for the seat in
                                // cmd[1].
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "CALLOUT", new[] { cmd[2] }));
                                break;
                            case "RESTART":
                                // Only a restart whose trimmed reason is exactly "Blind Refund."
                                // clears the table, and it does so without animation; every other
                                // restart reason is ignored.
                                if (cmd[2].ToString().Trim() == "Blind Refund.")
                                {
                                    IsClearTableWithAnimation = false;
                                    SetClearTableAction();
                                }
                                break;
                            case "CLEARINSTANCE":
                                SetAnimationDuration(300);
                                SetClearTableActionWithAnimation();
                                break;
                            case "STARTGAME":
                                // The small and big blind seats come from fields 7 and 8, so a
                                // STARTGAME with fewer than nine fields throws before either
                                // callout is raised.
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[7]), "CALLOUT", new[] { "SB" }));
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[8]), "CALLOUT", new[] { "BB" }));
                                break;
                            case "TBLCARDS":
                                // The guard checks the field count and that the first card is a
                                // non-negative integer. Fields 2 to 5 are still converted with
                                // Convert.ToInt32 and can throw.
                                if (cmd.Length >= 6 && int.TryParse(cmd[1], out int tblCard) && tblCard > -1)
                                {
                                    SetDrawCommunityCards(Convert.ToInt32(cmd[1]), Convert.ToInt32(cmd[2]), Convert.ToInt32(cmd[3]), Convert.ToInt32(cmd[4]), Convert.ToInt32(cmd[5]));
                                }
                                break;
                            case "RUNNINGTWICEROUND1":
                                // The first round passes three card values from cmd[1] to cmd[3].
                                // Rounds 2 and 3 pass one card and -1 for the two unused slots. A
                                // negative cmd[1] skips the drawing, but the duration has already
                                // been set.
                                SetAnimationDuration(1500);
                                if (Convert.ToInt32(cmd[1]) > -1)
                                {
                                    SetRITTableRoundAction(1, Convert.ToInt32(cmd[1]), Convert.ToInt32(cmd[2]), Convert.ToInt32(cmd[3]));
                                }
                                break;
                            case "RUNNINGTWICEROUND2":
                                SetAnimationDuration(1000);
                                if (Convert.ToInt32(cmd[1]) > -1)
                                {
                                    SetRITTableRoundAction(2, Convert.ToInt32(cmd[1]), -1, -1);
                                }
                                break;
                            case "RUNNINGTWICEROUND3":
                                SetAnimationDuration(1000);
                                if (Convert.ToInt32(cmd[1]) > -1)
                                {
                                    SetRITTableRoundAction(3, Convert.ToInt32(cmd[1]), -1, -1);
                                }
                                break;
                            case "ROUND1":
                                // This matches the run-it-twice cases above, but for the normal
                                // board it calls SetTableRoundAction, with three values in round 1
                                // and one in rounds 2 and 3.
                                SetAnimationDuration(1500);
                                if (Convert.ToInt32(cmd[1]) > -1)
                                {
                                    SetTableRoundAction(1, Convert.ToInt32(cmd[1]), Convert.ToInt32(cmd[2]), Convert.ToInt32(cmd[3]));
                                }
                                break;
                            case "ROUND2":
                                SetAnimationDuration(1000);
                                if (Convert.ToInt32(cmd[1]) > -1)
                                {
                                    SetTableRoundAction(2, Convert.ToInt32(cmd[1]), -1, -1);
                                }
                                break;
                            case "ROUND3":
                                SetAnimationDuration(1000);
                                if (Convert.ToInt32(cmd[1]) > -1)
                                {
                                    SetTableRoundAction(3, Convert.ToInt32(cmd[1]), -1, -1);
                                }
                                break;
                            case "REFOLD":
                                SetAnimationDuration(800);
                                // The folding seat is cmd[2]. The argument array holds one empty
                                // string.
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[2]), "HIDECARDSFOLD", new[] { "" }));
                                break;
                            case "WINNER":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                // An empty or whitespace cmd[12] means a single winner: the
                                // callout goes to the seat in cmd[3]. Otherwise cmd[12] is parsed
                                // for split-pot seats: the part before the first ';', then the
                                // text after its first ':', split on commas. For example,
                                // "p:2,5;q:1" calls out seats 2 and 5.
                                if (string.IsNullOrWhiteSpace(cmd[12]))
                                {
                                    // The callout text is the part of cmd[4] before the first '#',
                                    // or the whole field when there is no '#'.
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[3]), "CALLOUT", new[] { "WINNER", cmd[4].Split('#')[0] }));
                                }
                                else
                                {
                                    var winnerSeats = cmd[12].Split(';')[0].Split(':')[1].Split(',').ToArray();
                                    for (int i = 0; i < winnerSeats.Length; i++)
                                    {
                                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(winnerSeats[i]), "CALLOUT", new[] { "SPLIT", cmd[4].Split('#')[0] }));
                                    }
                                }
                                // Unlike PLAYERS, this comparison is case-sensitive. The counter
                                // goes up once per WINNER message whose cmd[1] matches the user's
                                // email.
                                if (App.objMainUserViewModel.UserEmail == Convert.ToString(cmd[1]))
                                {
                                    TotalWinnerCount += 1;
                                }
                                break;
                            case "WINNERRIT":
                                // Uses the same split-seat format as WINNER's cmd[12], but read
                                // from cmd[1], with the callout text taken from cmd[2].
                                if (!string.IsNullOrWhiteSpace(cmd[1]))
                                {
                                    var winnerSeats = cmd[1].Split(';')[0].Split(':')[1].Split(',').ToArray();
                                    for (int i = 0; i < winnerSeats.Length; i++)
                                    {
                                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(winnerSeats[i]), "CALLOUT", new[] { "WINNERRIT", cmd[2].Split('#')[0] }));
                                    }
                                }
                                break;
                            case "CRDCOMBINATION":
                                // Raises a table-wide event and also a player event for the seat
                                // in cmd[3].
                                SetAnimationDuration(500);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[3]), "CRDCOMBINATION", cmd));
                                break;
                            case "ADDONCHIPS":
                                // The table clear and the event are delayed by 3000 ms, and the
                                // loop goes straight on to the next message, so later commands can
                                // be handled before this fires. The lambda captures this message's
                                // own cmd array.
                                Task.Delay(3000, TokenSource.Token).ContinueWith(t =>
                                {
                                    SetClearTableActionWithAnimation();
                                    UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                }, TaskScheduler.Current);
                                break;
                            case "TOURNAMENTFINISHED":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "REBUYCOUNT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "REBUYBREAK":
                                // Uses the same deferred pattern as ADDONCHIPS, with the same 3000
                                // ms delay and token.
                                Task.Delay(3000, TokenSource.Token).ContinueWith(t =>
                                {
                                    SetClearTableActionWithAnimation();
                                    UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                }, TaskScheduler.Current);
                                break;
                            case "REBUYFAILED":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "REBUYPOPUP":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "REBUYPERIODEXPIRED":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "ACTIVATEREBUY":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "DEACTIVATEREBUY":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "REBUYTHRESHOLDDONE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "NEWTABLEID":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "STARTTOURNAMENT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "LEVEL":
                                // The chained assignments give SmallBlind and MinStake the same
                                // value from cmd[1], and BigBlind and MaxStake the same value from
                                // cmd[2]. The ante is cmd[3].
                                SmallBlind = MinStake = Convert.ToSingle(cmd[1]);
                                BigBlind = MaxStake = Convert.ToSingle(cmd[2]);
                                Ante = Convert.ToSingle(cmd[3]);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "LEVELTIME":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "MYRANK":
                                // MyRank always ends up equal to cmd[1]. A missing field throws
                                // before either branch runs.
                                if (cmd[1] != "")
                                {
                                    MyRank = cmd[1];
                                }
                                else
                                {
                                    MyRank = "";
                                }
                                break;
                            case "MOVEANTE":
                                // The ante total replaces PotValue before the event is raised.
                                SetAnimationDuration(700);
                                PotValue = Convert.ToDouble(cmd[1]);
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "BREAKTIME":
                                // The table is cleared with animation before the break event is
                                // raised.
                                SetAnimationDuration(2000);
                                SetClearTableActionWithAnimation();
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "GEOLOGOUT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                // Unseated users send an UNRESERVE on the table socket with their
                                // email and the reserved seat. The seat is then reset to 0, not to
                                // -1 as in the credit cases.
                                if (MySeatNo <= 0 && objAsyncSocketClient.SendCommand != null)
                                    objAsyncSocketClient.SendCommand.Execute(String.Format("UNRESERVE\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, this.SeatNoForReserve));
                                SeatNoForReserve = 0;
                                break;
                            case "STARTTABLE":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "SHOWMUCK":
                                // The seat for show or muck is in cmd[3], and the full field array
                                // is forwarded.
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[3]), "SHOWMUCK", cmd));
                                break;
                            case "FEATUREDITEMCOUNT":
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "FEATUREDITEMCOUNT", cmd));
                                break;
                            case "SENDCREDITFORM":
                                // Opens the popup directly; no fields are read.
                                OpenCustomCreditPopup();
                                break;
                            case "ACTIVATETIMEBANK":
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[2]), "ACTIVATETIMEBANK", cmd));
                                break;
                            case "MYAVATAR":
                                UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), cmd[0], cmd));
                                break;
                            case "TBLSPONSOR":
                                try
                                {
                                    // Fields 2 and 3 are read although the check only guarantees
                                    // two fields. A shorter message throws and is caught below,
                                    // which resets to the default size; SponserLogo may already
                                    // have been assigned by then.
                                    if (cmd.Length >= 2)
                                    {
                                        SponserLogo = cmd[2].ToString();
                                        // An empty logo string uses the default size, and a
                                        // non-empty one uses the sponsor size.
                                        if (cmd[2].ToString() == "")
                                        {
                                            SetDefaultSponserSize(false);
                                        }
                                        else
                                        {
                                            SetDefaultSponserSize(true);
                                        }
                                        SponserLink = cmd[3].ToString();                                        
                                    }
                                    else
                                    {
                                        SetDefaultSponserSize(false);
                                    }
                                }
                                catch (Exception)
                                {
                                    SetDefaultSponserSize(false);
                                }
                                break;
                            case "GSMBROADCASTINVITATION":
                                // Only the ADD-ON countdown text is translated, and it is
                                // rewritten in cmd[1] itself. "You have" and "you have" use
                                // separate keys so that capitalisation is kept. This toast skips
                                // the popup gate used elsewhere.
                                if (cmd[1].Contains("secs. to take an ADD-ON"))
                                {
                                    cmd[1] = cmd[1].Replace("Hurry Up... Still", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgHurryUp")))
                                            .Replace("You have", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgYouHaveCaptlize")))
                                            .Replace("you have", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgYouHave")))
                                            .Replace("min to", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgMinTo")))
                                            .Replace("secs. to take an ADD-ON", Convert.ToString(App.translateExtension.TranslateTextValue("chatMsgSecToTakeAddOn")));
                                }

                                CustomToast.ShortMessage(cmd[1]);
                                break;
                            case "FINALTBL":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "VISIBLEICM":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "FINALDEAL":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "ICMAGREEDCOUNT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "PROGRESSIVE":
                                // cmd[1] holds '|'-separated entries of ':'-separated parts, with
                                // the seat at index 1. For example, "a:3:x|b:6:y" raises
                                // BOUNTYAMOUNT for seats 3 and 6, each with its own split entry as
                                // the arguments.
                                var ELimInfos = cmd[1].Split('|').ToArray();
                                for (int i = 0; i < ELimInfos.Length; i++)
                                {
                                    string[] ELimInfo = ELimInfos[i].Split(':');
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(ELimInfo[1]), "BOUNTYAMOUNT", ELimInfo));
                                }
                                break;
                            case "SINGLEBOUNTYUPDATE":
                                // Parsed the same way as PROGRESSIVE. A bad entry throws and stops
                                // the entries after it, but the seats already raised keep their
                                // update.
                                string[] SEllInfos = cmd[1].Split('|').ToArray();
                                foreach (var val in SEllInfos)
                                {
                                    string[] SEllInfo = val.Split(':');
                                    UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(SEllInfo[1]), "BOUNTYAMOUNT", SEllInfo));
                                }
                                break;
                            case "BOUNTYHUNTERMSG":
                                if (ModCommon.IsGameTableOpen && IsGameTabActive && !SettingsImplementationChanges.IsDisablePopup)
                                    CustomToast.LongMessage(cmd[1]);
                                break;
                            case "TOURNAMENTPAYOUT":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                            case "CLEARBREAK":
                                UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                                break;
                           case "GAMERAKE":
                                // Both values are stored as the raw strings from the message,
                                // without parsing.
                                RPercent = cmd[1];
                                MRake = cmd[2];
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The command name and the whole raw line are logged, and the loop then
                        // continues with the next queued message.
                        ModCommon.TraceLog(String.Format("ERROR AT PROCEESS ALL COMMNADS[INNER] cmd = {0} || FullCmd = {1} || [MESSAGE : {2} ,STACK TRACE : {3}]", cmd[0],FullCommand, ex.Message, ex.StackTrace));
                    }

                }
            }
            catch (Exception ex)
            {
                // CaptureCommand holds the name of the last message dequeued, which may not be the
                // one that caused this failure.
                ModCommon.TraceLog(String.Format("ERROR AT PROCEESS ALL COMMNADS ,MESSAGE : {0} ,STACK TRACE : {1} ,CMD: {2}", ex.Message, ex.StackTrace, this.CaptureCommand));
            }
            finally
            {
                // The flag is cleared in finally, so a later call can start draining again even
                // after an exception.
                isrunning = false;
            }
            // Always returns a completed task; none of the work above is awaited.
            return Task.CompletedTask;
        }
    }
}
