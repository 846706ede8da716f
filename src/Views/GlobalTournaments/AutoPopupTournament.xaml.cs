/*
 * A popup that lists the shared running-tournament collection, lets the user tick entries by
 * tapping them, and joins the ticked ones if the open-table limit allows. On appearing it binds
 * the list to ModCommon.RunningTourneyList. Taps change each item's IsTourneyChecked flag in
 * place, and the join handler reads those same flags back. On disappearing it clears that shared
 * list, so it must be filled again before the next display.
 */
namespace BriteNo.Views.GlobalTournaments {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    using BriteNo.LanguageHelpers;
    using BriteNo.UtilityClasses;
    using System.Diagnostics;
    using System.Linq;
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AutoPopupTournament : Rg.Plugins.Popup.Pages.PopupPage {
        /// <summary>
        /// Within this class it is only ever set, to false, in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;

        /// <summary>
        /// Used only by the join handler, to request data for each selected tournament.
        /// </summary>
        private BriteNo.ViewModels.CommanPages.CommonPagesViewModel vm = new BriteNo.ViewModels.CommanPages.CommonPagesViewModel();

        public AutoPopupTournament() {
            this.InitializeComponent();
        }

        protected override void OnAppearing() {
            try {
                base.OnAppearing();
                BindRunningTourneyList();
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error AutoPopupTournament-OnAppearing " + ex.Message.ToString());
            }
        }

        public void BindRunningTourneyList() {
            try {
                // Assigns the shared list itself rather than a copy, so the flags changed by taps
                // are the ones OnBtnJoinClick filters on.
                ActiveTourneyList.ItemsSource = ModCommon.RunningTourneyList;
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error AutoPopupTournament-BindRunningTourneyList " + ex.Message.ToString());
            }
        }

        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e) {
            try {
                if (e.Item != null) {
                    // Properties are resolved at run time, so an item without IsTourneyChecked or
                    // TournamentCheckBoxImage throws a binder exception, which the catch below
                    // logs.
                    dynamic item = e.Item;
                    // Only an exact false counts as unticked; any other value turns the item off.
                    if (item.IsTourneyChecked == false) {
                        item.IsTourneyChecked = true;
                        item.TournamentCheckBoxImage = "Tourney_TickOn";
                    }
                    else {
                        item.IsTourneyChecked = false;
                        item.TournamentCheckBoxImage = "Tourney_TickOff";
                    }
                }
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error AutoPopupTournament-Handle_ItemTapped " + ex.Message.ToString());
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args) {
            ClosePopup();
        }

        private void OnBtnCancelClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) => ClosePopup();

        private async void OnBtnJoinClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) {
            try {
                // Keeps the list's order: with entries A, B, C and only A and C ticked, this
                // yields A's and C's ids.
                var SelectedTourneyIds = ModCommon.RunningTourneyList.Where(m => m.IsTourneyChecked == true).Select(x => x.TournamentId).ToList();
                if(SelectedTourneyIds.Count > 0) {
                    if(SetOpenTableLimit(SelectedTourneyIds.Count) == true) {
                        // The popup closes before the loading message is sent and the data
                        // requests start.
                        ClosePopup();
                        MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "AddGameLoadingPage");
                        // One request per selected id, each passed as a string, in selection
                        // order.
                        for(int i=0;i< SelectedTourneyIds.Count; i++) {
                            vm.GetRunningTourneyData(SelectedTourneyIds[i].ToString());
                        }
                        // Pops the top modal page, if there is one, after the requests are issued.
                        if (Navigation.ModalStack.Count > 0) await Navigation.PopModalAsync();                        
                    }
                    else {
                        // Uses Spanish text when Lang is "es" and English otherwise; both include
                        // the current limit.
                        CustomToast.LongMessage(SettingsImplementationChanges.Lang == "es" ? "¡¡¡Puedes jugar " + ModCommon.MaxTableOpenCount.ToString() + " mesas a la vez!!!" : "You can play " + ModCommon.MaxTableOpenCount.ToString() + " tables at a time!!!");
                    }
                }
                else {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgSelectTourToJoin"));
                }                
            }
            catch (Exception ex) {
                ModCommon.TraceLog("Error OnBtnJoinClick " + ex.Message.ToString());
            }
        }

        public bool SetOpenTableLimit(int tableCount)
        {
            try {
                // Rejects only when current tables plus selected would exceed the limit: with 2
                // active, 2 selected and a limit of 4, 4 is allowed; with 3 selected, 5
                // is refused.
                if((ModCommon.ActiveGameList.Count) + (tableCount) > ModCommon.MaxTableOpenCount) {
                    return false;
                }
                return true;
            }
            catch (Exception e) {
                ModCommon.TraceLog(string.Format("GameTable - SetTableLimit", e.Message, e.StackTrace));
            }
            // Reached only after an exception, so a failure in the count check lets the join go
            // ahead.
            return true;
        }

        public void ClosePopup() {
            try {
                // The Contains check makes a second close call, such as Cancel after Join, do
                // nothing; the removal is started without being awaited.
                if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this);
            }
            catch (Exception e) {
                ModCommon.TraceLog("Error AutoPopupTournament ClosePopup " + e.Message.ToString() + e.StackTrace);
            }
        }

        protected override void OnDisappearing() {
            try {
                base.OnDisappearing();
                IsPageOpen = false;
                // Clearing the shared list also discards every tick the user made.
                ModCommon.RunningTourneyList.Clear();
            }
            catch (Exception) {
            }
        }
    }
}
