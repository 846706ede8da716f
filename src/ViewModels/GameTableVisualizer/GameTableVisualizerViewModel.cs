/*
 * CallCommandAsync is the only code that moves CommandIndex through HandCommands. Pause, stop,
 * load and replay all work by cancelling the shared TokenSource, and each new play replaces it, so
 * one loop at most is live. Each line is queued to the UI thread as RunCommand, which splits it on
 * tabs and passes it to one of the page's actions or events, setting AnimationDuration for some
 * commands. SetHand loads a hand and finds the user's seat before anything plays.
 * SetAnimationDuration lets the page hold the loop while an animation finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.ViewModels.GameTableVisualizer
{
    /// <summary>
    /// The hand replayer's table: it steps through one recorded hand's table commands (the table
    /// server's own lines, tab-separated) and hands each to the page as the live table's view
    /// model does: seat commands, table commands and the Set… actions for cards, chips and pots.
    /// Play runs the commands one after the other, each held as long as its animation
    /// (VisualizerSpeed -4..4 slows or speeds that up); pause keeps the place; stop goes back to
    /// the start of the hand; replay starts it again.
    /// </summary>
    public class GameTableVisualizerViewModel : ChangePropertyClass
    {
        #region Actions
        /// <summary>
        /// The page sets these actions; each call uses ?., so an action left unset is skipped.
        /// </summary>
        public Action<string[], string> ReserveAction;
        public Action<string[]> MarkReserveAction;
        public Action<int, bool> SetReserveUnReserveAction;
        public Action<string[]> SetPlayerCardsAnimationAction;
        public Action<int, double> SetPlayerChipsAction;
        public Action SetPlayerSeatControlAction;
        public Action SetClearTableAction;
        public Action SetClearTableActionWithAnimation;
        public Action OpenCustomCreditPopup;
        public Action<int, int, int, int> SetTableRoundAction;
        public Action<int, int, int, int> SetRITTableRoundAction;
        public Action<string, string[]> SetAllPlayerAction;
        public Action<int, int, int, int, int> SetDrawCommunityCards;
        /// <summary>
        /// RunCommand raises these four events, and StopVisualizer raises
        /// UpdateGameTableAllCommands; the CmdEventArgs carry a seat number (0 for table-wide), a
        /// command name and the fields.
        /// </summary>
        public event UpdatePlayerControlDelegate UpdateGameTable;
        public event UpdatePlayerControlDelegate UpdateGameTableMove;
        public event UpdatePlayerControlDelegate UpdateGameTableAllCommands;
        public event UpdatePlayerControlDelegate UpdateGameTablePlayerCommands;
        #endregion

        #region Properties
        /// <summary>
        /// The recorded lines of the current hand, one tab-separated command per line.
        /// </summary>
        List<string> HandCommands = new List<string>();
        /// <summary>
        /// The index of the next command to run. Pause keeps it; stop and loading a hand set it
        /// back to 0.
        /// </summary>
        int CommandIndex;
        /// <summary>
        /// The milliseconds to wait after a command. The loop sets it to 600 for each step, and
        /// RunCommand sets other values for some commands.
        /// </summary>
        int AnimationDuration;
        /// <summary>
        /// Set through SetAnimationDuration. While it is true the loop waits in 100 ms steps
        /// without taking a command.
        /// </summary>
        bool IsAnimating;
        /// <summary>
        /// Cancelling this source is how pause, stop and loading end the running loop.
        /// </summary>
        CancellationTokenSource TokenSource = new CancellationTokenSource();

        string _MainTableBackground, _TableBackground, _TableDealCard, _PlayImageBackground, _Blinds, _TableNameId, _RebuyCount, _LevelTime;
        long _HandNumber;
        public string MainTableBackground { get => _MainTableBackground; set => SetProperty(ref _MainTableBackground, value); }
        public string TableBackground { get => _TableBackground; set => SetProperty(ref _TableBackground, value); }
        public string TableDealCard { get => _TableDealCard; set => SetProperty(ref _TableDealCard, value); }
        public string PlayImageBackground { get => _PlayImageBackground; set => SetProperty(ref _PlayImageBackground, value); }
        public string Blinds { get => _Blinds; set => SetProperty(ref _Blinds, value); }
        public string TableNameId { get => _TableNameId; set => SetProperty(ref _TableNameId, value); }
        public string RebuyCount { get => _RebuyCount; set => SetProperty(ref _RebuyCount, value); }
        public string LevelTime { get => _LevelTime; set => SetProperty(ref _LevelTime, value); }
        public long HandNumber { get => _HandNumber; set => SetProperty(ref _HandNumber, value); }
        /// <summary>
        /// Ten slots back EmojiMoverSrc1 to EmojiMoverSrc10; property n uses slot n−1.
        /// </summary>
        string[] _EmojiMoverSrc = new string[10];
        public string EmojiMoverSrc1 { get => _EmojiMoverSrc[0]; set => SetProperty(ref _EmojiMoverSrc[0], value); }
        public string EmojiMoverSrc2 { get => _EmojiMoverSrc[1]; set => SetProperty(ref _EmojiMoverSrc[1], value); }
        public string EmojiMoverSrc3 { get => _EmojiMoverSrc[2]; set => SetProperty(ref _EmojiMoverSrc[2], value); }
        public string EmojiMoverSrc4 { get => _EmojiMoverSrc[3]; set => SetProperty(ref _EmojiMoverSrc[3], value); }
        public string EmojiMoverSrc5 { get => _EmojiMoverSrc[4]; set => SetProperty(ref _EmojiMoverSrc[4], value); }
        public string EmojiMoverSrc6 { get => _EmojiMoverSrc[5]; set => SetProperty(ref _EmojiMoverSrc[5], value); }
        public string EmojiMoverSrc7 { get => _EmojiMoverSrc[6]; set => SetProperty(ref _EmojiMoverSrc[6], value); }
        public string EmojiMoverSrc8 { get => _EmojiMoverSrc[7]; set => SetProperty(ref _EmojiMoverSrc[7], value); }
        public string EmojiMoverSrc9 { get => _EmojiMoverSrc[8]; set => SetProperty(ref _EmojiMoverSrc[8], value); }
        public string EmojiMoverSrc10 { get => _EmojiMoverSrc[9]; set => SetProperty(ref _EmojiMoverSrc[9], value); }

        public string tableid { get; set; }
        public string TourneyID { get; set; }
        public string TourneyName { get; set; }
        public string TourenyWinnerName { get; set; }
        public string RunningLevelTime { get; set; }
        /// <summary>The user's seat in the hand, -1 if he only watched it.</summary>
        public int MySeatNo { get; set; } = -1;
        public int SeatNoForReserve { get; set; } = -1;
        double _PotValue;
        public double PotValue { get => _PotValue; set => SetProperty(ref _PotValue, value); }
        /// <summary>-4 (slowest) … 4 (fastest), in steps of 2.</summary>
        public int VisualizerSpeed { get; set; }
        public bool IsRunning { get; set; }
        public bool IsHandPaused { get; set; }
        public bool IsPreFlopTable { get; set; } = true;
        public bool IsClearTableWithAnimation { get; set; }
        public bool IsPlayerChipsVisible { get; set; }
        public bool isStandup { get; set; }
        #endregion

        /// <summary>
        /// Starts from the defaults and then loads the hand, so CommandIndex is 0 and nothing runs
        /// until play.
        /// </summary>
        public GameTableVisualizerViewModel(HandVisualizerDataList objTable)
        {
            LoadDefaults();
            SetHand(objTable);
        }

        /// <summary>The replayer is closed: it stops and forgets the hand.</summary>
        public void LoadDefaults()
        {
            // Cancelling comes first, so a running loop ends before the list it reads is replaced.
            TokenSource.Cancel();
            HandCommands = new List<string>();
            CommandIndex = 0;
            IsRunning = IsHandPaused = false;
            // Only here does the speed go back to 0; LoadViewModel keeps the speed the player
            // chose.
            VisualizerSpeed = 0;
            PotValue = 0;
            PlayImageBackground = "Visualizer_Play.png";
        }

        /// <summary>Another hand of the search is shown (next / previous): it replaces the current one, from its start.</summary>
        public Task LoadViewModel(HandVisualizerDataList objTable)
        {
            try
            {
                // Like LoadDefaults, but it keeps VisualizerSpeed.
                TokenSource.Cancel();
                IsRunning = IsHandPaused = false;
                PlayImageBackground = "Visualizer_Play.png";
                SetHand(objTable);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableVisualizerViewModel-LoadViewModel " + ex.Message);
            }
            // All the work is synchronous, so a completed task is returned.
            return Task.CompletedTask;
        }

        void SetHand(HandVisualizerDataList objTable)
        {
            // A hand without commands becomes an empty list; play then ends at once.
            HandCommands = objTable.HandCommands ?? new List<string>();
            CommandIndex = 0;
            PotValue = 0;
            tableid = Convert.ToString(objTable.tableid);
            TableNameId = $"{objTable.TableName} [{objTable.tableid}]";
            HandNumber = objTable.HandID;
            Blinds = "";
            // The user's seat is known before the first command, so the seats are turned around it from the start.
            var mine = HandCommands.Select(c => c.Split('\t')).FirstOrDefault(c => c[0] == "PLAYERS" && c.Length > 4
                && string.Equals(c[4], App.objMainUserViewModel?.UserEmail, StringComparison.OrdinalIgnoreCase));
            // The first PLAYERS line whose fifth field equals the user's e-mail, ignoring case,
            // gives the seat from its fourth field: fields PLAYERS, 7, a name, 3 and that e-mail
            // give MySeatNo 3. No match, or no user, leaves -1.
            MySeatNo = mine != null ? Convert.ToInt32(mine[3]) : -1;
        }

        /// <summary>True holds the replay (an animation that must end first); false lets it go on.</summary>
        public void SetAnimationDuration(bool IsStop)
        {
            IsAnimating = IsStop;
        }

        /// <summary>Play: the hand's commands from where it stands, until its end or pause/stop.</summary>
        public async void CallCommandAsync()
        {
            // The previous loop is cancelled and a new source is made, so pressing play twice
            // leaves one loop.
            TokenSource.Cancel();
            var token = (TokenSource = new CancellationTokenSource()).Token;
            try
            {
                while (CommandIndex < HandCommands.Count && !token.IsCancellationRequested)
                {
                    // Waiting does not move CommandIndex, so the next command runs once the page
                    // sets IsAnimating back to false.
                    if (IsAnimating) { await Task.Delay(100, token); continue; }
                    AnimationDuration = 600;
                    // The index moves before the command is queued, and the line is held in a
                    // local, so the queued call gets this line even after the index moves on.
                    string line = HandCommands[CommandIndex++];
                    // The page's handlers draw, so each command runs on the UI thread.
                    Device.BeginInvokeOnMainThread(() => RunCommand(line));
                    // A cancel during this wait throws TaskCanceledException, which is caught
                    // below without a log.
                    await Task.Delay(ScaledDuration(AnimationDuration), token);
                }
                // Only a hand played to its end resets IsRunning and the play image; after a pause
                // or stop they stay as they are.
                if (!token.IsCancellationRequested)
                {
                    IsRunning = false;
                    PlayImageBackground = "Visualizer_Play.png";
                }
            }
            catch (TaskCanceledException) { }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableVisualizerViewModel-CallCommandAsync " + ex.Message);
            }
        }

        /// <summary>
        /// A positive speed divides and a negative one multiplies: 600 ms becomes 300 at speed 2,
        /// 150 at 4, 1200 at -2 and 2400 at -4, and speed 0 leaves 600.
        /// </summary>
        int ScaledDuration(int duration) =>
            VisualizerSpeed > 0 ? duration / VisualizerSpeed : VisualizerSpeed < 0 ? duration * -VisualizerSpeed : duration;

        public void PauseVisualizer()
        {
            // CommandIndex is kept, so the next play resumes at the command after the last one
            // sent.
            TokenSource.Cancel();
            IsHandPaused = true;
        }

        /// <summary>Stop: the replay ends and the table goes back to the start of the hand.</summary>
        public void StopVisualizer()
        {
            TokenSource.Cancel();
            IsHandPaused = false;
            CommandIndex = 0;
            PotValue = 0;
            IsClearTableWithAnimation = false;
            // The table is cleared by a CLEARTABLE command sent as though it were recorded, for
            // seat 0.
            UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, "CLEARTABLE", new[] { "CLEARTABLE" }));
        }

        /// <summary>Replay: the hand again from its start.</summary>
        public void ReplayVisualizer()
        {
            // Stop sets the index to 0 before play starts a new loop.
            StopVisualizer();
            CallCommandAsync();
        }

        /// <summary>One recorded line of the table server, handed on as the live table's view model does.</summary>
        void RunCommand(string FullCommand)
        {
            // Fields are positional, and which field holds the seat differs by command, as the
            // cases show.
            string[] cmd = FullCommand.Split('\t');
            // A line that is too short or not numeric throws inside the try; it is logged with the
            // whole line and the loop goes on to the next command.
            try
            {
                switch (cmd[0])
                {
                    case "PLAYERS":   // PLAYERS tableid name seat email dealer chips cards
                        // The seat in field 3 picks the player control to fill.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[3]), "SETDETAILS", cmd));
                        SetPlayerSeatControlAction?.Invoke();
                        break;
                    case "PLAYERCARDS":
                        IsClearTableWithAnimation = false;
                        SetPlayerCardsAnimationAction?.Invoke(cmd);
                        // The deal goes both to the card animation and, renamed ALLPLAYERCARDS, to
                        // the table.
                        UpdateGameTable?.Invoke(new CmdEventArgs(0, "ALLPLAYERCARDS", cmd));
                        AnimationDuration = 1900;
                        break;
                    case "ALLPLAYERCARDS":
                    case "SHOWMUCK":
                        // SHOWMUCK keeps its seat in field 3, and ALLPLAYERCARDS keeps it in field
                        // 1.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[cmd[0] == "SHOWMUCK" ? 3 : 1]), cmd[0], cmd));
                        break;
                    case "CREDIT":
                        // The seat is in field 2, and the command is passed on as PLAYERCREDIT.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[2]), "PLAYERCREDIT", cmd));
                        break;
                    case "VIEWCHIPS":
                        IsPlayerChipsVisible = true;
                        SetPlayerChipsAction?.Invoke(Convert.ToInt32(cmd[1]), Convert.ToDouble(cmd[2]));
                        break;
                    case "MOVE":
                        UpdateGameTableMove?.Invoke(new CmdEventArgs(0, "MOVEPLAYERACTION", cmd));
                        // A move is sent twice: once to the table and once to the acting seat from
                        // field 1.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "MOVEPLAYERACTION", cmd));
                        break;
                    case "PLAYERSTATUS":
                        // The callout text from field 2 goes to the seat in field 1.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[1]), "CALLOUT", new[] { cmd[2] }));
                        break;
                    case "REFOLD":
                        AnimationDuration = 800;
                        // The seat is in field 2, and the callout text is empty.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[2]), "HIDECARDSFOLD", new[] { "" }));
                        break;
                    case "STARTGAME":
                        // Fields 7 and 8 hold the small and big blind seats, and each seat shows
                        // its callout.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[7]), "CALLOUT", new[] { "SB" }));
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[8]), "CALLOUT", new[] { "BB" }));
                        break;
                    case "POTAMT":
                        // PotValue keeps the pot amount, and then the line is passed on unchanged.
                        PotValue = Convert.ToDouble(cmd[1]);
                        UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                        break;
                    case "ROUND1":
                    case "ROUND2":
                    case "ROUND3":
                    case "RUNNINGTWICEROUND1":
                    case "RUNNINGTWICEROUND2":
                    case "RUNNINGTWICEROUND3":
                        // The round is the last digit of the command: ROUND2 and
                        // RUNNINGTWICEROUND2 both give 2.
                        int round = Convert.ToInt32(cmd[0].Substring(cmd[0].Length - 1));
                        AnimationDuration = round == 1 ? 1500 : 1000;
                        // A field 1 of -1 skips drawing. Round 1 also passes fields 2 and 3, and
                        // later rounds pass -1 for both. ROUND2 with field 1 set to 17 calls
                        // SetTableRoundAction(2, 17, -1, -1); the RUNNINGTWICE forms go to
                        // SetRITTableRoundAction.
                        if (Convert.ToInt32(cmd[1]) > -1)
                            (cmd[0].StartsWith("ROUND") ? SetTableRoundAction : SetRITTableRoundAction)?.Invoke(round, Convert.ToInt32(cmd[1]), round == 1 ? Convert.ToInt32(cmd[2]) : -1, round == 1 ? Convert.ToInt32(cmd[3]) : -1);
                        break;
                    case "TBLCARDS":
                        // Needs six fields and a field 1 of 0 or more; a shorter line or -1 draws
                        // nothing.
                        if (cmd.Length >= 6 && int.TryParse(cmd[1], out int tblCard) && tblCard > -1)
                            SetDrawCommunityCards?.Invoke(tblCard, Convert.ToInt32(cmd[2]), Convert.ToInt32(cmd[3]), Convert.ToInt32(cmd[4]), Convert.ToInt32(cmd[5]));
                        break;
                    case "WINNER":   // WINNER email name seat amount#hand ...
                        AnimationDuration = 2000;
                        UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                        // Field 4 is split on '#' and only its first part goes with the WINNER
                        // callout: 250#… shows 250.
                        UpdateGameTablePlayerCommands?.Invoke(new CmdEventArgs(Convert.ToInt32(cmd[3]), "CALLOUT", new[] { "WINNER", cmd[4].Split('#')[0] }));
                        break;
                    case "CRDCOMBINATION":   // CRDCOMBINATION tableid "c1 c2 c3 c4 c5" seat
                        AnimationDuration = 500;
                        UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                        break;
                    case "LEVEL":
                    case "MOVEANTE":
                    case "BREAKTIME":
                        // LEVEL waits 600 ms, and MOVEANTE and BREAKTIME wait 1000.
                        AnimationDuration = cmd[0] == "LEVEL" ? 600 : 1000;
                        UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                        break;
                    case "CLEARINSTANCE":
                        SetClearTableActionWithAnimation?.Invoke();
                        break;
                    default:
                        // Any other command goes to the table unchanged, with seat 0.
                        UpdateGameTableAllCommands?.Invoke(new CmdEventArgs(0, cmd[0], cmd));
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableVisualizerViewModel-RunCommand " + FullCommand + " " + ex.Message);
            }
        }
    }
}
