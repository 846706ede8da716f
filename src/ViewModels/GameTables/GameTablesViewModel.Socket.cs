/*
 * Keeps the table's socket link to the game server alive and turns incoming traffic into queued
 * commands. When the client reports a disconnect, a shared timer is started that calls
 * AttemptReconnect. AttemptReconnect rebuilds the client against either the tourney endpoint or
 * the server looked up for the game type, reattaches the handlers and sends a JOINTBL line to
 * rejoin the table; OnConnected stops that timer again. Received text is split into lines, queued
 * in MessageQueue and handed to ProcessAllCommands. The isCloseApplication flag, set by
 * CloseSocketConnection, blocks every timer-driven rebuild, so shutting down must go through that
 * method. SocketReconnectForStandUp is a separate single rebuild that pauses before rejoining.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BriteNo.ViewModels.GameTables
{
    /// <summary>
    /// Game Tables view model
    /// </summary>
    public partial class GameTablesViewModel : Table
    {
        /// <summary>
        /// Passes a network count to the table as a synthetic NETWORKCOUNT command whose only
        /// string argument is the count, so 3 becomes {"3"}. Nothing happens when
        /// UpdateGameTableAllCommands has no handler, and a handler exception is logged rather than
        /// rethrown, so the returned task always completes successfully.
        /// </summary>
        private Task ObjAsyncSocketClient_OnNetworkStateChange(int NetworkCount)
        {
            try
            {
                this.UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, "NETWORKCOUNT", new string[] { Convert.ToString(NetworkCount) }));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobby-ObjAsyncSocketClient_OnNetworkStateChange :" + ex.Message);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the socket connection.
        /// </summary>
        public void CloseSocketConnection()
        {
            // Set before anything else so that a reconnect timer firing during or after shutdown
            // finds the flag and leaves the client alone instead of building a new one.
            this.isCloseApplication = true;
            try
            {
                if (this.objAsyncSocketClient != null)
                {
                    // The shutdown order is disconnect (a socket still connected), then close, then
                    // drop the reference. Later code treats a null ObjSocket as "closed, needs rebuilding".
                    if (this.objAsyncSocketClient.ObjSocket?.Connected == true)
                        this.objAsyncSocketClient.ObjSocket.Disconnect(false);
                    this.objAsyncSocketClient.ObjSocket?.Close();
                    this.objAsyncSocketClient.ObjSocket = null;
                    this.objAsyncSocketClient.Connected = false;
                    this.objAsyncSocketClient.OnCommandReceived -= async (obj) => await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                    this.objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
                    this.objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
                    this.objAsyncSocketClient = null;
                }
                // Cancellation runs even when there was no client, but an exception in the
                // teardown above jumps past it into the empty catch.
                this.TokenSource.Cancel();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Objs the asynchronous socket client on connected.
        /// </summary>
        /// <param name="obj">if set to <c>true</c> [object].</param>
        private void ObjAsyncSocketClient_OnConnected(bool obj)
        {
            // Attaches the receive, disconnect and connect handlers to whichever client is current
            // when the event fires. It then stops the reconnect timer so it schedules no further
            // AttemptReconnect calls.
            this.objAsyncSocketClient.OnCommandReceived += async (command) => await ObjAsyncSocketClient_CommandReceivedAsync(command);
            this.objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
            this.objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
            this.SocketReconnectTimer.Stop();
        }


        /// <summary>
        /// Attempts the reconnect.
        /// </summary>
        private void AttemptReconnect()
        {
            // Chooses among three states of the current client. A socket that exists but is not
            // connected is torn down and replaced, a client with no socket gets a new client, and
            // a missing client is created. A connected socket, or isCloseApplication being set,
            // leaves everything as it is. Any exception, such as an unparsable address or port,
            // ends the attempt silently until the next call.
            try
            {
                if (this.objAsyncSocketClient != null && !this.isCloseApplication)
                {
                    if (this.objAsyncSocketClient.ObjSocket != null)
                    {
                        if (!this.objAsyncSocketClient.ObjSocket.Connected)
                        {
                            // A socket that reports not connected has nothing to disconnect; it is
                            // closed first, so its handle is released before the replacement is made.
                            this.objAsyncSocketClient.ObjSocket.Close();
                            this.objAsyncSocketClient.ObjSocket = null;
                            this.objAsyncSocketClient.Connected = false;
                            this.objAsyncSocketClient.OnCommandReceived -= async (obj) => await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                            this.objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
                            this.objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
                            this.objAsyncSocketClient = null;


                            // The no-connection signal is raised before the new client is built
                            // and lowered only once its socket reports connected. If it does not
                            // connect, the new client stays in the field with the signal raised,
                            // and a later call takes this branch again to tear it down.
                            this.NoInternetConnection.Invoke(true);
                            // Game IDs 8 through 11 connect to the tourney endpoint stored on the
                            // table. Every other ID is cast to a GameType and ModCommon supplies
                            // an {IP, port} pair, so GameID "1" resolves through (GameType)1.
                            if (this.GameID == "8" || this.GameID == "9" || this.GameID == "10" || this.GameID == "11")
                            {
                                this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(this.TourneyIP), Convert.ToInt32(this.TourneyPORT), true);
                            }
                            else
                            {
                                string[] GameIpPorts = ModCommon.GetServerIPPort((GameType)Convert.ToInt32(this.GameID));
                                this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(GameIpPorts[0]), Convert.ToInt32(GameIpPorts[1]), true);
                            }


                            // Success is read from the underlying socket right after construction,
                            // and the client's own Connected flag is then set to match.
                            if (this.objAsyncSocketClient.ObjSocket.Connected)
                            {
                                this.objAsyncSocketClient.Connected = true;
                                if (this.objAsyncSocketClient.Connected)
                                {
                                    this.NoInternetConnection.Invoke(false);
                                    this.objAsyncSocketClient.OnCommandReceived += async (obj) => await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                                    this.objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
                                    this.objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
                                    // The fourteen listed IDs send the eight-field join: email,
                                    // GameID, tableid, MoneyType, StakeType, Maxplayers, local IP
                                    // and user id. Any other ID, including tourney IDs 8 to 11,
                                    // sends the six-field form carrying TourneyID and TourneyIP
                                    // instead. Fields are tab-separated and the line ends in a
                                    // newline.
                                    if (this.GameID == "1" || this.GameID == "13" || this.GameID == "2" || this.GameID == "14" || this.GameID == "3" || this.GameID == "6" || this.GameID == "18"
                                        || this.GameID == "19" || this.GameID == "20" || this.GameID == "21" || this.GameID == "23" || this.GameID == "24" || this.GameID == "25" || this.GameID == "26")
                                    {
                                        this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\n", App.objMainUserViewModel.UserEmail, this.GameID, this.tableid, this.MoneyType, this.StakeType, this.Maxplayers
                                        , ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                                    }
                                    else
                                    {
                                        this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n", App.objMainUserViewModel.UserEmail, this.TourneyID,
                                            this.tableid, this.TourneyIP, ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                                    }
                                }
                            }
                        }
                    }
                    else if (this.objAsyncSocketClient.ObjSocket == null && !this.isCloseApplication)
                    {
                        // The client object survives here but its socket reference is gone, so
                        // there is nothing to close and the rebuild starts straight away.
                        this.NoInternetConnection.Invoke(true);


                        if (this.GameID == "8" || this.GameID == "9" || this.GameID == "10" || this.GameID == "11")
                        {
                            this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(this.TourneyIP), Convert.ToInt32(this.TourneyPORT), true);
                        }
                        else
                        {
                            string[] GameIpPorts = ModCommon.GetServerIPPort((GameType)Convert.ToInt32(this.GameID));
                            this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(GameIpPorts[0]), Convert.ToInt32(GameIpPorts[1]), true);
                        }

                        
                        // From here the steps match the first branch: mark connected, lower the
                        // signal, attach handlers, send the join line.
                        if (this.objAsyncSocketClient.ObjSocket.Connected)
                        {
                            this.objAsyncSocketClient.Connected = true;
                            if (this.objAsyncSocketClient.Connected)
                            {
                                this.NoInternetConnection.Invoke(false);
                                this.objAsyncSocketClient.OnCommandReceived += async (obj) => await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                                this.objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
                                this.objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
                                if (this.GameID == "1" || this.GameID == "13" || this.GameID == "2" || this.GameID == "14" || this.GameID == "3" || this.GameID == "6" || this.GameID == "18"
                                    || this.GameID == "19" || this.GameID == "20" || this.GameID == "21" || this.GameID == "23" || this.GameID == "24" || this.GameID == "25" || this.GameID == "26")
                                {
                                    this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\n", App.objMainUserViewModel.UserEmail, this.GameID, this.tableid, this.MoneyType, this.StakeType, this.Maxplayers
                                    , ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                                }
                                else
                                {
                                    this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n", App.objMainUserViewModel.UserEmail, this.TourneyID,
                                        this.tableid, this.TourneyIP, ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                                }
                            }
                        }
                    }
                }
                else if (this.objAsyncSocketClient == null && !this.isCloseApplication)
                {
                    // No client at all, which is reached, for example, after a first-branch
                    // rebuild whose construction threw once the old client had already been set to
                    // null.
                    this.NoInternetConnection.Invoke(true);
                    if (this.GameID == "8" || this.GameID == "9" || this.GameID == "10" || this.GameID == "11")
                    {
                        this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(this.TourneyIP), Convert.ToInt32(this.TourneyPORT), true);
                    }
                    else
                    {
                        string[] GameIpPorts = ModCommon.GetServerIPPort((GameType)Convert.ToInt32(this.GameID));
                        this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(GameIpPorts[0]), Convert.ToInt32(GameIpPorts[1]), true);
                    }
                    if (this.objAsyncSocketClient.ObjSocket.Connected)
                    {
                        this.objAsyncSocketClient.Connected = true;
                        if (this.objAsyncSocketClient.Connected)
                        {
                            this.NoInternetConnection.Invoke(false);
                            this.objAsyncSocketClient.OnCommandReceived += async (obj) => await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                            this.objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
                            this.objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
                            if (this.GameID == "1" || this.GameID == "13" || this.GameID == "2" || this.GameID == "14" || this.GameID == "3" || this.GameID == "6" || this.GameID == "18"
                                || this.GameID == "19" || this.GameID == "20" || this.GameID == "21" || this.GameID == "23" || this.GameID == "24" || this.GameID == "25" || this.GameID == "26")
                            {
                                this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\n", App.objMainUserViewModel.UserEmail, this.GameID, this.tableid, this.MoneyType, this.StakeType, this.Maxplayers
                                , ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                            }
                            else
                            {
                                this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n", App.objMainUserViewModel.UserEmail, this.TourneyID,
                                    this.tableid, this.TourneyIP, ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Objs the asynchronous socket client disconnected.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void ObjAsyncSocketClient_Disconnected(SocketAsyncEventArgs obj)
        {
            try
            {
                // The timer is built once and reused by every later disconnect. It runs
                // AttemptReconnect on its four-second period and once more each time it raises
                // Started.
                if (this.SocketReconnectTimer == null)
                {
                    this.SocketReconnectTimer = new SharedTimer(TimeSpan.FromSeconds(4), AttemptReconnect);
                    this.SocketReconnectTimer.Started += () => AttemptReconnect();

                }
                this.SocketReconnectTimer.Start();
            }
            catch (Exception ex)
            {
                // Failures are only logged, so a disconnect that cannot start the timer leaves the
                // table without automatic reconnection until another disconnect arrives.
                ModCommon.TraceLog("Error GameLobby-ObjAsyncSocketClient_Disconnected :" + ex.Message);
            }
        }
        private void clearTableOnDisconnection()
        {
            try
            {
                // Routes a locally made CLEARTABLE line through the normal receive path, so it is
                // queued and processed like a server message. The call is not awaited, so this
                // method can return before the table is cleared.
                this.ObjAsyncSocketClient_CommandReceivedAsync("CLEARTABLE\n");
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Drops the current connection and builds a fresh one, then rejoins the table after a
        /// three-second pause. Unlike AttemptReconnect, it picks the endpoint by IsTourney instead
        /// of GameID, ignores isCloseApplication, and tests the client's Connected flag rather than
        /// the socket's. isStandup is cleared only when the join line is sent; a failed connection
        /// leaves it unchanged and schedules no retry.
        /// </summary>
        private async Task SocketReconnectForStandUp()
        {
            try
            {
                if (this.objAsyncSocketClient != null)
                {
                    if (this.objAsyncSocketClient.ObjSocket != null)
                    {
                        this.objAsyncSocketClient.ObjSocket.Disconnect(false);
                        this.objAsyncSocketClient.ObjSocket.Close();
                        this.objAsyncSocketClient.ObjSocket = null;
                    }
                    this.objAsyncSocketClient.Connected = false;
                    this.objAsyncSocketClient.OnCommandReceived -= async (Newobj) => await ObjAsyncSocketClient_CommandReceivedAsync(Newobj);
                    this.objAsyncSocketClient.OnDisconnected -= ObjAsyncSocketClient_Disconnected;
                    this.objAsyncSocketClient.OnConnected -= ObjAsyncSocketClient_OnConnected;
                }

                string[] GameIpPorts;

                if (!this.IsTourney)
                {
                    GameIpPorts = ModCommon.GetServerIPPort((GameType)Convert.ToInt32(this.GameID));
                }
                else
                {
                    // Tourney tables use the stored endpoint strings directly, giving the same
                    // {IP, port} shape as ModCommon's lookup so the parsing below serves both.
                    GameIpPorts = new string[] { this.TourneyIP, this.TourneyPORT };
                }
                // The old client is not set to null first; this new instance simply replaces it in
                // the field.
                this.objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(GameIpPorts[0]), Convert.ToInt32(GameIpPorts[1]), true);
                if (this.objAsyncSocketClient.Connected)
                {
                    this.objAsyncSocketClient.OnCommandReceived += async (obj) => await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                    this.objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
                    this.objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;
                    // The join line is sent only after this pause, and its field layout is chosen
                    // by GameID as in AttemptReconnect, even though the endpoint above was chosen
                    // by IsTourney.
                    await Task.Delay(3000);
                    if (this.GameID == "1" || this.GameID == "13" || this.GameID == "2" || this.GameID == "14" || this.GameID == "3" || this.GameID == "6" || this.GameID == "18"
                                        || this.GameID == "19" || this.GameID == "20" || this.GameID == "21" || this.GameID == "23" || this.GameID == "24" || this.GameID == "25" || this.GameID == "26")
                    {
                        this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\n", App.objMainUserViewModel.UserEmail, this.GameID, this.tableid, this.MoneyType, this.StakeType, this.Maxplayers
                        , ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                    }
                    else
                    {
                        this.objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n", App.objMainUserViewModel.UserEmail, this.TourneyID,
                            this.tableid, this.TourneyIP, ModCommon.MyIPAddress, App.objMainUserViewModel.UserId));
                    }
                    this.isStandup = false;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Objs the asynchronous socket client command received asynchronous.
        /// </summary>
        /// <param name="strcmd">The string CMD.</param>
        /// <returns></returns>
        public async Task ObjAsyncSocketClient_CommandReceivedAsync(string strcmd)
        {
            // Only input containing at least one newline is handled; text without one is neither
            // queued nor processed. A null argument throws here, before the try, and faults the
            // returned task.
            if (strcmd.Contains("\n"))
            {
                try
                {
                    // Carriage returns are removed first so CRLF endings split cleanly. For
                    // example, "A\r\nB\n" becomes "A\nB\n", splits into "A", "B" and "", and only
                    // "A" and "B" are queued.
                    strcmd = strcmd.Replace("\r", "");
                    List<string> CommandListlist = strcmd.Split('\n').ToList();
                    foreach (string str in CommandListlist.ToList())
                    {
                        if (!string.IsNullOrWhiteSpace(str))
                        {
                            // Lines are queued in the order they appear. ProcessAllCommands is
                            // awaited once after the whole batch is queued, and any exception from
                            // it is swallowed by the catch below.
                            this.MessageQueue.Enqueue(str);
                        }
                    }
                    await ProcessAllCommands();

                }
                catch (Exception ex)
                {

                }
            }
        }
    }
}
