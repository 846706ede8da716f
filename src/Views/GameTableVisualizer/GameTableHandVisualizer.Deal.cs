/*
 * Builds ten identical card images and stacks them in one area of the page's main grid. DealCards
 * creates each Image, binds its source to the same TableDealCardImage property and places it at
 * row 0, spanning two rows, in column 0. It then adds the image to MainGridLayout and keeps a
 * reference in one of the fields numbered 1 to 10. Every image starts fully transparent and
 * untranslated, so none shows until its Opacity is raised or it is moved after this method
 * returns.
 */
using System;
using Xamarin.Forms;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        /// <summary>
        /// MainGridLayout must already exist, or the first Children.Add throws a
        /// NullReferenceException. Each call creates ten new images and repoints the fields at
        /// them. Images added by an earlier call stay among the grid's children.
        /// </summary>
        public void DealCards()
        {         
            // The 32 by 47 size is fixed here rather than taken from the grid. Centring both ways
            // keeps the card in the middle of the two-row area it spans. Opacity 0 hides the card,
            // but it still takes part in layout.
            DealCards1 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0,
            };

            // The path is resolved against the BindingContext the image inherits once it is added
            // to the grid. All ten images therefore show whatever that one property holds, and
            // they update together when it raises a change notification.
            DealCards1.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            // Row 0 with a span of 2, plus column 0, puts every card in the same area, so they
            // overlap exactly. With both translations at 0, each sits at that area's centre.
            Grid.SetRow(DealCards1, 0);
            Grid.SetRowSpan(DealCards1, 2);
            Grid.SetColumn(DealCards1, 0);
            // Adding the image to Children makes the grid lay it out and pass down its binding
            // context. Later children draw above earlier ones, so the stacking order follows the
            // order of these calls.
            MainGridLayout.Children.Add(DealCards1);



            // Same settings as DealCards1, and only the field that keeps the reference differs. A
            // change to size, binding or placement has to be repeated in all ten blocks to keep
            // the cards identical.
            DealCards2 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards2.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards2, 0);
            Grid.SetRowSpan(DealCards2, 2);
            Grid.SetColumn(DealCards2, 0);
            MainGridLayout.Children.Add(DealCards2);



            DealCards3 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards3.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards3, 0);
            Grid.SetRowSpan(DealCards3, 2);
            Grid.SetColumn(DealCards3, 0);
            // With three images added, this one sits above the first two and below the seven that
            // follow.
            MainGridLayout.Children.Add(DealCards3);



            DealCards4 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards4.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards4, 0);
            Grid.SetRowSpan(DealCards4, 2);
            Grid.SetColumn(DealCards4, 0);
            MainGridLayout.Children.Add(DealCards4);



            DealCards5 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards5.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards5, 0);
            Grid.SetRowSpan(DealCards5, 2);
            Grid.SetColumn(DealCards5, 0);
            // Fifth of ten, with the same source binding and the same cell as every other card.
            MainGridLayout.Children.Add(DealCards5);



            DealCards6 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards6.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards6, 0);
            Grid.SetRowSpan(DealCards6, 2);
            Grid.SetColumn(DealCards6, 0);
            MainGridLayout.Children.Add(DealCards6);



            DealCards7 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards7.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards7, 0);
            Grid.SetRowSpan(DealCards7, 2);
            Grid.SetColumn(DealCards7, 0);
            MainGridLayout.Children.Add(DealCards7);



            DealCards8 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards8.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards8, 0);
            Grid.SetRowSpan(DealCards8, 2);
            Grid.SetColumn(DealCards8, 0);
            // The eighth child added here, so only DealCards9 and DealCards10 draw above it.
            MainGridLayout.Children.Add(DealCards8);



            DealCards9 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards9.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards9, 0);
            Grid.SetRowSpan(DealCards9, 2);
            Grid.SetColumn(DealCards9, 0);
            MainGridLayout.Children.Add(DealCards9);



            // Tenth and last image. After this block the grid holds ten more children than before
            // the call, all in the same area.
            DealCards10 = new Xamarin.Forms.Image
            {
                HeightRequest = 47,
                WidthRequest = 32,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Opacity = 0,
                TranslationX = 0,
                TranslationY = 0
            };

            DealCards10.SetBinding(Image.SourceProperty, new Binding("TableDealCardImage"));
            Grid.SetRow(DealCards10, 0);
            Grid.SetRowSpan(DealCards10, 2);
            Grid.SetColumn(DealCards10, 0);
            // Added last, DealCards10 is drawn above the other nine as long as the grid's children
            // are not reordered.
            MainGridLayout.Children.Add(DealCards10);
        }
    }
}
