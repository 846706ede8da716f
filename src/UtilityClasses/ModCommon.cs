using System;
using BriteNo.ViewModels;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// The app-wide helpers and session state that every page shares.
    /// </summary>
    public static partial class ModCommon
    {
        /// <summary>The game's web API, from the app's settings.</summary>
        public static string BaseURL => "http://" + SettingsImplementationChanges.APIServer + "/api/";
        /// <summary>This phone's address as the lobby server sees it, sent with table and tournament commands.</summary>
        public static string MyIPAddress = "";
        public static string CurrentDevice => Device.RuntimePlatform;
        public static bool IsPlayMoneyUser;
        public static bool IsUserLogin;
        public static LoginViewModel ObjLoginViewModel;

        public static void TraceLog(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }

        /// <summary>Stops the lobby's pages from reacting to the app's messages while the app closes.</summary>
        public static void UnsubscribeMessage()
        {
            foreach (string message in new[] { "LoadValuesAfterLogin", "AddLoadingPage", "RemoveLoadingPage", "AddGameLoadingPage", "RemoveGameLoadingPage",
                "AddNoInternetConnection", "RemoveNoInternetConnection", "OpenCashierPage", "OpenHomeLobbyPage", "SETCASHGAMEPAGE", "SETPROFILEPAGE",
                "SETTURNIESPAGE", "SetMenuOptionTabActive", "ActiveTableList", "ActiveTableListAndCount" })
            {
                MessagingCenter.Unsubscribe<App>(Application.Current, message);
            }
        }
    }
}
