/*
 * Shows the lobby's active tables and watched tables in one flow list, with a two-tab header that
 * switches between them. The page creates its own GameLobbyViewModel and uses it as the binding
 * context. Reloads, count refreshes, watcher additions and removals, and menu toggling are
 * triggered by the view model's UpdateActiveTableLobby event and by MessagingCenter messages sent
 * from App. BindDataToListView awaits the view model's fetch and then hands off to SetTab, which
 * shows vm.Items or vm.WatcherItems according to ActiveTab, so the selected tab survives each
 * reload. A tap flag lets one table open at a time until the page appears again.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using BriteNo.Models;
using BriteNo.ViewModels.Lobby;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BriteNo.ViewModels.Lobby.GameLobbyViewModel;
namespace BriteNo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActiveTablePage : ContentPage, IDisposable
    {
        #region "DISPOSE STATMENST"
        /// <summary>
        /// Created with ownsHandle set to false, so disposing it does not close an underlying OS
        /// handle; it is disposed only on the Dispose(true) path.
        /// </summary>
        readonly SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        /// <summary>
        /// Set once Dispose(bool) has run, so any later call returns immediately.
        /// </summary>
        bool disposed = false;
        #endregion

        #region "VARIABLES"
        string TableID;
        /// <summary>
        /// Holds the most recently tapped list item; it is overwritten on every non-null tap, even
        /// when IsTapped blocks opening a table.
        /// </summary>
        object TableData;
        GameLobbyViewModel vm = new GameLobbyViewModel();
        /// <summary>
        /// Either "Active" or "Watcher"; BindDataToListView passes it back to SetTab so a reload
        /// keeps the tab the user last chose.
        /// </summary>
        string ActiveTab = "Active";
        /// <summary>
        /// Set on the first accepted tap and cleared in OnAppearing or when opening the table
        /// throws.
        /// </summary>
        bool IsTapped = false;
        #endregion

        public ActiveTablePage()
        {
            // Children built by InitializeComponent inherit vm as their binding context.
            BindingContext = vm;
            this.InitializeComponent();
            vm.UpdateActiveTableLobby += () => { BindDataToListView(); };
            // Each subscription runs its handler when App sends a message with that name, on
            // whichever thread sent it.
            MessagingCenter.Subscribe<App>(Application.Current, "SetMenuOptionTabActive", (App sender) =>
            {
                Menuoption();
            });
            MessagingCenter.Subscribe<App>(Application.Current, "ActiveTableList", (App sender) =>
            {
                GetActiveTablesCount(); ;
            });
            MessagingCenter.Subscribe<App>(Application.Current, "LoadValuesAfterLogin", (App sender) =>
            {
                GetActiveTablesCount(); 
            });
            // The TournamentInfo payload is passed straight to the view model to add watcher
            // tables.
            MessagingCenter.Subscribe<App, TournamentInfo>(Application.Current, "AddTourneyWatcherTables", (App sender, TournamentInfo ObjData) =>
            {
                vm.AddWatcherTourney(ObjData);
            });
            // The string payload is the table id whose watcher should be closed.
            MessagingCenter.Subscribe<App, string>(Application.Current, "RemoveTourneyWatcherTables", (App sender, string TableId) =>
            {
                vm.CloseWatcherFromTable(TableId);
            });
            MessagingCenter.Subscribe<App>(Application.Current, "ActiveTableListAndCount", (App sender) =>
            {
                // Moves the delayed refresh onto the UI thread because it touches list controls.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        UpdateActivePlayerList();
                    }
                    catch (Exception ex)
                    {
                    }
                });
            });
        }

        /// <summary>
        /// Waits four seconds, then refreshes the count and reloads the list; being async void, the
        /// caller in the message handler does not wait for it.
        /// </summary>
        public async void UpdateActivePlayerList()
        {

            try
            {
                await Task.Delay(4000);
                GetActiveTablesCount();
                BindDataToListView();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Awaits the view model's count query; being async void, callers such as OnAppearing go on
        /// without waiting for the result.
        /// </summary>
        public async void GetActiveTablesCount()
        {
            await vm.GetActiveTablesCount();
            Device.BeginInvokeOnMainThread(() =>
            {
               
            });
        }

        /// <summary>
        /// Toggles the menu: play-money users get IPhoneMenuOption and others get MenuOption, and
        /// FrameTourn always follows that menu; for example, if MenuOption is visible, both it and
        /// FrameTourn become hidden.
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

            }
        }
        /// <summary>
        /// Tapping the background only closes an open menu and FrameTourn; it never opens them.
        /// </summary>
        void OnImageBGTap(object sender, EventArgs args)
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
                ModCommon.TraceLog("Error OnImageBGTap " + ex.Message);
            }
        }

        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                // Clears the tap guard so that, after returning from a table, another table can be
                // opened.
                IsTapped = false;
                BindDataToListView();
                GetActiveTablesCount();
                // Passing false hides the menu and FrameTourn every time the page appears.
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTab-OnAppearing " + ex.Message);
            }
        }
        public async void BindDataToListView()
        {
            try
            {
                // The busy flag and disabled list stop taps on stale rows while the fetch is in
                // flight.
                vm.IsBusy = true;
                ActiveTableList.IsEnabled = false;
                await vm.GetActiveTables();
                // Clearing the source first means SetTab's assignment counts as a change even if
                // the view model returns the same collection instance.
                ActiveTableList.FlowItemsSource = null;
                SetTab(ActiveTab);
                ActiveTableList.IsEnabled = true;
                vm.IsBusy = false;

            }
            catch (Exception ex)
            {
                // Re-enables the list and clears busy so a failed fetch does not leave the page
                // locked.
                ActiveTableList.IsEnabled = true; vm.IsBusy = false;
                ModCommon.TraceLog("Error ActiveTab-BindDataToListView " + ex.Message);
            }
        }
        /// <EVENT HANDLERS>
        async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // A null item is ignored without touching IsTapped.
                if (e.Item == null)
                    return;
                TableData = e.Item;
                // Only the first tap shows the loading screen and opens a table; later taps just
                // update TableData until the flag is cleared.
                if (!IsTapped)
                {
                    IsTapped = true;
                    await ModCommon.ShowGamePageLoading();
                    OpenTableFromActive();
                }
            }
            catch (Exception ex)
            {
                // Resetting the flag lets the user tap again after a failure.
                IsTapped = false;
                ModCommon.TraceLog("Error ActiveTables-Handle_ItemTapped " + ex.Message);
            }
        }
        private void Active_Clicked(object sender, EventArgs e)
        {
            try
            {
                SetTab("Active");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTables-Active_Clicked " + ex.Message);
            }
        }
        private void Watcher_Clicked(object sender, EventArgs e)
        {
            try
            {
                SetTab("Watcher");

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTables-Watcher_Clicked " + ex.Message);
            }
        }
        /// <summary>
        /// For "Watcher", the watcher background becomes opaque and the active one transparent, the
        /// list shows vm.WatcherItems, and the empty label is shown only when that collection has
        /// zero items. If the collection is null, the label keeps its previous state, and any other
        /// header string changes nothing.
        /// </summary>
        private void SetTab(string Header)
        {
            try
            {
                if (Header == "Active")
                {
                    ImgActiveTabBG.Opacity = 1;
                    ImgWatcherTabBG.Opacity = 0;
                    ActiveTab = "Active";
                    ActiveTableList.FlowItemsSource = vm.Items;
                    if (vm.Items != null)
                    {
                        if (vm.Items.Count > 0)
                        {
                            lblActiveTable.IsVisible = false;
                        }
                        else
                        {
                            lblActiveTable.IsVisible = true;
                        }
                    }
                }
                else if (Header == "Watcher")
                {
                    ImgWatcherTabBG.Opacity = 1;
                    ImgActiveTabBG.Opacity = 0;
                    ActiveTab = "Watcher";
                    ActiveTableList.FlowItemsSource = vm.WatcherItems;
                    if (vm.WatcherItems != null)
                    {
                        if (vm.WatcherItems.Count > 0)
                        {
                            lblActiveTable.IsVisible = false;
                        }
                        else
                        {
                            lblActiveTable.IsVisible = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ActiveTab-SetTab " + ex.Message);
            }
        }


        /// <summary>
        /// Sets visibility explicitly rather than toggling: true shows the user's menu and
        /// FrameTourn, and false hides both.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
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
                    if (IsClick)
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
                ModCommon.TraceLog("Error ActiveTab-MenuOption_OnMenuClicked " + ex.Message);
            }
        }

        /// </EVENT HANDLERS>

        ~ActiveTablePage()
        {
            // The finalizer calls the public Dispose, which runs Dispose(true) and then suppresses
            // finalization.
            Dispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The handle is released only when the caller passes true; the flag below is set
            // either way.
            if (disposing)
                handle.Dispose();

            disposed = true;
        }
    }
}
