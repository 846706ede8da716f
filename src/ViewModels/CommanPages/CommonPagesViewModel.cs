/*
 * Backs the shared pages: it fetches the notification banner, running-tournament details and
 * hand-visualizer data from the web API, and builds fixed lists of banners and game types. Each
 * web call builds a filter from the current user's skin and user id on App.objMainUserViewModel.
 * It sends the filter through WebServiceCall.GetDataFromAPI, deserializes the JSON reply with
 * Newtonsoft.Json, and on any exception only logs through ModCommon.TraceLog.
 * GetHandVisualizerData reads the filter properties held on this instance, so the page must set
 * them before calling it. Tournament results are not returned; they are broadcast through
 * MessagingCenter.
 */
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace BriteNo.ViewModels.CommanPages
{
    class CommonPagesViewModel : ChangePropertyClass
    {
        /// <summary>
        /// Holds the last banner that was read successfully. BannerData returns this field, so
        /// after a failed call it still returns the earlier banner, or null if no call has ever
        /// succeeded.
        /// </summary>
        public NotificationBanner notificationBanner;
        public CommonPagesViewModel()
        {
            _IsBackVisible = false;
        }
        bool _IsBackVisible;

        /// <summary>
        /// The setter writes the field directly instead of calling SetProperty, so changing
        /// IsBackVisible raises no change notification.
        /// </summary>
        public bool IsBackVisible
        {
            get
            {
                return _IsBackVisible;
            }
            set
            {
                _IsBackVisible = value;
            }

        }
        /// <summary>
        /// Sends the skin id under the name "GetNotificationBanner" and replaces the cached banner
        /// with the reply.
        /// </summary>
        public async Task<NotificationBanner> BannerData()
        {
            try
            {
                CommonFilter objData = new CommonFilter
                {
                    SkinId = App.objMainUserViewModel.SkinID
                };
                string result = await WebServiceCall.GetDataFromAPI("GetNotificationBanner", objData);
                // If deserialization throws, the assignment never happens and the earlier banner
                // is kept.
                notificationBanner = JsonConvert.DeserializeObject<NotificationBanner>(result);
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Global-NotificationBanner " + e.Message.ToString());
            }

            return notificationBanner;
        }
        /// <summary>
        /// Marked async but never awaits, so it runs to completion at once. It builds four
        /// identical entries and replaces NotificationList with a new collection on every call.
        /// </summary>
        public async Task ShowNotificationBanner()
        {
            ObservableCollection<BannerList> BannerList = new ObservableCollection<BannerList>();
            BannerList.Add(new BannerList() { Banner = "FreerollBanner" });
            BannerList.Add(new BannerList() { Banner = "FreerollBanner" });
            BannerList.Add(new BannerList() { Banner = "FreerollBanner" });
            BannerList.Add(new BannerList() { Banner = "FreerollBanner" });
            NotificationList = BannerList;
        }
        /// <summary>
        /// Loads one tournament by id. A reply of the literal text "false" counts as a failure, and
        /// any other reply is parsed as TournamentInfo and broadcast.
        /// </summary>
        public async Task GetRunningTourneyData(string TournamentId)
        {
            try
            {
                TourneyLobbyFilter objFilter = new TourneyLobbyFilter
                {
                    TourId = TournamentId,
                    SkinID = App.objMainUserViewModel.SkinID.ToString(),
                    UserId = App.objMainUserViewModel.UserId
                };
                string result = await WebServiceCall.GetDataFromAPI("GetTournamentInfo", objFilter);
                if (result == "false")
                {
                    // On failure the loading page is told to close before the toast is shown, so
                    // the user is not left on a spinner.
                    MessagingCenter.Send<App>((App)Application.Current, "RemoveGameLoadingPage");
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTourDidntLoad"));
                }
                else
                {
                    TourneyInfo = JsonConvert.DeserializeObject<TournamentInfo>(result);
                    // A reply of JSON null deserializes to null, so nothing is broadcast and
                    // TourneyInfo becomes null.
                    if (TourneyInfo != null)
                    {
                        // Subscribers receive the parsed TournamentInfo as the message argument,
                        // with the current App as the sender.
                        MessagingCenter.Send<App, object>((App)Application.Current, "ShowTableFromActiveList", TourneyInfo);
                    }
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error CommonPagesViewModel-GetRunningTourneyData " + e.Message.ToString());
            }
        }
        /// <summary>
        /// Keeps its earlier value when the reply is "false" or the call throws.
        /// </summary>
        public TournamentInfo TourneyInfo;

        /// <summary>
        /// Both lists are auto-properties with private setters, so they stay null until
        /// ShowNotificationBanner or ShowGameList runs. Replacing them raises no change
        /// notification.
        /// </summary>
        public ObservableCollection<BannerList> NotificationList { get; private set; }
        public ObservableCollection<ObjGameTypeList> GameTypeListList { get; private set; }

        /// <summary>
        /// Only SendStartDate and SendEndDate go into the hand-visualizer filter; this class never
        /// reads the V_ pair.
        /// </summary>
        string _V_StartDate;
        string _V_EndDate;
        string _SendStartDate;
        string _SendEndDate;
        string _SelectedGameName;
        int _SelectedGameId;
        bool _MyWonHands;
        bool _MyLostHands;
        bool _MyAllHands;
        bool _IsBusy;
        bool _IsShowLoader;
        string _HandData;
        bool _EnableVisualizerFilters;
        int _CurrentSessionId;
        int _CurrentTableId;
        string _MyWonHandImageSource;
        string _MyLostHandImageSource;
        string _AllHandsImageSource;
        /// <summary>
        /// Builds a fixed list of eleven name/id pairs. The ids are strings and are not
        /// consecutive, so look entries up by GameId rather than by position. Each call replaces
        /// GameTypeListList with a new collection.
        /// </summary>
        public async Task ShowGameList()
        {
            try
            {
                ObservableCollection<ObjGameTypeList> GameKindList = new ObservableCollection<ObjGameTypeList>();
                GameKindList.Add(new ObjGameTypeList() { GameName = "TexasHoldem", GameId = "1" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "Omaha", GameId = "2" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "OmahaHILO", GameId = "3" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "RunItTwice", GameId = "13" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "RunItTwiceOmaha", GameId = "14" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "STT", GameId = "8" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "OMAHA STT", GameId = "10" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "MTT", GameId = "9" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "OMAHA MTT", GameId = "11" });
                GameKindList.Add(new ObjGameTypeList() { GameName = "OMAHA 5Card", GameId = "18" }); 
                GameKindList.Add(new ObjGameTypeList() { GameName = "OMAHARIT 5Card", GameId = "19"} );
                GameTypeListList = GameKindList;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error ShowSettingList : " + e.Message);
            }
        }
        /// <summary>
        /// Starts from an empty HandVisualizerData, so when the call throws the caller gets an
        /// empty object rather than null. A JSON null reply, however, still yields null.
        /// </summary>
        public async Task<HandVisualizerData> GetHandVisualizerData()
        {
            HandVisualizerData ObjHandVisualizerData = new HandVisualizerData();
            try
            {
                // The filter takes its values from this instance: SelectedGameId, the Send dates,
                // the won and lost flags, and the current session and table ids. MyAllHands is not
                // sent.
                HandVizualizerFilter ObjHandVizFilter = new HandVizualizerFilter
                {
                    SkinID = App.objMainUserViewModel.SkinID,
                    GameID = SelectedGameId,
                    UserId = App.objMainUserViewModel.UserId,
                    StartDate = SendStartDate,
                    EndDate = SendEndDate,
                    WonHands = MyWonHands,
                    LostHands = MyLostHands,
                    SessionId = CurrentSessionId,
                    TableId = CurrentTableId,                    
                };
                string result = await WebServiceCall.GetDataFromAPI("GetHandVisualizerData", ObjHandVizFilter);
                ObjHandVisualizerData = JsonConvert.DeserializeObject<HandVisualizerData>(result);
            }
            catch (Exception e)
            {

                ModCommon.TraceLog("Error CommonPagesViewModel-GetHandVisualizerData " + e.Message.ToString());
            }
            return ObjHandVisualizerData;
        }

        public string V_StartDate
        {
            get => _V_StartDate;
            set => SetProperty(ref _V_StartDate, value);
        }
        public string V_EndDate
        {
            get => _V_EndDate;
            set => SetProperty(ref _V_EndDate, value);
        }
        public string SendStartDate
        {
            get => _SendStartDate;
            set => SetProperty(ref _SendStartDate, value);
        }
        public string SendEndDate
        {
            get => _SendEndDate;
            set => SetProperty(ref _SendEndDate, value);
        }
        public string SelectedGameName
        {
            get => _SelectedGameName;
            set => SetProperty(ref _SelectedGameName, value);
        }
        public int SelectedGameId
        {
            get => _SelectedGameId;
            set => SetProperty(ref _SelectedGameId, value);
        }
        public bool MyWonHands
        {
            get => _MyWonHands;
            set => SetProperty(ref _MyWonHands, value);
        }
        public bool MyLostHands
        {
            get => _MyLostHands;
            set => SetProperty(ref _MyLostHands, value);
        }
        /// <summary>
        /// This flag does not feed into the request that GetHandVisualizerData builds.
        /// </summary>
        public bool MyAllHands
        {
            get => _MyAllHands;
            set => SetProperty(ref _MyAllHands, value);
        }
        public bool IsBusy
        {
            get => _IsBusy;
            set => SetProperty(ref _IsBusy, value);
        }
        public bool IsShowLoader
        {
            get => _IsShowLoader;
            set => SetProperty(ref _IsShowLoader, value);
        }
        public string HandData
        {
            get => _HandData;
            set => SetProperty(ref _HandData, value);
        }
        public bool EnableVisualizerFilters
        {
            get => _EnableVisualizerFilters;
            set => SetProperty(ref _EnableVisualizerFilters, value);
        }
        public int CurrentSessionId
        {
            get => _CurrentSessionId;
            set => SetProperty(ref _CurrentSessionId, value);
        }
        public int CurrentTableId
        {
            get => _CurrentTableId;
            set => SetProperty(ref _CurrentTableId, value);
        }
        public string MyWonHandImageSource
        {
            get => _MyWonHandImageSource;
            set => SetProperty(ref _MyWonHandImageSource, value);
        }
        public string MyLostHandImageSource
        {
            get => _MyLostHandImageSource;
            set => SetProperty(ref _MyLostHandImageSource, value);
        }
        public string AllHandsImageSource
        {
            get => _AllHandsImageSource;
            set => SetProperty(ref _AllHandsImageSource, value);
        }


    }
    /// <summary>
    /// One entry of NotificationList; Banner holds the text that ShowNotificationBanner assigns.
    /// </summary>
    public class BannerList
    {
        public string Banner { get; set; }

    }
    /// <summary>
    /// GameId is stored as text while SelectedGameId is an int, so a chosen entry's id must be
    /// converted before it goes into the visualizer filter.
    /// </summary>
    public class ObjGameTypeList 
    {
        public string GameName { get; set; }
        public string GameId { get; set; }
    }
}
