/*
 * Builds the table's betting and action controls in code and adds them to the main grid, with the
 * bet bar in row 0 and three controls stacked in the same cell of row 1. Each control's events are
 * routed to this page's handlers. Only the action control starts visible, so which row-1 control
 * shows depends on later visibility changes. The tourney flag is passed to the action buttons and
 * the action control.
 */
using Xamarin.Forms;
using BriteNo.Views.GameTables.SubViews;

namespace BriteNo.Views.GameTables
{ 
    public partial class GameTable : ContentPage
    {
        #region bet

        public void AddActionButtons()
        {
            BetBar = new CSTGameTableBetBarControl
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = App.ConvertHeightPixelsToDp(741),
                TranslationY = App.ConvertHeightPixelsToDp(53) * -1,
                TranslationX = App.ConvertWidthPixelsToDp(20) * -1
            };

            // The keypad is shown only for these four game ids, compared as strings; any other id,
            // including null, hides it.
            if (objTable.GameID == "1" || objTable.GameID == "13" || objTable.GameID == "8" || objTable.GameID == "9")
            {
                BetBar.IsVisibleKeypad = true;
            }
            else
            {
                BetBar.IsVisibleKeypad = false;
            }
            // Each call attaches new handlers and adds new controls, so calling this method twice
            // leaves two sets in the grid.
            BetBar.OnBetbarValueChange += (obj1,obj2) => BetBar_OnBetbarValueChange(obj1, obj2);
            Grid.SetRow(BetBar, 0);
            Grid.SetColumn(BetBar, 0);
            MainGridLayout.Children.Add(BetBar);
            PlayerActionButton = new CSTActionButtons
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, App.ConvertHeightPixelsToDp(10))
            };
            PlayerActionButton.OnButtonClickEvent +=  (obj1,obj2) => OnButtonClickEvent(obj1, obj2);
            Grid.SetRow(PlayerActionButton, 1);
            Grid.SetColumn(PlayerActionButton, 0);
            MainGridLayout.Children.Add(PlayerActionButton);
            PlayerActionButton.SetIsTourney(IsTourney);
            // This button shares the same grid cell, and no click handler is attached to it here.
            PlayerPrePlayButton = new CSTPrePlayButton()
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(PlayerPrePlayButton, 1);
            Grid.SetColumn(PlayerPrePlayButton, 0);
            MainGridLayout.Children.Add(PlayerPrePlayButton);
            // This control has no IsVisible setting here, so it starts visible and covers that
            // cell until changed.
            ActionControl = new CSTActionControl
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = Device.RuntimePlatform == "Android" ? new Thickness(0, 0, 0, 0) : new Thickness(0, 0, 0, App.ConvertHeightPixelsToDp(10))
            };
            ActionControl.OnButtonClickEvent +=  (obj1,obj2) => ActionControl_OnButtonClickEvent(obj1, obj2);
            Grid.SetRow(ActionControl, 1);
            Grid.SetColumn(ActionControl, 0);
            MainGridLayout.Children.Add(ActionControl);
            ActionControl.IsTourney = IsTourney;
        }

        #endregion
    }
}
