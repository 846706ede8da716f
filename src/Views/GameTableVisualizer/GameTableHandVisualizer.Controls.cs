/*
 * Builds the table's card and seat views in code and adds them to MainGridLayout.
 * AddCommunityCards creates two rows of five CSTImageFrame cards, both set to the clear image,
 * plus five hidden small Image elements bound to "TableDealCard". AddPlayerControls builds a
 * single-cell grid that holds ten hidden seat controls. Every element is placed in column 0 and
 * spans rows 0 and 1, so they all share one area and are spread out only by DefaultX/DefaultY or
 * translation offsets. Both methods append children and reassign fields, so each call adds a fresh
 * set of views on top of any already in the grid.
 */
using Newtonsoft.Json;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamForms.Controls;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage
    {
        /// <summary>
        /// The five cards in each row get horizontal offsets from the card centre: card 3 at 0,
        /// cards 2 and 4 one step either side, and cards 1 and 5 two steps either side. One step is
        /// card width plus margin, 132.6 + 5 = 137.6 px, so two steps are 275.2 px. These pixel
        /// values go through App.ConvertWidthPixelsToDp before use, and negative values place a
        /// card to the left of centre.
        /// </summary>
        public void AddCommunityCards()
        {
            double handcardwidth = 132.6;
            double handcardheight = 182;
            double cardmargin = 5;

            // Scales the base offset of -120 by DisplayScaleY and rounds it to one decimal place.
            // For example, a scale of 1.5 gives -180.0. The hidden deal images below use the same
            // expression for their starting TranslationY, so they begin at this Y.
            defualtCardYLocation = Math.Round(App.DisplayScaleY * -120, 1);

            // The upper row sits above centre by 30 height pixels converted to dp and negated.
            // Card 5 is furthest right at +275.2 px before conversion.
            TableCard5 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 2) + (cardmargin * 2))), DefaultY = (App.ConvertHeightPixelsToDp(30)) * -1 };
            Grid.SetRow(TableCard5, 0);
            Grid.SetRowSpan(TableCard5, 2);
            Grid.SetColumn(TableCard5, 0);
            this.MainGridLayout.Children.Add(TableCard5);

            TableCard4 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 1) + (cardmargin * 1))), DefaultY = (App.ConvertHeightPixelsToDp(30)) * -1 };
            Grid.SetRow(TableCard4, 0);
            Grid.SetRowSpan(TableCard4, 2);
            Grid.SetColumn(TableCard4, 0);
            this.MainGridLayout.Children.Add(TableCard4);

            // The middle card has DefaultX 0, so it stays centred on the shared grid area.
            TableCard3 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = 0, DefaultY = App.ConvertHeightPixelsToDp(30) * -1 };
            Grid.SetRow(TableCard3, 0);
            Grid.SetRowSpan(TableCard3, 2);
            Grid.SetColumn(TableCard3, 0);
            this.MainGridLayout.Children.Add(TableCard3);

            TableCard2 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 1) + (cardmargin * 1))) * -1, DefaultY = (App.ConvertHeightPixelsToDp(30)) * -1 };
            Grid.SetRow(TableCard2, 0);
            Grid.SetRowSpan(TableCard2, 2);
            Grid.SetColumn(TableCard2, 0);
            this.MainGridLayout.Children.Add(TableCard2);

            // Card 1 mirrors card 5 at -275.2 px before conversion, the leftmost position.
            TableCard1 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 2) + (cardmargin * 2))) * -1, DefaultY = (App.ConvertHeightPixelsToDp(30)) * -1 };
            Grid.SetRow(TableCard1, 0);
            Grid.SetRowSpan(TableCard1, 2);
            Grid.SetColumn(TableCard1, 0);
            this.MainGridLayout.Children.Add(TableCard1);

            // Every upper-row frame starts showing the clear image, so the row looks empty until a
            // real card value is set.
            TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);

            // These small images start with Opacity 0 and TranslationX 0 at the same Y as
            // defualtCardYLocation. Their size is 30 by 42 scaled by DisplayScaleX and
            // DisplayScaleY and rounded to one decimal place. They are added after the ten frames
            // above, so they draw over those frames.
            TableCard01 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30F, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42F, 1), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1) };
            // Each of the five images binds Source to the same "TableDealCard" path on the page's
            // binding context, so all five show whatever single image that property holds.
            TableCard01.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            Grid.SetRow(TableCard01, 0);
            Grid.SetRowSpan(TableCard01, 2);
            Grid.SetColumn(TableCard01, 0);
            this.MainGridLayout.Children.Add(TableCard01);
            TableCard02 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30F, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42F, 1), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1) };
            TableCard02.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            Grid.SetRow(TableCard02, 0);
            Grid.SetRowSpan(TableCard02, 2);
            Grid.SetColumn(TableCard02, 0);
            this.MainGridLayout.Children.Add(TableCard02);
            TableCard03 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30F, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42F, 1), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1) };
            TableCard03.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            Grid.SetRow(TableCard03, 0);
            Grid.SetRowSpan(TableCard03, 2);
            Grid.SetColumn(TableCard03, 0);
            this.MainGridLayout.Children.Add(TableCard03);
            TableCard04 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30F, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42F, 1), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1) };
            TableCard04.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            Grid.SetRow(TableCard04, 0);
            Grid.SetRowSpan(TableCard04, 2);
            Grid.SetColumn(TableCard04, 0);
            this.MainGridLayout.Children.Add(TableCard04);
            TableCard05 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30F, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42F, 1), HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1) };
            TableCard05.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            Grid.SetRow(TableCard05, 0);
            Grid.SetRowSpan(TableCard05, 2);
            Grid.SetColumn(TableCard05, 0);
            this.MainGridLayout.Children.Add(TableCard05);

            // The second row reuses the upper row's X offsets, so its cards line up under the
            // upper row. Its Y offset is computed differently, as DisplayScaleY times 18 rounded
            // to one decimal place, which puts it below centre. For example, a scale of 1.5 gives
            // 27.0.
            TableRITCard5 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 2) + (cardmargin * 2))), DefaultY = Math.Round(App.DisplayScaleY * 18, 1) };
            Grid.SetRow(TableRITCard5, 0);
            Grid.SetRowSpan(TableRITCard5, 2);
            Grid.SetColumn(TableRITCard5, 0);
            this.MainGridLayout.Children.Add(TableRITCard5);

            TableRITCard4 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 1) + (cardmargin * 1))), DefaultY = Math.Round(App.DisplayScaleY * 18, 1) };
            Grid.SetRow(TableRITCard4, 0);
            Grid.SetRowSpan(TableRITCard4, 2);
            Grid.SetColumn(TableRITCard4, 0);
            this.MainGridLayout.Children.Add(TableRITCard4);

            // This is the centre card of the second row, with DefaultX 0 like TableCard3.
            TableRITCard3 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = 0, DefaultY = Math.Round(App.DisplayScaleY * 18, 1) };
            Grid.SetRow(TableRITCard3, 0);
            Grid.SetRowSpan(TableRITCard3, 2);
            Grid.SetColumn(TableRITCard3, 0);
            this.MainGridLayout.Children.Add(TableRITCard3);

            TableRITCard2 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 1) + (cardmargin * 1))) * -1, DefaultY = Math.Round(App.DisplayScaleY * 18, 1) };
            Grid.SetRow(TableRITCard2, 0);
            Grid.SetRowSpan(TableRITCard2, 2);
            Grid.SetColumn(TableRITCard2, 0);
            this.MainGridLayout.Children.Add(TableRITCard2);

            // This is the leftmost card of the second row, mirroring TableRITCard5 at two negative
            // steps.
            TableRITCard1 = new CSTImageFrame { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)((handcardwidth * 2) + (cardmargin * 2))) * -1, DefaultY = Math.Round(App.DisplayScaleY * 18, 1) };
            Grid.SetRow(TableRITCard1, 0);
            Grid.SetRowSpan(TableRITCard1, 2);
            Grid.SetColumn(TableRITCard1, 0);
            this.MainGridLayout.Children.Add(TableRITCard1);

            // The second-row frames also start on the clear image. Nothing in this method depends
            // on the order in which the five are cleared.
            TableRITCard1.SetCardValue(GameCardValues.CLEARIMAGE);
            TableRITCard2.SetCardValue(GameCardValues.CLEARIMAGE);
            TableRITCard3.SetCardValue(GameCardValues.CLEARIMAGE);
            TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
            TableRITCard5.SetCardValue(GameCardValues.CLEARIMAGE);
        }

        /// <summary>
        /// Creates ten seat controls and places all of them in one container grid, which then goes
        /// into MainGridLayout.
        /// </summary>
        public void AddPlayerControls()
        {
            // The container has a single star-sized row and column, so its only cell fills the
            // container. Every seat control therefore shares that one cell.
            playercontrolset = new Grid() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            playercontrolset.RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(100, GridUnitType.Star) });
            playercontrolset.ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });

            // Seats are numbered 1 to 10 through PlayerSeatPosition and all start in
            // PlayerState.HIDE. Each is centred with zero translation, so all ten sit on the same
            // spot until their translation or state is changed.
            Player1 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 1, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player2 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 2, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player3 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 3, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player4 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 4, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player5 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 5, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player6 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 6, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player7 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 7, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player8 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 8, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player9 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 9, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };
            Player10 = new CSTVisualizerPlayerControl { PlayerSeatPosition = 10, PlayerControlState = PlayerState.HIDE, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = 0 };

            // Add(view, 0, 0) puts each control in column 0, row 0 of the container. Later
            // children draw over earlier ones, so Player10 is on top where the controls overlap.
            playercontrolset.Children.Add(Player1, 0, 0);
            playercontrolset.Children.Add(Player2, 0, 0);
            playercontrolset.Children.Add(Player3, 0, 0);
            playercontrolset.Children.Add(Player4, 0, 0);
            playercontrolset.Children.Add(Player5, 0, 0);
            playercontrolset.Children.Add(Player6, 0, 0);
            playercontrolset.Children.Add(Player7, 0, 0);
            playercontrolset.Children.Add(Player8, 0, 0);
            playercontrolset.Children.Add(Player9, 0, 0);
            playercontrolset.Children.Add(Player10, 0, 0);

            // The container takes the same column 0 and rows 0 to 1 as the card views. Whether it
            // draws above or below the cards depends on whether this method runs before or after
            // AddCommunityCards, since both append to MainGridLayout.
            Grid.SetRow(playercontrolset, 0);
            Grid.SetRowSpan(playercontrolset, 2);
            Grid.SetColumn(playercontrolset, 0);
            this.MainGridLayout.Children.Add(playercontrolset);
        }
    }
}
