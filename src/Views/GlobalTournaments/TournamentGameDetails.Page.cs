/*
 * Builds the details page in code and fills it from three sources on every load: the lobby's
 * tournament list (name, status, bounty flag), the registration status (which action buttons show)
 * and the tournament info data (info rows and players). OnAppearing loads once and then starts a
 * 10-second timer that reloads on the main thread. Each popup opened from the buttons reloads the
 * page when it reports a change. The action buttons stay hidden until the first load decides them,
 * and their enabled state follows tvm.IsEnableButton through the binding context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Tournament;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;

namespace BriteNo.Views.GlobalTournaments
{
    /// <summary>
    /// One tournament's details page: its name, status, structure and prizes (GetTourneyInfoData), its players
    /// (LoadPlayerDataTemplate) and its tables (DetailsTemplateLoader), with Register / Unregister / Bounty / Open table.
    /// Refreshed every 10 seconds while shown.
    /// </summary>
    public partial class TournamentGameDetails : ContentPage, IDisposable
    {
        private sealed partial class DetailsTemplateLoader
        {
            internal object[] parentValues;
            internal TournamentGameDetails root;
        }

        /// <summary>
        /// Holds the tournament id used by every query and the IsEnableButton flag bound to the
        /// action buttons.
        /// </summary>
        readonly TournamentViewModel tvm;
        readonly string Password;
        /// <summary>
        /// The last entry found for this id in the lobby list; it is kept when a later reload
        /// cannot find the tournament.
        /// </summary>
        TournamentInfo tournamentInfo;
        /// <summary>
        /// IsTapped blocks a second Open table tap while the first is still loading.
        /// </summary>
        bool IsTapped, disposed;
        SharedTimer TournamentLobbyRefreshTimer;
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        readonly Label LblTourName = new Label { FontSize = App.DefaultFontSize18, TextColor = Color.White, StyleId = "LblTourName" };
        readonly Label LblStatus = new Label { FontSize = App.DefaultFontSize14, TextColor = Color.FromHex("#52A2F4"), StyleId = "LblStatus" };
        readonly ListView TourneyInfoList = new ListView { HasUnevenRows = true, HeightRequest = 260, StyleId = "TourneyInfoList" };
        readonly ListView PlayerList = new ListView { HasUnevenRows = true, StyleId = "PlayerList" };
        readonly Button BtnRegister = new Button { StyleId = "BtnRegister" }, BtnUnregister = new Button { StyleId = "BtnUnregister" },
            BtnBounty = new Button { StyleId = "BtnBounty" }, BtnOpenTable = new Button { StyleId = "BtnOpenTable" }, BtnBack = new Button { StyleId = "BtnBack" };

        public TournamentGameDetails(long TourID, bool IsFromLobby, string Password)
        {
            try
            {
                NavigationPage.SetHasNavigationBar(this, false);
                this.Password = Password;
                tvm = new TournamentViewModel(TourID);
                BindingContext = tvm;
                BackgroundColor = Color.FromHex("#0F0F0F");
                TourneyInfoList.ItemTemplate = new DataTemplate(() =>
                {
                    var header = new Label { TextColor = Color.FromHex("#ADAFAE"), FontSize = App.DefaultFontSize12 };
                    header.SetBinding(Label.TextProperty, "HeaderName");
                    var value = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize12 };
                    value.SetBinding(Label.TextProperty, "Value");
                    return new ViewCell { View = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { header, value } } };
                });
                // Player rows are built by LoadPlayerDataTemplate.
                PlayerList.ItemTemplate = new DataTemplate(LoadPlayerDataTemplate);
                BtnRegister.Text = Translate("lblRegister");
                BtnUnregister.Text = Translate("lblUnregister");
                BtnBounty.Text = Translate("IsBounty");
                BtnOpenTable.Text = Translate("lblJoin");
                BtnBack.Text = Translate("LblBack");
                BtnRegister.Clicked += OnRegisterClicked;
                BtnUnregister.Clicked += OnUnregisterClicked;
                BtnBounty.Clicked += OnBountyClicked;
                BtnOpenTable.Clicked += OnOpenTableClicked;
                // Back pops the modal stack, so the page is expected to have been pushed modally.
                BtnBack.Clicked += async (s, e) => await Navigation.PopModalAsync();
                // The buttons stay hidden until LoadTournament decides which apply, and are
                // enabled only while tvm.IsEnableButton is true.
                foreach (var b in new[] { BtnRegister, BtnUnregister, BtnBounty, BtnOpenTable })
                {
                    b.IsVisible = false;
                    b.SetBinding(IsEnabledProperty, "IsEnableButton");
                }
                Content = new StackLayout
                {
                    Padding = 10,
                    Children = { BtnBack, LblTourName, LblStatus, TourneyInfoList,
                        new StackLayout { Orientation = StackOrientation.Horizontal, Children = { BtnRegister, BtnUnregister, BtnBounty, BtnOpenTable } }, PlayerList }
                };
            }
            catch (Exception ex)
            {
                // A failure is logged, and the page keeps whatever was built before it.
                ModCommon.TraceLog("Error TournamentGameDetails-TournamentGameDetails " + ex.Message);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The first load finishes before the timer starts, so the two do not overlap at
            // start-up.
            await LoadTournament();
            // The timer is created once; later appearances reload the page but reuse the existing
            // timer.
            if (TournamentLobbyRefreshTimer == null)
                TournamentLobbyRefreshTimer = new SharedTimer(TimeSpan.FromSeconds(10), () => Device.BeginInvokeOnMainThread(async () => await LoadTournament())).Start();
        }

        void StopTournamentTimer() => TournamentLobbyRefreshTimer?.Stop();

        /// <summary>Reloads the tournament, the player's registration and the info rows and players.</summary>
        public async Task LoadTournament()
        {
            try
            {
                // The whole lobby list is fetched and searched by id; when nothing matches, the
                // previous tournamentInfo is kept, so the header stays as last shown.
                tournamentInfo = (await vmTournaments()).FirstOrDefault(t => t.TourID == tvm.TourID) ?? tournamentInfo;
                var status = await tvm.GetTournamentRegStatus(tvm.TourID);
                var data = await tvm.GetTourneyInfoData();
                if (tournamentInfo != null)
                {
                    LblTourName.Text = tournamentInfo.TourName;
                    LblStatus.Text = (string)new SpanishTextConverter().Convert(tournamentInfo.Status, typeof(string), null, null);
                    tvm.BountyType = status.BountyType;
                }
                // Register depends on REGALWD alone, Unregister needs a registration and a
                // tournament not yet running, and Open table needs "Running". For example, a
                // registered player in a running tournament sees Open table, and Unregister is
                // hidden.
                bool registered = status.IsRegistered == "Y", running = tournamentInfo?.Status == "Running";
                BtnRegister.IsVisible = status.REGALWD == "Y";
                BtnUnregister.IsVisible = registered && !running;
                BtnBounty.IsVisible = tournamentInfo?.IsBounty == true;
                BtnOpenTable.IsVisible = running;
                // With no info data, the rows and the player list keep their previous contents.
                if (data != null)
                {
                    var conv = new CurrencyConverter();
                    TourneyInfoList.ItemsSource = new List<TourneyListClass>
                    {
                        new TourneyListClass { HeaderName = "Tournament ID : ", Value = tvm.TourID.ToString() },
                        new TourneyListClass { HeaderName = "Type : ", Value = data.Gametype },
                        new TourneyListClass { HeaderName = "Limit : ", Value = data.Limit },
                        new TourneyListClass { HeaderName = "Start : ", Value = (string)new UTCDateTimeToDeviceDateTimeConverterClubMTT().Convert(tournamentInfo?.StartAndTime, typeof(string), null, null) },
                        new TourneyListClass { HeaderName = "Buy-in : ", Value = tournamentInfo?.BuyInPts },
                        new TourneyListClass { HeaderName = "Players : ", Value = tournamentInfo?.Players },
                        new TourneyListClass { HeaderName = "Current Level : ", Value = data.CurrentLevel },
                        new TourneyListClass { HeaderName = "Next Level : ", Value = data.NextLevel },
                        new TourneyListClass { HeaderName = "Places Paid : ", Value = data.CurrentPlacesPaid },
                        new TourneyListClass { HeaderName = "Prize Pool : ", Value = (string)conv.Convert(data.TotalPrize, typeof(string), "WithoutSymbol", App.CustCultureInfo) },
                    };
                    PlayerList.ItemsSource = data.PlayerList;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentGameDetails-LoadTournament " + ex.Message);
            }
        }

        /// <summary>
        /// A null lobby response becomes an empty list, so the search above finds nothing instead
        /// of failing.
        /// </summary>
        async Task<List<TournamentInfo>> vmTournaments() => (await new ViewModels.Lobby.GameLobbyViewModel().GetAllTournaments())?.MTTList ?? new List<TournamentInfo>();

        async void OnRegisterClicked(object sender, EventArgs e)
        {
            // Needs a known tournament and no registration popup already open; when the popup
            // reports back, the page reloads.
            if (tournamentInfo == null || PopupNavigation.Instance.PopupStack.Any(p => p is TournamentRegistration)) return;
            var popup = new TournamentRegistration { tournamentInfo = tournamentInfo };
            popup.TournyRegisterCommand += async () => await LoadTournament();
            await PopupNavigation.Instance.PushAsync(popup);
        }

        async void OnUnregisterClicked(object sender, EventArgs e)
        {
            // Only one unregister popup can be open at a time; the page reloads when it reports
            // back.
            if (PopupNavigation.Instance.PopupStack.Any(p => p is UnregisterTournament)) return;
            var popup = new UnregisterTournament(tvm.TourID);
            popup.TournyRegisterCommand += async () => await LoadTournament();
            await PopupNavigation.Instance.PushAsync(popup);
        }

        async void OnBountyClicked(object sender, EventArgs e)
        {
            // Opens the bounty details unless that popup is already open.
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is BountyTournamentInfo))
                await PopupNavigation.Instance.PushAsync(new BountyTournamentInfo(tvm.TourID));
        }

        /// <summary>A running tournament: its table (GetTournamentInfo) opens, to play or to watch.</summary>
        async void OnOpenTableClicked(object sender, EventArgs e)
        {
            // On success, IsTapped and the disabled buttons stay as set while the table opens;
            // only a failed lookup restores them and shows a toast.
            if (IsTapped) return;
            IsTapped = true;
            tvm.IsEnableButton = false;
            var table = await tvm.GetTournamentInfo();
            if (table != null)
                await OpenGameTable(table);
            else
            {
                IsTapped = false;
                tvm.IsEnableButton = true;
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTourDidntLoad"));
            }
        }
    }
}
