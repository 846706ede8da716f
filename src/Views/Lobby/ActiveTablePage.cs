/*
 * Handles reopening and closing tables from the active-tables list. Opening notifies the
 * multi-table control with TableData, broadcasts "ShowTableGameTable" only when no game table is
 * open, then closes the popup. Closing broadcasts the table's key and removes the entry through
 * the view model; both methods log exceptions instead of throwing.
 */
#pragma warning disable 1591

namespace BriteNo.Views.Lobby {
    
    
    public partial class ActiveTablePage : global::Xamarin.Forms.ContentPage, global::System.IDisposable {
        
        private async void OpenTableFromActive() {
            try {
                global::BriteNo.UtilityClasses.ModCommon.ImplemultiTable.NotifyMultiGameTableControl(TableData);
                if (!global::BriteNo.UtilityClasses.ModCommon.IsGameTableOpen) {
                    global::Xamarin.Forms.MessagingCenter.Send<App, bool>((App)global::Xamarin.Forms.Application.Current, "ShowTableGameTable", true);
                }
                global::BriteNo.UtilityClasses.ModCommon.ClosePopupPage();
                // IsTapped is reset on success and failure alike so a later tap is handled.
                IsTapped = false;
            } catch (global::System.Exception ex) {
                IsTapped = false;
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ActiveTables-OpenTableFromActive [INNER] " + ex.Message.ToString() + ex.StackTrace.ToString());
            }
        }
        
        private async void OnCloseTable(object sender, global::System.EventArgs e) {
            try {
                ActiveTableList.IsEnabled = false;
                vm.IsBusy = true;
                global::Xamarin.Forms.BoxView box = (global::Xamarin.Forms.BoxView)sender;
                // Sender must be a BoxView bound to an ActiveTableTabModel, otherwise the cast
                // throws and is only logged.
                global::BriteNo.ViewModels.Lobby.GameLobbyViewModel.ActiveTableTabModel item = (global::BriteNo.ViewModels.Lobby.GameLobbyViewModel.ActiveTableTabModel)box.BindingContext;
                // Plain tables use the table id; tournament tables use "tournament-table", e.g.
                // ids 7 and 3 give "7-3".
                if (item.IsTable) {
                    TableID = item.tableid.ToString();
                } else {
                    TableID = item.Tournamentid.ToString() + "-" + item.tableid.ToString();
                }
                global::Xamarin.Forms.MessagingCenter.Send<App, string>((App)global::Xamarin.Forms.Application.Current, "CloseTableFromActiveList", TableID);
                ActiveTableList.IsEnabled = true;
                vm.RemoveWatcherTourney(item);
            } catch (global::System.Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ActiveTab-OnCloseTable " + ex.Message.ToString());
            }
        }
    }
}

#pragma warning restore 1591
