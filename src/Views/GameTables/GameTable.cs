/*
 * Builds the table's shared card row inside MainGridLayout and stores the views in page fields.
 * Five CSTImageFrame slots are laid out symmetrically around the centre, then five hidden Image
 * views bound to TableDealCard, and a second frame row only when IsRITTable is true. Every view
 * goes into the same grid cell, so the DefaultX and DefaultY values are what set them apart.
 * MainGridLayout must already exist, and each call creates and adds a fresh set of views, so
 * calling it twice leaves duplicates in the grid.
 */
using System;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        public void AddCommunityCards()
        {
            // CARD_WIDTH and CARD_SPACING are pixel values that only feed ConvertWidthPixelsToDp
            // below. For example, 122.4*2+10*2 gives 264.8 pixels for the outer slots and 132.4
            // for the inner ones.
            double CARD_WIDTH = (double) 122.4;
            double CARD_HEIGHT = (double) 122.4/ App.DSF;
            double CARD_HEIGHT_IMAGE = (double) 182/ App.DSF;
            double CARD_SPACING = (double) 10;

            // SCALED_RATIO reduces to App.DisplayScaleX, so SCALED_HEIGHT equals
            // 182/DSF*DisplayScaleX. The 182:122.4 image proportion is therefore kept. With DSF 2
            // and DisplayScaleX 1, the frames request 61.2 by 91.
            double SCLAED_WIDTH = (double) CARD_HEIGHT * App.DisplayScaleX;
            double SCALED_RATIO = (double) SCLAED_WIDTH / CARD_HEIGHT;
            double SCALED_HEIGHT = (double) CARD_HEIGHT_IMAGE * SCALED_RATIO;
            
            // Uses the same formula as the TranslationY of the five deal images below, so this
            // field matches their start height. For example, DisplayScaleY 1.5 gives -180.
            defualtCardYLocation = Math.Round(App.DisplayScaleY * -120f, 1);
            
            // Slots are created from the rightmost (+264.8 px) to the leftmost (-264.8 px), with
            // TableCard3 at 0. Grid children added later draw above earlier ones in the same cell.
            // All five share a DefaultY of minus 30 converted pixels. Arguments 0,1,0,2 place the
            // view in column 0, spanning rows 0 and 1.
            TableCard5 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = SCALED_HEIGHT, WidthRequest = SCLAED_WIDTH, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*2+(CARD_SPACING*2))), DefaultY = (App.ConvertHeightPixelsToDp(30) * -1)};
            MainGridLayout.Children.Add(TableCard5, 0, 1, 0, 2);

            TableCard4 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = SCALED_HEIGHT, WidthRequest = SCLAED_WIDTH, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*1+(CARD_SPACING*1))), DefaultY = (App.ConvertHeightPixelsToDp(30) * -1)};
            MainGridLayout.Children.Add(TableCard4, 0, 1, 0, 2);

            TableCard3 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = SCALED_HEIGHT, WidthRequest = SCLAED_WIDTH, DefaultX = 0, DefaultY = (App.ConvertHeightPixelsToDp(30) * -1)};
            MainGridLayout.Children.Add(TableCard3, 0, 1, 0, 2);

            TableCard2 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = SCALED_HEIGHT, WidthRequest = SCLAED_WIDTH, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*1+(CARD_SPACING*1)))*-1, DefaultY = (App.ConvertHeightPixelsToDp(30) * -1)};
            MainGridLayout.Children.Add(TableCard2, 0, 1, 0, 2);

            TableCard1 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, HeightRequest = SCALED_HEIGHT, WidthRequest = SCLAED_WIDTH, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*2+(CARD_SPACING*2)))*-1, DefaultY = (App.ConvertHeightPixelsToDp(30) * -1)};
            MainGridLayout.Children.Add(TableCard1, 0, 1, 0, 2);
            
            // Each slot is given the CLEARIMAGE value only after all five frames are in the grid.
            TableCard5.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard4.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard3.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard2.SetCardValue(GameCardValues.CLEARIMAGE);
            TableCard1.SetCardValue(GameCardValues.CLEARIMAGE);

            // The five deal images start fully transparent at X 0 and the same Y as
            // defualtCardYLocation. They are added after the frames, so they draw above them.
            // Their 30 by 42 size is scaled on each axis and rounded to one decimal.
            TableCard01 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42, 1), HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY =  Math.Round(App.DisplayScaleY * -120, 1)};
            // The path is resolved against the BindingContext the image inherits, and all five
            // images bind to the same TableDealCard property, so they always show the same source.
            TableCard01.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            MainGridLayout.Children.Add(TableCard01, 0, 1, 0, 2);
            
            TableCard02 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42, 1), HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1)};
            TableCard02.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            MainGridLayout.Children.Add(TableCard02, 0, 1, 0, 2);
            
            TableCard03 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42, 1), HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1)};
            TableCard03.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            MainGridLayout.Children.Add(TableCard03, 0, 1, 0, 2);
            
            TableCard04 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42, 1), HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1)};
            TableCard04.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            MainGridLayout.Children.Add(TableCard04, 0, 1, 0, 2);
            
            TableCard05 = new Image { Opacity = 0, WidthRequest = Math.Round(App.DisplayScaleX * 30, 1), HeightRequest = Math.Round(App.DisplayScaleY * 42, 1), HorizontalOptions = LayoutOptions.Center, 
                VerticalOptions = LayoutOptions.Center, TranslationX = 0, TranslationY = Math.Round(App.DisplayScaleY * -120, 1)};
            TableCard05.SetBinding(Image.SourceProperty, new Binding("TableDealCard"));
            MainGridLayout.Children.Add(TableCard05, 0, 1, 0, 2);

            // When IsRITTable is false, none of the TableRITCard fields are assigned here.
            if (IsRITTable)
            {
                // This row reuses the same horizontal offsets as the main row but gets no
                // HeightRequest or WidthRequest. Its DefaultY is positive (DisplayScaleY*18),
                // while the main row uses a negative offset.
                TableRITCard5 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*2+(CARD_SPACING*2))), DefaultY = Math.Round(App.DisplayScaleY * 18, 1)};
                MainGridLayout.Children.Add(TableRITCard5, 0, 1, 0, 2);

                TableRITCard4 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*1+(CARD_SPACING*1))), DefaultY =  Math.Round(App.DisplayScaleY * 18, 1)};
                MainGridLayout.Children.Add(TableRITCard4, 0, 1, 0, 2);

                TableRITCard3 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = 0, DefaultY =  Math.Round(App.DisplayScaleY * 18, 1)};
                MainGridLayout.Children.Add(TableRITCard3, 0, 1, 0, 2);

                TableRITCard2 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*1+(CARD_SPACING*1)))*-1, DefaultY =  Math.Round(App.DisplayScaleY * 18, 1)};
                MainGridLayout.Children.Add(TableRITCard2, 0, 1, 0, 2);

                TableRITCard1 = new CSTImageFrame{HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultX = App.ConvertWidthPixelsToDp((float)(CARD_WIDTH*2+(CARD_SPACING*2)))*-1, DefaultY =  Math.Round(App.DisplayScaleY * 18, 1)};
                MainGridLayout.Children.Add(TableRITCard1, 0, 1, 0, 2);

                // Unlike the main row, these are set from TableRITCard1 up to TableRITCard5.
                TableRITCard1.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard2.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard3.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard4.SetCardValue(GameCardValues.CLEARIMAGE);
                TableRITCard5.SetCardValue(GameCardValues.CLEARIMAGE);
            }
        }
    }
}
