/*
 * Exposes table display state to bindings as properties that store into backing fields through
 * SetProperty, along with a few timing helpers. The animation helpers set the shared IsAnimating
 * flag and call ProcessAllCommands once it is cleared, so pending commands run only after an
 * animation finishes. The waits in SetAnimationDuration(int) and DelayActionAsync both use
 * TokenSource.Token, so cancelling that source stops every pending wait at once. StartEmojiTimer
 * runs a countdown on EmojiSendTimeLeft that raises IsEmojiTimerEnds and resets the count.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BriteNo.ViewModels.GameTables
{
    public partial class GameTablesViewModel : Models.Table
    {
        /// <summary>
        /// Every property here follows one pattern: the getter returns the backing field, and the
        /// setter passes that field by ref to SetProperty. Writing a backing field directly skips
        /// SetProperty.
        /// </summary>
        public string TableBackground
        {
            get { return _TableBackground; }
            set { SetProperty(ref _TableBackground, value); }
        }

        public string MainTableBackground
        {
            get { return _MainTableBackground; }
            set { SetProperty(ref _MainTableBackground, value); }
        }

        public string LevelTime
        {
            get { return _LevelTime; }
            set { SetProperty(ref _LevelTime, value); }
        }

        public string TableDealCard
        {
            get { return _TableDealCard; }
            set { SetProperty(ref _TableDealCard, value); }
        }

        public bool IsPreFlopTable
        {
            get { return _IsPreFlopTable; }
            set { SetProperty(ref _IsPreFlopTable, value); }
        }

        public bool IsPlayerChipsVisible
        {
            get { return _IsPlayerChipsVisible; }
            set { SetProperty(ref _IsPlayerChipsVisible, value); }
        }
        public string EmojiMoverSrc1
        {
            get { return _EmojiMoverSrc1; }
            set { SetProperty(ref _EmojiMoverSrc1, value); }
        }
        public string EmojiMoverSrc2
        {
            get { return _EmojiMoverSrc2; }
            set { SetProperty(ref _EmojiMoverSrc2, value); }
        }
        public string EmojiMoverSrc3
        {
            get { return _EmojiMoverSrc3; }
            set { SetProperty(ref _EmojiMoverSrc3, value); }
        }
        public string EmojiMoverSrc4
        {
            get { return _EmojiMoverSrc4; }
            set { SetProperty(ref _EmojiMoverSrc4, value); }
        }
        public string EmojiMoverSrc5
        {
            get { return _EmojiMoverSrc5; }
            set { SetProperty(ref _EmojiMoverSrc5, value); }
        }
        public string EmojiMoverSrc6
        {
            get { return _EmojiMoverSrc6; }
            set { SetProperty(ref _EmojiMoverSrc6, value); }
        }
        public string EmojiMoverSrc7
        {
            get { return _EmojiMoverSrc7; }
            set { SetProperty(ref _EmojiMoverSrc7, value); }
        }
        public string EmojiMoverSrc8
        {
            get { return _EmojiMoverSrc8; }
            set { SetProperty(ref _EmojiMoverSrc8, value); }
        }
        public string EmojiMoverSrc9
        {
            get { return _EmojiMoverSrc9; }
            set { SetProperty(ref _EmojiMoverSrc9, value); }
        }
        public string EmojiMoverSrc10
        {
            get { return _EmojiMoverSrc10; }
            set { SetProperty(ref _EmojiMoverSrc10, value); }
        }

        public string RebuyCount
        {
            get { return _RebuyCount; }
            set { SetProperty(ref _RebuyCount, value); }
        }

        public bool IsTourney
        {
            get { return _IsTourney; }
            set { SetProperty(ref _IsTourney, value); }
        }

        public string SponserLogo
        {
            get { return _SponserLogo; }
            set { SetProperty(ref _SponserLogo, value); }
        }
        public string SponserLink
        {
            get { return _SponserLink; }
            set { SetProperty(ref _SponserLink, value); }
        }

        public bool IsVisibleBombPot
        {
            get { return _IsVisibleBombPot; }
            set { SetProperty(ref _IsVisibleBombPot, value); }
        }
        public string BombPotImage
        {
            get { return _BombPotImage; }
            set { SetProperty(ref _BombPotImage, value); }
        }

        public int SeatNoForReserve
        {
            get { return _SeatNoForReserve; }
            set { SetProperty(ref _SeatNoForReserve, value); }
        }

        /// <summary>
        /// Passing true marks an animation as running. Passing false clears the flag and
        /// immediately runs queued work through ProcessAllCommands. With no await inside, the
        /// method finishes synchronously, and the returned task is already complete. Any exception,
        /// including one thrown by ProcessAllCommands, is only logged.
        /// </summary>
        public async Task SetAnimationDuration(bool IsStop)
        {
            try
            {
                IsAnimating = IsStop;
                if(!IsAnimating)
                    ProcessAllCommands();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"ERROR = GameTableViewModel - SetAnimationDuration(bool IsStop), MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
            }
        }
        /// <summary>
        /// Holds IsAnimating true for delay milliseconds, then clears it and processes commands; a
        /// delay of 500 keeps it set for about half a second. If TokenSource is cancelled during
        /// the wait, Task.Delay throws and the exception is logged. In that case IsAnimating stays
        /// true and no commands are processed. A negative delay other than -1 has the same result.
        /// </summary>
        public async Task SetAnimationDuration(int delay)
        {
            try
            {
                IsAnimating = true; 
                await Task.Delay(delay, TokenSource.Token);
                IsAnimating = false; 
                ProcessAllCommands();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"ERROR = GameTableViewModel - SetAnimationDuration(int delay), MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
            }  
        }
        /// <summary>
        /// Runs action after delay milliseconds unless TokenSource is cancelled first, in which
        /// case the action never runs. An exception thrown by the action, or a null action, is
        /// caught and logged and does not reach the caller.
        /// </summary>
        public async Task DelayActionAsync(int delay, Action action)
        {
            try
            {
                await Task.Delay(delay, TokenSource.Token);
                action.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog($"ERROR = GameTableViewModel - DelayActionAsync, MESSAGE : {ex.Message} ,STACK TRACE : {ex.StackTrace}");
            }
        }

        public string MyRank { get { return _MyRank; } set { SetProperty(ref _MyRank, value); } }

        public string TourenyWinnerName { get { return _TourenyWinnerName; } set { SetProperty(ref _TourenyWinnerName, value); } }

        public bool IsVisibleGestureAnimation
        {
            get { return _IsVisibleGestureAnimation; }
            set { SetProperty(ref _IsVisibleGestureAnimation, value); }
        }

        public bool IsEmojiTimerEnds
        {
            get { return _IsEmojiTimerEnds; }
            set { SetProperty(ref _IsEmojiTimerEnds, value); }
        }

        public int EmojiSendTimeLeft
        {
            get { return _EmojiSendTimeLeft; }
            set { SetProperty(ref _EmojiSendTimeLeft, value); }
        }

        /// <summary>
        /// Each tick decrements EmojiSendTimeLeft. When it reaches exactly 1, the flag is raised,
        /// the count resets to 180 for the next run, and the timer stops. Starting from 180, that
        /// takes 179 ticks. Because the check only matches 1, the count must start above 1 for the
        /// timer to stop.
        /// </summary>
        internal void StartEmojiTimer()
        {
            IsEmojiTimerEnds = false;
            // The field receives whatever Start returns, and the callback stops the timer through
            // that field.
            EmojiSendTimer = new SharedTimer(TimeSpan.FromSeconds(1), () =>
            {
                EmojiSendTimeLeft = EmojiSendTimeLeft - 1;
                if (EmojiSendTimeLeft == 1)
                {
                    IsEmojiTimerEnds = true;
                    EmojiSendTimeLeft = 180;
                    EmojiSendTimer.Stop();
                }

            }).Start();
        }

    }
}
