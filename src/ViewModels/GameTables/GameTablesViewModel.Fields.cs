/*
 * Builds the table view model from a dynamic lobby entry and joins that table over a socket. The
 * constructor treats a fixed set of GameID strings as cash tables and everything else as a
 * tourney. It copies the matching fields, parses blinds from "a/b" strings, picks the server
 * address and creates the socket client. Only if that client already reports connected does it
 * wire the receive, disconnect and connect handlers and send a tab-separated JOINTBL line, whose
 * fields differ between the two branches. Errors are logged rather than thrown, so a failure
 * midway leaves a partly filled object.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Xamarin.Forms;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using BriteNo;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;

using Rg.Plugins.Popup.Services;
namespace BriteNo.ViewModels.GameTables
{
    public partial class GameTablesViewModel : BriteNo.Models.Table
    {

        public CancellationTokenSource TokenSource = new CancellationTokenSource();
        /// <summary>
        /// A concurrent queue lets strings be added and taken from different threads without an
        /// explicit lock.
        /// </summary>
        public ConcurrentQueue<string> MessageQueue = new ConcurrentQueue<string>();
		#region Attributes

		string CaptureCommand = "";
		string _TableBackground = "GameTable1";
		string _MainTableBackground = "Tablebgmain";
		string _TableDealCard = SettingsImplementationChanges.BACKCARDNAME;
		string _EmojiMoverSrc1 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc2 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc3 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc4 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc5 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc6 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc7 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc8 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc9 = Models.GameTableCard.BLANKIMAGE;
		string _EmojiMoverSrc10 = Models.GameTableCard.BLANKIMAGE;
		string _RebuyCount= "NO";
		#region Sponser
		string _SponserLogo = "TableLogo";
		string _SponserLink = "";
		#endregion
                string _BombPotImage = "imgBombpot.png";
        bool _IsVisibleGestureAnimation = true;
        bool _IsEmojiTimerEnds = true;
        public int _EmojiSendTimeLeft = 480;
		#endregion
		public GameTablesViewModel(dynamic tempObj)
        {
			try
			{
                // GameID is compared as a string through dynamic binding; if the entry holds a
                // number instead, the comparison has no matching operator and throws a binder
                // exception, which the outer catch logs.
                if ((tempObj.GameID == "1") || (tempObj.GameID == "13") || (tempObj.GameID == "2") || (tempObj.GameID == "14") || (tempObj.GameID == "3") || (tempObj.GameID == "6") || (tempObj.GameID == "18") || (tempObj.GameID == "19") || (tempObj.GameID == "20") || (tempObj.GameID == "21") || (tempObj.GameID == "23") || ((tempObj.GameID == "24") || (tempObj.GameID == "25") || (tempObj.GameID == "26")))
                {
                    tableid = tempObj.tableid;
                    GameID = tempObj.GameID;
                    MoneyType = tempObj.MoneyType; ;
                    Blinds = tempObj.Blinds;
                    StakeAmt = tempObj.StakeAmt;
                    StakeType = tempObj.StakeType;
                    // In this branch Maxplayers goes through Convert.ToString, while the tourney
                    // branch assigns it as it comes.
                    Maxplayers = Convert.ToString(tempObj.Maxplayers);
                    WaitingPlrs = tempObj.WaitingPlrs;
                    StakeType = tempObj.StakeType;
                    Min_Limit = tempObj.Min_Limit;
                    Max_Limit = tempObj.Max_Limit;
                    IsBadBeatJackpot = tempObj.IsBadBeatJackpot;
                    GameSpeed = tempObj.GameSpeed;
                    RPercent = tempObj.RPercent;
                    MRake = tempObj.MRake;
                    IsAnonymous = tempObj.IsAnonymous;
                    IsForceFullyRIT = tempObj.IsForceFullyRIT;
                    TableName = tempObj.TableName;

                    SmallBlind = Convert.ToDouble(Blinds.Split('/')[0]);
                    BigBlind = Convert.ToDouble(Blinds.Split('/')[1]);
                    MinStake = Convert.ToDouble(StakeAmt.Split('/')[0]);
                    MaxStake = Convert.ToDouble(StakeAmt.Split('/')[1]);

                    // Starts at -1 before any seat is assigned to this user.
                    MySeatNo = -1;

                    ShowGameType = tempObj.ShowGameType;
                    // For TableName "Main", tableid 12 and Blinds "1/2" this gives "Main [12] \n
                    // Blinds: 1/2".
                    TableDetails = String.Format(@"{0} [{1}]" + " \n " + "Blinds: {2}", TableName, tableid, Blinds);
                    TableNameId = string.Format(@"{0} [{1}]", TableName, tableid);

                    // The returned array holds the IP text at index 0 and the port at index 1;
                    // IPAddress.Parse accepts only a literal address, not a host name.
                    String[] TableServer = ModCommon.GetServerIPPort((GameType)Convert.ToInt32(GameID));
                    objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(TableServer[0]), Convert.ToInt32(TableServer[1]), true);

                    IsTourney = false;
                }
                else
                {
                    TourneyID = Convert.ToString(tempObj.Tournamentid);
                    // TableName is set to the tournament name too, so the shared display strings
                    // below use it.
                    TourneyName = TableName = tempObj.TournamentName;
                    // CurrentLevel has the same "small/big" form as Blinds, e.g. "10/20".
                    SmallBlind = Convert.ToDouble(tempObj.CurrentLevel.Split('/')[0]);
                    BigBlind = Convert.ToDouble(tempObj.CurrentLevel.Split('/')[1]);

                    tableid = tempObj.tableid;
                    MoneyType = "R";
                    GameID = tempObj.GameID;
                    StakeType = "NL";
                    TourneyIP = tempObj.TourneyIP;
                    TourneyPORT = tempObj.TourneyPORT;

                    // GameID 9 or 11 marks the tourney type "M"; every other tourney game gets
                    // "S".
                    if (tempObj.GameID == "9" || tempObj.GameID == "11")
                    {
                        TourneyType = "M";
                    }
                    else
                    {
                        TourneyType = "S";
                    }

                    Maxplayers = tempObj.Maxplayers;

                    IsTourney = true;

                    TableDetails = string.Format(@"{0}  {1}", TourneyID, TableName);
                    TableNameId = string.Format(@"{0} [{1}-{2}]", TourneyName, TourneyID, tableid);
                    objAsyncSocketClient = new AsyncSocketClient(IPAddress.Parse(TourneyIP), Convert.ToInt32(TourneyPORT), true);
                }
                SetAnimationDuration(true);
                
                try
				{
                    // Handlers are attached only when the client is connected at this point;
                    // otherwise none are wired and no join is sent, so OnConnected has no handler
                    // here either.
                    if (objAsyncSocketClient.Connected)
                    {
                        // This try guards only the subscription; exceptions raised later inside
                        // the awaited handler are not caught by it.
                        objAsyncSocketClient.OnCommandReceived += async (obj) =>
                                {
                                    await ObjAsyncSocketClient_CommandReceivedAsync(obj);
                                };
                        objAsyncSocketClient.OnDisconnected += ObjAsyncSocketClient_Disconnected;
                        objAsyncSocketClient.OnConnected += ObjAsyncSocketClient_OnConnected;

                        // Repeats the cash-game test, now on the string GameID property set above.
                        if (GameID == "1" || GameID == "13" || GameID == "2" || GameID == "14" || GameID == "3" || GameID == "6" || GameID == "18" || GameID == "19" || GameID == "20" || GameID == "21" || GameID == "23" || GameID == "24" || GameID == "25" || GameID == "26")
                        {
                            // Cash join fields in order: email, game id, table id, money type,
                            // stake type, max players, local IP, user id, ended by a newline.
                            objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\n", App.objMainUserViewModel.UserEmail,GameID, tableid, MoneyType, StakeType, Maxplayers, ModCommon.MyIPAddress,App.objMainUserViewModel.UserId));
                        }
                        else
                        {
                            // Tourney join fields in order: email, tourney id, table id, tourney
                            // IP, local IP, user id.
                            objAsyncSocketClient.SendCommand.Execute(string.Format("JOINTBL\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\n", App.objMainUserViewModel.UserEmail,TourneyID, tableid, TourneyIP, ModCommon.MyIPAddress,App.objMainUserViewModel.UserId));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameViewModel Create SocketEvents " + ex.Message);
                }
            }
			catch (Exception ex)
			{
                ModCommon.TraceLog("Error GameViewModel Create Socket " + ex.Message);
            }
        }

    }
}
