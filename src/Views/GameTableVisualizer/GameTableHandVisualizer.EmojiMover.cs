/*
 * Builds ten hidden 50 by 50 image views, binds each image's source to a numbered property on the
 * binding context, and stacks all ten in one shared area of the page's main grid. The fields
 * EmojiMover1 to EmojiMover10 hold the created views. All the images start hidden, so showing any
 * of them takes a separate change of IsVisible.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        #region UI Callbacks
        /// <summary>
        /// MainGridLayout must already be assigned before this runs, or the Children.Add calls
        /// throw. Each call creates ten new images and adds them, so a second call leaves the
        /// earlier ten in the grid while the fields point only at the new ones.
        /// </summary>
        public void EmojiMover()
        {
            // Each image requests 50 by 50 units and is centered in its area, so all ten share one
            // center point.
            EmojiMover1 = new Image() { IsVisible=false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover2 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover3 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover4 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover5 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover6 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover7 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover8 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover9 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            EmojiMover10 = new Image() { IsVisible = false, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, WidthRequest = 50, HeightRequest = 50 };
            // The bindings name no Source, so each path is resolved against the image's
            // BindingContext, which it inherits from the grid once it is added below. For example,
            // EmojiMover3 reads EmojiMoverSrc3.
            EmojiMover1.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc1"));
            EmojiMover2.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc2"));
            EmojiMover3.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc3"));
            EmojiMover4.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc4"));
            EmojiMover5.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc5"));
            EmojiMover6.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc6"));
            EmojiMover7.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc7"));
            EmojiMover8.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc8"));
            EmojiMover9.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc9"));
            EmojiMover10.SetBinding(Image.SourceProperty, new Binding("EmojiMoverSrc10"));

            // Row 0 with a span of two rows at column 0 gives every image the same area, so the
            // ten overlap exactly, centered over the first two rows of the first column.
            Grid.SetRow(EmojiMover1, 0);
            Grid.SetRowSpan(EmojiMover1, 2);
            Grid.SetColumn(EmojiMover1, 0);
            // Adding after the grid's existing children places the images later in the child
            // order, so the grid draws them above views added earlier in the same cells.
            MainGridLayout.Children.Add(EmojiMover1);
            Grid.SetRow(EmojiMover2, 0);
            Grid.SetRowSpan(EmojiMover2, 2);
            Grid.SetColumn(EmojiMover2, 0);
            MainGridLayout.Children.Add(EmojiMover2);
            Grid.SetRow(EmojiMover3, 0);
            Grid.SetRowSpan(EmojiMover3, 2);
            Grid.SetColumn(EmojiMover3, 0);
            MainGridLayout.Children.Add(EmojiMover3);
            Grid.SetRow(EmojiMover4, 0);
            Grid.SetRowSpan(EmojiMover4, 2);
            Grid.SetColumn(EmojiMover4, 0);
            MainGridLayout.Children.Add(EmojiMover4);
            Grid.SetRow(EmojiMover5, 0);
            Grid.SetRowSpan(EmojiMover5, 2);
            Grid.SetColumn(EmojiMover5, 0);
            MainGridLayout.Children.Add(EmojiMover5);
            Grid.SetRow(EmojiMover6, 0);
            Grid.SetRowSpan(EmojiMover6, 2);
            Grid.SetColumn(EmojiMover6, 0);
            MainGridLayout.Children.Add(EmojiMover6);
            Grid.SetRow(EmojiMover7, 0);
            Grid.SetRowSpan(EmojiMover7, 2);
            Grid.SetColumn(EmojiMover7, 0);
            MainGridLayout.Children.Add(EmojiMover7);
            Grid.SetRow(EmojiMover8, 0);
            Grid.SetRowSpan(EmojiMover8, 2);
            Grid.SetColumn(EmojiMover8, 0);
            MainGridLayout.Children.Add(EmojiMover8);
            Grid.SetRow(EmojiMover9, 0);
            Grid.SetRowSpan(EmojiMover9, 2);
            Grid.SetColumn(EmojiMover9, 0);
            MainGridLayout.Children.Add(EmojiMover9);
            // EmojiMover10 is added last, so when several images are visible at once it is drawn
            // above the other nine.
            Grid.SetRow(EmojiMover10, 0);
            Grid.SetRowSpan(EmojiMover10, 2);
            Grid.SetColumn(EmojiMover10, 0);
            MainGridLayout.Children.Add(EmojiMover10);
        }
        #endregion
    }
}
