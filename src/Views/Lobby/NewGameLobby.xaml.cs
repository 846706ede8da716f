/*
 * Code-behind for the game lobby page: it builds a GameLobbyViewModel with only the "All" game
 * filter switched on, binds it, and reloads lobby data whenever the view model raises
 * UpdateGameLobby, a filter checkbox changes or the page appears. Three MessagingCenter
 * subscriptions from the App instance set the top banner after login, toggle the menu, and open a
 * table from the active list. On appearing, panels are reset and a swipe-hint animation may loop
 * until a delayed call stops it on the UI thread. ArrangeSeatCoordinates fills the shared
 * ModCommon.ScallingArray with eight screen points.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using DLToolkit.Forms.Controls;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Lobby;

namespace BriteNo.Views.Lobby
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class NewGameLobby : Xamarin.Forms.ContentPage, IDisposable
    {
        RingTables ObjLobbyTables;
        GameLobbyViewModel vm;
        ModelLobbyData ObjLobbyData;

        SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        public bool isBlindsAscDscClicked = false, isBuyInAscDscClicked = false;

        bool IsTapped = false;
        bool disposed = false;
        public NewGameLobby()
        {
            // The view model is created and bound before InitializeComponent, so XAML bindings
            // resolve against it as soon as the elements exist.
            vm = new GameLobbyViewModel();

            vm.ImageAllSource = "GameLobbyBtnAllOn";
            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
            vm.ImageFilterSource = "GameLobbyBtnFilter";
            vm.BtnAllSelected = true;
            vm.BtnTexasSelected = false;
            vm.BtnPLOSelected = false;
            vm.BtnHiLoSelected = false;
            vm.Btn5CardsSelected = false;
            vm.BtnFilterSelected = false;
            vm.Btn6CardsSelected = false;
            BindingContext = vm;

            // Must run before the subscriptions below, whose handlers touch named elements such as
            // CV_TopAdvertiseBanner.
            InitializeComponent();

            vm.UpdateGameLobby += () => { LoadLobbydata(); };
            Xamarin.Forms.MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current as App, "LoadValuesAfterLogin", (sender) =>
            {
                // Play-money users get the iOS banner page and all others the Android one; both
                // paths then refresh the user's email through the shared main view model.
                if (ModCommon.IsPlayMoneyUser)
                {
                    CV_TopAdvertiseBanner.Source = ModCommon.BaseURL + "APP/mobile/topbanner-ios.asp";
                }
                else
                {
                    CV_TopAdvertiseBanner.Source = ModCommon.BaseURL + "APP/mobile/topbanner-android.asp";
                }
                App.objMainUserViewModel.GetMyEmailID();
            });
            Xamarin.Forms.MessagingCenter.Subscribe<App>(Xamarin.Forms.Application.Current as App, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });
            Xamarin.Forms.MessagingCenter.Subscribe<App, object>(Xamarin.Forms.Application.Current as App, "ShowTableFromActiveList", (sender, TableInfo) =>
             {
                 // The payload arrives as object and is cast to dynamic, so the
                 // OpenTableFromActive overload and member access are resolved at run time.
                 OpenTableFromActive((dynamic)TableInfo);
             });
        }
        public void ArrangeSeatCoordinates()
        {
            // Sizes are converted from pixels to device-independent units by dividing by Density;
            // at density 2, width is 100 and height 60.
            double width = 200 / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density, height = 120 / Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Density;
            double screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
            double screenHieght = DeviceDisplay.MainDisplayInfo.Height  / DeviceDisplay.MainDisplayInfo.Density;

            double xAxisCenter = screenWidth;
            double yAxisCenter = screenWidth * 0.8;
            double yCenter = screenHieght;
            double TopLimitY = 0.1 * screenWidth;
            double BottomLimitY = width - height;

            // A step of -π/4 over eight states walks a full turn in 45° steps.
            double stepSize = -Math.PI / 4;
            double yRatio = yCenter / xAxisCenter;
            int MAX_STATES = 8;
            Xamarin.Forms.Point[] _positions = new Xamarin.Forms.Point[MAX_STATES];
            double xOffset = (xAxisCenter - yAxisCenter) / 2;
            double yOffset = yCenter / 2;
            for (int stateCount = 0; stateCount < MAX_STATES; stateCount++)
            {
                double currentAngle = stateCount * stepSize;
                double x = (xAxisCenter / 2 - TopLimitY) * Math.Sin(currentAngle);
                double y = yCenter / 2 * Math.Cos(currentAngle);

                // Because sine and cosine each enter twice, the angle's sign drops out; for a
                // 400×800 screen (TopLimitY 40, xOffset 40, yOffset 400), state 0 gives (0, 800),
                // state 1 (80, 600), state 2 (160, 400), and state 4 lands back on (0, 800).
                var point = new Point((xOffset + (x * Math.Sin(currentAngle)) - TopLimitY),
                                    (yOffset + (y * Math.Cos(currentAngle))));

                // ModCommon.ScallingArray must hold at least MAX_STATES (8) entries.
                ModCommon.ScallingArray[stateCount] = new Point(point.X, point.Y);
                Console.WriteLine("X : " + ModCommon.ScallingArray[stateCount].X.ToString() + " " + ModCommon.ScallingArray[stateCount].Y.ToString());
            }

        }

        /// <summary>
        /// Toggles the menu; play-money users get the iPhone menu and others the standard one, the
        /// background frame follows the menu's visibility, and opening either hides the filter
        /// panel.
        /// </summary>
        public void Menuoption()
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (vm.IsIPhoneMenuVisible)
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                    else
                    {
                        vm.IsIPhoneMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                        vm.IsFilterVisible = false;
                    }
                }
                else
                {
                    if (vm.IsMenuVisible)
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                    else
                    {
                        vm.IsMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                        vm.IsFilterVisible = false;
                    }
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewGameLooby-Menuoption " + ex.Message);
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Cleared on every appearance so taps are accepted again after returning to the
                // page.
                IsTapped = false;
                LoadLobbydata();
                vm.IsShowNoDataFoundIcon = false;
                vm.IsFilterVisible = false;
                vm.IsLegendinfoVisible = false;
                vm.IsBGFrameVisible = false;
                vm.IsMenuVisible = false;
                vm.IsIPhoneMenuVisible = false;
                vm.BtnFilterSelected = false;
                vm.ImageFilterSource = "GameLobbyBtnFilter";
                // One-shot setting: it is cleared below, so the hint plays only on the first
                // appearance after the setting is turned on.
                if (BriteNo.UtilityClasses.SettingsImplementationChanges.IsShowGameLobbyGestures)
                {
                    vm.IsVisibleGestureAnimation = true;
                    // Rate 16 ms, length 1000 ms; the repeat callback always returns true, so the
                    // animation loops until it is aborted by this same name.
                    IconSwipeDownGesture.Animate("ROTATESCROLLGESTUREANIMATION", HandScrollGestureShake(), 16, 1000, Easing.Linear, null, () => true);
                    // The continuation runs on a thread-pool thread after 6 seconds and hands the
                    // stop to the UI thread.
                    Task.Delay(6000).ContinueWith(v =>
                    {
                        Device.BeginInvokeOnMainThread(StopGestureAnimation);
                    });
                    BriteNo.UtilityClasses.SettingsImplementationChanges.IsShowGameLobbyGestures = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewGameLobby-OnAppearing " + ex.Message);
            }

        }
        /// <summary>
        /// arg1 selects which static LobbyFilters flag takes arg2; an unknown key changes nothing
        /// but still triggers a reload.
        /// </summary>
        void CSTCheckBox_OnCheckedChanged(string arg1, bool arg2)
        {
            try
            {
                switch (arg1)
                {
                    case "HideFullTbl":
                        LobbyFilters.b_HideFullTbl = arg2;
                        break;
                    case "HideEmptyTbl":
                        LobbyFilters.b_HideEmptyTbl = arg2;
                        break;
                }
                LoadLobbydata();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTGameTableSlideUpPanel CSTCheckBox_OnCheckedChanged" + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Builds one cycle for the hand icon: it moves down from 0 to 50 and then to 100 between
        /// 20% and 70% of the cycle, returns to 50 by 80%, and holds still in the first and last
        /// 20%.
        /// </summary>
        internal Xamarin.Forms.Animation HandScrollGestureShake()
        {
            Xamarin.Forms.Animation handScrollGestureShake = new Xamarin.Forms.Animation();
            try
            {
                handScrollGestureShake.WithConcurrent(f => IconSwipeDownGesture.TranslationY = f, 0, 50, Easing.Linear, 0.2, 0.40);
                handScrollGestureShake.WithConcurrent(f => IconSwipeDownGesture.TranslationY = f, 50, 100, Easing.Linear, 0.40, 0.70);
                handScrollGestureShake.WithConcurrent(f => IconSwipeDownGesture.TranslationY = f, 100, 50, Easing.Linear, 0.70, 0.80);

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HandScrollGestureShake " + ex.Message + ex.StackTrace);
            }
            return handScrollGestureShake;
        }
        public void StopGestureAnimation()
        {
            try
            {
                // The name must match the one passed to Animate in OnAppearing, or the loop keeps
                // running.
                IconSwipeDownGesture.AbortAnimation("ROTATESCROLLGESTUREANIMATION");
                vm.IsVisibleGestureAnimation = false;
            }
            catch (Exception)
            {

            }
        }
    }
}
