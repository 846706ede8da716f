using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.Views.CommanPages;
using Rg.Plugins.Popup.Services;

namespace BriteNo.UtilityClasses
{
    public static partial class ModCommon
    {
        public static bool IsVersionChecked;
        public static bool isCheckedLocationPermission;
        /// <summary>Reports the player's position to the lobby server while the lobby is open (MainLobby).</summary>
        public static SharedTimer SendPlayerLocationTimer;
        /// <summary>The player's running tournaments that wait to be offered in the tournament popup.</summary>
        public static List<AutoPopupTournamentClass> RunningTourneyList = new List<AutoPopupTournamentClass>();
        static GamePageLoadingPopup ObjGamePageLoadingPopup;

        /// <summary>The lobby starts with no open table, no queued tournament and the version not yet checked.</summary>
        public static void SetDefaultValues()
        {
            try
            {
                IsGameTableOpen = false;
                IsVersionChecked = false;
                RunningTourneyList.Clear();
                ActiveGameList.Clear();
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-SetDefaultValues " + ex.Message);
            }
        }

        /// <summary>Shows the loader over the screen while a game table opens.</summary>
        public static async Task ShowGamePageLoading()
        {
            try
            {
                if (ObjGamePageLoadingPopup == null)
                {
                    ObjGamePageLoadingPopup = new GamePageLoadingPopup();
                }
                if (!ObjGamePageLoadingPopup.IsPageOpen)
                {
                    ObjGamePageLoadingPopup.IsPageOpen = true;
                    await PopupNavigation.Instance.PushAsync(ObjGamePageLoadingPopup, true);
                }
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-ShowGamePageLoading " + ex.Message);
            }
        }

        /// <summary>Takes the game table's loader away again.</summary>
        public static async Task ClosePopupPage()
        {
            try
            {
                if (ObjGamePageLoadingPopup != null && ObjGamePageLoadingPopup.IsPageOpen)
                {
                    ObjGamePageLoadingPopup.IsPageOpen = false;
                    if (PopupNavigation.Instance.PopupStack.Contains(ObjGamePageLoadingPopup))
                    {
                        await PopupNavigation.Instance.RemovePageAsync(ObjGamePageLoadingPopup, true);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog("Error ModCommon-ClosePopupPage " + ex.Message);
            }
        }
    }
}
