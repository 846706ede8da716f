/*
 * Code-behind of the career page. It binds a CareerViewModel, hides the navigation bar, gives the
 * hand list a data template made through the nested vz object, and opens on the Data tab. Tap
 * handlers pass the tapped element's string parameter on to the tab switchers or the menu handler,
 * or open the notice popup or go back.
 */
using System;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Career
{
    /// <summary>The player's career: rates and totals per game type (Data), and the day / month / last-7-days report (Report).</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Career : ContentPage
    {
        readonly CareerViewModel vm = new CareerViewModel();
        CareerTabData ObjCarrerTabData;
        // The report's days: StartDate/EndDate today; StartDay/EndDay bound the graph's days (exclusive).
        DateTime StartDate = DateTime.Today, EndDate = DateTime.Today, StartDay, EndDay;

        public Career()
        {
            // Set before InitializeComponent so the XAML's bindings find the view model as soon as
            // they are created.
            BindingContext = vm;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // If today is the 15th of a month, StartDay is the 15th of the previous month and
            // EndDay is tomorrow, the 16th. Because the end is exclusive, today is still included.
            StartDay = StartDate.AddMonths(-1);
            EndDay = StartDate.AddDays(1);
            LobbyGameHandList.ItemTemplate = new DataTemplate(new vz { parentValues = new object[] { LobbyGameHandList, ReportGrid, this }, root = this }.LoadDataTemplate);
            SetTab("Data");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Chosen again on each appearance: "M" maps to MONTH, "L" to LAST 7 DAYS, and any
            // other code, null included, to DAY.
            SetReoprtTab(vm.ReportType == "M" ? "MONTH" : vm.ReportType == "L" ? "LAST 7 DAYS" : "DAY");
        }

        private sealed partial class vz
        {
            internal object[] parentValues;
            internal Career root;
        }

        /// <summary>
        /// The casts expect the gesture's CommandParameter to be a string.
        /// </summary>
        void OnDataReportTabTap(object sender, EventArgs args) => SetTab((string)((TappedEventArgs)args).Parameter);

        void OnReportTabTap(object sender, EventArgs args) => SetReoprtTab((string)((TappedEventArgs)args).Parameter);

        void OnCareerMenuItemTap(object sender, EventArgs args) => OnClubItemClicked((string)((TappedEventArgs)args).Parameter);

        /// <summary>A session row only shows its figures; the tap leaves no row marked.</summary>
        void OnReportListTap(object item)
        {
            LobbyGameHandList.SelectedItem = null;
        }

        async void OnCareerNoticeTap(object sender, EventArgs args)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new CareerNotice());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Career-OnCareerNoticeTap " + ex.Message);
            }
        }

        async void OnBackTap(object sender, EventArgs args)
        {
            try
            {
                // Pops only when the modal stack holds a page, so otherwise the tap does nothing.
                if (Navigation.ModalStack.Count > 0)
                    await Navigation.PopModalAsync();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Career-OnBackTap " + ex.Message);
            }
        }
    }
}
