using System;
using System.Globalization;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.Views.LOGIN;
using BriteNo.Views.Lobby;
using BriteNo.Views.Profile;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
namespace BriteNo
{
    public partial class App : Application
    {
        /// <summary>The pages are laid out on a 1080×1920 pixel canvas and scaled to the phone's screen.</summary>
        const double DesignWidth = 1080, DesignHeight = 1920;

        public static double DisplayScreenWidth, DisplayScreenHeight, BarHeight;
        public static double DisplayScaleX, DisplayScaleY, DSF;
        public static double DefaultFontSize8, DefaultFontSize10, DefaultFontSize11, DefaultFontSize12, DefaultFontSize13, DefaultFontSize14, DefaultFontSize15,
            DefaultFontSize16, DefaultFontSize17, DefaultFontSize18, DefaultFontSize19, DefaultFontSize20, DefaultFontSize22, DefaultFontSize25;
        public static Color WhiteColor = Color.White;
        /// <summary>Money is shown in rupees.</summary>
        public static CultureInfo CustCultureInfo = new CultureInfo("en-IN");
        public static string CurrencySymbol = "₹";
        /// <summary>The language of the app's texts, chosen by the player.</summary>
        public static CultureInfo MultiLangCultureInfo;
        public static TranslateExtension translateExtension = new TranslateExtension();
        /// <summary>The logged-in player's session.</summary>
        public static MainUserViewModel objMainUserViewModel;

        public App()
        {
            SetDisplayValues();
            SetLanguage();
            objMainUserViewModel = new MainUserViewModel();
            InitializeComponent();
            // On the first start the login page is made once the language is chosen (OnStart), so one shell is built.
            MainPage = SettingsImplementationChanges.ShowLangPopup == "" ? new ContentPage { BackgroundColor = Color.Black } : CreateLoginPage();
        }

        protected override void OnStart()
        {
            try
            {
                // The language is chosen once, on the first start; a later start goes straight to the login page.
                if (SettingsImplementationChanges.ShowLangPopup == "")
                {
                    LanguagePopup ObjLanguagePopup = new LanguagePopup("AppStart");
                    // The login page is made again once the popup closes, so its texts are in the chosen language.
                    ObjLanguagePopup.Disappearing += (sender, e) => MainPage = CreateLoginPage();
                    PopupNavigation.Instance.PushAsync(ObjLanguagePopup);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error App-OnStart " + ex.Message);
            }
        }

        static Page CreateLoginPage()
        {
            return new NavigationPage(new LoginPage(new MainTabPage()));
        }

        /// <summary>The menu icon of the lobby's bar opens the side menu of the page in front.</summary>
        void OnNavMenuTapped(object sender, EventArgs e)
        {
            MessagingCenter.Send(this, "SetMenuOptionTabActive");
        }

        static void SetDisplayValues()
        {
            DisplayInfo display = DeviceDisplay.MainDisplayInfo;
            DisplayScreenWidth = display.Width;
            DisplayScreenHeight = display.Height;
            DSF = display.Density;
            DisplayScaleX = DisplayScreenWidth / DesignWidth;
            DisplayScaleY = DisplayScreenHeight / DesignHeight;
            BarHeight = 24 * DSF;
            // Font sizes follow the screen's width in dp against the 360 dp of the design canvas.
            double fontScale = DisplayScreenWidth / DSF / 360;
            DefaultFontSize8 = 8 * fontScale;
            DefaultFontSize10 = 10 * fontScale;
            DefaultFontSize11 = 11 * fontScale;
            DefaultFontSize12 = 12 * fontScale;
            DefaultFontSize13 = 13 * fontScale;
            DefaultFontSize14 = 14 * fontScale;
            DefaultFontSize15 = 15 * fontScale;
            DefaultFontSize16 = 16 * fontScale;
            DefaultFontSize17 = 17 * fontScale;
            DefaultFontSize18 = 18 * fontScale;
            DefaultFontSize19 = 19 * fontScale;
            DefaultFontSize20 = 20 * fontScale;
            DefaultFontSize22 = 22 * fontScale;
            DefaultFontSize25 = 25 * fontScale;
        }

        static void SetLanguage()
        {
            try
            {
                MultiLangCultureInfo = new CultureInfo(SettingsImplementationChanges.Lang);
            }
            catch (Exception ex)
            {
                MultiLangCultureInfo = new CultureInfo("en");
                ModCommon.TraceLog("Error App-SetLanguage " + ex.Message);
            }
        }

        /// <summary>A width in pixels of the design canvas, in dp on this phone.</summary>
        public static double ConvertWidthPixelsToDp(float pixels)
        {
            return pixels * DisplayScaleX / DSF;
        }

        /// <summary>A height in pixels of the design canvas, in dp on this phone.</summary>
        public static double ConvertHeightPixelsToDp(float pixels)
        {
            return pixels * DisplayScaleY / DSF;
        }
    }
}
