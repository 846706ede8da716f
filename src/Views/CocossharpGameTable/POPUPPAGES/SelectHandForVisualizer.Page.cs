/*
 * Lets the user choose a date range, a game and won, lost or all hands, fetches the matching hands
 * through the bound view model and lists them in rows built in code, then opens a tapped hand in a
 * modal replayer. Search state lives on the CommonPagesViewModel: each date is kept both as
 * display text in the app culture and as a yyyy-MM-dd string, next to the hand-type flags, their
 * icon names and the table and session ids, which are zero in menu mode. The calendar and the
 * game-type list share one area, so opening either hides the other. Results are stored in
 * ModCommon.ObjHandVisualizerList before being bound, so the replayer steps through the same list.
 * A second constructor skips the view model and shows a given lobby hand list and range text
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.Views;
using Rg.Plugins.Popup.Extensions;
using XamForms.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using Newtonsoft.Json;
using Xamarin.Essentials;
using System.Net.Http;
using System.Text;
using BriteNo.ViewModels.CommanPages;
using BriteNo.Views.GameTableVisualizer;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectHandForVisualizer : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Set only by the constructor that takes a lobby hand list.
        /// </summary>
        int PlayerID;
        int VirtualTableID;
        /// <summary>
        /// Cleared by ClosePopup before the page is removed from the popup stack.
        /// </summary>
        public bool IsPageOpen;
        CommonPagesViewModel vm;
        /// <summary>
        /// Tells StartDate_DateClicked which end of the range the shared calendar is editing; set
        /// each time ShowCalendar opens it.
        /// </summary>
        bool IsEndDateCalendar;

        /// <summary>
        /// The hand replayer's search: dates, game type, won/lost/all hands (or the current table's session);
        /// the hands found are listed and a tapped one is replayed.
        /// </summary>
        public SelectHandForVisualizer()
        {
            InitializeComponent();
            vm = new CommonPagesViewModel();
            BindingContext = vm;
            hand_List.ItemTemplate = new DataTemplate(CreateHandCell);
            lblText.Text = MultilingualResource.ResourceManager.GetString("LabelSelectHand", App.MultiLangCultureInfo);
            // Default range: from 30 days before today through today, so a first search covers
            // about a month of hands.
            SetDate(DateTime.Today.AddDays(-30), false);
            SetDate(DateTime.Today, true);
            vm.SelectedGameName = App.translateExtension.TranslateTextValue("AllGamesConst");
            // Passing neither flag selects all hands.
            SelectHandsType(false, false);
            // Starts in menu mode; GetVisualizerSessionData may lock the filters afterwards.
            EnableFilter();
        }

        /// <summary>Opened from the menu: every filter can be changed and the search covers all tables.</summary>
        public void EnableFilter()
        {
            vm.EnableVisualizerFilters = true;
            vm.CurrentSessionId = 0;
            vm.CurrentTableId = 0;
        }

        /// <summary>Opened from a table ("1", table id, session id): the filters are locked and that session's hands are searched.</summary>
        public void GetVisualizerSessionData(string[] TableDetails)
        {
            try
            {
                vm.EnableVisualizerFilters = false;
                // Index 0 is not read. An array with fewer than three entries, or text that is not
                // a number, throws, and the error is only logged.
                vm.CurrentTableId = Convert.ToInt32(TableDetails[1]);
                vm.CurrentSessionId = Convert.ToInt32(TableDetails[2]);
                // Searches at once with null sender and args, since the locked filters leave
                // nothing for the user to pick.
                OnSearch_TouchCompleted(null, null);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SelectHandForVisualizer-GetVisualizerSessionData " + ex.Message);
            }
        }

        /// <summary>
        /// The yyyy-MM-dd string is zero-padded with the year first, so comparing two of these
        /// strings character by character orders them like the dates.
        /// </summary>
        void SetDate(DateTime date, bool endDate)
        {
            if (endDate)
            {
                vm.V_EndDate = date.ToString("dd MMM yyyy", App.MultiLangCultureInfo);
                vm.SendEndDate = date.ToString("yyyy-MM-dd");
            }
            else
            {
                vm.V_StartDate = date.ToString("dd MMM yyyy", App.MultiLangCultureInfo);
                vm.SendStartDate = date.ToString("yyyy-MM-dd");
            }
        }

        void SelectHandsType(bool won, bool lost)
        {
            vm.MyWonHands = won;
            vm.MyLostHands = lost;
            // All is derived, not stored independently; for example (false, false) gives won
            // false, lost false, all true.
            vm.MyAllHands = !won && !lost;
            vm.MyWonHandImageSource = won ? "VisualizerWonHandsSelected.png" : "VisualizerWonHands.png";
            vm.MyLostHandImageSource = lost ? "VisualizerLostHandsSelected.png" : "VisualizerLostHands.png";
            vm.AllHandsImageSource = vm.MyAllHands ? "VisualizerAllHandsSelected.png" : "VisualizerAllHands.png";
        }

        void ShowCalendar(bool endDate)
        {
            IsEndDateCalendar = endDate;
            ObjGameTypeList.IsVisible = false;
            // Future dates cannot be picked.
            CalendarCtrl.MaxDate = DateTime.Today;
            // The calendar reopens on the date already chosen, parsed back from its yyyy-MM-dd
            // form.
            CalendarCtrl.SelectedDate = DateTime.ParseExact(endDate ? vm.SendEndDate : vm.SendStartDate, "yyyy-MM-dd", null);
            // Toggled, so tapping the same date field again closes the calendar.
            CalendarCtrl.IsVisible = !CalendarCtrl.IsVisible;
        }

        private void OnShowCalendar(object sender, EventArgs e) => ShowCalendar(false);
        private void OnShowCalendarForEndDate(object sender, EventArgs e) => ShowCalendar(true);

        private void StartDate_DateClicked(object sender, DateTimeEventArgs e)
        {
            try
            {
                // Updates whichever end the calendar was opened for.
                SetDate(e.DateTime, IsEndDateCalendar);
                // The range stays ordered: a start after the end moves the end, and the other way round.
                if (string.CompareOrdinal(vm.SendStartDate, vm.SendEndDate) > 0)
                {
                    // Both ends now hold the picked date: picking a start after the current end
                    // collapses the range to that one day.
                    SetDate(e.DateTime, !IsEndDateCalendar);
                }
                CalendarCtrl.IsVisible = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SelectHandForVisualizer-StartDate_DateClicked " + ex.Message);
            }
        }

        private void OnShowGameTypeList(object sender, EventArgs e)
        {
            CalendarCtrl.IsVisible = false;
            ObjGameTypeList.IsVisible = !ObjGameTypeList.IsVisible;
        }

        private void ObjGameTypeList_OnSelectGameType(GameList objGameList)
        {
            vm.SelectedGameName = objGameList.DisplayString;
            vm.SelectedGameId = objGameList.GameId;
            ObjGameTypeList.IsVisible = false;
        }

        private void OnWonHandsTap(object sender, EventArgs e) => SelectHandsType(true, false);
        private void OnLostHandsTap(object sender, EventArgs e) => SelectHandsType(false, true);
        private void OnAllHandsTap(object sender, EventArgs e) => SelectHandsType(false, false);

        private async void OnSearch_TouchCompleted(object sender, EventArgs e)
        {
            try
            {
                // Closes both pop-up selectors before the search begins.
                CalendarCtrl.IsVisible = ObjGameTypeList.IsVisible = false;
                vm.IsShowLoader = true;
                HandVisualizerData data = await vm.GetHandVisualizerData();
                // A null response or a null list becomes an empty list, so the count check and the
                // bindings never see null.
                ModCommon.ObjHandVisualizerList = data?.ObjHandVisualizerList ?? new List<HandVisualizerDataList>();
                hand_List.ItemsSource = ModCommon.ObjHandVisualizerList;
                // The range label is built from the display dates, in the app culture.
                lblRange.Text = vm.V_StartDate + " - " + vm.V_EndDate;
                if (ModCommon.ObjHandVisualizerList.Count == 0)
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgNoHandFound"));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SelectHandForVisualizer-OnSearch_TouchCompleted " + ex.Message);
            }
            finally
            {
                // Runs even when the fetch throws, so the loader is never left showing.
                vm.IsShowLoader = false;
            }
        }

        /// <summary>Replays the tapped hand on the replayer table; previous/next there walk ModCommon.ObjHandVisualizerList.</summary>
        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Taps on items of any other type are ignored, such as the lobby hand items passed
                // to the second constructor.
                if (!(e.Item is HandVisualizerDataList hand))
                    return;
                // Clearing the selection lets the same row be tapped again later.
                hand_List.SelectedItem = null;
                // Flags the replayer as opened from a table whenever a table id was supplied
                // through GetVisualizerSessionData.
                var objVisualizer = new GameTableHandVisualizer { VisualizerOpenFromTable = vm.CurrentTableId > 0 };
                // The popup is removed before the modal is pushed, and the hand is passed in only
                // after the push completes.
                await ClosePopup();
                await Application.Current.MainPage.Navigation.PushModalAsync(objVisualizer, false);
                objVisualizer.VisualizerDetails(hand);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SelectHandForVisualizer-Handle_ItemTapped " + ex.Message);
            }
        }

        private async void OnBtnClosePopup(object sender, EventArgs e) => await ClosePopup();

        async Task ClosePopup()
        {
            IsPageOpen = false;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(this);
        }

        protected override bool OnBackButtonPressed()
        {
            OnBtnClosePopup(null, null);
            // Returning true consumes the back press, so the hardware back button closes this
            // popup instead of navigating away from the page underneath.
            return true;
        }
        /// <summary>
        /// Lobby variant: no view model is created, and the list and range label are filled
        /// straight from the arguments.
        /// </summary>
        public SelectHandForVisualizer(int playerID,int virtualTableID, List<UGGameLog_HandHistoryList> lobbyHand, String range)
        {
            InitializeComponent();
            hand_List.ItemTemplate = new DataTemplate(CreateHandCell);
            PlayerID = playerID;
            VirtualTableID = virtualTableID;
            lblText.Text = MultilingualResource.ResourceManager.GetString("LabelSelectHand",App.MultiLangCultureInfo);
            hand_List.ItemsSource = lobbyHand;
            lblRange.Text = range;
        }

        /// <summary>
        /// Builds one row per hand in code: four star columns with weights 20, 25, 20 and 42 (out
        /// of 107, so the cards column gets about 39 percent) in a single 40-unit-high row.
        /// </summary>
        private ViewCell CreateHandCell()
        {
            var cell = new ViewCell();
            cell.Appearing += Cell_OnAppearing;

            var grid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(25, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });

            var handLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(4, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            handLabel.SetBinding(Label.TextProperty, "HandID");
            grid.Children.Add(handLabel, 0, 0);

            var winnerLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            winnerLabel.SetBinding(Label.TextProperty, "WinnerName");
            grid.Children.Add(winnerLabel, 1, 0);

            var potLabel = new Label
            {
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 2, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            // The converter runs first and the "{0:0.##}" format is applied to its result, giving
            // at most two decimals.
            potLabel.SetBinding(Label.TextProperty, new Binding("PotValue", converter: GetConverter("BigNumberToKMBConverter"), stringFormat: "{0:0.##}"));
            grid.Children.Add(potLabel, 2, 0);

            var cards = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 1,
                FlowDirection = FlowDirection.MatchParent,
                HorizontalOptions = LayoutOptions.Center
            };

            var faceCards = GetConverter("HHFaceCards");
            var faceCardsVisibility = GetConverter("HHFaceCardsVisibility");
            // Seven card slots bind to the same WinnerCards value, each passing its own index as a
            // string parameter. Slots 0 and 1 are always shown; the visibility converter decides
            // whether slots 2 to 6 appear.
            for (int cardIndex = 0; cardIndex < 7; cardIndex++)
            {
                var card = new Image
                {
                    HeightRequest = 20,
                    WidthRequest = 15,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                card.SetBinding(Image.SourceProperty, new Binding("WinnerCards", converter: faceCards, converterParameter: cardIndex.ToString()));
                if (cardIndex >= 2)
                {
                    card.SetBinding(VisualElement.IsVisibleProperty, new Binding("WinnerCards", converter: faceCardsVisibility, converterParameter: cardIndex.ToString()));
                }
                cards.Children.Add(card);
            }
            grid.Children.Add(cards, 3, 0);

            cell.View = grid;
            return cell;
        }

        private IValueConverter GetConverter(string key)
        {
            // The page's own resources take precedence. A key found in neither dictionary makes
            // the application indexer throw KeyNotFoundException.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (IValueConverter)value;
            }
            return (IValueConverter)Application.Current.Resources[key];
        }

        private void Cell_OnAppearing(object sender, EventArgs e)
        {
        }

        private async void HandHistory_Clicked(object sender, EventArgs e)
        {
            // Closes every open popup, but only while a row is selected.
            if (hand_List.SelectedItem != null)
            {
                await Navigation.PopAllPopupAsync();
            }
        }
    }
}
