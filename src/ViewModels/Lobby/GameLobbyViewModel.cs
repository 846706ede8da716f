/*
 * Backs the game lobby screen: it fetches ring tables, tournaments, banners, rewards and the
 * player's active tables from the web API, and keeps the bindable state the lobby view shows.
 * Commands forward taps to Action callbacks that the owning page assigns, so each refresh or
 * filter button runs page code rather than code in this class. GetActiveTables builds the Items
 * and WatcherItems collections. It merges server rows with tournament watchers added locally
 * through AddWatcherTourney. GetActiveTablesCount adds those same local watchers to the server
 * count. Every request sends the current user's skin and user id, read from
 * App.objMainUserViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using BriteNo.Models;
using BriteNo.WebCall;
using System.Linq;
using Newtonsoft.Json;
using Xamarin.Essentials;
using BriteNo.UtilityClasses;

namespace BriteNo.ViewModels.Lobby
{
    /// <summary>
    /// Holds both the data-loading methods and the view flags, such as button images and panel
    /// visibility. Property setters go through SetProperty from ChangePropertyClass so bound
    /// controls see the change.
    /// </summary>
    class GameLobbyViewModel : ChangePropertyClass
    {
        #region From HomeViewModel

        /// <summary>
        /// Public fields the page must assign before the matching command runs. Invoking one that
        /// is still null throws, and OnShow* does not catch that.
        /// </summary>
        public Action ShowTexasTables;
        public Action ShowOmahaTables;
        public Action ShowAllTables;

        /// <summary>
        /// Called by the three refresh commands. The page supplies the actual reload work.
        /// </summary>
        public Action UpdateGameLobby;
        public Action UpdateTournamentLobby;
        public Action UpdateActiveTableLobby;

        /// <summary>
        /// Keeps the last ring-table result. If GetLobbyTables fails it returns this earlier value,
        /// or an empty RingTables if no call has succeeded yet.
        /// </summary>
        RingTables ObjTable = new RingTables();
        /// <summary>
        /// Last tournament list returned by GetAllTournaments. It stays null until a call succeeds.
        /// </summary>
        public MTTTables MTTListObj;

        /// <summary>
        /// Backing field for BadgePosition; it starts at 9.
        /// </summary>
        public int _BadgePosition = 9;

        public string _Password;
        /// <summary>
        /// Backing field for ActiveTableCount, written by GetActiveTablesCount.
        /// </summary>
        public int _count = 0;
        private bool isBusy;
        private bool _isRefreshing = false;

        /// <summary>
        /// Stays null until GetActiveTables runs, then points at the same instance as TableList.
        /// </summary>
        public ObservableCollection<ActiveTableTabModel> Items;
        /// <summary>
        /// Tournament watchers added on this device. GetActiveTables appends them to WatcherItems
        /// and GetActiveTablesCount adds their count, so they show even when the server does not
        /// return them.
        /// </summary>
        public ObservableCollection<ActiveTableTabModel> TourneyWatchers = new ObservableCollection<ActiveTableTabModel>();
        /// <summary>
        /// One row of the active-tables tab, used for both ring tables and tournaments. IsTable and
        /// IsTourney tell the two apart, and the tournament-only fields are left unset on
        /// ring-table rows.
        /// </summary>
        public class ActiveTableTabModel : Table
        {
            public bool IsTable { get; set; }
            public bool IsTourney { get; set; }
            public string ImageUrl { get; set; }
            public int Tournamentid { get; set; }
            public string TournamentName { get; set; }
            public string DisplayTournamentName { get; set; }
            public string DisplayTableName { get; set; }
            /// <summary>
            /// String table id kept alongside the inherited tableid. Tournament rows set both to
            /// the same value.
            /// </summary>
            public string TableID { get; set; }
            public string Limit { get; set; }
            public string TournamentType { get; set; }
            public string GameType { get; set; }
            public string CurrentLevel { get; set; }
            public string ShowStartDateTime { get; set; }
            public string LevelTime { get; set; }
            public string ReBuyChips { get; set; }
            public string AddonChips { get; set; }
        }

        /// <summary>
        /// Reused for every GetActiveTables call: it is cleared and refilled rather than replaced.
        /// Because Items refers to this same collection, a bound list sees the changes through
        /// collection notifications.
        /// </summary>
        private ObservableCollection<ActiveTableTabModel> TableList = new ObservableCollection<ActiveTableTabModel>();

        /// <summary>
        /// Reused like TableList. It collects server rows flagged IsWatcher and then the local
        /// TourneyWatchers.
        /// </summary>
        private ObservableCollection<ActiveTableTabModel> WatcherList = new ObservableCollection<ActiveTableTabModel>();
        /// <summary>
        /// Stays null until GetActiveTables assigns WatcherList to it.
        /// </summary>
        public ObservableCollection<ActiveTableTabModel> WatcherItems;

        #endregion

        #region From GameLobby
        /// <summary>
        /// Each forwards to the matching Show*Tables callback.
        /// </summary>
        public ICommand SubmitTexasCommand { get; protected set; }
        public ICommand SubmitOmahaCommand { get; protected set; }
        public ICommand SubmitAllCommand { get; protected set; }

        private int SlidePosition = 0;
        private int Count = 0;

        //Properties for FormTitle and BackButton visibility
        string _FormTitle;
        bool _IsBackVisible;

        //Properties for All Button change
        string _ImageAllSource;

        //Properties for Texas Button change
        string _ImageTexasSource;

        //Properties for PLO Button change
        string _ImagePLOSource;

        //Properties for HiLo Button change
        string _ImageHILOSource;

        //Properties for FiveCards Button change
        string _Image5CardsSource;

        //Properties for SixCards Button change
        string _Image6CardsSource;

        //Properties for SevenCards Button change
        string _Image7CardsSource;

        //Properties for Filter Button change
        string _ImageFilterSource;

        //Properties for filterlayout and legendlayout and menulayout visibility
        bool _IsFilterVisible;
        bool _IsLegendinfoVisible;
        bool _IsMenuVisible;
        bool _IsIPhoneMenuVisible;

        //Properties for supportframe
        bool _IsBGFrameVisible;

        //Properties for no data found icon
        bool _IsShowNoDataFoundIcon;

        //Properties for Gesture Animation
        bool _IsVisibleGestureAnimation;

        /// <summary>
        /// Bound to pull-to-refresh on the tournament list, the table list and the active-table
        /// list, in that order.
        /// </summary>
        public ICommand RefreshCommand { get; protected set; }
        public ICommand FlowListRefreshCommand { get; protected set; }
        public ICommand ActiveTableRefreshCommand { get; protected set; }
        public AdvertiseBanner BannerList { get; set; }
        public string Password
        {
            get { return _Password; }
            set
            {
                SetProperty(ref _Password, value);
            }
        }
        /// <summary>
        /// Bindable badge count. It is written only by GetActiveTablesCount.
        /// </summary>
        public int ActiveTableCount
        {
            get { return _count; }
            set
            {
                SetProperty(ref _count, value);
            }
        }

        public int BadgePosition
        {
            get
            {
                return _BadgePosition;
            }
            set
            {
                SetProperty(ref _BadgePosition, value);
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                SetProperty(ref _isRefreshing, value);
            }
        }
        #endregion

        /// <summary>
        /// Wires each command to its handler and sets the initial title and back-button state. The
        /// Action callbacks are not set here.
        /// </summary>
        public GameLobbyViewModel()
        {
            SubmitTexasCommand = new Command(OnShowTexasTables);
            SubmitOmahaCommand = new Command(OnShowOmahaTables);
            SubmitAllCommand = new Command(OnShowAllTables);

            _FormTitle = "Game Lobby";
            _IsBackVisible = true;

            RefreshCommand = new Command(OnRefreshTap);
            FlowListRefreshCommand = new Command(OnFlowRefreshTap);
            ActiveTableRefreshCommand = new Command(OnActiveTableRefreshTap);
        }

        #region From HomeViewModel

        /// <summary>
        /// Sets IsRefreshing, runs the page's reload callback synchronously, then clears the flag.
        /// If the callback throws, the exception is logged and the reset of IsRefreshing is
        /// skipped.
        /// </summary>
        public async void OnActiveTableRefreshTap()
        {
            try
            {
                IsRefreshing = true;
                UpdateActiveTableLobby();
                IsRefreshing = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Home-OnActiveTableRefreshTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same pattern as OnActiveTableRefreshTap, but it runs UpdateGameLobby.
        /// </summary>
        public async void OnFlowRefreshTap()
        {
            try
            {
                IsRefreshing = true;
                UpdateGameLobby();
                IsRefreshing = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Home-OnFlowRefreshTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same pattern, but it runs UpdateTournamentLobby for the tournament list.
        /// </summary>
        public async void OnRefreshTap()
        {
            try
            {
                IsRefreshing = true;
                UpdateTournamentLobby();
                IsRefreshing = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Home-OnRefreshTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks the API for the skin's banners and stores them in BannerList. If the request or
        /// parsing fails, the error is logged and the previous BannerList is returned, which is
        /// null if none has loaded yet.
        /// </summary>
        public async Task<AdvertiseBanner> BannerData()
        {
            try
            {
                var filter = new CommonFilter
                {
                    SkinId = App.objMainUserViewModel.SkinID,
                };
                string resultData = await WebServiceCall.GetDataFromAPI("GetBannerList", filter);
                // JSON text of null deserializes to null, which replaces any earlier banners.
                BannerList = JsonConvert.DeserializeObject<AdvertiseBanner>(resultData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Tourney-BannerData " + ex.Message.ToString());
            }
            return BannerList;
        }

        /// <summary>
        /// Like the other two OnShow handlers, it just invokes the page callback.
        /// </summary>
        public void OnShowTexasTables()
        {
            ShowTexasTables();
        }

        public void OnShowOmahaTables()
        {
            ShowOmahaTables();
        }

        public void OnShowAllTables()
        {
            ShowAllTables();
        }

        /// <summary>
        /// Fetches the home-tab tournaments for this skin and user. Exceptions are caught without
        /// logging, and the last stored MTTListObj is returned instead.
        /// </summary>
        public async Task<MTTTables> GetAllTournaments()
        {
            try
            {
                MTTTableFilter objFilter = new MTTTableFilter();
                objFilter.SkinID = App.objMainUserViewModel.SkinID.ToString();
                objFilter.UserId = App.objMainUserViewModel.UserId;
                string resultData = await WebServiceCall.GetDataFromAPI("GetHomeTabTourney", objFilter);
                MTTListObj = JsonConvert.DeserializeObject<MTTTables>(resultData);
            }
            catch (Exception ex)
            {

            }
            return MTTListObj;
        }

        /// <summary>
        /// Builds the ring-table query from the static LobbyFilters selections plus the current
        /// user's identity, then stores and returns the parsed result. On failure it logs the error
        /// and returns the previous ObjTable.
        /// </summary>
        public async Task<RingTables> GetLobbyTables()
        {
            try
            {
                TableFilter filter = new TableFilter();
                filter.GameSpeed = LobbyFilters.l_GameSpeed.ToArray();
                // Boolean filters are sent as bool.ToString() text, so the API receives "True" or
                // "False".
                filter.PT = LobbyFilters.b_PrivateTbl.ToString();
                filter.HE = LobbyFilters.b_HideEmptyTbl.ToString();
                filter.HF = LobbyFilters.b_HideFullTbl.ToString();
                filter.Limit = LobbyFilters.l_LimitType.ToArray();
                // Play-money users always query with money type "P", whatever is selected in
                // LobbyFilters.Moneytype.
                filter.MoneyType = ModCommon.IsPlayMoneyUser ? "P" : LobbyFilters.Moneytype;
                filter.Players = LobbyFilters.l_PlayersType.ToArray();
                filter.SkinID = App.objMainUserViewModel.SkinID;
                filter.Stakes = LobbyFilters.l_StakesType.ToArray();
                filter.GameTableType = LobbyFilters.l_GameType.ToArray();
                filter.PlayerName = App.objMainUserViewModel.UserEmail;
                filter.Anonym = LobbyFilters.b_AnonymousTbl.ToString();
                filter.BB = LobbyFilters.b_BadBeatsTbl.ToString();
                filter.PlayerID = App.objMainUserViewModel.UserId;

                string resultData = await WebServiceCall.GetDataFromAPI("GetRingGameTablesNew", filter);
                ObjTable = JsonConvert.DeserializeObject<RingTables>(resultData);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Home-GetLobbyTables " + ex.Message.ToString());
            }
            return ObjTable;
        }

        /// <summary>
        /// Rebuilds the active-tables tab. It splits the server's ring tables into playing and
        /// watching rows, adds the user's tournaments as playing rows, and then appends local
        /// tournament watchers. Items and WatcherItems are reassigned only when the whole path
        /// succeeds.
        /// </summary>
        public async Task GetActiveTables()
        {
            ActiveTablesTab objActiveTableRes = new ActiveTablesTab();
            try
            {
                ActiveTableFilter objFilter = new ActiveTableFilter();
                objFilter.SkinID = App.objMainUserViewModel.SkinID;
                objFilter.UserId = App.objMainUserViewModel.UserId;
                string resultData = await WebServiceCall.GetDataFromAPI("GetMyActiveTableData", objFilter);
                objActiveTableRes = JsonConvert.DeserializeObject<ActiveTablesTab>(resultData);
                // The lists are cleared only after the download and parse succeed, so a failed
                // request leaves the previous rows in place. A response that parses to null leaves
                // both lists empty.
                TableList.Clear();
                WatcherList.Clear();
                if (objActiveTableRes != null)
                {
                    if (objActiveTableRes.TableListAll != null)
                    {
                        foreach (Table item in objActiveTableRes.TableListAll)
                        {
                            string GameType = "";
                            // With a null GameID the row keeps the PLO image and an empty GameType
                            // label.
                            string ImageURL = "ShowActiveTablesPLO.png";
                            if (item.GameID != null)
                            {
                                // Maps the server GameID string to a short label and an image. IDs
                                // 2, 14, 10 and 11 give "PLO4"; 18 and 19 give "PLO5"; 23 and 24
                                // give "PLO6"; 25 and 26 give "PLO7".
                                if (item.GameID == "2" || item.GameID == "14" || item.GameID == "10" || item.GameID == "11")
                                {
                                    GameType = "PLO4";
                                    ImageURL = "ShowActiveTablesPLO.png";
                                }
                                else if (item.GameID == "18" || item.GameID == "19")
                                {
                                    GameType = "PLO5";
                                    ImageURL = "ShowActiveTablesPLO.png";
                                }
                                else if (item.GameID == "23" || item.GameID == "24")
                                {
                                    GameType = "PLO6";
                                    ImageURL = "ShowActiveTablesPLO.png";
                                }
                                else if (item.GameID == "25" || item.GameID == "26")
                                {
                                    GameType = "PLO7";
                                    ImageURL = "ShowActiveTablesPLO.png";
                                }
                                else
                                {
                                    // Any other non-null GameID falls through to the "NLH" label
                                    // and image.
                                    GameType = "NLH";
                                    ImageURL = "ShowActiveTablesNLH.png";
                                }
                            }

                            // Note the crossover: the row's GameType takes the server's
                            // ShowGameType, while ShowGameType takes the label computed above.
                            var item1 = new ActiveTableTabModel
                            {
                                IsTable = true,
                                IsTourney = false,
                                ImageUrl = ImageURL,
                                GameID = item.GameID,
                                tableid = item.tableid,
                                DisplayTableName = item.TableName.Length > 11 ? item.TableName.Substring(0, 12) : item.TableName,
                                TableName = item.TableName,
                                SmallBlind = item.SmallBlind,
                                BigBlind = item.BigBlind,
                                GameType = item.ShowGameType,
                                ShowGameType = GameType,
                                Maxplayers = Convert.ToString(item.Maxplayers),
                                GameName = item.GameName,
                                AvlPlayers = Convert.ToString(item.AvlPlayers),
                                WaitingPlrs = Convert.ToString(item.WaitingPlrs),
                                AvgPot = Convert.ToString(item.AvgPot),
                                StakeType = item.StakeType,
                                StakeAmt = item.StakeAmt,
                                Blinds = item.Blinds,
                                Min_Limit = Convert.ToString(item.Min_Limit),
                                Max_Limit = Convert.ToString(item.Max_Limit),
                                IsBadBeatJackpot = item.IsBadBeatJackpot,
                                GameSpeed = Convert.ToString(item.GameSpeed),
                                Images = item.Images,
                                Password = item.Password,
                                MoneyType = item.MoneyType,
                                RPercent = Convert.ToString(item.RPercent),
                                MRake = Convert.ToString(item.MRake),
                                IsAnonymous = Convert.ToBoolean(item.IsAnonymous),
                                ColorCode = item.ColorCode,
                                IsForceFullyRIT = Convert.ToBoolean(item.IsForceFullyRIT),
                                TotalPlayers = item.TotalPlayers,
                                IsWatcher = item.IsWatcher,
                                IsGPSEnable = item.IsGPSEnable
                            };
                            // Server rows flagged IsWatcher go to the watcher list; all other ring
                            // tables go to the playing list.
                            if (item.IsWatcher)
                            {
                                WatcherList.Add(item1);
                            }
                            else
                            {
                                TableList.Add(item1);
                            }
                        }
                    }
                    if (objActiveTableRes.MTTList != null)
                    {
                        // This inner catch means a failure on one tournament row silently drops it
                        // and every later tournament. Ring-table rows already added stay.
                        try
                        {
                            foreach (MTTListDetails item in objActiveTableRes.MTTList)
                            {
                                // Tournament rows get "MTT" as their label unless the GameID is 8
                                // or 10, which get "IconSNG".
                                string gameType = "MTT";

                                if (item.GameID == "8" || item.GameID == "10")
                                {
                                    gameType = "IconSNG";
                                }
                                var item2 = new ActiveTableTabModel
                                {
                                    IsTable = false,
                                    IsTourney = true,
                                    ImageUrl = "ShowActiveTablesMTT.png",
                                    Tournamentid = item.TournamentID,
                                    DisplayTournamentName = item.TournamentName.Length > 11 ? item.TournamentName.Substring(0, 12) : item.TournamentName,
                                    TournamentName = item.TournamentName,
                                    TableName = item.TableName,
                                    tableid = item.tableid,
                                    TableID = item.tableid,
                                    MoneyType = item.MoneyType,
                                    GameID = item.GameID,
                                    Limit = item.Limit,
                                    TourneyIP = item.IP,
                                    TourneyPORT = Convert.ToString(item.Port),
                                    TournamentType = item.TournamentType,
                                    GameType = item.GameType,
                                    ShowGameType = gameType,
                                    Maxplayers = item.Maxplayers,
                                    CurrentLevel = item.CurrentLevel,
                                    ShowStartDateTime = item.StartDate,
                                    LevelTime = item.LevelTime,
                                    ReBuyChips = item.ReBuyChips,
                                    AddonChips = item.AddonChips
                                };
                                // Tournaments go into TableList whatever their watcher state; only
                                // TourneyWatchers adds tournament rows to the watcher list.
                                TableList.Add(item2);
                            }
                        }
                        catch (Exception ex) { }
                    }
                }

                // Items is assigned after both loops, so before the first successful call it is
                // null rather than empty.
                Items = TableList;
                // WatcherList was cleared above, so appending all local watchers on each call does
                // not build up duplicates.
                foreach (ActiveTableTabModel item in TourneyWatchers)
                {
                    WatcherList.Add(item);
                }
                WatcherItems = WatcherList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Home-GetActiveTables " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Adds a tournament table the user is watching to the local TourneyWatchers list. If an
        /// entry with the same tournament id and table id already exists, it does nothing.
        /// </summary>
        public void AddWatcherTourney(TournamentInfo item)
        {
            try
            {
                if (TourneyWatchers.Count > 0)
                {
                    foreach (var item2 in TourneyWatchers)
                    {
                        // The stored Tournamentid is an int, so it is compared as text. For
                        // example, incoming "105" matches stored 105 through "105". A stored
                        // "0105" would not match.
                        if ((item.Tournamentid == Convert.ToString(item2.Tournamentid)) && (item.tableid == Convert.ToString(item2.tableid)))
                        {
                            return;
                        }
                    }
                }
                ActiveTableTabModel newTtourneyWatcher = new ActiveTableTabModel
                {
                    IsTable = false,
                    IsTourney = true,
                    ImageUrl = "ShowActiveTablesMTT.png",
                    Tournamentid = Convert.ToInt32(item.Tournamentid),
                    DisplayTournamentName = item.TournamentName.Length > 11 ? item.TournamentName.Substring(0, 12) : item.TournamentName,
                    TournamentName = item.TournamentName,
                    TableName = item.TournamentName,
                    tableid = item.tableid,
                    TableID = item.tableid,
                    MoneyType = item.MoneyType,
                    GameID = item.GameID,
                    Limit = item.StakeType,
                    TourneyIP = item.TourneyIP,
                    TourneyPORT = Convert.ToString(item.TourneyPORT),
                    TournamentType = item.TourType,
                    GameType = item.GameType,
                    Maxplayers = item.Maxplayers,
                    CurrentLevel = item.CurrentLevel,
                    ShowStartDateTime = item.TourStart,
                    LevelTime = item.LevelTime,
                    ReBuyChips = item.ReBuyChips,
                    AddonChips = item.AddonChips,
                    IsWatcher = true
                };
                TourneyWatchers.Add(newTtourneyWatcher);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobbyViewModel-AddWatcherTourney " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Removes the local watcher whose key matches TableId. The key is the tournament id and
        /// table id joined by a hyphen; for example, tournament 105 on table "3" gives "105-3". No
        /// match means nothing is removed.
        /// </summary>
        public void CloseWatcherFromTable(string TableId)
        {
            try
            {
                if (TourneyWatchers.Count > 0)
                {
                    foreach (var item in TourneyWatchers)
                    {
                        if (TableId == item.Tournamentid + "-" + item.tableid)
                        {
                            RemoveWatcherTourney(item);
                            // The loop must stop right after the removal. Continuing to enumerate
                            // an ObservableCollection after it has changed throws.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Removes the given row from TourneyWatchers. A row that is not in the list leaves it
        /// unchanged. The view learns of the removal through the collection's change notification.
        /// </summary>
        public void RemoveWatcherTourney(ActiveTableTabModel WatcherData)
        {
            try
            {
                TourneyWatchers.Remove(WatcherData);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sets the badge count to the server's active-table count plus the number of local
        /// tournament watchers. For example, a server count of 7 with 2 local watchers gives 9.
        /// </summary>
        public async Task GetActiveTablesCount()
        {
            try
            {
                ActiveTableFilter objFilter = new ActiveTableFilter();
                objFilter.SkinID = App.objMainUserViewModel.SkinID;
                objFilter.UserId = App.objMainUserViewModel.UserId;
                string resultData = await WebServiceCall.GetDataFromAPI("ActiveTblListCount", objFilter);
                if (resultData != null)
                {
                    // Deserializing to object gives a boxed number for a JSON number, or a string
                    // for a JSON string. Convert.ToInt32 accepts either form when the text is
                    // numeric.
                    var TotalCount = JsonConvert.DeserializeObject<object>(resultData);
                    if(TotalCount != null)
                    {
                        ActiveTableCount = Convert.ToInt32(TotalCount);
                        // A null parse result skips both assignments and leaves the previous
                        // count.
                        ActiveTableCount = ActiveTableCount + TourneyWatchers.Count;
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure, including a count that is not numeric, the badge drops to 0.
                ActiveTableCount = 0;
                ModCommon.TraceLog("Error Home-GetActiveTablesCount " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fetches the reward details for the current skin. Unlike the other loaders it keeps no
        /// cached copy and returns null on failure.
        /// </summary>
        public async Task<RewardDetails> GetRewardDetails()
        {
            try
            {
                var filter = new CommonFilter
                {
                    SkinId = App.objMainUserViewModel.SkinID,
                };
                string resultData = await WebServiceCall.GetDataFromAPI("GetRewards", filter);
                RewardDetails objRewardData = JsonConvert.DeserializeObject<RewardDetails>(resultData);
                return objRewardData;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Home-GetRewardDetails " + ex.Message.ToString());
                return null;
            }
        }

        #endregion

        #region From GameLobby
        /// <summary>
        /// Starts as "Game Lobby", set in the constructor.
        /// </summary>
        public string FormTitle
        {
            get { return _FormTitle; }
            set
            {
                SetProperty(ref _FormTitle, value);
            }
        }

        public bool IsBackVisible
        {
            get
            { return _IsBackVisible; }
            set
            {
                SetProperty(ref _IsBackVisible, value);
            }
        }

        /// <summary>
        /// This and the other Btn*Selected flags are plain auto-properties: setting them raises no
        /// change notification, unlike the Image*Source properties beside them.
        /// </summary>
        public bool BtnAllSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Image shown on the "All" filter button. The matching Btn*Selected flag does not update
        /// it automatically.
        /// </summary>
        public string ImageAllSource
        {
            get { return _ImageAllSource; }
            set
            {
                SetProperty(ref _ImageAllSource, value);
            }
        }

        public bool BtnTexasSelected
        {
            get;
            set;
        }

        public string ImageTexasSource
        {
            get { return _ImageTexasSource; }
            set
            {
                SetProperty(ref _ImageTexasSource, value);
            }
        }

        public bool BtnPLOSelected
        {
            get;
            set;
        }

        public string ImagePLOSource
        {
            get { return _ImagePLOSource; }
            set
            {
                SetProperty(ref _ImagePLOSource, value);
            }
        }

        public bool BtnHiLoSelected
        {
            get;
            set;
        }

        public string ImageHILOSource
        {
            get { return _ImageHILOSource; }
            set
            {
                SetProperty(ref _ImageHILOSource, value);
            }
        }

        public bool Btn5CardsSelected
        {
            get;
            set;
        }

        public string Image5CardsSource
        {
            get { return _Image5CardsSource; }
            set
            {
                SetProperty(ref _Image5CardsSource, value);
            }
        }

        public bool Btn6CardsSelected
        {
            get;
            set;
        }

        public string Image6CardsSource
        {
            get { return _Image6CardsSource; }
            set
            {
                SetProperty(ref _Image6CardsSource, value);
            }
        }

        public bool Btn7CardsSelected
        {
            get;
            set;
        }

        public string Image7CardsSource
        {
            get { return _Image7CardsSource; }
            set
            {
                SetProperty(ref _Image7CardsSource, value);
            }
        }

        public bool BtnFilterSelected
        {
            get;
            set;
        }

        public string ImageFilterSource
        {
            get { return _ImageFilterSource; }
            set
            {
                SetProperty(ref _ImageFilterSource, value);
            }
        }

        /// <summary>
        /// Visibility of the filter panel. The legend, menu and iPhone menu flags below follow the
        /// same SetProperty pattern.
        /// </summary>
        public bool IsFilterVisible
        {
            get { return _IsFilterVisible; }
            set
            {
                SetProperty(ref _IsFilterVisible, value);
            }
        }

        public bool IsLegendinfoVisible
        {
            get { return _IsLegendinfoVisible; }
            set
            {
                SetProperty(ref _IsLegendinfoVisible, value);
            }
        }
        public bool IsMenuVisible
        {
            get { return _IsMenuVisible; }
            set
            {
                SetProperty(ref _IsMenuVisible, value);
            }
        }

        public bool IsIPhoneMenuVisible
        {
            get { return _IsIPhoneMenuVisible; }
            set
            {
                SetProperty(ref _IsIPhoneMenuVisible, value);
            }
        }

        //For supportframe visibility 
        public bool IsBGFrameVisible
        {
            get { return _IsBGFrameVisible; }
            set
            {
                SetProperty(ref _IsBGFrameVisible, value);
            }
        }

        //For nodatafoundicon visibility
        public bool IsShowNoDataFoundIcon
        {
            get { return _IsShowNoDataFoundIcon; }
            set
            {
                SetProperty(ref _IsShowNoDataFoundIcon, value);
            }
        }

        //For Gestureanimation visibility
        public bool IsVisibleGestureAnimation
        {
            get { return _IsVisibleGestureAnimation; }
            set
            {
                SetProperty(ref _IsVisibleGestureAnimation, value);
            }
        }
        #endregion
    }

    #region From LobbyFilter CS

    /// <summary>
    /// Bindable list entry: changes to Title notify the view. Color is always red because its
    /// setter is private and nothing here changes it.
    /// </summary>
    public class SimpleItem : ChangePropertyClass
    {
        string title;
        public string Title
        {
            get { return title; }
            set
            {
                SetProperty(ref title, value);
            }
        }
        public Color Color { get; private set; } = Color.Red;
    }

    #endregion
}
