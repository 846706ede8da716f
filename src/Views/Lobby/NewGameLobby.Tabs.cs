/*
 * Manages the lobby's game-type tabs and the flow that opens a game table from the lobby. A table
 * tap goes through OnTapOpenGameTable, which checks the open-table cap with SetOpenTableLimit. For
 * GPS tables it also checks location permission and device location and stores the coordinates in
 * ModCommon. It then either shows a password popup, whose result event leads to
 * GetProtectedCommand, or calls GetProtectedCommand directly, and that method opens the table on
 * the main thread. Tab taps go to SetGameType, which keeps one tab selected, sets
 * LobbyFilters.GameType and reloads ObjLobbyTables through LoadLobbydata; OnBuyInAscDescTap
 * re-sorts that data for the list.
 */
using System;
using System.Linq;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.Views.CommanPages;
using Rg.Plugins.Popup.Services;
using BriteNo.ViewModels.Lobby;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace BriteNo.Views.Lobby
{
    public partial class NewGameLobby : ContentPage
    {
        /// <summary>
        /// Each early return clears IsTapped so another tap can start the flow again; when the flow
        /// goes on to open the table, IsTapped is cleared later by GetProtectedCommand instead.
        /// </summary>
        public async Task OnTapOpenGameTable()
        {
            try
            {
                // SetOpenTableLimit looks the table id up as a string key, so the numeric id is
                // converted first.
                if (!SetOpenTableLimit(ObjLobbyData.tableid.ToString()))
                {
                    IsTapped = false;
                    await ModCommon.ClosePopupPage();
                    // The message language comes from SettingsImplementationChanges.Lang: "es"
                    // gives the Spanish text and any other value gives English; both include
                    // ModCommon.MaxTableOpenCount.
                    CustomToast.LongMessage(SettingsImplementationChanges.Lang == "es" ?
                    "¡¡¡Puedes jugar " + ModCommon.MaxTableOpenCount + " mesas a la vez!!!" :
                    "You can play " + ModCommon.MaxTableOpenCount + " tables at a time!!!");
                    return;
                }

                if (ObjLobbyData.IsGPSEnable) // Proximity
                {
                    // The platform implementation is resolved through DependencyService;
                    // IsLocationEnabled reports whether the device's location service is on, which
                    // is separate from the app permission checked below.
                    var gPSPermission = DependencyService.Get<BriteNo.Models.IGPSPermission>();
                    var IsDeviceGPSIsEnable = gPSPermission.IsLocationEnabled();

                    // The runtime permission check is skipped on iOS, so there only the device
                    // location setting below can stop the flow.
                    if (Device.RuntimePlatform != Device.iOS)
                    {
                        var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                        if (status != PermissionStatus.Granted)
                        {
                            // A Denied status shows GPSPopup instead of prompting again; any other
                            // status that is not Granted asks the system for location permission.
                            if (status == PermissionStatus.Denied)
                            {
                                await PopupNavigation.Instance.PushAsync(new GPSPopup(true, false), true);
                            }
                            else
                            {
                                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
                            }
                            // Either way the open stops here, so after granting permission the
                            // user has to tap the table again.
                            IsTapped = false;
                            return;
                        }
                    }

                    if (!IsDeviceGPSIsEnable)
                    {
                        await PopupNavigation.Instance.PushAsync(new GPSPopup(false, false), true);
                        IsTapped = false;
                        return;
                    }

                    // get location
                    vm.IsBusy = true;
                    // Best accuracy with a 10-second timeout; GetLocationAsync can return null
                    // when no fix is obtained.
                    var request = new GeolocationRequest(GeolocationAccuracy.Best, TimeSpan.FromSeconds(10));
                    var location = await Geolocation.GetLocationAsync(request);
                    if (location != null)
                    {
                        // The coordinates are kept as strings in the shared ModCommon fields.
                        ModCommon.MYLATITUDE = location.Latitude.ToString();
                        ModCommon.MYLONGITUDE = location.Longitude.ToString();
                    }
                    else
                    {
                        // Without a fix the stored coordinates are reset to "0.0" rather than kept
                        // from an earlier tap, and the open is abandoned with the busy and tap
                        // flags cleared.
                        ModCommon.MYLATITUDE = "0.0";
                        ModCommon.MYLONGITUDE = "0.0";
                        vm.IsBusy = false;
                        IsTapped = false;
                        return;
                    }
                }

                // Tables without a password skip the popup and call GetProtectedCommand with true
                // straight away.
                if (ObjLobbyData.IsPassword)
                {
                    // The popup gets the table's password and reports the result through
                    // ProtectedTableCommand, which runs GetProtectedCommand; this method returns
                    // right after pushing the popup, so the rest of the flow continues from that
                    // event.
                    var p = new PasswordProtectedPanel(ObjLobbyData.Password);
                    p.ProtectedTableCommand += GetProtectedCommand;
                    await PopupNavigation.Instance.PushAsync(p, true);
                }
                else GetProtectedCommand(true);
            }
            catch(Exception ex)
            {
                // Any exception clears the tap flag, closes any open popup and logs the message.
                IsTapped = false;
                await ModCommon.ClosePopupPage();
                ModCommon.TraceLog("Error Lobby-Handle_ItemTapped [INNER]" + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Opens the game table once the password check has passed.
        /// </summary>
        /// <param name="IsPasswordOK"></param>
        private async Task GetProtectedCommand(bool IsPasswordOK)
        {
            try
            {
                // A failed password check clears both flags and closes the popup, and the table is
                // not opened.
                if (!IsPasswordOK)
                {
                    IsTapped = false;
                    vm.IsBusy = false;
                    await ModCommon.ClosePopupPage();
                    return;
                }
                vm.IsBusy = true;
                // The open is queued on the UI thread and this method returns before it runs, so
                // the outer try only catches errors raised while queuing.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // Only when no game table is currently open is the multi-table control
                        // notified with the lobby's table data and the "ShowTableGameTable"
                        // message sent; otherwise the flags are simply cleared.
                        if (!ModCommon.IsGameTableOpen)
                        {
                            ModCommon.ImplemultiTable.NotifyMultiGameTableControl(ObjLobbyData);
                            MessagingCenter.Send<App, bool>((App)Application.Current, "ShowTableGameTable", true);
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error Lobby-GetProtectedCommand[INNER] " + ex.Message.ToString());
                    }
                    // Both flags are reset after a failed open as well, so the lobby stays tappable and not busy.
                    vm.IsBusy = false;
                    IsTapped = false;
                });
            }
            catch (Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error Lobby-GetProtectedCommand " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Checks the table limit: returns false if the user has reached the maximum number of open tables
        /// </summary>
        /// <param name="TableId"></param>
        /// <returns></returns>
        public bool SetOpenTableLimit(string TableId)
        {
            // A table that is already in ActiveGameList is always allowed, because reopening it
            // does not add a table; a new table is allowed only while fewer than MaxTableOpenCount
            // are active. Example: with a cap of 4 and 4 active tables, a new id returns false,
            // while the id of one of those 4 returns true.
            try
            {
                if (ModCommon.ActiveGameList.ContainsKey(TableId))
                {
                    return true;
                }
                else
                {
                    if (ModCommon.ActiveGameList.Count >= ModCommon.MaxTableOpenCount)
                        return false;
                    else
                        return true;
                }
            }
            catch (Exception ex)
            {
                // After a logged exception control falls through to the final return true, so a
                // failed check does not block the open.
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit", ex.Message, ex.StackTrace));
            }
            return true;
        }
        #region "Methods"
        /// <summary>
        /// Every tap reloads the lobby except FILTER, including a tap on the tab that is already
        /// selected and a key that matches no case; the case body only changes view-model state
        /// when its tab was not already selected.
        /// </summary>
        public void SetGameType(string FilterType)
        {
            try
            {
                switch (FilterType)
                {
                    // Each game case follows the same pattern: its own flag set true and every
                    // other flag false (BtnFilterSelected included), its image switched to the
                    // "On" name and the others to "Off", then a type code stored in
                    // LobbyFilters.GameType and the matching LobbyFilters setter called. Adding a
                    // tab means updating every case.
                    case "ALL":
                        if (!vm.BtnAllSelected)
                        {
                            vm.BtnAllSelected = true;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImageAllSource = "GameLobbyBtnAllOn";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";

                            // "ALL" calls the general LobbyFilters.SetGameType rather than a
                            // tab-specific setter.
                            LobbyFilters.GameType = "AT";
                            LobbyFilters.SetGameType();
                        }
                        break;
                    case "TEXAS":
                        if (!vm.BtnTexasSelected)
                        {
                            vm.BtnTexasSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImageTexasSource = "GameLobbyBtnTexasOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            // The code stored in GameType differs from the switch key, as "TEXAS"
                            // here stores "TX".
                            LobbyFilters.GameType = "TX";
                            LobbyFilters.SetTexasTab();
                        }
                        break;
                    case "PLO":
                        if (!vm.BtnPLOSelected)
                        {

                            vm.BtnPLOSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.ImagePLOSource = "GameLobbyBtnPLOOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            // "PLO" stores "OH" and calls the Omaha tab setter.
                            LobbyFilters.GameType = "OH";
                            LobbyFilters.SetOmahaTab();
                        }
                        break;
                    case "HILO":
                        if (!vm.BtnHiLoSelected)
                        {
                            vm.BtnHiLoSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;
                            
                            vm.ImageHILOSource = "GameLobbyBtnHILOOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            // From HILO on, the stored GameType code matches the switch key.
                            LobbyFilters.GameType = "HILO";
                            LobbyFilters.SetOmahaHILOTab();
                        }
                        break;
                    case "5CARD":
                        if (!vm.Btn5CardsSelected)
                        {
                            vm.Btn5CardsSelected = true;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;
                            vm.Btn6CardsSelected = false;
                            vm.Btn7CardsSelected = false;

                            vm.Image5CardsSource = "GameLobbyBtn5CardsOn";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            LobbyFilters.GameType = "5CARD";
                            LobbyFilters.SetOmaha5CardTab();
                        }
                        break;
                    case "6CARD":
                        if (!vm.Btn6CardsSelected)
                        {
                            vm.Btn6CardsSelected = true;
                            vm.Btn7CardsSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;

                            vm.Image6CardsSource = "GameLobbyBtn6CardsOn";
                            vm.Image7CardsSource = "GameLobbyBtn7CardsOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            LobbyFilters.GameType = "6CARD";
                            LobbyFilters.SetOmaha6CardTab();
                        }
                        break;
                    case "7CARD":
                        if (!vm.Btn7CardsSelected)
                        {
                            vm.Btn7CardsSelected = true;
                            vm.Btn6CardsSelected = false;
                            vm.Btn5CardsSelected = false;
                            vm.BtnAllSelected = false;
                            vm.BtnTexasSelected = false;
                            vm.BtnPLOSelected = false;
                            vm.BtnHiLoSelected = false;
                            vm.BtnFilterSelected = false;

                            vm.Image7CardsSource = "GameLobbyBtn7CardsOn";
                            vm.Image6CardsSource = "GameLobbyBtn6CardsOff";
                            vm.Image5CardsSource = "GameLobbyBtn5CardsOff";
                            vm.ImageAllSource = "GameLobbyBtnAllOff";
                            vm.ImageTexasSource = "GameLobbyBtnTexasOff";
                            vm.ImagePLOSource = "GameLobbyBtnPLOOff";
                            vm.ImageHILOSource = "GameLobbyBtnHILOOff";
                            LobbyFilters.GameType = "7CARD";
                            LobbyFilters.SetOmaha7CardTab();
                        }
                        break;
                    // The filter tab does not clear the game-tab flags; it shows the filter panel
                    // and background frame and hides both menus, so the selected game tab stays
                    // selected underneath.
                    case "FILTER":
                        if (!vm.BtnFilterSelected)
                        {
                            vm.BtnFilterSelected = true;
                            vm.IsFilterVisible = true;
                            vm.IsBGFrameVisible = true;
                            vm.IsMenuVisible = false;
                            vm.IsIPhoneMenuVisible = false;
                        }
                        break;
                }
                // Opening the filter panel only changes visibility, so no reload is done for it.
                if (FilterType != "FILTER")
                    LoadLobbydata();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand Replayer SetHandFilterType() {0} {1}", ex.Message, ex.StackTrace));
            }
           
        }
        #endregion

        #region "Event Metodes"


        /// <summary>
        /// Each tab handler only forwards its fixed key to SetGameType.
        /// </summary>
        private void OnTabAll_Tapped(object sender, EventArgs e)
        {
            SetGameType("ALL");
        }

        private void OnTabTexas_Tapped(object sender, EventArgs e)
        {
            SetGameType("TEXAS");
        }

        private void OnTabPLO_Tapped(object sender, EventArgs e)
        {
            SetGameType("PLO");
        }

        private void OnTabHILO_Tapped(object sender, EventArgs e)
        {
            SetGameType("HILO");
        }

        private void OnTab5Card_Tapped(object sender, EventArgs e)
        {
            
            SetGameType("5CARD");
        }

        private void OnTab6Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("6CARD");
        }

        private void OnTab7Card_Tapped(object sender, EventArgs e)
        {
            SetGameType("7CARD");
        }

        private void OnTabFilter_Tapped(object sender, EventArgs e)
        {
            SetGameType("FILTER");
        }
        #endregion
        #region Load Lobby Data
        /// <summary>
        /// Declared async void, so callers such as SetGameType cannot await it and the reload
        /// finishes after they return. The no-data icon is hidden before the fetch, and the busy
        /// indicator is cleared on both success and error.
        /// </summary>
        public async void LoadLobbydata()
        {
            try
            {
                vm.IsShowNoDataFoundIcon = false;
                vm.IsBusy = true;
                // The fetched tables replace ObjLobbyTables, which SetDataToList and the buy-in
                // sort read.
                ObjLobbyTables = await vm.GetLobbyTables();
                SetDataToList();
                vm.IsBusy = false;
            }
            catch (Exception ex)
            {
                vm.IsBusy = false;
                ModCommon.TraceLog("Error Lobby-LoadLobbydata " + ex.Message.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Alternates the sort on each tap: the first tap sorts ascending and the next descending,
        /// toggled by isBuyInAscDscClicked.
        /// </summary>
        public void OnBuyInAscDescTap(object sender, EventArgs e)
        {
            try
            {
                if (!isBuyInAscDscClicked)
                {
                    isBuyInAscDscClicked = true;
                    // The list is detached and then given a fresh sorted copy, so ObjLobbyTables
                    // itself keeps its order.
                    GameTableList.ItemsSource = null;
                    // Max_Limit is converted to double so the order is numeric: values "200", "50"
                    // and "1000" sort as 50, 200, 1000, where a string sort would give "1000",
                    // "200", "50".
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderBy(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
                else
                {
                    isBuyInAscDscClicked = false;
                    GameTableList.ItemsSource = null;
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderByDescending(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
