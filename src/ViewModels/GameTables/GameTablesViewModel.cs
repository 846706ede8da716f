/*
 * Declares the shared state of a partial game table view model that derives from Table. It holds
 * delegate fields for table animations and for seat, chip, card and round updates, along with
 * three commands whose setters are protected and a socket client created with the object. It also
 * keeps hand statistics counters, two timers, backing fields with their starting values, and four
 * notification events. None of these members carries logic here; their behaviour comes from the
 * code that assigns and reads them.
 */
using BriteNo.Models;
using BriteNo.UtilityClasses;
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using BriteNo.Views.GameTables;
using Rg.Plugins.Popup.Services;
using System.Windows.Input;
using BriteNo.Views.Lobby;
using BriteNo.ViewModels.Lobby;

namespace BriteNo.ViewModels.GameTables
{
    public partial class GameTablesViewModel : Table
    {
        #region Properties

        #region Action
        /// <summary>
        /// Each delegate field stays null until something assigns it, so invoking one directly
        /// before then throws; callers need a null check or ?.Invoke.
        /// </summary>
        public Action AnimateCallOut;
        public Action StartProgressBar;
        public Action StartOpenCardAnimation;
        public bool ismoveDealer = true;
        public Action OpenPlayerSeatControlAction;
        public Action SetPlayerSeatControlAction;
        public Action<string[], string> ReserveAction;
        public Action<string[]> MarkReserveAction;
        public Action<int, bool> SetReserveUnReserveAction;
        public Action<string[]> SetPlayerCardsAnimationAction;
        public Action<int, string[]> ShowPlayerCards;
        public Action<int, double> SetPlayerChipsAction;
        public Action SetClearTableAction;
        public Action SetClearTableActionWithAnimation;
        public Action<int, int, int, int> SetTableRoundAction;
        public Action<int, int, int, int> SetRITTableRoundAction;
        public Action<int, int, int, int, int> SetDrawCommunityCards;
        public Action OpenCustomCreditPopup;
        public Action<bool> NoInternetConnection;
        public Action<bool> IsTourneyWatcher;

        public Action<bool> SetDefaultSponserSize;
        public Action<bool> GettingGpsLocationLodder;

        public Action<string, string[]> SetAllPlayerAction;

        #endregion

        /// <summary>
        /// Only this class or a derived type can assign the command, because the setter is
        /// protected; until then the property returns null.
        /// </summary>
        public ICommand Animate
        {
            get;
            protected set;
        }

        public ICommand StartProgress
        {
            get;
            protected set;
        }

        public ICommand OpenCardAnimation
        {
            get;
            protected set;
        }

        /// <summary>
        /// The field initializer creates the client with each instance, so every view model owns
        /// its own client from construction onward.
        /// </summary>
        public AsyncSocketClient objAsyncSocketClient = new AsyncSocketClient();

        public bool isCloseApplication;
        public bool isStandup = false;
        public bool IsFocusOnTable;
        public bool IsFold = false;
        /// <summary>
        /// These counters are doubles starting at zero, so a ratio between them uses floating-point
        /// division, and a zero divisor yields NaN or infinity instead of throwing.
        /// </summary>
        public double TotalHndCount = 0;
        public double BigBlindCount = 0;
        public double SmallBlindCount = 0;
        public double TotalFoldCount = 0;
        public double TotalFlopCount = 0;
        public double TotalWinnerCount = 0;
        public bool IsGameTabActive =false;
        private SharedTimer EmojiSendTimer;
        private SharedTimer SocketReconnectTimer;
        #region Private Properties

        public bool IsAnimating;
        private bool isrunning = true;
        string _LevelTime = "";
        bool _IsPreFlopTable = false;
        bool _IsPlayerChipsVisible = true;
        bool _IsTourney = false;
        bool _IsVisibleBombPot;
        int _SeatNoForReserve = -1;
        string _MyRank;
        string _TourenyWinnerName;
        public bool IsClearTableWithAnimation = false;
        #endregion
        #endregion
        #region Event

        /// <summary>
        /// Each event is null until a handler subscribes, so raising one needs a null check.
        /// </summary>
        public event NotifyChildDelegate UpdateGameTable;
        public event NotifyChildDelegate UpdateGameTableMove;
        public event NotifyChildDelegate UpdateGameTableAllCommands;
        public event NotifyChildDelegate UpdateGameTablePlayerCommands;
        #endregion
    }
}
