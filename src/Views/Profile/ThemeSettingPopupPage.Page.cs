/*
 * Drives a popup where the player picks a table, a face-card deck and a card back, backed by a
 * ProfilePageViewModel. On appearing it loads the three lists from the view model and binds them
 * to their FlowListViews. Each tap highlights one item and records its name in the view model, but
 * nothing is persisted until save or reset copies the selections into
 * SettingsImplementationChanges. SaveThemeSetting then calls ModCommon.SetFaceCard and broadcasts
 * "ChangeTableTheme". Every handler catches its exceptions and writes them to ModCommon.TraceLog,
 * so a failure leaves the popup open instead of crashing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using BriteNo.ViewModels.Profile;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Services;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemeSettingPopupPage
    {
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// Created during field initialisation, before the constructor runs, so it exists when it
        /// becomes the BindingContext.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public ThemeSettingPopupPage()
        {
            // Set before InitializeComponent so that bindings declared in XAML resolve against vm
            // from the start.
            BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The three loaders are async void and are not awaited, so they interleave. Each one
            // assigns its own ItemsSource when its view-model call completes.
            GetTableList();
            GetFaceCardList();
            GetBackCardList();
        }

        public async void GetBackCardList()
        {
            try
            {
                await vm.ShowBackCardList();
                // The list is read only after the await, so it holds whatever ShowBackCardList
                // produced.
                BackCardItemList.FlowItemsSource = vm.BackCardList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetBackCardList " + ex.Message.ToString());
            }
        }

        public async void GetFaceCardList()
        {
            try
            {
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetFaceCardList " + ex.Message.ToString());
            }
        }

        public async void GetTableList()
        {
            try
            {
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SoundSettings-GetTableList " + ex.Message.ToString());
            }
        }

        void ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // A tap with no item is ignored. For example, a tap that deselects an item reports
                // a null Item.
                if (e.Item == null)
                    return;
                TableItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }
        void FaceCardTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                FaceItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }
        void BackCardTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                BackItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + ex.Message.ToString());
            }
        }

        private void BackItemTapped(object ObjTemp)
        {
            try
            {
                // Every item's ImageOpacity2 is zeroed before the tapped one is set to 1, so only
                // the last tapped item in the list stays highlighted.
                foreach (var item in vm.BackCardList)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                // This only records the choice in the view model. It is written to settings in
                // SaveThemeSetting.
                vm.SelectedBackCard = ((dynamic)ObjTemp).BackCardName;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
            }
        }

        private void FaceItemTapped(object ObjTemp)
        {
            try
            {
                foreach (var item in vm.CardList)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                // CardName feeds SelectedFaceCard, which SaveThemeSetting later writes to
                // SettingsImplementationChanges.CARDDECK.
                vm.SelectedFaceCard = ((dynamic)ObjTemp).CardName;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-FaceItemTapped " + ex.Message.ToString());
            }
        }

        private void TableItemTapped(object ObjTemp)
        {
            try
            {
                foreach (var item in vm.TableList)
                {
                    item.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                // TableName feeds SelectedTable, which SaveThemeSetting later writes to
                // SettingsImplementationChanges.TABLENAME.
                vm.SelectedTable = ((dynamic)ObjTemp).TableName;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme setting-TableItemTapped " + ex.Message.ToString());
            }
        }

        void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Cancel closes the popup without saving, so any taps made since opening are
            // discarded.
            ClosePopup();
        }

        void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // The order is save, then toast, then close. If saving throws, the catch skips
                // both the toast and the close.
                SaveThemeSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTheameSave"));
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-Handle_TouchCompleted " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Persists all three view-model selections together. A reset that changes one category
        /// still rewrites the other two with their current selections.
        /// </summary>
        public void SaveThemeSetting()
        {
            try
            {
                SettingsImplementationChanges.TABLENAME = vm.SelectedTable;
                SettingsImplementationChanges.CARDDECK = vm.SelectedFaceCard;
                SettingsImplementationChanges.BACKCARDNAME = vm.SelectedBackCard;
                // Runs after all three assignments, so it sees the new CARDDECK value.
                ModCommon.SetFaceCard();
                // Sent with the App instance as sender, so only subscribers registered against App
                // for "ChangeTableTheme" receive it.
                MessagingCenter.Send(((App)App.Current), "ChangeTableTheme");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-SaveThemeSetting " + ex.Message.ToString());
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }
        public void ClosePopup()
        {
            try
            {
                // Popping only when the stack is non-empty avoids a PopAsync call when no popup is
                // showing.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-ClosePopup " + ex.Message.ToString());
            }

        }

        public async void OnTableResetClick(object sender, EventArgs args)
        {
            try
            {
                // The chained assignment stores the default in the settings and in the view model
                // at once. SaveThemeSetting then writes the same value again along with the other
                // two selections.
                vm.SelectedTable =SettingsImplementationChanges.TABLENAME = "GameTable1";
                SaveThemeSetting();
                // The list is reloaded and rebound so that the highlighted item matches the reset
                // value.
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTableSettingReset"));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-OnTableResetClick " + ex.Message.ToString());
            }

        }

        public async void OnFaceCardResetClick(object sender, EventArgs args)
        {
            try
            {
                vm.SelectedFaceCard = SettingsImplementationChanges.CARDDECK = "facecards1";
                SaveThemeSetting();
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgFaceSettingReset"));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-OnFaceCardResetClick " + ex.Message.ToString());
            }
        }


        public async void OnBackCardResetClick(object sender, EventArgs args)
        {
            try
            {
                vm.SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME = "backcard3";
                SaveThemeSetting();
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgBackCardSettingReset"));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Theme-OnBackCardResetClick " + ex.Message.ToString());
            }
        }

        public void OnResetTapClick(object sender, EventArgs args)
        {
            // A synchronous event-handler wrapper around the async reset. The reset is not
            // awaited.
            OnResetClick();
        }

        public async void OnResetClick()
        {
            try
            {
                // Resets all three categories to their defaults before a single save, then reloads
                // each list so that all three highlights refresh.
                vm.SelectedTable = SettingsImplementationChanges.TABLENAME = "GameTable1";
                vm.SelectedFaceCard = SettingsImplementationChanges.CARDDECK = "facecards1";
                vm.SelectedBackCard = SettingsImplementationChanges.BACKCARDNAME = "backcard3";
                SaveThemeSetting();
                await vm.ShowBackCardList();
                BackCardItemList.FlowItemsSource = vm.BackCardList;
                await vm.ShowFaceCardList();
                FaceCardItemList.FlowItemsSource = vm.CardList;
                await vm.ShowTableList();
                TableItemList.FlowItemsSource = vm.TableList;
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTheameSettingReset"));

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error theme-OnResetClick " + ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the hardware back button to its default handling instead of
            // consuming it.
            return false;
        }
    }
}
