/*
 * Builds overlay controls on the table's main grid: ten hidden emoji images, each with its source
 * bound to its own EmojiMoverSrc property, and the pre/post-flop action button panel. The panel's
 * bet events are routed to this table's handlers, and the bet-amount ones end in BetBar. Every
 * control goes in row 0, spanning two rows, in column 0 of MainGridLayout, so they all overlay the
 * same area. MainGridLayout must exist before either builder runs, and BetBar must exist before
 * the panel raises a bet-amount event.
 */
using System;
using Rg.Plugins.Popup.Extensions;
using System.Runtime.CompilerServices;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using BriteNo.Views.GameTables.SubViews;
namespace BriteNo.Views.GameTables
{
    public partial class GameTable
    {
        /// <summary>
        /// Makes ten identical 50x50 images that differ only in their binding path. Each call
        /// creates new images, assigns them to the fields and adds them to the grid. A second call
        /// therefore leaves the earlier ten in the grid, and the fields then refer only to the
        /// newest set.
        /// </summary>
        public void EmojiMover()
        {
            #region EmojiMover1
            // The image starts hidden, so nothing shows until other code sets IsVisible. Centered
            // options inside the two-row span place it in the middle of that area.
            EmojiMover1 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            // The path is a string resolved against the BindingContext at runtime, so the image
            // follows EmojiMoverSrc1 whenever it raises a change notification. A misspelled path
            // would bind to nothing and show no image.
            EmojiMover1.SetBinding(Image.SourceProperty, "EmojiMoverSrc1");
            Grid.SetRow(EmojiMover1, 0);
            Grid.SetRowSpan(EmojiMover1, 2);
            Grid.SetColumn(EmojiMover1, 0);
            // Children added later draw above earlier ones, so each emoji image sits over controls
            // that were already in these cells.
            MainGridLayout.Children.Add(EmojiMover1);
            #endregion

            #region EmojiMover2
            EmojiMover2 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover2.SetBinding(Image.SourceProperty, "EmojiMoverSrc2");
            Grid.SetRow(EmojiMover2, 0);
            Grid.SetRowSpan(EmojiMover2, 2);
            Grid.SetColumn(EmojiMover2, 0);
            MainGridLayout.Children.Add(EmojiMover2);
            #endregion

            #region EmojiMover3
            EmojiMover3 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover3.SetBinding(Image.SourceProperty, "EmojiMoverSrc3");
            Grid.SetRow(EmojiMover3, 0);
            Grid.SetRowSpan(EmojiMover3, 2);
            Grid.SetColumn(EmojiMover3, 0);
            MainGridLayout.Children.Add(EmojiMover3);
            #endregion

            #region EmojiMover4
            EmojiMover4 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover4.SetBinding(Image.SourceProperty, "EmojiMoverSrc4");
            Grid.SetRow(EmojiMover4, 0);
            Grid.SetRowSpan(EmojiMover4, 2);
            Grid.SetColumn(EmojiMover4, 0);
            MainGridLayout.Children.Add(EmojiMover4);
            #endregion

            #region EmojiMover5
            EmojiMover5 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover5.SetBinding(Image.SourceProperty, "EmojiMoverSrc5");
            Grid.SetRow(EmojiMover5, 0);
            Grid.SetRowSpan(EmojiMover5, 2);
            Grid.SetColumn(EmojiMover5, 0);
            MainGridLayout.Children.Add(EmojiMover5);
            #endregion

            #region EmojiMover6
            EmojiMover6 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover6.SetBinding(Image.SourceProperty, "EmojiMoverSrc6");
            Grid.SetRow(EmojiMover6, 0);
            Grid.SetRowSpan(EmojiMover6, 2);
            Grid.SetColumn(EmojiMover6, 0);
            MainGridLayout.Children.Add(EmojiMover6);
            #endregion

            #region EmojiMover7
            EmojiMover7 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover7.SetBinding(Image.SourceProperty, "EmojiMoverSrc7");
            Grid.SetRow(EmojiMover7, 0);
            Grid.SetRowSpan(EmojiMover7, 2);
            Grid.SetColumn(EmojiMover7, 0);
            MainGridLayout.Children.Add(EmojiMover7);
            #endregion

            #region EmojiMover8
            EmojiMover8 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover8.SetBinding(Image.SourceProperty, "EmojiMoverSrc8");
            Grid.SetRow(EmojiMover8, 0);
            Grid.SetRowSpan(EmojiMover8, 2);
            Grid.SetColumn(EmojiMover8, 0);
            MainGridLayout.Children.Add(EmojiMover8);
            #endregion
            #region EmojiMover9
            EmojiMover9 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover9.SetBinding(Image.SourceProperty, "EmojiMoverSrc9");
            Grid.SetRow(EmojiMover9, 0);
            Grid.SetRowSpan(EmojiMover9, 2);
            Grid.SetColumn(EmojiMover9, 0);
            MainGridLayout.Children.Add(EmojiMover9);
            #endregion

            #region EmojiMover10
            EmojiMover10 = new Image
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 50,
                HeightRequest = 50
            };
            EmojiMover10.SetBinding(Image.SourceProperty, "EmojiMoverSrc10");
            Grid.SetRow(EmojiMover10, 0);
            Grid.SetRowSpan(EmojiMover10, 2);
            Grid.SetColumn(EmojiMover10, 0);
            MainGridLayout.Children.Add(EmojiMover10);
            #endregion
        }

