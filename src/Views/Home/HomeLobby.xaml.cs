/*
 * Home lobby page that wires the screen's web banners, popups, menu and navigation buttons to
 * app-wide messages and the shared user view model. Construction binds the page to a
 * GameLobbyViewModel and subscribes to two MessagingCenter messages: "LoadValuesAfterLogin" loads
 * banners, popups and reward details, and "SetMenuOptionTabActive" toggles the menu. Menu methods
 * pick the IPhoneMenuOption panel for play-money users and the MenuOption panel otherwise, with
 * FrameTourn always following the chosen panel's visibility. Tap handlers that push pages or
 * popups share the IsClicked flag so a second tap during an awaited push is ignored. Dispose
 * releases a handle once, guarded by the disposed flag.
 */
#pragma warning disable CS0105

using Microsoft.Win32.SafeHandles;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.ViewModels.Lobby;
using BriteNo.Views.CommanPages;
using BriteNo.Views.GlobalTournaments;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TapGestureRecognizer = Xamarin.Forms.TapGestureRecognizer;


namespace BriteNo.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeLobby : ContentPage, IDisposable
    {
        #region Variables and Constructors

        #region Variables

        /// <summary>
        /// View model used both as the page's BindingContext and as the source of reward details in
        /// GetRewardsDetails.
        /// </summary>
        readonly GameLobbyViewModel vm = new GameLobbyViewModel();
        Models.MTTTables MTTListObj=null;
        /// <summary>
        /// Shared by the cashier, bell and gift taps: while one of them awaits its push, taps on
        /// any of the three are ignored.
        /// </summary>
        bool IsClicked = false;
        /// <summary>
        /// Last reward version read from the server; 0 until GetRewardsDetails succeeds, and stored
        /// as the gift version once the gift popup has been shown.
        /// </summary>
        int RewardsVersion = 0;
        /// <summary>
        /// Default gift popup link and title below, replaced by the server's values when
        /// GetRewardsDetails returns data.
        /// </summary>
        string RewardsURL = ModCommon.BaseURL+"/app/rewards.asp";
        string RewardsTitle = "Rewards";
        Models.RewardDetails ObjRewardsData;
        Xamarin.Forms.Animation RequestAnimation = new Xamarin.Forms.Animation();
        /// <summary>
        /// Banner sources are created once here and reused; SetLeaderBoardPage only changes their
        /// Url.
        /// </summary>
        UrlWebViewSource TopBannerSource;
        UrlWebViewSource BottomBannerSource;
        /// <summary>
        /// Blank page with no margins and a near-black background, built in the constructor.
        /// </summary>
        HtmlWebViewSource htmlSource;
        bool disposed;
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HomeLobby"/> class.
        /// </summary>
        public HomeLobby()
        {
            TopBannerSource = new UrlWebViewSource();
            BottomBannerSource = new UrlWebViewSource();
            htmlSource = new HtmlWebViewSource();
            htmlSource.Html = @"
                <!DOCTYPE html>
                <html>
                    <head>
                        <style>
                            body {
                                         margin:0;padding:0;font-size:20; text-align:justify;
                                         background-color: #0A0A0A;
                            }
                        </style>
                    </head>
                    <body>
                    </body>
                </html>";
            // BindingContext is set before InitializeComponent so XAML bindings resolve against vm
            // as the page loads.
            BindingContext = vm;
            InitializeComponent();
            // Runs each time the app sends "LoadValuesAfterLogin", not just once, so every step
            // below repeats on each login message.
            MessagingCenter.Subscribe<App>(Application.Current as App, "LoadValuesAfterLogin", (sender) =>
            {
                try
                {
                    // Points both web banners at the URL for the current user type before any
                    // popups are pushed.
                    SetLeaderBoardPage();
                    // The daily login rewards (none when LoginDay is 0: today's are taken) wait under
                    // the notification banner.
                    if (App.objMainUserViewModel.LoginDay != 0)
                    {
                        Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new DailyRewardsPopup());
                    }
                    // Reward details and the notification banner are only loaded for users who are
                    // not play-money users.
                    if (!ModCommon.IsPlayMoneyUser)
                    {
                        GetRewardsDetails();
                        ShowNotifications();
                    }
                    if (App.objMainUserViewModel != null)
                    {
                        // Adds a new handler on each delivery of the message; each handler
                        // forwards admin text to DisplayAdminMSG as a toast.
                        App.objMainUserViewModel.DisplayAdminMessages += (obj) => { DisplayAdminMSG(obj); };
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomePage MessagingCenter LoadValuesAfterLogin " + ex.Message);
                }
            });
            // Lets other parts of the app open or close the lobby menu through the same toggle a
            // tap would use.
            MessagingCenter.Subscribe<App>(Application.Current as App, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });
        }
        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Pushes the notification popup from the main thread; because the push runs through
        /// BeginInvokeOnMainThread, the caller returns before it completes and errors are logged
        /// inside the callback.
        /// </summary>
        private void ShowNotifications()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new NotificationBaners());
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomePage-ShowNotifications " + ex.Message);
                }
            });
        }

        #region ANIMATION
        #region Rewards animation
        /// <summary>
        /// Closes the menu and FrameTourn every time the page appears, so it never comes back with
        /// the menu left open.
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage-OnAppearing " + ex.Message);
            }
        }

        #endregion

        #endregion

        #region Leader Board
        /// <summary>
        /// Sets the leader board page.
        /// </summary>
        public async void SetLeaderBoardPage()
        {
            try
            {
                // Builds an encrypted "name=...&id=..." string from the user's email and skin id.
                var encryption = new UtilityClasses.Encryption();
                string param = "name="+App.objMainUserViewModel.UserEmail+"&id="+App.objMainUserViewModel.SkinID;
                string paramEncrypt = encryption.Encrypt(param);



                // Both banners get the blank dark HTML first; each branch below then swaps in the
                // URL sources.
                CV_TopAdvertiseBanner.Source = htmlSource;
                CV_BottomAdvertiseBanner.Source = htmlSource;
                // Play-money users get the iOS top-banner page in both slots; other users get
                // separate Android top and bottom pages.
                if (ModCommon.IsPlayMoneyUser)
                {
                    TopBannerSource.Url = ModCommon.BaseURL + "APP/mobile/topbanner-ios.asp";
                    BottomBannerSource.Url = ModCommon.BaseURL + "APP/mobile/topbanner-ios.asp";
                    CV_TopAdvertiseBanner.Source = TopBannerSource;
                    CV_BottomAdvertiseBanner.Source = BottomBannerSource;
                }

                else
                {
                    TopBannerSource.Url = ModCommon.BaseURL + "APP/mobile/topbanner-android.asp";
                    BottomBannerSource.Url = ModCommon.BaseURL + "APP/mobile/bottombanner-android.asp";
                    CV_TopAdvertiseBanner.Source = TopBannerSource;
                    CV_BottomAdvertiseBanner.Source = BottomBannerSource;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage SetLeaderBoardPage " + ex.Message);
            }
        }
        #endregion

        #region Tappedevents

        async void OnOpenCashierTapped(object sender, EventArgs args)
        {
            try
            {
               
                    if (IsClicked == false)
                    {
                        IsClicked = true;

                        // Pushes the cashier only if the modal stack is empty or its top page is
                        // not already a CashierHomePage, so repeated taps do not stack copies.
                        if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(Cashier.CashierHomePage))
                        {
                            // The "DEPOSIT" argument is passed to the cashier page's constructor.
                            await Navigation.PushModalAsync(new Cashier.CashierHomePage("DEPOSIT"));
                        }

                        // Reset only after the awaited push finishes, so taps arriving during the
                        // push fall through the IsClicked check.
                        IsClicked = false;
                    }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnOpenCashierTapped " + ex.Message);
            }
        }

        async void OnBellTap(object sender, EventArgs args)
        {
            try
            {
                if (IsClicked == false)
                {
                    IsClicked = true;
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new NotificationBaners());
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnBellTap " + ex.Message);
            }
        }

        async void OnGiftTap(object sender, EventArgs args)
        {
            try
            {
                if (IsClicked == false)
                {
                    IsClicked = true;
                    // Uses the server-provided title and link if GetRewardsDetails has filled
                    // them, otherwise the defaults set on the fields.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new GiftPopup(RewardsTitle, RewardsURL));
                    IsClicked = false;
                    // Records the shown reward version only after the popup push completes, so a
                    // failed push leaves the stored version unchanged.
                    SettingsImplementationChanges.GiftVersionCode = RewardsVersion;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnBellTap " + ex.Message);
            }
        }

        /// <summary>
        /// Tapping the background only closes an open menu; unlike Menuoption it never opens it.
        /// </summary>
        private void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage OnImageBGTap " + ex.Message);
            }
        }

        /// <summary>
        /// Flips the current panel's visibility: an open menu closes with FrameTourn, and a closed
        /// one opens with it.
        /// </summary>
        public void Menuoption()
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomePage Menuoption " + ex.Message);
            }
        }

        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Null items are ignored; the push itself runs later on the main thread, so this
                // call is not awaited.
                if (e.Item != null)
                {
                    OpenTourneyLobby(e.Item);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-Handle_ItemTapped " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Returns before the modal push happens, since the work is queued on the main thread; the
        /// outer catch only sees errors from queuing, while push errors reach the inner catch.
        /// </summary>
        public async Task OpenTourneyLobby(object TournamentData)
        {
            try
            {

                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Skips the push when a TournamentGameDetails page is already on top of
                        // the modal stack.
                        if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(TournamentGameDetails))
                        {

                            // TourID and Password are read through dynamic binding, so any item
                            // type with those members works; an item without them throws at run
                            // time and is logged by the inner catch.
                            await Navigation.PushModalAsync(new TournamentGameDetails(((dynamic)TournamentData).TourID, true, ((dynamic)TournamentData).Password));
                        }

                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error HomeLobby-OpenTourneyLobby[INNER] " + ex.Message);
                    }
                });
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby OpenTourneyLobby" + ex.Message + ex.StackTrace);
            }
        }

        //Admin MSG
        void DisplayAdminMSG(string obj)
        {
            // Toasts are shown from the main thread because the admin message event can be raised
            // from elsewhere.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    CustomToast.ShortMessage(obj);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error HomeLobby DisplayAdminMSG" + ex.Message + ex.StackTrace);
                }
            });
        }

        #region MENU OPTION METHODS

        /// <summary>
        /// Sets the menu state explicitly instead of toggling: true opens the user-type panel with
        /// FrameTourn, false closes both.
        /// </summary>
        void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick == true)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (IsClick == true)
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-MenuOption_OnMenuClicked " + ex.Message);
            }
        }
        #endregion
   
        #region NEW BC CHANGES

        public async void GetRewardsDetails()
        {
            try
            {
                // Awaits the view model call; when it returns null, the current title, link and
                // version stay as they are.
                ObjRewardsData = await vm.GetRewardDetails();
                if (ObjRewardsData != null)
                {
                    RewardsTitle = ObjRewardsData.Title;
                    RewardsURL = ObjRewardsData.PageLink;
                    // If this conversion throws, Title and PageLink have already been replaced
                    // while RewardsVersion keeps its old value; the error is logged.
                    RewardsVersion = Convert.ToInt32(ObjRewardsData.Version);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-GetRewardsDetails " + ex.Message);
            }
        }

        public void PlayNewGiftAnimation()
        {
        }

        internal Xamarin.Forms.Animation GiftAnimation()
        {
            Xamarin.Forms.Animation anim = new Xamarin.Forms.Animation();
            return anim;
        }

        #endregion
        void OnNickname_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Makes the profile page show its back button before it is pushed modally.
                App.objMainUserViewModel.isBackBtnVisible = true;
                Navigation.PushModalAsync(new Profile.ProfilePage());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeLobby-OnNickname_Tapped " + ex.Message);
            }
        }
        async void Onbtn_cashgamesClick(object sender, EventArgs e)
        {
            try
            {
                // Shrinks the button to 60% over 100 ms, then restores it over 100 ms, so the
                // message is sent about 200 ms after the tap.
                await btncashgames.ScaleTo(0.6, 100);
                await btncashgames.ScaleTo(1, 100);
                MessagingCenter.Send<App>(Application.Current as App, "SETCASHGAMEPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }
        async void Onbtn_freerollsClick(object sender, EventArgs e)
        {
            try
            {
                await btnfreerolls.ScaleTo(0.6, 100);
                await btnfreerolls.ScaleTo(1, 100);
                // Sends the same "SETTURNIESPAGE" message as the tournaments button, so both open
                // the same page.
                MessagingCenter.Send<App>(Application.Current as App, "SETTURNIESPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }
        async void Onbtn_cashierClick(object sender, EventArgs e)
        {
            try
            {
                await btnCashier.ScaleTo(0.6, 100);
                await btnCashier.ScaleTo(1, 100);
                // Play-money users only get a translated "coming soon" toast; other users have the
                // back button enabled before the cashier page is requested.
                if (ModCommon.IsPlayMoneyUser)
                {
                    CustomToast.LongMessage(App.translateExtension.TranslateTextValue("TMsgCommingSoon"));
                }
                else
                {
                    App.objMainUserViewModel.isBackBtnVisible = true;
                    MessagingCenter.Send<App>(Application.Current as App, "OpenCashierPage");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }
        async void Onbtn_TourniesClick(object sender, EventArgs e)
        {
            try
            {
                await btnTournies.ScaleTo(0.6, 100);
                await btnTournies.ScaleTo(1, 100);
                // Same message as the freerolls button.
                MessagingCenter.Send<App>(Application.Current as App, "SETTURNIESPAGE");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(ex.Message);
            }
        }

        #region Dispose

        /// <summary>
        /// Releases all resource used by the <see cref="HomeLobby"/> object.
        /// </summary>
        ~HomeLobby()
        {
            Dispose();
        }


        /// <summary>
        /// Release all resource used by the <see cref="HomeLobby"/> object.
        /// Implementing the Dispose pattern.
        /// </summary>
        public void Dispose()
        {
            // Runs the release with disposing true, then stops the finalizer from running later
            // for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the resources used by the <see cref="HomeLobby"/>.
        /// </summary>
        /// <param name="disposing">If set to <c>true</c> releases the handle.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are no-ops once disposed is set, so the handle is released at most
            // once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // The handle is released only on the disposing path; a call with false only marks
                // the object disposed.
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion

        #endregion
    }
}
