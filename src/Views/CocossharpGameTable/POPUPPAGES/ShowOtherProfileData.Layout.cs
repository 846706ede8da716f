/*
 * Builds the other-player profile popup entirely in code, as a scroll view holding a relative
 * layout, which holds a full-size outer grid around a central content grid. The content grid
 * carries the avatar, name, note entry, six color swatches with tick overlays, career stats, a
 * mute checkbox, a report button and a four-column emoji list. Most values come from bindings on
 * the binding context, and captions come through TranslateText. Tap, check and completion events
 * go to handlers of the partial class. After the fields are assigned, the named elements are
 * registered in the page's name scope.
 */
namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Rg.Plugins.Popup.Animations;
    using Rg.Plugins.Popup.Enums;
    using DLToolkit.Forms.Controls;
    using BriteNo.LanguageHelpers;
    using BriteNo.NativeControls;
    using BriteNo.UtilityClasses;
    using BriteNo.Views.ActionButton;
    using BriteNo.Views.GameTables.SubViews;
    using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;


    public partial class ShowOtherProfileData : global::Rg.Plugins.Popup.Pages.PopupPage, IDisposable {

        private Image ImgClosePopup;
        private Image BG_PlayerAvatar;
        private Image ImgPlayerAvatar;
        private NativeEntry ColorNote;
        /// <summary>
        /// Each tick starts at opacity 0 and shares its swatch's note-grid column; tapping either
        /// one fires the same handler.
        /// </summary>
        private Image Tick1, Tick2, Tick3, Tick4, Tick5, Tick6;
        private CSTCheckBox chkMutePlayer;
        private FlowListView EmojiItemList;

        private void InitializeComponent() {
            var profileImageConverter = new ProfileImageFromURL();
            Resources = new ResourceDictionary();
            Resources.Add("SetProfileImage", profileImageConverter);

            HasKeyboardOffset = false;
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromRgba(7, 8, 10, 153);
            Animation = new ScaleAnimation {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1d,
                ScaleOut = 1d,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true
            };

            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Width));
            outerGrid.ColumnDefinitions.Add(StarColumn(5));
            outerGrid.ColumnDefinitions.Add(StarColumn(90));
            outerGrid.ColumnDefinitions.Add(StarColumn(5));
            outerGrid.RowDefinitions.Add(StarRow(10));
            outerGrid.RowDefinitions.Add(StarRow(80));
            outerGrid.RowDefinitions.Add(StarRow(10));

            var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(contentGrid, 1);
            Grid.SetColumn(contentGrid, 1);
            contentGrid.ColumnDefinitions.Add(StarColumn(2));
            contentGrid.ColumnDefinitions.Add(StarColumn(32));
            contentGrid.ColumnDefinitions.Add(StarColumn(32));
            contentGrid.ColumnDefinitions.Add(StarColumn(32));
            contentGrid.ColumnDefinitions.Add(StarColumn(2));
            var headerRow = new RowDefinition();
            headerRow.SetValue(BiDi.RowHeightProperty, new GridLength(125));
            contentGrid.RowDefinitions.Add(headerRow);
            contentGrid.RowDefinitions.Add(StarRow(2));
            contentGrid.RowDefinitions.Add(StarRow(12));
            contentGrid.RowDefinitions.Add(StarRow(6));
            contentGrid.RowDefinitions.Add(StarRow(8));
            contentGrid.RowDefinitions.Add(StarRow(10));
            contentGrid.RowDefinitions.Add(StarRow(11));
            contentGrid.RowDefinitions.Add(StarRow(9));
            contentGrid.RowDefinitions.Add(StarRow(10));
            contentGrid.RowDefinitions.Add(StarRow(30));

            var popupBackground = new Image { Aspect = Aspect.Fill };
            popupBackground.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupBackground));
            AddToGrid(contentGrid, popupBackground, 0, 0, 10, 5);

            var popupHeader = new Image { Aspect = Aspect.Fill };
            popupHeader.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupHeader));
            AddToGrid(contentGrid, popupHeader, 0, 0, 1, 5);

            var titleLabel = new Label {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromRgb(185, 185, 185),
                Text = TranslateText("TabProfile"),
                FontSize = App.DefaultFontSize20
            };
            AddToGrid(contentGrid, titleLabel, 0, 1, 1, 3);

            ImgClosePopup = new Image {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: AnimationCLS.Icon_PopupPageClose));
            ImgClosePopup.SetValue(BiDi.WidthProperty, 78d);
            ImgClosePopup.SetValue(BiDi.HeightProperty, 78d);
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += OnBtnClosePopup;
            ImgClosePopup.GestureRecognizers.Add(closeTap);
            AddToGrid(contentGrid, ImgClosePopup, 0, 3, 1, 2);

            BG_PlayerAvatar = new Image {
                Source = "AvatarBlack",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            BG_PlayerAvatar.SetValue(BiDi.HeightProperty, 190d);
            BG_PlayerAvatar.SetValue(BiDi.WidthProperty, 190d);
            AddToGrid(contentGrid, BG_PlayerAvatar, 1, 1, 2, 3);

            ImgPlayerAvatar = new Image {
                Margin = new Thickness(0, 0, 0, -1),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            ImgPlayerAvatar.SetBinding(Image.SourceProperty, new Binding("PlayerImageURL", converter: profileImageConverter));
            ImgPlayerAvatar.SetValue(BiDi.HeightProperty, 163d);
            ImgPlayerAvatar.SetValue(BiDi.WidthProperty, 163d);
            AddToGrid(contentGrid, ImgPlayerAvatar, 1, 1, 2, 3);

            var userNameLabel = new Label {
                TextColor = Color.White,
                FontSize = 16,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };
            userNameLabel.SetBinding(Label.TextProperty, new Binding("lblUserName"));
            AddToGrid(contentGrid, userNameLabel, 3, 1, 1, 3);

            var userIdLabel = new Label {
                Opacity = 0,
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(-15, 15, 0, -10)
            };
            userIdLabel.SetBinding(Label.TextProperty, new Binding("lblUserId", stringFormat: "User ID : {0}"));
            AddToGrid(contentGrid, userIdLabel, 2, 2, 1, 3);

            ColorNote = new NativeEntry {
                Placeholder = TranslateText("lblTagText"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                IsPlayerEntry = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            ColorNote.SetBinding(Entry.TextProperty, new Binding("TagText"));
            ColorNote.SetDynamicResource(VisualElement.StyleProperty, "CommonEntryPlaceholder");
            AddToGrid(contentGrid, ColorNote, 4, 1, 1, 3);

            var noteGrid = new Grid {
                BackgroundColor = Color.Transparent,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            noteGrid.ColumnDefinitions.Add(StarColumn(1));
            for (int i = 0; i < 6; i++) {
                noteGrid.ColumnDefinitions.Add(StarColumn(16.33));
            }
            noteGrid.ColumnDefinitions.Add(StarColumn(1));
            noteGrid.RowDefinitions.Add(StarRow(100));

            var noteColorPaths = new[] { "FNoteColor", "SNoteColor", "TNoteColor", "FourNoteColor", "FifthNoteColor", "SixNoteColor" };
            var noteTapHandlers = new EventHandler[] { FirstTap, SecondTap, ThirdTap, FourthTap, FifthTap, SixthTap };
            var ticks = new Image[6];
            for (int i = 0; i < 6; i++) {
                var noteBox = new RoundedBox {
                    StyleId = noteColorPaths[i],
                    CornerRadius = 2,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                noteBox.SetBinding(VisualElement.BackgroundColorProperty, new Binding(noteColorPaths[i]));
                noteBox.SetValue(BiDi.HeightProperty, 75d);
                noteBox.SetValue(BiDi.WidthProperty, 75d);
                var noteTap = new TapGestureRecognizer();
                noteTap.Tapped += noteTapHandlers[i];
                noteBox.GestureRecognizers.Add(noteTap);
                AddToGrid(noteGrid, noteBox, 0, i + 1);

                var tick = new Image {
                    Source = "IconTick3",
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Opacity = 0
                };
                tick.SetValue(BiDi.HeightProperty, 44d);
                tick.SetValue(BiDi.WidthProperty, 44d);
                var tickTap = new TapGestureRecognizer();
                tickTap.Tapped += noteTapHandlers[i];
                tick.GestureRecognizers.Add(tickTap);
                AddToGrid(noteGrid, tick, 0, i + 1);
                ticks[i] = tick;
            }
            Tick1 = ticks[0];
            Tick2 = ticks[1];
            Tick3 = ticks[2];
            Tick4 = ticks[3];
            Tick5 = ticks[4];
            Tick6 = ticks[5];
            AddToGrid(contentGrid, noteGrid, 5, 1, 1, 3);

            var topLine = new Image {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            AddToGrid(contentGrid, topLine, 6, 0, 1, 5);

            AddToGrid(contentGrid, CreateStatValue("Career_VIPI", "{0} %"), 6, 1);
            AddToGrid(contentGrid, CreateStatCaption("lblVPIP"), 6, 1);
            AddToGrid(contentGrid, CreateDivider(), 6, 1);
            AddToGrid(contentGrid, CreateStatValue("Career_TotalHands", null), 6, 2);
            AddToGrid(contentGrid, CreateStatCaption("lblHands"), 6, 2);
            AddToGrid(contentGrid, CreateDivider(), 6, 2);
            AddToGrid(contentGrid, CreateStatValue("Career_TotalGames", null), 6, 3);
            AddToGrid(contentGrid, CreateStatCaption("lblGames"), 6, 3);

            var bottomLine = new Image {
                Source = "line",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            AddToGrid(contentGrid, bottomLine, 6, 0, 1, 5);

            chkMutePlayer = new CSTCheckBox();
            chkMutePlayer.SetValue(CSTCheckBox.CheckIDProperty, "MutePlayer");
            chkMutePlayer.OnCheckedChanged += CSTCheckBox_OnCheckedChanged;
            chkMutePlayer.CheckText = TranslateText("lblMutePlayer");
            chkMutePlayer.VerticalOptions = LayoutOptions.Start;
            chkMutePlayer.HorizontalOptions = LayoutOptions.Start;
            AddToGrid(contentGrid, chkMutePlayer, 7, 1, 1, 2);

            var reportButton = new SubmitImage();
            reportButton.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile("BtnMinBuyIn"));
            reportButton.LabelText = TranslateText("lblReportPlayer");
            reportButton.SetValue(SubmitImage.LabelFontSizeProperty, "13");
            reportButton.SetValue(BiDi.HeightProperty, 80d);
            reportButton.SetValue(BiDi.WidthProperty, 310d);
            reportButton.HorizontalOptions = LayoutOptions.End;
            reportButton.VerticalOptions = LayoutOptions.Center;
            reportButton.SetValue(SubmitImage.RegularScaleProperty, 1d);
            reportButton.SetValue(SubmitImage.PressedScaleProperty, 0.9);
            reportButton.Completed += OnReportAbuse;
            AddToGrid(contentGrid, reportButton, 7, 3);

            EmojiItemList = new FlowListView {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(0, 10, 0, 10),
                SeparatorVisibility = SeparatorVisibility.Default,
                HorizontalOptions = LayoutOptions.Center,
                HasUnevenRows = true,
                FlowColumnCount = 4
            };
            EmojiItemList.FlowItemTapped += Handle_EmojiItemTapped;

            var relativeLayout = new RelativeLayout();
            var scrollView = new ScrollView();

            var emojiTemplate = CreateEmojiItemTemplate();
            EmojiItemList.SetValue(FlowListView.FlowColumnTemplateProperty, emojiTemplate);
            AddToGrid(contentGrid, EmojiItemList, 8, 1, 2, 3);

            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this);
            if (nameScope == null) {
                nameScope = new Xamarin.Forms.Internals.NameScope();
            }
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            RegisterElementName(nameScope, "ImgClosePopup", ImgClosePopup);
            RegisterElementName(nameScope, "BG_PlayerAvatar", BG_PlayerAvatar);
            RegisterElementName(nameScope, "ImgPlayerAvatar", ImgPlayerAvatar);
            RegisterElementName(nameScope, "ColorNote", ColorNote);
            RegisterElementName(nameScope, "Tick1", Tick1);
            RegisterElementName(nameScope, "Tick2", Tick2);
            RegisterElementName(nameScope, "Tick3", Tick3);
            RegisterElementName(nameScope, "Tick4", Tick4);
            RegisterElementName(nameScope, "Tick5", Tick5);
            RegisterElementName(nameScope, "Tick6", Tick6);
            RegisterElementName(nameScope, "chkMutePlayer", chkMutePlayer);
            RegisterElementName(nameScope, "EmojiItemList", EmojiItemList);

            outerGrid.Children.Add(contentGrid);
            relativeLayout.Children.Add(outerGrid, (Constraint)null);
            scrollView.Content = relativeLayout;
            Content = scrollView;
        }

        /// <summary>
        /// Proportional width: the outer grid's 5/90/5 columns give the content 90% of the width.
        /// </summary>
        private static ColumnDefinition StarColumn(double value) {
            return new ColumnDefinition { Width = new GridLength(value, GridUnitType.Star) };
        }

        private static RowDefinition StarRow(double value) {
            return new RowDefinition { Height = new GridLength(value, GridUnitType.Star) };
        }

        /// <summary>
        /// Spans default to one cell, so (6, 1) puts a stat label in the stats row's first 32-star
        /// column only.
        /// </summary>
        private static void AddToGrid(Grid grid, View view, int row, int column, int rowSpan = 1, int columnSpan = 1) {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            Grid.SetRowSpan(view, rowSpan);
            Grid.SetColumnSpan(view, columnSpan);
            grid.Children.Add(view);
        }

        /// <summary>
        /// Invokes the markup extension directly, with no service provider, and casts its result to
        /// string.
        /// </summary>
        private static string TranslateText(string key) {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static Label CreateStatValue(string path, string stringFormat) {
            var label = new Label {
                FontSize = App.DefaultFontSize12,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 10)
            };
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: stringFormat));
            return label;
        }

        private static Label CreateStatCaption(string key) {
            return new Label {
                Text = TranslateText(key),
                FontSize = App.DefaultFontSize12,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 0, 5)
            };
        }

        private static Image CreateDivider() {
            return new Image {
                Source = "ImageDivider",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        private static void RegisterElementName(Xamarin.Forms.Internals.INameScope nameScope, string name, Element element) {
            nameScope.RegisterName(name, element);
            // An existing StyleId is kept; only an unset one takes the registered name.
            if (element.StyleId == null) {
                element.StyleId = name;
            }
        }
    }
}