        /// <summary>
        /// Creates the action button panel, hooks its three events and adds it to the grid. Any
        /// exception is caught and only its message is logged through ModCommon.TraceLog. The
        /// method then returns normally, and the panel may be unhooked, not added or missing.
        /// </summary>
        public void AddPREPOSTActionButtons()
        {
            try
            {
                // The panel is hidden at first and pinned to the bottom of the two-row span. On
                // Android the margin is zero. On other platforms it gets a bottom margin of 38
                // pixels, converted to layout units by App.ConvertHeightPixelsToDp, which lifts it
                // above the bottom edge.
                PlayerPREPOSTActionButton = new CSTPreAndPostFlopActionButtons
                {
                    IsVisible = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.End,
                    Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, App.ConvertHeightPixelsToDp(38))
                };
                // Each lambda passes both event arguments unchanged to this table's methods. The
                // panel's handlers keep a reference to this table for as long as the subscriptions
                // stay.
                PlayerPREPOSTActionButton.OnButtonClickEventNew += (obj1, obj2) => { OnButtonClickEventNew(obj1, obj2); };
                PlayerPREPOSTActionButton.OnCalculateBetAmount += (obj1, obj2) => { OnCalculateBetAmount(obj1, obj2); };
                PlayerPREPOSTActionButton.OnCalculateBetAmountForAllIn += (obj1, obj2) => { CalculateBetAmountForAllIn(obj1, obj2); };
                Grid.SetRow(PlayerPREPOSTActionButton, 0);
                Grid.SetRowSpan(PlayerPREPOSTActionButton, 2);
                Grid.SetColumn(PlayerPREPOSTActionButton, 0);
                MainGridLayout.Children.Add(PlayerPREPOSTActionButton);
                // The tourney flag is copied once, after the panel is in the grid. This code does
                // not pass on later changes to IsTourney, so the panel keeps the value it had at
                // this call.
                PlayerPREPOSTActionButton.SetIsTourney(IsTourney);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("GameTable AddPREPOSTActionButtons : " + ex.Message);
            }
        }

        /// <summary>
        /// Forwards the panel's action type and value unchanged to BetBar, which works out the bet.
        /// This table does nothing further with the result.
        /// </summary>
        public void OnCalculateBetAmount(string ActionType, double Actionvalue)
        {
            BetBar.CalculateBetAmount(ActionType, Actionvalue);
        }
        /// <summary>
        /// Same forwarding as the general bet case, but to BetBar's all-in calculation. It is
        /// reached through the panel's all-in event hooked in AddPREPOSTActionButtons.
        /// </summary>
        public void CalculateBetAmountForAllIn(string ActionType, double Actionvalue)
        {
            BetBar.CalculateBetAmountForAllIn(ActionType, Actionvalue);
        }
    }
}
