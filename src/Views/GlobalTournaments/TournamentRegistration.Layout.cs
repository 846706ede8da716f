/*
 * Builds the registration popup in code: a centered grid holds a header, four payment options with
 * bound buy-in and balance values, a hidden ticket picker, three action buttons and a bound note.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static BriteNo.UtilityClasses.AnimationCLS;
using BriteNo.ViewModels.Lobby;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using BriteNo.Views.ActionButton;

namespace BriteNo.Views.GlobalTournaments
{
    public partial class TournamentRegistration : Rg.Plugins.Popup.Pages.PopupPage
    {
        Label TournamentFeesLbl, lblTbuyIn, lblTAvailable, LblPayCash, LblTournyChips, LblVIPPoints, LblUseTickets, LblTicketName, LblAvailableTicket;
        /// <summary>
        /// Each option has two radio images stacked in one cell, Btn1 at opacity 1 and Btn2 at 0,
        /// and both use the same tap handler.
        /// </summary>
        Image ImgClosePopup, PopupBG, PayCashBtn1, PayCashBtn2, TourneyChipsBtn1, TourneyChipsBtn2, VIPPointsBtn1, VIPPointsBtn2, UseTicketsBtn1, UseTicketsBtn2, IconSort;
        BoxView PicketBtn, Bx_Note;
        Picker TicketPicker;
        SubmitImage BtnDeposit, BtnCancel, BtnOk;

        private void InitializeComponent()
        {
            var currencyConverter = new CurrencyConverter();
            Resources = new ResourceDictionary();
            Resources.Add("CurrencyConverter", currencyConverter);

            CloseWhenBackgroundIsClicked = false;
            HasKeyboardOffset = false;
            Animation = new ScaleAnimation
            {
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1,
                ScaleOut = 1,
                DurationIn = 200,
                DurationOut = 200,
                EasingIn = Easing.CubicIn,
                EasingOut = Easing.SpringOut,
                HasBackgroundAnimation = true
            };

            var mainLayout = new RelativeLayout();

            var outerGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            RelativeLayout.SetHeightConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Height));
            RelativeLayout.SetWidthConstraint(outerGrid, Constraint.RelativeToParent(parent => parent.Width));
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(94, GridUnitType.Star) });
            outerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60, GridUnitType.Star) });
            outerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20, GridUnitType.Star) });

            var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0, Padding = new Thickness(0) };
            Grid.SetRow(contentGrid, 1);
            Grid.SetColumn(contentGrid, 1);
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(46, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            var headerRow = new RowDefinition();
            headerRow.SetValue(BiDi.RowHeightProperty, new GridLength(125));
            contentGrid.RowDefinitions.Add(headerRow);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(15, GridUnitType.Star) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(10, GridUnitType.Star) });

            string Translate(string key) => (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);

            void Place(View view, int row, int column, int rowSpan = 1, int columnSpan = 1)
            {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                if (rowSpan != 1)
                    Grid.SetRowSpan(view, rowSpan);
                if (columnSpan != 1)
                    Grid.SetColumnSpan(view, columnSpan);
                contentGrid.Children.Add(view);
            }

            void AddTap(View view, EventHandler tapped)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += tapped;
                view.GestureRecognizers.Add(tap);
            }

            Image RadioImage(string source, double opacity, int row, EventHandler tapped)
            {
                var image = new Image
                {
                    IsEnabled = false,
                    Source = source,
                    Opacity = opacity,
                    Margin = new Thickness(5, 0, -5, 0),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start
                };
                image.SetValue(BiDi.WidthProperty, 38d);
                image.SetValue(BiDi.HeightProperty, 38d);
                AddTap(image, tapped);
                Place(image, row, 1);
                return image;
            }

            Label OptionLabel(string key, int row, EventHandler tapped)
            {
                var label = new Label
                {
                    IsEnabled = false,
                    Text = Translate(key),
                    TextColor = Color.FromHex("#C1BFBF"),
                    FontSize = App.DefaultFontSize14,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    Margin = new Thickness(35, 0, 0, 0)
                };
                AddTap(label, tapped);
                Place(label, row, 1);
                return label;
            }

            void ValueLabel(Binding binding, int row, int column)
            {
                var label = new Label
                {
                    LineBreakMode = LineBreakMode.NoWrap,
                    FontSize = App.DefaultFontSize12,
                    TextColor = Color.FromHex("#38F5FF"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                label.SetBinding(Label.TextProperty, binding);
                Place(label, row, column);
            }

            SubmitImage ActionButton(string source, string key, int column, int columnSpan, LayoutOptions horizontalOptions)
            {
                var button = new SubmitImage
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = horizontalOptions
                };
                button.SetValue(SubmitImage.RegularSourceProperty, ImageSource.FromFile(source));
                button.SetValue(SubmitImage.LabelFontSizeProperty, "15");
                button.LabelText = Translate(key);
                button.SetValue(BiDi.WidthProperty, 200d);
                button.SetValue(BiDi.HeightProperty, 80d);
                button.SetValue(SubmitImage.RegularScaleProperty, 1d);
                button.SetValue(SubmitImage.PressedScaleProperty, 0.9);
                Place(button, 6, column, 1, columnSpan);
                return button;
            }

            var backgroundImage = new Image { Aspect = Aspect.Fill };
            backgroundImage.SetBinding(Image.SourceProperty, new Binding(".", source: Icon_PopupBackground));
            Place(backgroundImage, 0, 0, 9, 5);

            var headerImage = new Image { Aspect = Aspect.Fill };
            headerImage.SetBinding(Image.SourceProperty, new Binding(".", source: Icon_PopupHeader));
            Place(headerImage, 0, 0, 1, 5);

            TournamentFeesLbl = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.FromHex("#B9B9B9"),
                Text = Translate("TournamentFeesLbl"),
                FontSize = App.DefaultFontSize18
            };
            Place(TournamentFeesLbl, 0, 1, 1, 3);

            ImgClosePopup = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(5, 5, 5, 9)
            };
            ImgClosePopup.SetBinding(Image.SourceProperty, new Binding(".", source: Icon_PopupPageClose));
            ImgClosePopup.SetValue(BiDi.WidthProperty, 78d);
            ImgClosePopup.SetValue(BiDi.HeightProperty, 78d);
            AddTap(ImgClosePopup, OnBtnClosePopup);
            Place(ImgClosePopup, 0, 3, 1, 2);

            lblTbuyIn = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = Translate("lblBuyIn"),
                FontSize = App.DefaultFontSize12
            };
            Place(lblTbuyIn, 1, 2);

            lblTAvailable = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                Text = Translate("lblAvailable"),
                FontSize = App.DefaultFontSize12
            };
            Place(lblTAvailable, 1, 3);

            PopupBG = new Image
            {
                Source = "TourneyRegistrationBG",
                Aspect = Aspect.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Place(PopupBG, 2, 1, 4, 3);

            PayCashBtn1 = RadioImage("RadioBtn1", 1, 2, OnPayCash);
            PayCashBtn2 = RadioImage("RadioBtn2", 0, 2, OnPayCash);
            LblPayCash = OptionLabel("LblPayCash", 2, OnPayCash);
            ValueLabel(new Binding("BuyIn", converter: currencyConverter), 2, 2);
            ValueLabel(new Binding("PlayerChipDisplay", converter: currencyConverter, source: App.objMainUserViewModel), 2, 3);

            TourneyChipsBtn1 = RadioImage("RadioBtn1", 1, 3, OnPayTourneyChips);
            TourneyChipsBtn2 = RadioImage("RadioBtn2", 0, 3, OnPayTourneyChips);
            LblTournyChips = OptionLabel("LblTournyChips", 3, OnPayTourneyChips);
            ValueLabel(new Binding("TourneyChips"), 3, 2);
            ValueLabel(new Binding("PlayerTourneyChips", source: App.objMainUserViewModel), 3, 3);

            VIPPointsBtn1 = RadioImage("RadioBtn1", 1, 4, OnPayVIPPoints);
            VIPPointsBtn2 = RadioImage("RadioBtn2", 0, 4, OnPayVIPPoints);
            LblVIPPoints = OptionLabel("lblVIPPoints", 4, OnPayVIPPoints);
            ValueLabel(new Binding("VipPoints"), 4, 2);
            ValueLabel(new Binding("VIPChips", source: App.objMainUserViewModel), 4, 3);

            UseTicketsBtn1 = RadioImage("RadioBtn1", 1, 5, OnUseTickets);
            UseTicketsBtn2 = RadioImage("RadioBtn2", 0, 5, OnUseTickets);
            LblUseTickets = OptionLabel("LblUseTickets", 5, OnUseTickets);

            PicketBtn = new BoxView
            {
                IsVisible = false,
                WidthRequest = 200,
                HeightRequest = 28,
                BackgroundColor = Color.FromHex("#171717"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 15, 0)
            };
            AddTap(PicketBtn, OnTapSelectTicket);
            Place(PicketBtn, 5, 2, 1, 2);

            LblTicketName = new Label
            {
                FontSize = App.DefaultFontSize12,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(15, 2, 0, 0)
            };
            LblTicketName.SetDynamicResource(VisualElement.StyleProperty, "CommonLabelColor");
            LblTicketName.SetBinding(Label.TextProperty, new Binding("TicketName"));
            AddTap(LblTicketName, OnTapSelectTicket);
            Place(LblTicketName, 5, 2, 1, 2);

            IconSort = new Image
            {
                Source = "icon_sort",
                IsVisible = false,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(-15, 0, 15, 0)
            };
            IconSort.SetValue(BiDi.HeightProperty, 44d);
            IconSort.SetValue(BiDi.WidthProperty, 29d);
            AddTap(IconSort, OnTapSelectTicket);
            Place(IconSort, 5, 3);

            TicketPicker = new Picker
            {
                IsVisible = false,
                TextColor = Color.FromHex("#C1BFBF"),
                Title = "Choose Ticket",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 5, 0)
            };
            TicketPicker.SelectedIndexChanged += TicketPicker_SelectedIndexChanged;
            Place(TicketPicker, 3, 2, 3, 2);

            BtnDeposit = ActionButton("BtnBlank_3", "lblDeposit", 1, 1, LayoutOptions.Start);
            BtnDeposit.Completed += OnBtnDepositClick;

            BtnCancel = ActionButton("Btn_Blank6", "LblCancel", 1, 2, LayoutOptions.End);
            BtnCancel.Completed += OnBtnCancel;

            BtnOk = ActionButton("Btn_Blank6", "lblOK", 3, 1, LayoutOptions.End);
            BtnOk.Completed += OnOK;

            Bx_Note = new BoxView
            {
                WidthRequest = 127,
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BackgroundColor = Color.FromHex("#171717")
            };
            Place(Bx_Note, 7, 1, 1, 3);

            LblAvailableTicket = new Label
            {
                TextColor = Color.FromHex("#FFCE00"),
                FontSize = App.DefaultFontSize12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(5, 0, 5, 0)
            };
            LblAvailableTicket.SetBinding(Label.TextProperty, new Binding("RegisterTicketNote"));
            Place(LblAvailableTicket, 7, 1, 1, 3);

            outerGrid.Children.Add(contentGrid);
            ((System.Collections.Generic.ICollection<View>)mainLayout.Children).Add(outerGrid);
            Content = mainLayout;
        }
    }
}
