/*
 * Shows the daily login rewards over the home screen. Each time it appears, it fetches the list
 * from the view model and adds one row per day, marking the row whose day equals the consecutive
 * login count. Collect saves the chips, sets IsFreeChipsTaken and closes; the close icon and the
 * back button set IsFreeChipPopupClosed instead and close. Both paths remove the popup only while
 * it is on the stack.
 */
using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.DailyRewards;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.Home
{
    /// <summary>
    /// The daily login rewards over the home screen after log-in: each day's chips, the current day's chip marked
    /// (NativeImage.IsCurrentDay). Collect credits the current day's chips; closing leaves them.
    /// </summary>
    public class DailyRewardsPopup : PopupPage
    {
        readonly DailyRewardsViewModel vm = new DailyRewardsViewModel();
        readonly StackLayout DaysList = new StackLayout();

        public DailyRewardsPopup()
        {
            // Only the close icon, Collect or the back button can dismiss the popup.
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Image ImgClosePopup = new Image { StyleId = "ImgClosePopup", Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 32, HeightRequest = 32, HorizontalOptions = LayoutOptions.End };
            TapGestureRecognizer tapClose = new TapGestureRecognizer();
            tapClose.Tapped += (sender, e) => OnClose();
            ImgClosePopup.GestureRecognizers.Add(tapClose);
            Button BtnCollect = new Button { StyleId = "BtnCollect", Text = App.translateExtension.TranslateTextValue("lblCollect") };
            BtnCollect.Clicked += OnBtnCollect;
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    ImgClosePopup,
                    new Label { StyleId = "lblHeader", Text = App.translateExtension.TranslateTextValue("lblDailyRewards"), Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    DaysList,
                    BtnCollect
                }
            };
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Rows are appended to DaysList in the order returned; an error in the fetch or a
                // null list is logged, and the popup keeps what it already shows.
                DailyLoginRewards ObjRewards = await vm.ShowDailyRewardsList();
                foreach (DailyLoginRewardsDay ObjDay in ObjRewards.ObjRewardsList)
                {
                    // Days are compared as strings, e.g. ConsecutiveLoginDay 3 matches Day "3",
                    // and that row gets the current-day image and style id.
                    bool IsCurrentDay = ObjDay.Day == vm.ConsecutiveLoginDay.ToString();
                    DaysList.Children.Add(new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            new NativeImage { StyleId = IsCurrentDay ? "ImgCurrentDay" : "ImgDay", Source = ObjDay.ChipImage, IsCurrentDay = IsCurrentDay, WidthRequest = 60, HeightRequest = 60 },
                            new Label { Text = App.translateExtension.TranslateTextValue("lblDay") + " " + ObjDay.Day, Style = (Style)Application.Current.Resources["CommonLabelColor"] },
                            new Label { Text = ObjDay.Chips, Style = (Style)Application.Current.Resources["CommonLabelColor"] }
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error DailyRewardsPopup-OnAppearing " + ex.Message);
            }
        }

        async void OnBtnCollect(object sender, EventArgs args)
        {
            try
            {
                // The chips are saved first; if saving throws, the flag stays unset and the popup
                // stays open.
                await vm.SaveDailyLoginChips();
                App.objMainUserViewModel.IsFreeChipsTaken = true;
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error DailyRewardsPopup-OnBtnCollect " + ex.Message);
            }
        }

        void OnClose()
        {
            // Records only that the popup was dismissed; the chips stay uncollected.
            App.objMainUserViewModel.IsFreeChipPopupClosed = true;
            ClosePopup();
        }

        void ClosePopup()
        {
            // The stack check turns a second close into a no-op once the popup is gone.
            if (PopupNavigation.Instance.PopupStack.Contains(this))
            {
                PopupNavigation.Instance.RemovePageAsync(this);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            OnClose();
            // Returning true consumes the back press so it does not also navigate back.
            return true;
        }
    }
}
