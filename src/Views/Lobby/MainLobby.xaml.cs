/*
 * Hosts the main tabbed lobby. It builds five tab pages with icons chosen by language and selects
 * one as home. It then turns app-wide MessagingCenter messages from App into popups, tab switches
 * and modal pages. Most handlers move onto the main thread and reuse a single popup instance per
 * kind, using that popup's IsPageOpen flag to avoid pushing it twice. After login it asks for
 * permissions and starts a shared timer that reports the player's position over the socket client.
 * Tournament messages queue entries in ModCommon.RunningTourneyList, which an auto tournament
 * popup shows once the user is marked logged in.
 */
using System;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.Views.CommanPages;
using BriteNo.Views.GlobalTournaments;
using BriteNo.Views.Profile;
using BriteNo.ViewModels.CommanPages;

using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using System.Linq;
using System.Globalization;
using Xamarin.Essentials;


namespace BriteNo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainLobby : TabbedPage, IDisposable
    {
        /// <summary>
        /// Set by the delayed callback in DailyNotficationPopup. Once it is true, later calls
        /// schedule no more notification banners.
        /// </summary>
        bool IsFunctCall = false;
        /// <summary>
        /// True from the push of a logout popup until that popup raises Disappearing.
        /// ShowLogoutPopup checks it before pushing.
        /// </summary>
        bool IsLogoutPopupOpen=false;

        /// <summary>
        /// Kept so OnBackButtonPressed can tell whether its close prompt is still marked open and
        /// skip opening another.
        /// </summary>
        BriteNo.Views.CommanPages.CloseApplicationPopup ObjCloseApplicationPopup;
        /// <summary>
        /// Each popup field below is created on first need and then reused. Its IsPageOpen flag
        /// decides whether a show request pushes it again or does nothing.
        /// </summary>
        NoInternetPopup ObjNoInternetPopup;
        LoadingPagePopup ObjLoadingPagePopup;
        SelectHandForVisualizer ObjSelectHandForVisualizer;
        GamePageLoadingPopup ObjGamePageLoadingPopup;
        AutoPopupTournament AutoPopupPage;
        /// <summary>
        /// The last position stored by the location timer or by the first send. It is compared with
        /// PlayerLocationNew, the fix just read, to decide whether to report a move.
        /// </summary>
        Xamarin.Essentials.Location PlayerLocation;
        Xamarin.Essentials.Location PlayerLocationNew;
        bool disposed = false;
        
        /// <summary>
        /// Created with the page and set as its BindingContext in the constructor.
        /// </summary>
        CommonPagesViewModel vm = new CommonPagesViewModel();
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        /// <summary>
        /// Message subscriptions are made before any tab exists. Tab building runs inside one try
        /// block, so if any tab fails, the error is logged and the lobby keeps only the tabs added
        /// before the failure.
        /// </summary>
        public MainLobby()
        {
            
            NavigationPage.SetHasNavigationBar(this, false);
            // Set ahead of InitializeComponent, so XAML bindings resolve against this view model
            // while the page is built.
            BindingContext = vm;
            
            InitializeComponent();
            try
            {
                AddMessages();
                BriteNo.UtilityClasses.ModCommon.SetDefaultValues();
              
                // Each icon name gets an _es suffix when the language setting is "es", except the
                // home tab, which uses one icon for every language. Tab heights are a 50-pixel
                // value converted to device-independent units.
                this.Children.Add(new ActiveTablePage()
                {
                    IconImageSource = SettingsImplementationChanges.Lang== "es" ?  "TabActive_es":"TabActive",
                    HeightRequest = App.ConvertHeightPixelsToDp(50)
                });
                
                this.Children.Add(new NewGameLobby()
                {
                    IconImageSource = SettingsImplementationChanges.Lang == "es" ? "TabGames_es" : "TabGames",
                    HeightRequest = App.ConvertHeightPixelsToDp(50)
                });

               
                this.Children.Add(new BriteNo.Views.Home.HomeLobby()
                {
                    IconImageSource = "TabHome",
                    HeightRequest = App.ConvertHeightPixelsToDp(50)
                });
                this.Children.Add(new NewTourneyLobby()
                {
                    IconImageSource = SettingsImplementationChanges.Lang == "es" ? "TabTourney_es" : "TabTourney",
                    HeightRequest = App.ConvertHeightPixelsToDp(50)
                });
                this.Children.Add(new ProfilePage()
                {
                    IconImageSource = SettingsImplementationChanges.Lang == "es" ? "TabProfile_es" : "TabProfile",
                    HeightRequest = App.ConvertHeightPixelsToDp(50)
                });
                // Selects the HomeLobby tab, which sits at index 2. Navigation in this class finds
                // the cash games, home, tournaments and profile tabs by page type, so it does not
                // depend on their positions.
                this.CurrentPage = this.Children[2];
                
                
              
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-AddLobbyPages " + ex.Message.ToString());
            }
            
        }

        #region Remove cashier Tab
        /// <summary>
        /// For play-money users it removes the tab at index 2 and selects the new index 1.
        /// Otherwise it only selects index 2. With the constructor's order, index 2 is the
        /// HomeLobby tab, so after removal index 1 is NewGameLobby, which OnBackButtonPressed then
        /// treats as home.
        /// </summary>
        public void HideCashierTab()
        {
            if (ModCommon.IsPlayMoneyUser)
            {
                // Removing index 2 moves every later tab down one position. The message handlers
                // and OnBackButtonPressed find tabs by page type, so they still open the right pages.
                this.Children.RemoveAt(2);
                this.CurrentPage = this.Children[1];
            }
            else {
                this.CurrentPage = this.Children[2];
            }
            
           
         }
        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }


        /// <summary>
        /// Every subscription uses App as the sender type and Application.Current as the source.
        /// Handlers declared with a payload type (string or string[]) only receive sends made with
        /// that same payload type.
        /// </summary>
        public void AddMessages()
        {
            // Permission requests run first. The version check runs only while
            // ModCommon.IsVersionChecked is false. Exceptions in this handler are swallowed
            // without logging.
            MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (sender) =>
            {
                try
                {
                    GetPermissions();
                    if (!ModCommon.IsVersionChecked)
                    {
                        CheckVersions();
                    }
                }
                catch (Exception) { }

            });

            // The payload is the tournament detail array that OpenTournamentPopup parses.
            MessagingCenter.Subscribe<App,string[]>(Application.Current, "OPENTOURNAMENTTABLE", (sender, TourneyDetails) =>
            {
                  OpenTournamentPopup(TourneyDetails);
            });

            MessagingCenter.Subscribe<App>(Application.Current, "AddNoInternetConnection", (sender) =>
            {
                ShowNoInternetConnection();
            });
            MessagingCenter.Subscribe<App>(Application.Current, "RemoveNoInternetConnection", (sender) =>
            {
                RemoveNoInternetConnection();

            });

            MessagingCenter.Subscribe<App,string>(Application.Current, "ShowLogoutPage", (sender,CallFrom) =>
            {
                ShowLogoutPopup(CallFrom);
    
            });

            MessagingCenter.Subscribe<App>(Application.Current, "AddLoadingPage", (sender) =>
            {
                ShowLoadingPage();

            });
            MessagingCenter.Subscribe<App>(Application.Current, "RemoveLoadingPage", (sender) =>
            {
                RemoveLoadingPage();

            });
            MessagingCenter.Subscribe<App>(Application.Current, "OpenCashierPage", (sender) =>
            {
                OpenCashierPage();
            });

            MessagingCenter.Subscribe<App>(Application.Current, "OpenHomeLobbyPage", (sender) =>
            {
                OpenHomeLobbyPage();
            });


            MessagingCenter.Subscribe<App,string>(Application.Current, "UpdateAppVesion", (sender,OpenType) =>
            {
                UpdateAppVesion(OpenType);

            });

            MessagingCenter.Subscribe<App,string[]>(Application.Current, "OPENVISUALIZERFILTER", (sender, OpenFromTable) =>
            {
                ShowVisualizerFilter(OpenFromTable);
            });

            MessagingCenter.Subscribe<App>(Application.Current, "AddGameLoadingPage", (sender) =>
            {
                ShowGamePageLoading();
                
            });
            MessagingCenter.Subscribe<App>(Application.Current, "RemoveGameLoadingPage", (sender) =>
            {
                RemoveGamePageLoading();

            });

            // The three tab-switch handlers find their page by type. If no tab of that type
            // exists, First throws and the handler only logs.
            MessagingCenter.Subscribe<App>(Application.Current, "SETPROFILEPAGE", (sender) =>
            {
                try
                {
                    this.CurrentPage = this.Children.OfType<ProfilePage>().First();

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-SETPROFILEPAGE " + ex.Message.ToString());
                }

            });

            MessagingCenter.Subscribe<App>(Application.Current, "SETCASHGAMEPAGE", (sender) =>
            {
                try
                {
                    this.CurrentPage = this.Children.OfType<NewGameLobby>().First();

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-SETPROFILEPAGE " + ex.Message.ToString());
                }

            });

            MessagingCenter.Subscribe<App>(Application.Current, "SETTURNIESPAGE", (sender) =>
            {
                try
                {
                    this.CurrentPage = this.Children.OfType<NewTourneyLobby>().First();

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-SETPROFILEPAGE " + ex.Message.ToString());
                }

            });
        }

        /// <summary>
        /// Schedules ShowNotificationPage to run five seconds later, unless a scheduled call has
        /// already fired.
        /// </summary>
        public void DailyNotficationPopup()
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {

                    if (!IsFunctCall)
                    {
                        // Declared before assignment so the callback can reach its own timer and
                        // dispose it. A due time of 5000 ms with period -1 makes the timer fire
                        // once, on a thread-pool thread. For that reason ShowNotificationPage
                        // moves back to the main thread itself.
                        System.Threading.Timer timerTemp = null;
                        timerTemp = new System.Threading.Timer((obj) =>
                        {
                            IsFunctCall = true;
                            ShowNotificationPage();
                            timerTemp.Dispose();


                        }, null, 5000, -1);

                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-DailyRewards Update " + ex.Message.ToString());
                }

            });






        }

        /// <summary>
        /// Only non play-money users see the banners. Closing the banners chains into
        /// ShowTourneyPopup through PopupClose. Location reporting then starts for the same users
        /// outside the try block, so it runs even if the banner push failed. Its returned task is
        /// not awaited.
        /// </summary>
        private void ShowNotificationPage()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {

                    if (!ModCommon.IsPlayMoneyUser)
                    {
                        NotificationBaners ObjNotification = new NotificationBaners();
                        ObjNotification.PopupClose += () =>
                        {
                            ShowTourneyPopup();
                        };
                        await PopupNavigation.Instance.PushAsync(ObjNotification, true);
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-ShowNotificationPage Update " + ex.Message.ToString());
                }

                if (!ModCommon.IsPlayMoneyUser) {
                    SendPlayerLocation();
                }


            });

        
        }

        /// <summary>
        /// Marks the user as logged in, so later OpenTournamentPopup calls show the popup at once.
        /// When at least one tournament is queued, it pushes the single AutoPopupTournament if it
        /// is closed. If it is already open, it asks it to rebind so newly queued entries appear.
        /// It is called from the banner close event and from OpenTournamentPopup.
        /// </summary>
        private async void ShowTourneyPopup()
        {
            try
            {
                ModCommon.IsUserLogin = true;
                if (ModCommon.RunningTourneyList.Count > 0)
                {
                    if (AutoPopupPage == null)
                    {
                        AutoPopupPage = new AutoPopupTournament();

                    }
                    if (!AutoPopupPage.IsPageOpen)
                    {
                        AutoPopupPage.IsPageOpen = true;

                        await PopupNavigation.Instance.PushAsync(AutoPopupPage, true);

                    }
                    else
                    {
                        AutoPopupPage.BindRunningTourneyList();
                    }
                    

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-ShowTourneyPopup " + ex.Message.ToString());
            }

        }

        /// <summary>
        /// CallFrom is passed unchanged to the new LogoutPopup.
        /// </summary>
        public void ShowLogoutPopup(string CallFrom)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The flag is cleared when the logout popup disappears, so only one logout
                    // popup is shown at a time.
                    if (!IsLogoutPopupOpen)
                    {
                        IsLogoutPopupOpen = true;
                        var ObjLogoutPopup = new LogoutPopup(CallFrom);
                        ObjLogoutPopup.Disappearing += (s, e) => IsLogoutPopupOpen = false;
                        await PopupNavigation.Instance.PushAsync(ObjLogoutPopup, true);
                    }

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-ShowLoadingPage " + ex.Message.ToString());
                }

            });
        }
       

        

        /// <summary>
        /// Element 1 supplies the tournament id and element 2 its name. Element 3, when present, is
        /// a '~'-separated record used for the game type and for a duplicate check.
        /// </summary>
        private void OpenTournamentPopup(string[] TouranamentDetails)
        {
            try
            {
                string GameType = "NLH";

                // Without a fourth element the entry is queued as NLH and no duplicate check runs.
                // Otherwise field 5, trimmed, equal to "PL" gives PLO, and anything else gives
                // NLH. The key joins element 1 and field 8 with a hyphen, so "77" and "3" give
                // "77-3". If ModCommon.ActiveGameList already has that key, nothing is queued. A
                // record with fewer than nine fields throws, and the error is logged.
                if (TouranamentDetails.Length > 3)
                {
                    string[] TourneySplit = TouranamentDetails[3].Split('~');
                    GameType =  TourneySplit[5].Trim() == "PL" ? "PLO" : "NLH";

                    string key = TouranamentDetails[1] + "-" + TourneySplit[8];
                    if (ModCommon.ActiveGameList.ContainsKey(key))
                    {
                        return;

                    }
                }
                // Entries start ticked. Before login they only build up in the list, and
                // ShowTourneyPopup later shows the whole list.
                ModCommon.RunningTourneyList.Add(new AutoPopupTournamentClass()
                {
                    TournamentName = TouranamentDetails[2],
                    TournamentId = TouranamentDetails[1],
                    TournamentGameType = GameType,
                    TournamentCheckBoxImage = "Tourney_TickOn",
                    IsTourneyChecked = true

                });
                if (ModCommon.IsUserLogin)
                {
                    ShowTourneyPopup();
                }
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-OpenTournamentPopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Always returns true, so the platform never handles the back press itself. On the home
        /// tab it opens a close-application prompt unless one is marked open. On any other tab it
        /// switches to home.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // Home is the HomeLobby tab, or the cash games tab once HideCashierTab has removed
                // HomeLobby.
                Page homePage = (Page)this.Children.OfType<BriteNo.Views.Home.HomeLobby>().FirstOrDefault() ?? this.Children.OfType<NewGameLobby>().First();
                if (this.CurrentPage == homePage)
                {
                    if (ObjCloseApplicationPopup!=null && ObjCloseApplicationPopup.IsPageOpen)
                    {
                        return true;

                    }
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // Each back press that passes the check creates a fresh prompt and
                            // replaces the stored reference.
                            ObjCloseApplicationPopup = new CommanPages.CloseApplicationPopup();

                            ObjCloseApplicationPopup.IsPageOpen = true;
                            await PopupNavigation.Instance.PushAsync(ObjCloseApplicationPopup, true);
                        }
                        catch (Exception ex)
                        {
                            ModCommon.TraceLog("Error MainLobby-OnBackButtonPressed[INNER] " + ex.Message.ToString());
                        }

                    });
                }
                else
                {

                    this.CurrentPage = homePage;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-OnBackButtonPressed " + ex.Message.ToString());
            }

            return true;
        }
        /// <summary>
        /// Nothing is shown while ModCommon.IsGameTableOpen is true. The push is started without
        /// being awaited.
        /// </summary>
        public void ShowNoInternetConnection()
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (!ModCommon.IsGameTableOpen)
                    {
                        if (ObjNoInternetPopup == null)
                        {
                            ObjNoInternetPopup = new NoInternetPopup();
                        }
                        if (!ObjNoInternetPopup.IsPageOpen)
                        {
                            ObjNoInternetPopup.IsPageOpen = true;
                            PopupNavigation.Instance.PushAsync(ObjNoInternetPopup, true);
                        }
                    }

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-ShowNoInternetConnection " + ex.Message.ToString());
                }

            });
        }
        /// <summary>
        /// Runs on the calling thread, not the main thread. When the popup is marked open, it is
        /// removed only if it is on the popup stack. Any queued tournament entries are dropped
        /// whether or not it was on the stack. The removal is not awaited.
        /// </summary>
        public void RemoveNoInternetConnection()
        {
            try
            {
                if (ObjNoInternetPopup == null)
                {
                    return;
                }
                if (ObjNoInternetPopup.IsPageOpen)
                {
                    if (PopupNavigation.Instance.PopupStack.Contains(ObjNoInternetPopup))
                    {
                        PopupNavigation.Instance.RemovePageAsync(ObjNoInternetPopup, true);
                    }

                    if (ModCommon.RunningTourneyList.Count > 0)
                    {
                        ModCommon.RunningTourneyList.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-RemoveNoInternetConnection " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Creates the shared loading popup on first use and pushes it only when it is not already
        /// marked open.
        /// </summary>
        public void ShowLoadingPage()
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (ObjLoadingPagePopup == null)
                    {
                        ObjLoadingPagePopup = new LoadingPagePopup();
                    }
                    if (!ObjLoadingPagePopup.IsPageOpen)
                    {
                        ObjLoadingPagePopup.IsPageOpen = true;
                        await PopupNavigation.Instance.PushAsync(ObjLoadingPagePopup, true);
                    }

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-ShowLoadingPage " + ex.Message.ToString());
                }

            });
        }
        /// <summary>
        /// Follows the same pattern as RemoveNoInternetConnection but leaves the tournament queue
        /// alone. The stack check avoids removing a popup that is not shown.
        /// </summary>
        public void RemoveLoadingPage()
        {
            try
            {
                if (ObjLoadingPagePopup == null)
                {
                    return;
                }
                if (ObjLoadingPagePopup.IsPageOpen)
                {
                    if (PopupNavigation.Instance.PopupStack.Contains(ObjLoadingPagePopup))
                    {
                        PopupNavigation.Instance.RemovePageAsync(ObjLoadingPagePopup, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-RemoveNoInternetConnection " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Both game-loading handlers are async void wrappers around ModCommon. Exceptions from
        /// those calls are not caught here.
        /// </summary>
        public async void ShowGamePageLoading()
        {
            await ModCommon.ShowGamePageLoading();
        }
        public async void RemoveGamePageLoading()
        {
            await ModCommon.ClosePopupPage();

        }

        /// <summary>
        /// Acts as a toggle. With an empty modal stack, or another page on top, it pushes a new
        /// CashierHomePage opened with "DASHBOARD". If a cashier page is already on top, the same
        /// message pops it instead.
        /// </summary>
        private void OpenCashierPage()
        {
            try
            {

                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        
                        if (this.Navigation.ModalStack.Count == 0 || this.Navigation.ModalStack.Last().GetType() != typeof(Cashier.CashierHomePage))
                        {
                            this.Navigation.PushModalAsync(new Cashier.CashierHomePage("DASHBOARD"));
                        }
                        else
                        {
                            this.Navigation.PopModalAsync();

                        }


                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error OpenCashierPage[INNER] " + ex.Message.ToString());
                    }

                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OpenCashierPage " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Pushes a new HomeLobby as a modal page on every message. It is separate from the
        /// HomeLobby tab instance, and nothing stops several from stacking.
        /// </summary>
        private void OpenHomeLobbyPage()
        {
            try
            {

                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        this.Navigation.PushModalAsync(new BriteNo.Views.Home.HomeLobby
                        ());
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error OpenHomeLobbyPage[INNER] " + ex.Message.ToString());
                    }

                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OpenHomeLobbyPage " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks for storage permission when it is not granted and discards the result. Non
        /// play-money users are then asked for location. The status after any request sets
        /// ModCommon.isCheckedLocationPermission, which gates every position read in
        /// SendPlayerLocation. Any exception is caught and dropped without logging.
        /// </summary>
        public async void GetPermissions()
        {
            try
            {
                
                var statusStorage = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Storage);

                if (statusStorage != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Storage);

                }
                if (!ModCommon.IsPlayMoneyUser)
                {
                    var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Location);

                    if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Location);
                        status = results[Plugin.Permissions.Abstractions.Permission.Location];
                    }
                    // The position is reported (now, then on a move) only with the player's leave.
                    ModCommon.isCheckedLocationPermission = status == Plugin.Permissions.Abstractions.PermissionStatus.Granted;
                    await SendPlayerLocation();
                }
                
                
            }
            catch (Exception ex)
            {
                var pt = ex.Message;
            }
        }


        /// <summary>
        /// Pushes a new UpdateAppVersion popup on every call, with no open check, and passes
        /// CallFrom through.
        /// </summary>
        public void UpdateAppVesion(string CallFrom)
        {
            try
            {

                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        await PopupNavigation.Instance.PushAsync(new CommanPages.UpdateAppVersion(CallFrom), true);
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error MainLobby-UpdateAppVesion[INNER] " + ex.Message.ToString());
                    }

                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-UpdateAppVesion " + ex.Message.ToString());
            }
        }

        public void ShowVisualizerFilter(string[] TableDetails)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (ObjSelectHandForVisualizer == null)
                    {
                        ObjSelectHandForVisualizer = new SelectHandForVisualizer();
                    }
                    if (!ObjSelectHandForVisualizer.IsPageOpen)
                    {
                        ObjSelectHandForVisualizer.IsPageOpen = true;

                        // Element 0 picks the mode: "0" enables the filter, and "1" loads session
                        // data from the whole array. Any other value pushes the popup with neither
                        // call. An empty array throws, and the error is logged.
                        if (TableDetails[0] == "0")
                        {
                            ObjSelectHandForVisualizer.EnableFilter();
                        }
                        else if (TableDetails[0] == "1")
                        {
                            ObjSelectHandForVisualizer.GetVisualizerSessionData(TableDetails);

                        }

                        await PopupNavigation.Instance.PushAsync(ObjSelectHandForVisualizer, true);
                    }

                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MainLobby-ShowLoadingPage " + ex.Message.ToString());
                }

            });
        }
        /// <summary>
        /// Stores the installed version from the platform AppVersionBuild service in
        /// ModCommon.CurrentVersion before GetVersion runs.
        /// </summary>
        public void CheckVersions()
        {
            try
            {
                ModCommon.CurrentVersion = DependencyService.Get<AppVersionBuild>().GetVersionNumber();
                App.objMainUserViewModel.GetVersion();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby-VersionCheck " + ex.Message.ToString());
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }


        /// <summary>
        /// The first call creates the shared timer in ModCommon with a 180-second interval and
        /// starts it. If permission was granted, it also sends the last known position at once.
        /// Later calls, from any MainLobby, only call Start on the existing timer.
        /// </summary>
        private async Task SendPlayerLocation() {
            try
            {
                if (ModCommon.SendPlayerLocationTimer == null)
                {
                    // Reports a position only when a stored fix exists and both latitude and
                    // longitude differ from it. For example, stored (10.0, 20.0) and new (10.0,
                    // 20.5) share a latitude, so nothing is sent, yet the new fix is still stored.
                    // A null read leaves the stored fix unchanged, and errors are swallowed.
                    ModCommon.SendPlayerLocationTimer = new SharedTimer(TimeSpan.FromSeconds(180), async () =>
                    {
                        try
                        {
                            if (ModCommon.isCheckedLocationPermission)
                            {
                                PlayerLocationNew = await Geolocation.GetLastKnownLocationAsync();
                                if (PlayerLocationNew != null)
                                {
                                    if (PlayerLocation != null && PlayerLocation.Longitude != PlayerLocationNew.Longitude && PlayerLocation.Latitude != PlayerLocationNew.Latitude)
                                    {
                                        // The command is tab-separated and ends with a newline.
                                        // Invariant culture keeps '.' as the decimal separator, so
                                        // a Spanish-locale device still sends 40.4 rather than
                                        // 40,4.
                                        App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("PLAYERLOCAITON\t{0}\t{1}\n", PlayerLocationNew.Latitude.ToString(CultureInfo.InvariantCulture), PlayerLocationNew.Longitude.ToString(CultureInfo.InvariantCulture)));

                                    }
                                    PlayerLocation = PlayerLocationNew;
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    });
                    ModCommon.SendPlayerLocationTimer.Start();
                    if (ModCommon.isCheckedLocationPermission)
                    {
                        PlayerLocationNew = await Geolocation.GetLastKnownLocationAsync();
                        if (PlayerLocationNew != null)
                        {
                            // The first send needs no earlier fix. It also seeds PlayerLocation
                            // for the timer's later comparisons.
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(String.Format("PLAYERLOCAITON\t{0}\t{1}\n", PlayerLocationNew.Latitude.ToString(CultureInfo.InvariantCulture), PlayerLocationNew.Longitude.ToString(CultureInfo.InvariantCulture)));

                            PlayerLocation = PlayerLocationNew;
                        }
                    }
                }
                else {
                    ModCommon.SendPlayerLocationTimer.Start();
                }
            }
            catch (System.Exception ex)
            {
                ModCommon.TraceLog("Error MainLobby -  SendPlayerLocation " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// The finalizer routes into the public Dispose method.
        /// </summary>
        ~MainLobby()
        {
            Dispose();
        }

        /// <summary>
        /// Runs the disposing path, then removes the object from the finalizer queue so the
        /// finalizer does not run afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns at once when disposed is set. With disposing true it releases handle.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                handle.Dispose();
            }
        }
    }

}
