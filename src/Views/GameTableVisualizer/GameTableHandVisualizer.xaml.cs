using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using Microsoft.Win32.SafeHandles;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTableVisualizer;
using BriteNo.Views.GameTables;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTableVisualizer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        #region Variable & Controls

        //background and nav bar..
        Grid MainGridLayout;
        /// <summary>
        /// Both background images and the sponsor logo are built in TableBackground and take their
        /// sources by binding name, not by direct assignment.
        /// </summary>
        Image MainTableBackgroundImage;
        Image TableBackgroundImage;
        Image SponserLogo;
        Image BombPotImage;

        //Header segment
        Label lblMyRank, lblTableName, lblBlinds, lblHandnumber, lblRebuy, lblGPS, LevelTime, PlayerName;

        //Main pot
        CSTImageChip MainPot;
        Label lblMainPot;

        //Community cards
        CSTImageFrame TableCard5, TableCard4, TableCard3, TableCard2, TableCard1;
        Image TableCard01, TableCard02, TableCard03, TableCard04, TableCard05;

        /// <summary>
        /// A second row of five community-card frames. It sits alongside the IsRITTable flag, which
        /// SetGameType raises for game IDs 13, 14, 19, 24 and 26.
        /// </summary>
        CSTImageFrame TableRITCard5, TableRITCard4, TableRITCard3, TableRITCard2, TableRITCard1;

        //player controls
        Grid playercontrolset;
        /// <summary>
        /// Ten per-seat chip slots, matching the ten Player, DealCards and EmojiMover fields
        /// declared below.
        /// </summary>
        CSTImageChip PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5,
        PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10;

        //sidepot images
        CSTImageChip SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9;

        //dealer button
        Image DealerBtn;
        Image DealCards1, DealCards2, DealCards3, DealCards4, DealCards5,
        DealCards6, DealCards7, DealCards8, DealCards9, DealCards10;

        // added For Player Name
        CSTVisualizerPlayerControl Player1, Player2, Player3, Player4, Player5,
        Player6, Player7, Player8, Player9, Player10;

        Image EmojiMover1, EmojiMover2, EmojiMover3, EmojiMover4, EmojiMover5,
        EmojiMover6, EmojiMover7, EmojiMover8, EmojiMover9, EmojiMover10;

        //action buttons...
        Image BtnPlay, BtnStop, BtnReplay, BtnForward, BtnBackward, BtnNext, BtnPrevious, IconMenu, IconClose;
        Label lblVisualizerSpeed;
        GameTableVisualizerViewModel objGameTablesViewModel;
        public BaseGameTable objBaseGameTable;

        public BaseGameTable objBaseGameTableAllCommandAction;
        public BaseGameTable objBaseGamePlayerAllCommandAction;
        /// <summary>
        /// Unlike the three dictionaries initialised further down, this list and the coordinate
        /// maps below get no value here and stay null until assigned.
        /// </summary>
        List<int> PlayerPositionArray;
        public Dictionary<int, PlayerChipCoOrdinates> PlayerDealerCoordinate;
        public Dictionary<int, PlayerChipCoOrdinates> TempPlayerDealerCoordinate;

        public Dictionary<int, PlayerChipCoOrdinates> PlayerChipCoordinate;
        public Dictionary<int, PlayerChipCoOrdinates> PlayerSeatCoordinate;

        UtilityClasses.GameTableSPONSERLOGOFromURL SetTableSponserLogo = new GameTableSPONSERLOGOFromURL();

        LastHandDetailsList CurrentHandDeatials;

        /// <summary>
        /// These three maps are created with the page, so they start empty rather than null.
        /// </summary>
        public Dictionary<int, float> sidePotArray = new Dictionary<int, float>();
        public Dictionary<int, int> moveSidePotArray = new Dictionary<int, int>();
        private Dictionary<int, float> splitPotList = new Dictionary<int, float>();

        string ShowMuckOtherUserName;
        public bool IsTourney = false;
        public bool IsAnonymous = false;
        OpacityConverter ObjOpacityConverter = new OpacityConverter();

        CurrencyConverter ObjCurrencyConverter = new CurrencyConverter();

        /// <summary>
        /// SetGameType raises these game-variant flags from the table's GameID. Most cases only set
        /// flags to true and never clear them.
        /// </summary>
        bool IsAutoMuck = false;
        bool IsRITTable = false;
        bool IsOmahaTable = false;
        bool IsTexasTourney = false;
        bool IsOmahaTourney = false;
        bool IsOmahaTable5 = false;
        bool IsOmahaTable6 = false;
        bool IsOmahaTable7 = false;
        bool IsActionTaken = false;

        public bool VisualizerOpenFromTable = false;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, not on the UI thread.
        /// </summary>
        int levelChangeCounter = 0;
        int tourneyCounter = 0;
        System.Timers.Timer levelChangeTimer;
        System.Timers.Timer TournamentStartTimer;

        /// <summary>
        /// Starts at one, not zero.
        /// </summary>
        int Count = 1;

        double defualtCardYLocation;
        bool IsExist;
        bool OpenRITCardGroup1;
        bool OpenRITCardGroup2;
        bool OpenCardGroup1;
        bool OpenCardGroup2;
        bool isRoundCommand;
        bool disposed;

        AskCreditData ObjCreditData = new AskCreditData();

        TapGestureRecognizer CloseIconRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer MenuIconRecognizer = new TapGestureRecognizer();
        public string RefererID = string.Empty;

        /// <summary>
        /// There is one recognizer per playback icon, each created together with the page.
        /// </summary>
        TapGestureRecognizer PreviousRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer BackwardRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer StopRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer PlayRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer ReplayRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer ForwardRecognizer = new TapGestureRecognizer();
        TapGestureRecognizer NextRecognizer = new TapGestureRecognizer();

        /// <summary>
        /// Wraps a zero pointer with ownsHandle set to false, so releasing this handle frees no
        /// operating-system resource.
        /// </summary>
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        #endregion

        #region Initial controller setup and trigger default action ...
        /// <summary>
        /// Builds the whole hand-replay page in code. The builders run in a fixed order, and each
        /// adds its controls to MainGridLayout. Later children of a Grid draw on top of earlier
        /// ones, so this order also sets which layer shows above which.
        /// </summary>
        public GameTableHandVisualizer()
        {
            try
            {
                //background and nav bar..
                BackgroundColor = Color.FromRgb(0, 0, 0);
                // TableBackground must run first because it creates MainGridLayout, and every
                // later builder adds to that grid. Run in any other order, those calls would hit a
                // null grid and throw.
                TableBackground();
                // The bomb pot image is added right after the backgrounds and sponsor logo. It
                // therefore draws above them and below everything added after it.
                AddBombPot();
                TableInfo();
                PlayerChips();
                PlayerSidePots();
                DealerButton();
                DealCards();
                AddCommunityCards();
                AddPlayerControls();
                EmojiMover();
                AddActionButtons();

                // Content is only assigned after every builder has succeeded. If any of them
                // throws, control jumps to the catch and the page is left without content.
                this.Content = MainGridLayout;

                // Keeps the layout inside the iOS safe-area insets so notch and home-indicator
                // regions don't cover controls.
                Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this.On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            }
            catch (Exception ex)
            {
                // The exception is only logged; the constructor still completes and the page
                // object is returned.
                ModCommon.TraceLog(string.Format("CreateGameTable - Message = {0} , STACKSTARCE = {1}", ex.Message, ex.StackTrace));
            }
        }

        #endregion

        #region Get Data from string
        /// <summary>
        /// Per-hand values declared between methods. They start at zero or empty until code that
        /// fills them runs.
        /// </summary>
        int SplitPotCount = 0;
        string ActionButtons = string.Empty;
        long HandNum = 0;
        double currentHandRake = 0.0;
        double ObjMainPot = 0;
        int DealerSeatNo = 0;
        #endregion

        /// <summary>
        /// Sets the game type.
        /// </summary>
        HandVisualizerDataList objTable;
        /// <summary>
        /// Maps objTable.GameID to the variant flags. objTable must be assigned first. For example,
        /// "14" sets both IsRITTable and IsOmahaTable, while "8" sets IsTourney and IsTexasTourney.
        /// </summary>
        public void SetGameType()
        {
            // Matching is by exact string. An ID that matches no case changes no flag, and stale
            // true values from an earlier call stay in place.
            switch (objTable.GameID)
            {
                case "2":
                    IsOmahaTable = true;
                    break;
                case "3":
                    IsOmahaTable = true;
                    break;
                case "14":
                    IsRITTable = IsOmahaTable = true;
                    break;
                case "13":
                    IsRITTable = true;
                    break;
                // Stacked labels share one body, so "8" and "9" produce the same flags.
                case "8":
                case "9":
                    IsTourney = IsTexasTourney = true;
                    break;
                case "10":
                case "11":
                    IsTourney = IsOmahaTourney = true;
                    break;
                case "18":
                    IsOmahaTable5 = true;
                    break;
                case "19":
                    IsRITTable = IsOmahaTable5 = true;
                    break;
                case "21":
                    IsOmahaTable5 = true;
                    break;

                // Cases 23 to 26 also clear the competing flags. For example, calling with "24"
                // and then "25" ends with IsOmahaTable7 true, IsOmahaTable6 false and IsRITTable
                // false.
                case "23":
                    IsOmahaTable6 = true;
                    IsOmahaTable7 = false;
                    IsRITTable = false;
                    break;
                case "24":
                    IsRITTable = IsOmahaTable6 = true;
                    IsOmahaTable7 = false;
                    break;
                case "25":
                    IsOmahaTable7 = true;
                    IsOmahaTable6 = false;
                    IsRITTable = false;
                    break;
                case "26":
                    IsOmahaTable7 = IsRITTable = true;
                    IsOmahaTable6 = false;
                    break;
            }
            // This runs after the switch for every GameID, including IDs that no case matches.
            IsAnonymous = objTable.IsAnonymous;
        }

        #region Bomb Pot...
        /// <summary>
        /// Add Bomb Pot where is it visible if table is bombpot type.
        /// </summary>
        public void AddBombPot()
        {
            try
            {
                // Sizes come from a pixel design (340 by 84) converted to dp. The positive
                // TranslationY moves the image 330 design pixels below the grid's centre.
                BombPotImage = new Image
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,

                    WidthRequest = App.ConvertWidthPixelsToDp(340),
                    HeightRequest = App.ConvertHeightPixelsToDp(84),

                    TranslationY = App.ConvertHeightPixelsToDp(330),
                };
                // Both the image and whether it shows come from the BindingContext, so the view
                // model alone decides if a bomb pot is displayed.
                BombPotImage.SetBinding(Image.SourceProperty, "BombPotImage");
                BombPotImage.SetBinding(IsVisibleProperty, "IsVisibleBombPot");

                // Spanning both rows centres the element on the full page height rather than on
                // the 92-star upper row. Every overlay in this page uses the same pattern.
                Grid.SetRow(BombPotImage, 0);
                Grid.SetRowSpan(BombPotImage, 2);
                Grid.SetColumn(BombPotImage, 0);

                MainGridLayout.Children.Add(BombPotImage);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the bomb pot image is not added to the grid.
                // Setup then continues with the remaining builders.
                ModCommon.TraceLog("Error GameTable AddBombPot : " + ex.Message);
            }
        }
        #endregion

        #region Background setup

        /// <summary>
        /// Creates the root grid, so it must be called before any other builder. It has no
        /// try/catch of its own; an exception here reaches the constructor's catch and stops all
        /// setup.
        /// </summary>
        public void TableBackground()
        {
            MainGridLayout = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            // Rows 0 and 1 split the height 92 to 8. On an 800 dp tall page, for example, they get
            // 736 dp and 64 dp.
            MainGridLayout.RowDefinitions.Insert(0, new RowDefinition { Height = new GridLength(92, GridUnitType.Star) });
            MainGridLayout.RowDefinitions.Insert(1, new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            MainGridLayout.ColumnDefinitions.Insert(0, new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });

            // Aspect.Fill stretches the image to cover the whole grid, ignoring its proportions.
            MainTableBackgroundImage = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.Fill,
            };
            // The binding appends the file extension: a bound value "felt" becomes the source
            // "felt.png".
            MainTableBackgroundImage.SetBinding(Image.SourceProperty, new Binding
            {
                Path = "MainTableBackground",
                StringFormat = "{0}.png",
            });

            Grid.SetRow(MainTableBackgroundImage, 0);
            Grid.SetRowSpan(MainTableBackgroundImage, 2);
            Grid.SetColumn(MainTableBackgroundImage, 0);
            MainGridLayout.Children.Add(MainTableBackgroundImage);

            // This image is sized from a 1080 by 1920 pixel design, and AspectFit keeps the
            // table's proportions within that box.
            TableBackgroundImage = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = App.ConvertHeightPixelsToDp(1920),
                WidthRequest = App.ConvertWidthPixelsToDp(1080),
                Aspect = Aspect.AspectFit,
            };
            TableBackgroundImage.SetBinding(Image.SourceProperty, new Binding
            {
                Path = "TableBackground",
                StringFormat = "{0}.png",
            });

            Grid.SetRow(TableBackgroundImage, 0);
            Grid.SetRowSpan(TableBackgroundImage, 2);
            Grid.SetColumn(TableBackgroundImage, 0);
            MainGridLayout.Children.Add(TableBackgroundImage);

            // The negative TranslationY lifts the logo 70 design pixels above the grid's centre.
            SponserLogo = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = App.ConvertWidthPixelsToDp(558),
                HeightRequest = App.ConvertHeightPixelsToDp(131),
                TranslationY = App.ConvertHeightPixelsToDp(70) * -1,
            };
            // There is no StringFormat here; the converter alone turns SponserLogo into the image
            // source.
            SponserLogo.SetBinding(Image.SourceProperty, new Binding
            {
                Path = "SponserLogo",
                Converter = SetTableSponserLogo
            });

            Grid.SetRow(SponserLogo, 0);
            Grid.SetRowSpan(SponserLogo, 2);
            Grid.SetColumn(SponserLogo, 0);
            MainGridLayout.Children.Add(SponserLogo);
        }

        #endregion

        #region Table info...

        /// <summary>
        /// This methode is use to show table info
        /// </summary>
        public void TableInfo()
        {
            //top segment...
            lblMyRank = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Opacity = .8,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12,
                TranslationX = 15,
                TranslationY = App.ConvertHeightPixelsToDp(60),
            };
            // MyRank is pinned to the top-left corner, 15 dp in from the left and 60 design pixels
            // down, unlike the centred labels below it.
            lblMyRank.SetBinding(Label.TextProperty, new Binding
            {
                Path = "MyRank",
            });

            Grid.SetRow(lblMyRank, 0);
            Grid.SetRowSpan(lblMyRank, 2);
            Grid.SetColumn(lblMyRank, 0);
            MainGridLayout.Children.Add(lblMyRank);

            // The centred info labels stack downward at 100, 140 and 180 design pixels below
            // centre, in steps of 40. PlayerName follows at 240.
            lblTableName = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = .3,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12,
                TranslationX = 0,
                TranslationY = App.ConvertHeightPixelsToDp(100),
            };
            lblTableName.SetBinding(Label.TextProperty, new Binding
            {
                Path = "TableNameId",
            });

            Grid.SetRow(lblTableName, 0);
            Grid.SetRowSpan(lblTableName, 2);
            Grid.SetColumn(lblTableName, 0);
            MainGridLayout.Children.Add(lblTableName);

            lblBlinds = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = .3,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12,
                TranslationX = 0,
                TranslationY = App.ConvertHeightPixelsToDp(140),
            };
            // The translated prefix is read once, when the label is built. With a translation
            // "Blinds" and a bound value "1/2", the text reads "Blinds : 1/2".
            lblBlinds.SetBinding(Label.TextProperty, new Binding
            {
                Path = "Blinds",
                StringFormat = "" + App.translateExtension.TranslateTextValue("lblbtnBlinds") + " : {0}",
            });

            Grid.SetRow(lblBlinds, 0);
            Grid.SetRowSpan(lblBlinds, 2);
            Grid.SetColumn(lblBlinds, 0);
            MainGridLayout.Children.Add(lblBlinds);

            lblHandnumber = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = .3,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12,
                TranslationX = 0,
                TranslationY = App.ConvertHeightPixelsToDp(180),
            };
            lblHandnumber.SetBinding(Label.TextProperty, new Binding
            {
                Path = "HandNumber",
                StringFormat = "" + App.translateExtension.TranslateTextValue("lblHandNumber") + " {0}",
            });

            Grid.SetRow(lblHandnumber, 0);
            Grid.SetRowSpan(lblHandnumber, 2);
            Grid.SetColumn(lblHandnumber, 0);
            MainGridLayout.Children.Add(lblHandnumber);

            // This offset uses DisplayScaleY times 65, rounded to one decimal, rather than the
            // pixel conversion its neighbours use. A scale of 1.5 gives 97.5. The font size is
            // also a fixed 12 rather than App.DefaultFontSize12.
            lblRebuy = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = .3,
                TextColor = Color.White,
                FontSize = 12,
                TranslationX = 0,
                TranslationY = Math.Round(App.DisplayScaleY * 65, 1),
            };
            lblRebuy.SetBinding(Label.TextProperty, new Binding
            {
                Path = "RebuyCount",
                StringFormat = "Rebuy : {0}",
            });
            // Visibility binds to IsTourney on the BindingContext, not to the page's own IsTourney
            // field.
            lblRebuy.SetBinding(IsVisibleProperty, new Binding
            {
                Path = "IsTourney"
            });

            Grid.SetRow(lblRebuy, 0);
            Grid.SetRowSpan(lblRebuy, 2);
            Grid.SetColumn(lblRebuy, 0);
            MainGridLayout.Children.Add(lblRebuy);

            // Like lblRebuy, this label's offset is DisplayScaleY times 75, and it is shown only
            // when the bound IsTourney is true.
            LevelTime = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = .4,
                TextColor = Color.Yellow,
                FontSize = 12,
                TranslationX = 0,
                TranslationY = Math.Round(App.DisplayScaleY * 75, 1),
            };
            LevelTime.SetBinding(Label.TextProperty, new Binding
            {
                Path = "LevelTime",
            });
            LevelTime.SetBinding(IsVisibleProperty, new Binding
            {
                Path = "IsTourney"
            });

            Grid.SetRow(LevelTime, 0);
            Grid.SetRowSpan(LevelTime, 2);
            Grid.SetColumn(LevelTime, 0);
            MainGridLayout.Children.Add(LevelTime);

            // TranslationY is chosen once, at creation. The constructor calls TableInfo before
            // anything can change IsTourney from its initial false, so on that path the offset is
            // always 240 design pixels.
            PlayerName = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = .4,
                TextColor = Color.White,
                FontSize = App.DefaultFontSize12,
                TranslationX = 0,
                TranslationY = IsTourney ? App.ConvertHeightPixelsToDp(280) : App.ConvertHeightPixelsToDp(240),
            };
            // The explicit Source binds to UserEmail on App.objMainUserViewModel, whatever the
            // page's BindingContext is.
            PlayerName.SetBinding(Label.TextProperty, new Binding
            {
                Path = "UserEmail",
                Source = App.objMainUserViewModel
            });

            Grid.SetRow(PlayerName, 0);
            Grid.SetRowSpan(PlayerName, 2);
            Grid.SetColumn(PlayerName, 0);
            // PlayerName is the last child added by TableInfo, so it draws above the earlier info
            // labels.
            MainGridLayout.Children.Add(PlayerName);
        }
        #endregion
    }
}
