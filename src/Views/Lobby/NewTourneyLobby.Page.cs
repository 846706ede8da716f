using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Lobby;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.Views.GlobalTournaments;
using Rg.Plugins.Popup.Services;

namespace BriteNo.Views.Lobby
{
    /// <summary>
    /// The tournament lobby's behaviour: the page tree is built by InitializeComponent (NewTourneyLobby.designer.cs),
    /// the rows by the nested templates; this part loads GetHomeTabTourney, applies the tab and the filter
    /// panel (TournamentFilters) and opens a tournament's details.
    /// </summary>
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
        private sealed partial class TourneyRowTemplate
        {
            internal object[] parentValues;
            internal NewTourneyLobby root;
        }

        private sealed partial class TourneyCellTemplate
        {
            internal object[] parentValues;
            internal NewTourneyLobby root;
        }

        ContentPage ContentPageLobby;
        Grid MainGrid;
        Image GameMenuBG, BtnAllGames, BtnAllGames_Over, BtnTexas, BtnTexas_Over, BtnOmaha, BtnOmaha_Over, BtnFilter, ImgNoDataFound, IconSwipeDownGesture;
        ListView TourneyList1;
        DLToolkit.Forms.Controls.FlowListView TourneyList2;
        ActivityIndicator ActPageLoder;
        BoxView FrameTourn;
        Menu.TourneyFilters TourneyFilterOption;
        Menu.MenuOption MenuOption;
        IPhone.IPhoneMenuOption IPhoneMenuOption;
        NativeControls.NativeLabel lblGeastureLable;

        readonly GameLobbyViewModel vm;
        bool IsTapped, disposed;

        public NewTourneyLobby()
        {
            try
            {
                NavigationPage.SetHasNavigationBar(this, false);
                vm = new GameLobbyViewModel();
                vm.UpdateTournamentLobby = async () => await LoadTournaments();
                BindingContext = vm;
                InitializeComponent();
                TournamentFilters.ApplyFilters();
                SetTab(BtnAllGames_Over);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-NewTourneyLobby " + ex.Message);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            IsTapped = false;
            await LoadTournaments();
        }

        /// <summary>Asks GetHomeTabTourney for the tournaments and shows those the tab and the filters let through.</summary>
        public async Task LoadTournaments()
        {
            try
            {
                vm.IsBusy = true;
                MTTTables tables = await vm.GetAllTournaments();
                var list = TournamentFilters.Filter(tables?.MTTList);
                TourneyList1.ItemsSource = list;
                TourneyList2.FlowItemsSource = list;
                ImgNoDataFound.IsVisible = list.Count == 0;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-LoadTournaments " + ex.Message);
            }
            finally
            {
                vm.IsBusy = false;
            }
        }

        /// <summary>Shows the chosen tab's "on" image over the others (by Opacity, as the page's layout sets them).</summary>
        void SetTab(Image selected)
        {
            BtnAllGames_Over.Opacity = selected == BtnAllGames_Over ? 1 : 0;
            BtnTexas_Over.Opacity = selected == BtnTexas_Over ? 1 : 0;
            BtnOmaha_Over.Opacity = selected == BtnOmaha_Over ? 1 : 0;
            BtnAllGames.Opacity = 1 - BtnAllGames_Over.Opacity;
            BtnTexas.Opacity = 1 - BtnTexas_Over.Opacity;
            BtnOmaha.Opacity = 1 - BtnOmaha_Over.Opacity;
        }

        async void OnAllTab_Tapped(object sender, EventArgs e)
        {
            TournamentFilters.SetGameType();
            SetTab(BtnAllGames_Over);
            await LoadTournaments();
        }

        async void OnBtnTexasTab_Tapped(object sender, EventArgs e)
        {
            TournamentFilters.SetTexasTab();
            SetTab(BtnTexas_Over);
            await LoadTournaments();
        }

        async void OnBtnOmahaTab_Tapped(object sender, EventArgs e)
        {
            TournamentFilters.SetOmahaTab();
            SetTab(BtnOmaha_Over);
            await LoadTournaments();
        }

        /// <summary>Opens or closes the filter panel with the dark frame behind it.</summary>
        async void OnBtnTourneyFilter_Tapped(object sender, EventArgs e)
        {
            try
            {
                TourneyFilterOption.IsVisible = !TourneyFilterOption.IsVisible;
                FrameTourn.IsVisible = TourneyFilterOption.IsVisible;
                vm.IsFilterVisible = TourneyFilterOption.IsVisible;
                if (!TourneyFilterOption.IsVisible) await LoadTournaments();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NewTourneyLobby-OnBtnTourneyFilter_Tapped " + ex.Message);
            }
        }

        /// <summary>A tap on the background closes the filter panel and the side menus.</summary>
        async void OnImageBGTap(object sender, EventArgs e)
        {
            bool wasFiltering = TourneyFilterOption.IsVisible;
            TourneyFilterOption.IsVisible = FrameTourn.IsVisible = vm.IsFilterVisible = false;
            MenuOption.IsVisible = IPhoneMenuOption.IsVisible = false;
            if (wasFiltering) await LoadTournaments();
        }

        /// <summary>The filter panel changed or was reset: the list is filtered again.</summary>
        async void ItemClicked_Reset(object sender, EventArgs e)
        {
            TournamentFilters.ApplyFilters();
            await LoadTournaments();
        }

        void MenuOption_OnMenuClicked(bool IsClick)
        {
            MenuOption.IsVisible = IPhoneMenuOption.IsVisible = IsClick;
            FrameTourn.IsVisible = IsClick;
        }

        /// <summary>A two-finger rotation switches between the list and the two-column grid (only while the filter panel is closed).</summary>
        void Cell_Rotated(object sender, MR.Gestures.RotateEventArgs e)
        {
            if (vm.IsFilterVisible) return;
            bool showGrid = TourneyList1.IsVisible;
            TourneyList1.IsVisible = !showGrid;
            TourneyList2.IsVisible = showGrid;
        }

        /// <summary>
        /// A row opens the tournament's details, once per tap. The full details page (TournamentGameDetails)
        /// waits for the game table's ModCommon.ImplemultiTable; until then the row opens the info popup.
        /// </summary>
        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item is TournamentInfo info && !IsTapped)
                {
                    IsTapped = true;
                    await Navigation.PushModalAsync(new TournamentGameDetails(info.TourID, true, info.Password));
                    IsTapped = false;
                }
                if (sender is ListView list) list.SelectedItem = null;
            }
            catch (Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error NewTourneyLobby-Handle_ItemTapped " + ex.Message);
            }
        }

        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            vm.UpdateTournamentLobby = null;
        }
    }
}
