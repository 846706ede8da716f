/*
 * Holds the table page's state and builds its layout, and supplies the handlers that turn the view
 * model's table commands into seat, chip, pot, board and action-panel updates. The constructor
 * reads the table's GameID into game-type flags, builds the view tree, then calls
 * InitializeComponent and subscribes to turn and note-colour messages. Server commands reach the
 * page through BaseGameTable events and are moved onto the main thread. Seat-specific work is
 * forwarded to the seat controls through NotifyPlayerControl, with seat 0 meaning every seat.
 * Seats, bet chips, pots and the dealer button share one grid cell and are placed by translation,
 * so moving a chip means translating it to another control's offsets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// The table page's own state and layout, and the handlers its other parts hook to the view
    /// model: the table it shows, its seats, chips, board and action controls, the player's turn,
    /// the seat reservation and the exit.
    /// </summary>
    public partial class GameTable : ContentPage, IDisposable
    {
        #region Fields
        /// <summary>
        /// The lobby's table row, kept for its limits (Min_Limit, Max_Limit) and its seat count
        /// (Maxplayers).
        /// </summary>
        Table objTable;
        GameTablesViewModel objGameTablesViewModel;
        /// <summary>
        /// Separate event channels: objBaseGameTable reaches the seat controls,
        /// objBaseGameTableAction the action buttons (ACTION, HIDECONTROL), and
        /// objBaseGameTablePrePlayeAction the pre-play buttons (HIDEPREPLAY).
        /// </summary>
        BaseGameTable objBaseGameTable, objBaseGameTableAction, objBaseGameTablePrePlayeAction, objBaseGameTableAllCommandAction, objBaseGamePlayerAllCommandAction;
        /// <summary>
        /// Set once in the constructor from GameID and the table row, and read afterwards to choose
        /// layout and cards per seat.
        /// </summary>
        bool IsTourney, IsRITTable, IsAnonymous, IsOmahaTable, IsOmahaTable5, IsOmahaTable6, IsOmahaTable7, IsOmahaTourney;
        /// <summary>
        /// IsActionTaken blocks a second action within one turn; OpenCardGroup1/2 and
        /// isRoundCommand are reset when the table is cleared.
        /// </summary>
        bool IsGpsRestrictedTable, IsDeviceGPSIsEnable, IsActionTaken, isRoundCommand, OpenCardGroup1, OpenCardGroup2, IsReleaseMemory, disposed;
        /// <summary>The table's key in the open-table strip and ActiveGameList: its id, or "tournamentid-tableid".</summary>
        public string RefererID;
        /// <summary>
        /// ActionButtons holds the action letters of the user's last PLAYERACTION;
        /// OnButtonClickEvent looks in it for "K" (check allowed).
        /// </summary>
        string ShowMuckOtherUserName = "", ActionButtons = "";
        /// <summary>
        /// The fields of the user's last PLAYERACTION, kept as they came.
        /// </summary>
        string[] TempArryForBetbarchange;
        /// <summary>
        /// DealerSeatNo is 0 until the first DEALERBTN, and SETPOSITIONS only moves the button when
        /// it is above 0. SplitPotCount counts SPLIPLAYERCHIP commands in the current hand.
        /// </summary>
        int DealerSeatNo, SplitPotCount;
        /// <summary>How many board rounds were shown.</summary>
        int Count;
        /// <summary>
        /// TempMaxValue is the maximum bet from the last PLAYERACTION, used to turn a full bet into
        /// ALLIN. ObjMainPot is the main pot amount from SIDEPOT 0, POTAMT or POTCHIP.
        /// </summary>
        double TempMaxValue, defualtCardYLocation, ObjMainPot;
        /// <summary>
        /// Seat number to that seat's share of a split main pot.
        /// </summary>
        Dictionary<int, float> splitPotList = new Dictionary<int, float>();
        /// <summary>
        /// Side-pot index to the seat that pot goes to, filled by MOVESIDEPOT and emptied by
        /// HideSidePots.
        /// </summary>
        Dictionary<int, int> moveSidePotArray = new Dictionary<int, int>();
        /// <summary>
        /// The seat order, 1 up to MaxSeats, rebuilt by SetPlayerPositions.
        /// </summary>
        List<int> PlayerPositionArray = new List<int>();
        Dictionary<int, PlayerChipCoOrdinates> PlayerSeatCoordinate, PlayerChipCoordinate, PlayerDealerCoordinate, TempPlayerDealerCoordinate;
        /// <summary>
        /// The record of the hand being played; THISHAND and ALLPLAYERCARDS replace it, and the
        /// run-it-twice board writes into it.
        /// </summary>
        LastHandDetailsList CurrentHandDeatials = new LastHandDetailsList();
        PlayerCards ObjPlayerCards = new PlayerCards();
        SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        /// <summary>
        /// The single grid cell that holds the seats, bet chips, pots, dealer button, logo and the
        /// strip; each child is placed by its translation from the cell's centre.
        /// </summary>
        Grid PlayerControlSet;
        View MultiTableTabBarView;
        CSTPlayerControl Player1, Player2, Player3, Player4, Player5, Player6, Player7, Player8, Player9, Player10;
        /// <summary>
        /// Bet chips, one per seat; ChipOf(n) returns PlayerChipn.
        /// </summary>
        CSTImageChip PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10;
        /// <summary>
        /// MainPot's visibility follows PotValue; SidePot1–9 are filled by SIDEPOT indexes 1–9.
        /// </summary>
        CSTImageChip MainPot, SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9;
        /// <summary>
        /// Board cards; the TableRITCard set is the second board of a run-it-twice hand and is only
        /// touched when IsRITTable.
        /// </summary>
        CSTImageFrame TableCard1, TableCard2, TableCard3, TableCard4, TableCard5, TableRITCard1, TableRITCard2, TableRITCard3, TableRITCard4, TableRITCard5;
        Image TableCard01, TableCard02, TableCard03, TableCard04, TableCard05;
        Image EmojiMover1, EmojiMover2, EmojiMover3, EmojiMover4, EmojiMover5, EmojiMover6, EmojiMover7, EmojiMover8, EmojiMover9, EmojiMover10;
        Image DealerBtn, imgSlider, SponserLogo;
        TourneyWinnerPublisherPopup PublisherPopup = new TourneyWinnerPublisherPopup();
        View PublisherCanvasView => PublisherPopup.Content;
        CSTGameTableBetBarControl BetBar;
        CSTActionButtons PlayerActionButton;
        CSTPrePlayButton PlayerPrePlayButton;
        CSTActionControl ActionControl;
        CSTPreAndPostFlopActionButtons PlayerPREPOSTActionButton;
        CSTGameTableSlideUpPanel slideUp;
        CSTPlayerMenuControl PlayerMenuControl;
        View NoInterNetConnectionView, GettingLocatioLodderView;
        CloseGameTableView ObjCloseGameTableView;
        SwipeGestureRecognizer SwipeUpGeasture = new SwipeGestureRecognizer { Direction = SwipeDirection.Up };
        /// <summary>
        /// The one running level or break countdown; it is stopped before a new one starts.
        /// </summary>
        SharedTimer levelChangeTimer;
        /// <summary>
        /// Seconds left in the current countdown, lowered by OnLevelTimeTick.
        /// </summary>
        int levelChangeCounter;
        bool IsBreakTime;
        /// <summary>
        /// Only created on tournament tables, so LEVEL on any other table throws and is logged.
        /// </summary>
        Label lblBlinds;
        TourneyAddOnRebuyView ObjTourneyAddOnRebuyView;
        TourneyDealDetailsView ObjTourneyDealDetailsView;

        CreditForm ObjTableCreditForm;
        TableExitPopup ObjTableExitPopup;
        GameTableSettingPopup ObjTableSettingPopup;
        Chat.ChatBox ObjChatBox;
        PlayerHandHistory ObjPlayerHandHistory;
        ShowOwnProfileData ObjShowOwnProfileData;
        ShowOtherProfileData ObjShowOtherProfileData;
        FoldCheckPopup ObjFoldCheckPopup;
        TourneyInfo ObjTourneyInfo;
        GameTableInfoPopup ObjgameTableInfoPopup;
        PlayerRealtimeResult ObjplayerRealtimeResult;
        GlobalTournaments.RunningTourneyInfo ObjrunningTourneyInfo;
        #endregion

        /// <summary>
        /// A table page for the table the lobby handed over (its row, or a Table): the layout is
        /// built, then InitializeComponent joins the table server.
        /// </summary>
        public GameTable(Table tableData)
        {
            try
            {
                objTable = tableData;
                string id = tableData.GameID;
                // Any GameID not in this list, including an empty or unknown one, marks the table
                // as a tournament.
                IsTourney = !new[] { "1", "13", "2", "14", "3", "6", "18", "19", "20", "21", "23", "24", "25", "26" }.Contains(id);
                IsRITTable = tableData.IsForceFullyRIT;
                IsAnonymous = tableData.IsAnonymous;
                IsGpsRestrictedTable = tableData.IsGPSEnable;
                // The Omaha flags decide how many hole cards are dealt to each seat
                // (OnSetPlayerCardsAnimationAction).
                IsOmahaTable = id == "2" || id == "14";
                IsOmahaTable5 = id == "3" || id == "19" || id == "23";
                IsOmahaTable6 = id == "6" || id == "20" || id == "24";
                IsOmahaTable7 = id == "18" || id == "21" || id == "25";
                IsOmahaTourney = IsTourney && (id == "10" || id == "11");
                // objTable and the flags are set first because BuildTable and AddSeat read them
                // (MaxSeats, IsTourney, IsRITTable).
                BuildTable();
                AddCommunityCards();
                DealCards();
                AddActionButtons();
                AddPREPOSTActionButtons();
                EmojiMover();
                AddPopups();
                AddSmallTableTabBar();
                // The returned task is discarded, so the constructor continues without waiting for
                // it.
                _ = InitializeComponent();
                // Uses objGameTablesViewModel and objBaseGameTable, so these must already be set
                // when InitializeComponent returns; if not, the exception lands in the catch below
                // and the two subscriptions are skipped.
                objGameTablesViewModel.Navigation = Navigation;
                // A second subscription besides the seat controls': only PLAYERACTION goes to
                // OnPlayerTurn, which then checks whether the turn is the user's.
                objBaseGameTable.UpdatePlayerControl += e => { if (e.command == "PLAYERACTION") Device.BeginInvokeOnMainThread(() => OnPlayerTurn(e)); };
                // A note colour saved anywhere in the app is applied here on the main thread.
                MessagingCenter.Subscribe<App, string[]>(this, "SetPlayerNoteColor", (sender, note) => Device.BeginInvokeOnMainThread(() => SetColorCode(note)));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-ctor " + ex.Message + ex.StackTrace);
            }
        }

        #region Layout
        /// <summary>
        /// The page: the table background, the seat layer (seats, bets, pots, dealer button, the
        /// strip of open tables) and MainGridLayout on top (board, action area in row 1).
        /// </summary>
        void BuildTable()
        {
            // Row 0 takes the free space and row 1 sizes to its content; the seat layer spans both
            // rows, so row 1 content lies on top of its lower part.
            MainGridLayout = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            MainGridLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            MainGridLayout.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            PlayerControlSet = new Grid();
            // Arguments are left, right, top and bottom, so PlayerControlSet spans column 0 and
            // rows 0–1.
            MainGridLayout.Children.Add(PlayerControlSet, 0, 1, 0, 2);

            var background = new Image { Aspect = Aspect.AspectFill };
            // Bound by name to the page's BindingContext, which this file never sets.
            background.SetBinding(Image.SourceProperty, "TableBackground");

            var strip = new CSTStackLayout
            {
                ItemContent = new DataTemplate(() =>
                {
                    var label = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize12, Padding = new Thickness(8, 4) };
                    label.SetBinding(Label.TextProperty, nameof(PlayerCards.TableID));
                    var tap = new TapGestureRecognizer();
                    // A tap on a strip entry sends that entry's TableID as "SwitchGameTable"; the
                    // label's BindingContext is its PlayerCards item.
                    tap.Tapped += (s, e) => MessagingCenter.Send((App)Application.Current, "SwitchGameTable", ((PlayerCards)((Label)s).BindingContext).TableID);
                    label.GestureRecognizers.Add(tap);
                    return label;
                }),
                VerticalOptions = LayoutOptions.Start,
            };
            strip.CreateMessaginCenter();
            // App.PlayerCardsList is shared by every open table page, so the strip shows all open
            // tables; OnExitTable removes this one.
            strip.ItemsSource = App.PlayerCardsList;
            MultiTableTabBarView = strip;
            PlayerControlSet.Children.Add(MultiTableTabBarView);

            // Seats 1–10 are always created; AddSeat hides those above MaxSeats.
            Player1 = AddSeat(1); Player2 = AddSeat(2); Player3 = AddSeat(3); Player4 = AddSeat(4); Player5 = AddSeat(5);
            Player6 = AddSeat(6); Player7 = AddSeat(7); Player8 = AddSeat(8); Player9 = AddSeat(9); Player10 = AddSeat(10);
            PlayerChip1 = AddChip(); PlayerChip2 = AddChip(); PlayerChip3 = AddChip(); PlayerChip4 = AddChip(); PlayerChip5 = AddChip();
            PlayerChip6 = AddChip(); PlayerChip7 = AddChip(); PlayerChip8 = AddChip(); PlayerChip9 = AddChip(); PlayerChip10 = AddChip();
            MainPot = AddChip(); SidePot1 = AddChip(); SidePot2 = AddChip(); SidePot3 = AddChip(); SidePot4 = AddChip();
            SidePot5 = AddChip(); SidePot6 = AddChip(); SidePot7 = AddChip(); SidePot8 = AddChip(); SidePot9 = AddChip();
            // The pot chip's visibility is bound to PotValue through the converter below; a
            // non-double value counts as no pot.
            MainPot.SetBinding(CSTImageChip.IsVisibleProperty, new Binding("PotValue", converter: new PotVisibleConverter()));
            DealerBtn = new Image { Source = "dealer.png", WidthRequest = 22, HeightRequest = 22, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            PlayerControlSet.Children.Add(DealerBtn);
            SponserLogo = new Image { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, Opacity = 0.3 };
            SponserLogo.SetBinding(Image.SourceProperty, "SponserLogo");
            // Inserted at index 0 so it is drawn under every seat and chip in the cell.
            PlayerControlSet.Children.Insert(0, SponserLogo);
            // Sits 120 pixels, converted to device units, above the cell's centre; the text reads
            // e.g. "POT 12.5" for a PotValue of 12.5.
            var potLabel = new Label { TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationY = App.ConvertHeightPixelsToDp(120) * -1 };
            potLabel.SetBinding(Label.TextProperty, new Binding("PotValue", stringFormat: "POT {0:0.##}"));
            PlayerControlSet.Children.Add(potLabel);
            // A tournament's table shows its blinds, the time to the next level and the user's rank.
            if (IsTourney)
            {
                lblBlinds = new Label { TextColor = Color.White, StyleId = "lblBlinds" };
                var levelTime = new Label { TextColor = Color.White, StyleId = "LevelTime" };
                levelTime.SetBinding(Label.TextProperty, "LevelTime");
                var rank = new Label { TextColor = Color.White, StyleId = "lblMyRank" };
                rank.SetBinding(Label.TextProperty, "MyRank");
                PlayerControlSet.Children.Add(new StackLayout { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, Children = { lblBlinds, levelTime, rank } });
            }

            imgSlider = new Image { Source = "slideup.png", HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.End, HeightRequest = 20 };
            var sliderTap = new TapGestureRecognizer();
            // Opening the panel is refused by ShowBottomMenuAnimation unless the user holds a
            // seat.
            sliderTap.Tapped += (s, e) => ShowBottomMenuAnimation(true);
            imgSlider.GestureRecognizers.Add(sliderTap);
            PlayerMenuControl = new CSTPlayerMenuControl { IsVisible = false, VerticalOptions = LayoutOptions.End };
            var exit = new Button { Text = App.translateExtension.TranslateTextValue("lblTableExit"), StyleId = "btnExitTable" };
            // The menu closes before the exit popup opens.
            exit.Clicked += (s, e) => { PlayerMenuControl.IsVisible = false; ShowPopupPage(ObjTableExitPopup, true); };
            PlayerMenuControl.Children.Add(exit);
            AddMenuItems();
            var menu = new Button { Text = "≡", StyleId = "btnTableMenu", HorizontalOptions = LayoutOptions.Start, VerticalOptions = LayoutOptions.Start, WidthRequest = 44 };
            // The same button opens and closes the menu.
            menu.Clicked += (s, e) => ShowMenuControl(!PlayerMenuControl.IsVisible);

            slideUp = new CSTGameTableSlideUpPanel(IsRITTable, IsTourney) { IsVisible = false };
            slideUp.OnCloseSlideUp += () => ShowBottomMenuAnimation(false);
            // Any property change on the panel, whatever its name, calls
            // SendTourenySettingsCommand.
            slideUp.PropertyChanged += (s, e) => SendTourenySettingsCommand();
            ObjCloseGameTableView = new CloseGameTableView { IsVisible = false };
            ObjCloseGameTableView.PopupCommand += obj => All_PopupCommand(obj);
            // Both overlays start hidden and, when shown, cover the table with a dimmed label.
            NoInterNetConnectionView = Overlay("lblNoInternetConnection");
            GettingLocatioLodderView = Overlay("lblGettingLocation");

            var page = new Grid();
            // Children added later are drawn on top: background, table, slider, panel, menu,
            // overlays, tournament views, and the close view last of all.
            page.Children.Add(background);
            page.Children.Add(MainGridLayout);
            page.Children.Add(imgSlider);
            page.Children.Add(slideUp);
            page.Children.Add(PlayerMenuControl);
            page.Children.Add(menu);
            page.Children.Add(NoInterNetConnectionView);
            page.Children.Add(GettingLocatioLodderView);
            // A tournament's rebuy / add-on offer and its deal.
            if (IsTourney)
            {
                ObjTourneyAddOnRebuyView = new TourneyAddOnRebuyView { IsVisible = false };
                ObjTourneyAddOnRebuyView.PopupCommand += obj => All_PopupCommand(obj);
                ObjTourneyDealDetailsView = new TourneyDealDetailsView { IsVisible = false };
                ObjTourneyDealDetailsView.PopupCommand += obj => All_PopupCommand(obj);
                page.Children.Add(ObjTourneyAddOnRebuyView);
                page.Children.Add(ObjTourneyDealDetailsView);
            }
            // Added last so the close view covers everything, including the tournament views.
            page.Children.Add(ObjCloseGameTableView);
            Content = page;
        }

        /// <summary>
        /// A hidden full-page dimmed grid with one translated message, shown on top of the table
        /// when needed.
        /// </summary>
        View Overlay(string textKey) => new Grid
        {
            IsVisible = false,
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.7),
            Children = { new Label { Text = App.translateExtension.TranslateTextValue(textKey), TextColor = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center } },
        };

        CSTPlayerControl AddSeat(int seat)
        {
            // The StyleId "Seat" + number names the control, e.g. "Seat3".
            var control = new CSTPlayerControl { PlayerSeatPosition = seat, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, StyleId = "Seat" + seat };
            control.OBJPlayerModel.IsTourney = IsTourney;
            // Seats above the table size stay hidden and disabled; CSTPlayerControl.Refresh keeps
            // a disabled seat hidden.
            control.IsEnabled = control.IsVisible = seat <= MaxSeats;
            // All seats share the page's two handlers, which receive the seat number.
            control.OnSeatTapped += OnSeatTapped;
            control.OnPlayerTapped += OnPlayerTapped;
            PlayerControlSet.Children.Add(control);
            return control;
        }

        CSTImageChip AddChip()
        {
            // Centred in the shared cell; callers set DefaultX/DefaultY to move it to its place.
            var chip = new CSTImageChip { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            PlayerControlSet.Children.Add(chip);
            return chip;
        }

        /// <summary>
        /// Falls back to 10 when objTable is null or Maxplayers is not a number; "6" gives six
        /// seats, so seats 7–10 are hidden.
        /// </summary>
        int MaxSeats => int.TryParse(objTable?.Maxplayers, out int max) ? max : 10;

        /// <summary>The pot chip shows while there is a pot.</summary>
        class PotVisibleConverter : IValueConverter
        {
            /// <summary>
            /// Only a double above 0 shows the pot, e.g. 0.0 or null hide it.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is double pot && pot > 0;
            /// <summary>
            /// The binding is one-way, so converting back is never supported.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }
        #endregion

        #region Seats
        /// <summary>The seats in table order, and where each sits: seat n at place n.</summary>
        void SetPlayerPositions()
        {
            // E.g. a six-seat table gives [1,2,3,4,5,6].
            PlayerPositionArray = Enumerable.Range(1, MaxSeats).ToList();
        }

        void OnSeatTapped(int seat)
        {
            try
            {
                // Only one request at a time: nothing is sent while the user has a seat or a
                // reservation is pending (SeatNoForReserve above 0).
                if (objGameTablesViewModel.MySeatNo > 0 || objGameTablesViewModel.SeatNoForReserve > 0) return;
                // The seat is recorded before the request is sent, so a second tap is refused even
                // before the server answers.
                objGameTablesViewModel.SeatNoForReserve = seat;
                // Tab-separated and newline-terminated: RESERVE, the user's email, the seat.
                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("RESERVE\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, seat));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnSeatTapped " + ex.Message);
            }
        }

        /// <summary>RESERVED seats email: the user's reservation is held; the buy-in is asked for next (ASK_CREDIT).</summary>
        void OnReserveAction(string[] seats, string email)
        {
            // Entries that are not numbers are skipped; the email is passed along to the seat,
            // which does not read it.
            foreach (var seat in seats)
                if (int.TryParse(seat, out int no)) objBaseGameTable?.NotifyPlayerControl(no, "RESERVED", new[] { email });
        }

        void OnMarkReserveAction(string[] seats) => OnReserveAction(seats, "");

        void OnSetReserveUnReserveAction(int seat, bool reserved)
        {
            // The seat's own control updates its flags and its Sit button.
            objBaseGameTable?.NotifyPlayerControl(seat, reserved ? "RESERVED" : "UNRESERVED", new[] { "" });
            // When the seat the user asked for is released and he has no seat, SeatNoForReserve
            // goes back to -1, so OnSeatTapped accepts a new tap.
            if (!reserved && seat == objGameTablesViewModel.SeatNoForReserve && objGameTablesViewModel.MySeatNo < 1) objGameTablesViewModel.SeatNoForReserve = -1;
        }

        /// <summary>The table's seats are (re)shown: rotated so the user's seat is at the bottom.</summary>
        void OnOpenPlayerSeatControlAction()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The positions are rebuilt before the seats are told whether the user sits.
                    SetPlayerPositions();
                    // Seat 0 reaches every seat control; a seated user hides every free seat's Sit
                    // button, a watcher brings them back.
                    objBaseGameTable?.NotifyPlayerControl(0, objGameTablesViewModel.MySeatNo > 0 ? "SETMYASEATNUMBER" : "CLEARMYSEATNUMBER", new[] { "" });
                    OnSetPlayerSeatControlAction();
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-OnOpenPlayerSeatControlAction " + ex.Message);
                }
            });
        }

        /// <summary>Commands for every seat at once: SETPOSITIONS (bets and button to their places), CLEARMYSEATNUMBER.</summary>
        void OnSetAllPlayerAction(string command, string[] details)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    switch (command)
                    {
                        case "SETPOSITIONS":
                            // Each bet chip goes back to its resting place, undoing any slide
                            // toward the pot.
                            foreach (var chip in new[] { PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10 })
                            {
                                chip.TranslationX = chip.DefaultX;
                                chip.TranslationY = chip.DefaultY;
                            }
                            SetMainPotDefaultPosition();
                            // The button only moves when a DEALERBTN has already named a seat.
                            if (DealerSeatNo > 0) SetDealerChip(DealerSeatNo);
                            break;
                        default:
                            // Any other command goes to every seat through seat 0; null details
                            // become {""} so the seat handler gets an array.
                            objBaseGameTable?.NotifyPlayerControl(0, command, details ?? new[] { "" });
                            break;
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-OnSetAllPlayerAction " + ex.Message);
                }
            });
        }

        /// <summary>A seat's bet in front of it (VIEWCHIPS seat amount).</summary>
        void OnSetPlayerChipsAction(int seat, double amount)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                var chip = ChipOf(seat);
                // Seats outside 1–10 have no chip and are ignored.
                if (chip != null) chip.PlayerChipValue = amount;
            });
        }

        /// <summary>
        /// Returns the seat's bet chip, or null outside 1–10; a new array is built on each call.
        /// </summary>
        CSTImageChip ChipOf(int seat) => seat >= 1 && seat <= 10
            ? new[] { PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10 }[seat - 1] : null;

        CSTPlayerControl SeatOf(int seat) => seat >= 1 && seat <= 10
            ? new[] { Player1, Player2, Player3, Player4, Player5, Player6, Player7, Player8, Player9, Player10 }[seat - 1] : null;

        /// <summary>PLAYERCARDS tableid seats: two cards fly to each seat in the hand, one round after the other.</summary>
        void OnSetPlayerCardsAnimationAction(string[] cmd)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // cmd[2] is a comma-separated seat list, e.g. "1,3,5"; a non-number throws and
                    // nothing is dealt.
                    var seats = cmd[2].Split(',').Select(s => Convert.ToInt32(s)).ToList();
                    // Cards per seat: 7, 6 or 5 for the matching Omaha flags, 4 for four-card
                    // Omaha or an Omaha tournament, otherwise 2.
                    int cardsEach = IsOmahaTable7 ? 7 : IsOmahaTable6 ? 6 : IsOmahaTable5 ? 5 : IsOmahaTable || IsOmahaTourney ? 4 : 2;
                    var deal = new Animation();
                    // steps is the total number of cards; each card gets an equal slice of the
                    // animation.
                    int step = 0, steps = seats.Count * cardsEach;
                    // Cards go round by round: card 1 to every seat, then card 2, as at a real
                    // table.
                    for (int card = 1; card <= cardsEach; card++)
                        foreach (int seat in seats)
                        {
                            // Each card flies as -2, the code the seat controls draw face down; a
                            // seat without an animation is skipped but keeps its time slice.
                            var one = GetAnimationObjectNew(step, seat, card, -2);
                            // Child animations take start and end as fractions of the whole.
                            // Example: 3 seats and 2 cards give 6 steps, so step 0 runs from 0 to
                            // 1/6 and step 5 from 5/6 to 1.
                            if (one != null) deal.Add((double)step / steps, (double)(step + 1) / steps, one);
                            step++;
                        }
                    // 150 ms per card, so the 6-card example lasts 900 ms; the name "DEALCARDS"
                    // identifies the animation on this page.
                    deal.Commit(this, "DEALCARDS", 16, (uint)(150 * steps));
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-OnSetPlayerCardsAnimationAction " + ex.Message);
                }
            });
        }

        /// <summary>The hand is over: bets, pots, board and cards are cleared.</summary>
        void OnSetClearTableAction()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // MainPot is cleared with the bets; the side pots are cleared by HideSidePots.
                    foreach (var chip in new[] { PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10, MainPot })
                        chip.PlayerChipValue = 0;
                    HideSidePots();
                    // Clearing a board card also drops its highlight and makes it transparent.
                    foreach (var card in new[] { TableCard1, TableCard2, TableCard3, TableCard4, TableCard5 }) card.SetCardValue(GameCardValues.CLEARIMAGE);
                    // Run-it-twice cards are only cleared on such a table, and a missing one is
                    // skipped.
                    if (IsRITTable) foreach (var card in new[] { TableRITCard1, TableRITCard2, TableRITCard3, TableRITCard4, TableRITCard5 }) card?.SetCardValue(GameCardValues.CLEARIMAGE);
                    // Every seat drops its cards through the table-wide CLEARTABLECARDS.
                    objBaseGameTable?.NotifyPlayerControl(0, "CLEARTABLECARDS", new[] { "" });
                    objGameTablesViewModel.PotValue = 0;
                    // The pot total, split count and split shares are reset together for the next
                    // hand.
                    ObjMainPot = SplitPotCount = 0;
                    splitPotList.Clear();
                    isRoundCommand = OpenCardGroup1 = OpenCardGroup2 = false;
                    // The action panel and the bet bar are hidden, so a cleared table never shows
                    // the user's controls.
                    HideActionControlButtons();
                    ShowHideBetBar(false);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-OnSetClearTableAction " + ex.Message);
                }
            });
        }

        /// <summary>The same, after the chips went to the pot and the pot to the winner.</summary>
        async void OnSetClearTableActionWithAnimation()
        {
            // The chips finish sliding into the pot before anything is cleared;
            // CollectAllChipsToPot logs its own errors.
            await CollectAllChipsToPot();
            OnSetClearTableAction();
        }

        void HideSidePots()
        {
            foreach (var pot in new[] { SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9 })
            {
                pot.PlayerChipValue = 0;
                // Opacity goes back to 1 so the pots show fully the next time they are filled.
                pot.Opacity = 1;
            }
            // The pot-to-seat map is emptied with the pots.
            moveSidePotArray.Clear();
        }

        /// <summary>The bets in front of the seats slide into the pot.</summary>
        async Task CollectAllChipsToPot()
        {
            try
            {
                // Only seats with a bet move; the list is taken before the values are reset below.
                var chips = new[] { PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10 }.Where(c => c.PlayerChipValue > 0).ToList();
                // All chips slide together for 300 ms onto MainPot's offset; since they share one
                // cell, that is the pot's place on screen.
                await Task.WhenAll(chips.Select(c => c.TranslateTo(MainPot.TranslationX, MainPot.TranslationY, 300)));
                // Once there, each chip is emptied (which hides it) and put back at its resting
                // place for the next bet.
                foreach (var chip in chips)
                {
                    chip.PlayerChipValue = 0;
                    chip.TranslationX = chip.DefaultX;
                    chip.TranslationY = chip.DefaultY;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-CollectAllChipsToPot " + ex.Message);
            }
        }

        /// <summary>The card image for the open-table strip.</summary>
        string GetMultiTabCard(int card) => ModCommon.GetDeckCard(card);
        #endregion

        #region Board
        /// <summary>
        /// Forwards to DrawCommunityCards1 with the same five cards.
        /// </summary>
        Task DrawCommunityCards(int card1, int card2, int card3, int card4, int card5) => DrawCommunityCards1(card1, card2, card3, card4, card5);

        /// <summary>The second board of a run-it-twice hand: the flop (round 1), the turn (2) or the river (3).</summary>
        Task OpenRITCardAnimation(int round, int card1, int card2, int card3)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // The return leaves only this queued action; on a table without run-it-twice
                    // the call does nothing.
                    if (!IsRITTable) return;
                    switch (round)
                    {
                        // Round 1 uses all three cards; rounds 2 and 3 use only card1, and card2
                        // and card3 are ignored.
                        case 1:
                            // Each card is shown at its resting place and its image is stored in
                            // the hand record.
                            TableRITCard1.SetTableCardValue(card1.ToString()); CurrentHandDeatials.OpenRITCard1 = ModCommon.GetDeckCard(card1);
                            TableRITCard2.SetTableCardValue(card2.ToString()); CurrentHandDeatials.OpenRITCard2 = ModCommon.GetDeckCard(card2);
                            TableRITCard3.SetTableCardValue(card3.ToString()); CurrentHandDeatials.OpenRITCard3 = ModCommon.GetDeckCard(card3);
                            break;
                        case 2: TableRITCard4.SetTableCardValue(card1.ToString()); CurrentHandDeatials.OpenRITCard4 = ModCommon.GetDeckCard(card1); break;
                        case 3: TableRITCard5.SetTableCardValue(card1.ToString()); CurrentHandDeatials.OpenRITCard5 = ModCommon.GetDeckCard(card1); break;
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-OpenRITCardAnimation " + ex.Message);
                }
            });
            // Returns at once, before the queued UI work runs, so awaiting this does not wait for
            // the cards.
            return Task.CompletedTask;
        }
        #endregion

        #region Table commands
        /// <summary>UpdateGameTable: the hole cards are dealt (ALLPLAYERCARDS from PLAYERCARDS).</summary>
        Task ObjGameTablesViewModel_UpdateGameTable(dynamic obj)
        {
            // The dynamic argument is taken as CmdEventArgs; any other type throws here.
            CmdEventArgs e = obj;
            // A deal starts a new hand record with the view model's hand number; other commands
            // are ignored.
            if (e.command == "ALLPLAYERCARDS") CurrentHandDeatials = new LastHandDetailsList { HandNumber = objGameTablesViewModel.HandNumber };
            return Task.CompletedTask;
        }

        /// <summary>MOVE seat action bet chips pot: the seat's bet in front of it and the pot.</summary>
        Task ObjGameTablesViewModel_UpdateGameTableMove(dynamic obj)
        {
            CmdEventArgs e = obj;
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // MOVE fields: [1] seat, [2] action, [3] bet, [4] chips left, [5] pot. The
                    // seat's chip shows its bet.
                    var chip = ChipOf(Convert.ToInt32(e.objCommandDetails[1]));
                    if (chip != null) chip.PlayerChipValue = Convert.ToDouble(e.objCommandDetails[3], CultureInfo.InvariantCulture);
                    // When the move is the user's own, his buttons and bet bar go away.
                    if (Convert.ToInt32(e.objCommandDetails[1]) == objGameTablesViewModel.MySeatNo)
                    {
                        HideActionControlButtons();
                        ShowHideBetBar(false);
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable-UpdateGameTableMove " + ex.Message);
                }
            });
            return Task.CompletedTask;
        }

        /// <summary>Commands for the whole table (UpdateGameTableAllCommands).</summary>
        Task ObjBaseGameTableAllCommandAction_UpdatePlayerControl(dynamic obj)
        {
            CmdEventArgs e = obj;
            // The async work is queued to the main thread and not awaited, so the returned task is
            // complete before it runs.
            Device.BeginInvokeOnMainThread(async () =>
            {
                string[] cmd = e.objCommandDetails;
                try
                {
                    switch (e.command)
                    {
                        case "DEALERBTN":
                            // The seat is stored so SETPOSITIONS can put the button back later.
                            DealerSeatNo = Convert.ToInt32(cmd[1]);
                            await SetDealerChip(DealerSeatNo);
                            break;
                        case "ASK_CREDIT":   // ASK_CREDIT seat credit min max tablecredit bigblind
                            // ASK_CREDIT fields: [1] seat, [2] balance, [3] min, [4] max, [5]
                            // credit already on the table, [6] big blind.
                            OpenCreditPopup(new AskCreditData
                            {
                                SeatNo = Convert.ToInt32(cmd[1]),
                                Credit = Convert.ToDouble(cmd[2], CultureInfo.InvariantCulture),
                                Min_Limit = Convert.ToDouble(cmd[3], CultureInfo.InvariantCulture),
                                Max_Limit = Convert.ToDouble(cmd[4], CultureInfo.InvariantCulture),
                                TableCredit = Convert.ToDouble(cmd[5], CultureInfo.InvariantCulture),
                                BigBlind = Convert.ToDouble(cmd[6], CultureInfo.InvariantCulture),
                                IsManually = false,
                            }, true, 30);
                            break;
                        case "CLEARTABLE":
                            OnSetClearTableAction();
                            break;
                        case "THISHAND":
                            // The hand number is read as 64-bit.
                            CurrentHandDeatials = new LastHandDetailsList { HandNumber = Convert.ToInt64(cmd[1]) };
                            break;
                        case "SPLIPLAYERCHIP":   // SPLIPLAYERCHIP amount seat: a seat's share of the split main pot
                            // The count goes up on every command, while the share is keyed by
                            // seat, so a repeated seat overwrites its earlier share.
                            SplitPotCount++;
                            splitPotList[Convert.ToInt32(cmd[2])] = (float)Convert.ToDouble(cmd[1], CultureInfo.InvariantCulture);
                            break;
                        case "SIDEPOT":   // SIDEPOT index amount: 0 the main pot, 1-9 the side pots
                            int potIndex = Convert.ToInt32(cmd[1]);
                            // Index 0 is only stored as ObjMainPot; indexes 1–9 fill SidePot1–9,
                            // and a larger one throws and is logged.
                            if (potIndex == 0) ObjMainPot = Convert.ToDouble(cmd[2], CultureInfo.InvariantCulture);
                            else new[] { SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9 }[potIndex - 1].PlayerChipValue = Convert.ToDouble(cmd[2], CultureInfo.InvariantCulture);
                            break;
                        case "MOVESIDEPOT":   // MOVESIDEPOT index seat: the seat the pot goes to
                            // Index to seat; a repeated index keeps the last seat.
                            moveSidePotArray[Convert.ToInt32(cmd[1])] = Convert.ToInt32(cmd[2]);
                            break;
                        case "POTCHIP":
                        case "POTAMT":   // POTAMT pot
                            ObjMainPot = Convert.ToDouble(cmd[1], CultureInfo.InvariantCulture);
                            break;
                        case "WINNER":   // WINNER email name seat amount#hand …: the pot goes to the winner's seat
                            // The bets reach the pot first, then the pot moves to the seat in
                            // cmd[3].
                            await CollectAllChipsToPot();
                            MovePotToWinner(Convert.ToInt32(cmd[3]));
                            break;
                        case "CLOSETABLE":
                        case "CLOSETBL":
                            OnReloadTable(App.translateExtension.TranslateTextValue("lblTableClosed"));
                            break;
                        // Fields: [1] email, [2] seat, [3] sprite key.
                        case "EMOJI":
                            // An emoji a player shows on his own seat (own profile) appears there; the others fly from seat to seat
                            // and show on the seat they were thrown at.
                            if (AnimationCLS.objOwnEmojiSpriteBtn.ContainsKey(cmd[3])) objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(cmd[2]), "OWNEMOJI", cmd);
                            else { await PlayOtherPlayerEmoji(cmd); objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(cmd[2]), "EMOJI", cmd); }
                            break;
                        case "IS_SITOUT":   // IS_SITOUT / IS_BACK seat email: the seat's state, and the user's own I'm back panel
                        case "IS_BACK":
                        case "BACK1":
                            // IS_SITOUT becomes "false"; IS_BACK and BACK1 become "true", which
                            // the seat reads as "not sitting out".
                            objBaseGameTable?.NotifyPlayerControl(Convert.ToInt32(cmd[1]), "PLAYERBACK", new[] { e.command == "IS_SITOUT" ? "false" : "true" });
                            // Only a command for the user's own seat changes his back panel.
                            if (Convert.ToInt32(cmd[1]) == objGameTablesViewModel.MySeatNo) await ONBackStateChanged(e.command == "IS_SITOUT");
                            break;
                        case "DISABLEINVITE":
                            ActionControl.OnDisableInviteFriendPanel(true);
                            break;
                        case "NEWTABLEID":   // NEWTABLEID table: the tournament moved the user to another of its tables
                            // The switch message goes only when the id really changes; it carries
                            // the old RefererID and the new "tourney-table" key.
                            if (objGameTablesViewModel.tableid != cmd[1])
                                MessagingCenter.Send((App)Application.Current, BriteNo.Constants.CommandConstants.CHANGETABLEID, new[] { RefererID, objGameTablesViewModel.TourneyID + "-" + cmd[1] });
                            // RefererID is updated after the message, because the message needs
                            // the old key.
                            objGameTablesViewModel.tableid = cmd[1];
                            objGameTablesViewModel.TableNameId = $"{objGameTablesViewModel.TourneyName} [{objGameTablesViewModel.TourneyID}-{objGameTablesViewModel.tableid}]";
                            RefererID = objGameTablesViewModel.TourneyID + "-" + objGameTablesViewModel.tableid;
                            break;
                        case "LEVEL":   // LEVEL small big ante: the blinds from the next hand
                            // E.g. LEVEL 50 100 10 shows "50 / 100 (10)".
                            lblBlinds.Text = $"{cmd[1]} / {cmd[2]} ({cmd[3]})";
                            break;
                        case "LEVELTIME":   // LEVELTIME seconds: the countdown to the next level
                        case "BREAKTIME":   // BREAKTIME seconds: the countdown to the end of the break
                            IsBreakTime = e.command == "BREAKTIME";
                            // int.Parse throws on a non-number, and the old timer then keeps
                            // running.
                            levelChangeCounter = int.Parse(cmd[1]);
                            // The old countdown stops first, so only one timer updates LevelTime.
                            levelChangeTimer?.Stop();
                            levelChangeTimer = new SharedTimer(TimeSpan.FromSeconds(1), OnLevelTimeTick).Start();
                            break;
                        case "CLEARBREAK":
                            levelChangeTimer?.Stop();
                            objGameTablesViewModel.LevelTime = "";
                            break;
                        case "REBUYPOPUP":   // REBUYPOPUP message seconds cost+fee chips rebuys balance twice(Y/N): the rebuy offered to a player out of chips
                            // Fields: [2] seconds, [3] cost, [4] chips, [5] rebuys, [6] balance,
                            // [7] "Y" when two rebuys are offered.
                            ObjTourneyAddOnRebuyView.LoadTourneyAddonRebuyInfo(new TournamentRebuyAddOnData
                            {
                                HeaderText = App.translateExtension.TranslateTextValue("lblRebuyHeader"), TotalTime = cmd[2], RubuyCost = cmd[3], ChipsToAdded = cmd[4],
                                TotalRebuys = cmd[5], EligibleBalance = cmd[6], IsTwiseRebuy = cmd[7] == "Y",
                            });
                            ObjTourneyAddOnRebuyView.IsVisible = true;
                            break;
                        case "ADDONCHIPS":   // ADDONCHIPS seconds amount chips: the add-on offered at the break
                            // Fields: [1] seconds, [2] amount, [3] chips.
                            ObjTourneyAddOnRebuyView.LoadTourneyAddonRebuyInfo(new TournamentRebuyAddOnData { HeaderText = "ADD ON", TotalTime = cmd[1], AddOnAmount = cmd[2], AddOnChips = cmd[3] });
                            ObjTourneyAddOnRebuyView.IsVisible = true;
                            break;
                        case "VISIBLEICM":   // few enough players are left to make a deal
                            slideUp.EnableDealOption();
                            break;
                        case "ICMAGREEDCOUNT":   // ICMAGREEDCOUNT ready/players
                            slideUp.SetDealCount(cmd);
                            break;
                        case "FINALDEAL":   // FINALDEAL place]email-payout|… seconds elapsed: the deal to accept or reject
                            // The deal text in cmd[1] is passed through unchanged, with the two
                            // counts parsed as integers.
                            ObjTourneyDealDetailsView.LoadTourneyDealInfo(cmd[1], Convert.ToInt32(cmd[2]), Convert.ToInt32(cmd[3]));
                            ObjTourneyDealDetailsView.IsVisible = true;
                            break;
                        case "TOURNAMENTPAYOUT":   // TOURNAMENTPAYOUT tournament place prize: the user's place
                            objGameTablesViewModel.TourenyName = cmd[1];
                            objGameTablesViewModel.TourenyWinAmt = cmd[3];
                            // The user's finishing place and prize, with the fixed texts
                            // translated.
                            objGameTablesViewModel.MyRank = App.translateExtension.TranslateTextValue("lblTFFinished") + " #" + cmd[2] + " " + App.translateExtension.TranslateTextValue("lblPayout") + " " + cmd[3];
                            break;
                        case "TOURNAMENTFINISHED":   // TOURNAMENTFINISHED winner: the table closes a little later
                            objGameTablesViewModel.TourenyWinnerName = cmd[1];
                            // The countdown stops before the finished text is written, so a tick
                            // cannot overwrite it.
                            levelChangeTimer?.Stop();
                            objGameTablesViewModel.LevelTime = "Tournament finished";
                            // The table closes after the finished state is shown.
                            await CloseTableAfterTourneyFinishAsync();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged with the command name and do not reach the socket code.
                    ModCommon.TraceLog("Error GameTable-AllCommands " + e.command + " " + ex.Message);
                }
            });
            return Task.CompletedTask;
        }

        /// <summary>The level (or break) countdown, once a second.</summary>
        void OnLevelTimeTick()
        {
            // At zero the counter stays there: a level shows the level-change text, a break shows
            // nothing.
            if (levelChangeCounter <= 0)
            {
                objGameTablesViewModel.LevelTime = IsBreakTime ? "" : App.translateExtension.TranslateTextValue("lblLavelChangeHand");
                return;
            }
            // The counter is lowered before display. Example: LEVELTIME 125 shows 02:04 on the
            // first tick and 00:00 on the 125th.
            levelChangeCounter--;
            objGameTablesViewModel.LevelTime = (IsBreakTime ? "Tournament resumes in: " : App.translateExtension.TranslateTextValue("lblLavelTime")) + TimeSpan.FromSeconds(levelChangeCounter).ToString(@"mm\:ss");
        }

        /// <summary>
        /// PLAYERACTION seat actions toCall min max seconds: on the user's turn a pre-chosen action
        /// is played, else the action buttons and the bet bar are shown.
        /// </summary>
        void OnPlayerTurn(CmdEventArgs e)
        {
            try
            {
                // Turns of other seats are left to the seat controls, which only change their
                // borders.
                if (e.playerSeatNo != objGameTablesViewModel.MySeatNo) return;
                // Fields: [2] allowed action letters, [3] amount to call, [4] min bet, [5] max
                // bet.
                string[] cmd = e.objCommandDetails;
                TempArryForBetbarchange = cmd;
                ActionButtons = cmd[2];
                double toCall = Convert.ToDouble(cmd[3], CultureInfo.InvariantCulture);
                TempMaxValue = Convert.ToDouble(cmd[5], CultureInfo.InvariantCulture);
                // The pre-play buttons are hidden as soon as the turn arrives.
                objBaseGameTablePrePlayeAction?.NotifyPlayerControl(0, "HIDEPREPLAY", new[] { "" });
                string chosen = PlayerPrePlayButton.PreplayActionType;
                // FOLD and CALLANY are always played; CHECK only when there is nothing to call;
                // CALL only when the amount still matches the one chosen. Example: CALL chosen at
                // 20 with 40 to call shows the buttons instead.
                if (!string.IsNullOrEmpty(chosen) && (chosen == "FOLD" || chosen == "CALLANY" || (chosen == "CHECK" && toCall == 0) || (chosen == "CALL" && toCall == PlayerPrePlayButton.PreplayActionValue)))
                {
                    PlayerPrePlayButton.OnButtonClickClicked(chosen, toCall);
                    // A played pre-choice ends the turn handling, so no buttons or bet bar appear.
                    return;
                }
                // The action buttons get the letters and "toCall,min,max", e.g. "20,40,500".
                objBaseGameTableAction?.NotifyPlayerControl(0, "ACTION", new[] { cmd[2], string.Join(",", cmd[3], cmd[4], cmd[5]) });
                ActionControl.IsVisible = false;
                // The bet bar shows only when betting (B) or raising (R) is allowed.
                ShowHideBetBar(cmd[2].Contains("B") || cmd[2].Contains("R"));
                // Reset so the next button press is accepted exactly once.
                IsActionTaken = false;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnPlayerTurn " + ex.Message);
            }
        }

        /// <summary>An action button: FOLD, CHECK, CALL, BET, RAISE (ALL IN when it is all the chips) to the table server.</summary>
        void OnButtonClickEvent(string ActionType, double ActionValue)
        {
            try
            {
                // Once an action is sent, further presses in the same turn are ignored.
                if (IsActionTaken) return;
                // A fold when a check is allowed opens the fold-or-check popup; IsActionTaken
                // stays false, so the user can still act.
                if (ActionType == "FOLD" && ActionButtons.Contains("K") && ObjFoldCheckPopup != null)
                {
                    // A free check is offered before folding.
                    ObjFoldCheckPopup.TableId = objGameTablesViewModel.tableid;
                    ShowPopupPage(ObjFoldCheckPopup, true);
                    return;
                }
                IsActionTaken = true;
                // A bet or raise that rounds to the maximum becomes ALLIN. Example: max 500 and a
                // bet of 499.6 both round to 500.
                string action = ActionType == "BET" || ActionType == "RAISE" ? (Math.Round(ActionValue) >= Math.Round(TempMaxValue) ? "ALLIN" : ActionType) : ActionType;
                // Tab-separated: action, email, table id, amount; invariant culture keeps a dot in
                // the amount.
                objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3}\n", action, App.objMainUserViewModel.UserEmail, objGameTablesViewModel.tableid, ActionValue));
                // Only folds are counted, whether chosen here or mapped from a button.
                if (action == "FOLD") objGameTablesViewModel.TotalFoldCount++;
                HideActionControlButtons();
                ShowHideBetBar(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnButtonClickEvent " + ex.Message);
            }
        }

        /// <summary>
        /// Same as OnButtonClickEvent, for handlers hooked under this name.
        /// </summary>
        void OnButtonClickEventNew(string ActionType, double ActionValue) => OnButtonClickEvent(ActionType, ActionValue);

        void HideActionControlButtons()
        {
            // The action buttons hide through their own channel.
            objBaseGameTableAction?.NotifyPlayerControl(0, "HIDECONTROL", new[] { "" });
            if (PlayerPREPOSTActionButton != null) PlayerPREPOSTActionButton.IsVisible = false;
            if (ActionControl != null && objGameTablesViewModel?.MySeatNo > 0) ActionControl.ControlPNLType = ActionControl.IsPlayerSitout ? GameActionPanel.IAMBACKPANEL : GameActionPanel.SITBACKPANEL;
        }

        void ShowHideBetBar(bool IsShow)
        {
            // Does nothing before the bet bar exists.
            if (BetBar != null) BetBar.IsVisible = IsShow;
        }

        /// <summary>The pan that raises the bet while the bet bar is up.</summary>
        void AddRemovePanGesture(bool IsAdd)
        {
            // While removed, the bar lets touches pass through, so it cannot be dragged.
            if (BetBar != null) BetBar.InputTransparent = !IsAdd;
        }

        /// <summary>Show / muck offered at the end of a hand (SHOWMUCK): the panel's SHOW and MUCK.</summary>
        void ShowMuckButtons()
        {
            // The action panel hides and a short message tells the user to show or muck.
            ActionControl.ControlPNLType = GameActionPanel.HIDEPANEL;
            CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("chatMsgMuckOrShow"));
        }

        void ShowBottomMenuAnimation(bool IsShow)
        {
            // Only a seated user can open the panel; the slider arrow shows whenever the panel
            // does not.
            slideUp.IsVisible = IsShow && objGameTablesViewModel.MySeatNo > 0;
            imgSlider.IsVisible = !slideUp.IsVisible;
        }

        /// <summary>
        /// A swipe toggles the panel, with the same seated check.
        /// </summary>
        void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e) => ShowBottomMenuAnimation(!slideUp.IsVisible);

        void ShowPopupPage(PopupPage page, bool IsShow)
        {
            try
            {
                // A null page is ignored.
                if (page == null) return;
                // The push is not awaited; removal happens only when the page is on the popup
                // stack, so hiding an unshown popup does nothing.
                if (IsShow) PopupNavigation.Instance.PushAsync(page);
                else if (PopupNavigation.Instance.PopupStack.Contains(page)) PopupNavigation.Instance.RemovePageAsync(page);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-ShowPopupPage " + ex.Message);
            }
        }

        Task OnOpenCustomCreditPopup()
        {
            // The user's own seat component gives the credit already on the table, or 0 when there
            // is none.
            var me = GetPlayerComponent(objGameTablesViewModel.MySeatNo);
            // A manual top-up uses the table's own limits and the user's balance, not an
            // ASK_CREDIT from the server.
            OpenCreditPopup(new AskCreditData
            {
                SeatNo = objGameTablesViewModel.MySeatNo,
                Credit = App.objMainUserViewModel.PlayerChip,
                Min_Limit = Convert.ToDouble(objTable.Min_Limit, CultureInfo.InvariantCulture),
                Max_Limit = Convert.ToDouble(objTable.Max_Limit, CultureInfo.InvariantCulture),
                TableCredit = me?.PlayerCredit ?? 0,
                BigBlind = objGameTablesViewModel.BigBlind,
                IsManually = true,
            }, false, 30);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Leaves the table: logs out of it (the chips go back to the balance), closes the socket,
        /// takes it off the strip and the open tables, and closes the page.
        /// </summary>
        public async void OnExitTable(bool IsExit)
        {
            try
            {
                // The logout goes out before the socket is closed, since it needs the connection.
                SendLogout();
                // Flagged before closing, so the view model can tell a chosen close from a lost
                // connection.
                objGameTablesViewModel.isCloseApplication = true;
                objGameTablesViewModel.CloseSocketConnection();
                // This table's entry leaves the shared strip, found by RefererID.
                var card = App.PlayerCardsList.FirstOrDefault(c => c.TableID == RefererID);
                if (card != null) App.PlayerCardsList.Remove(card);
                ModCommon.ActiveGameList.Remove(RefererID);
                // Tournament tables are also removed from the watched-tables list.
                if (IsTourney) MessagingCenter.Send((App)Application.Current, "RemoveTourneyWatcherTables", RefererID);
                MessagingCenter.Send((App)Application.Current, "ChangeTopHeader");
                // Asks the lobby's own socket for the balance, which now includes the returned
                // chips.
                App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
                ReleaseGameTableMemory();
                // The page closes only if it is on the modal stack.
                if (Navigation.ModalStack.Contains(this)) await Navigation.PopModalAsync();
                // Sent last, with this table's key, once the page is gone.
                MessagingCenter.Send((App)Application.Current, "GameTableClosed", RefererID);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-OnExitTable " + ex.Message);
            }
        }
        #endregion

        /// <summary>The emoji animations' state: the table and the command, and where the sender sits.</summary>
        private sealed partial class nx
        {
            internal Closure ebc;
            internal PlayerChipCoOrdinates SenderLocation;

            internal sealed class Closure
            {
                internal GameTable dzd;
                internal string[] cmdArray;
            }
        }
    }
}
