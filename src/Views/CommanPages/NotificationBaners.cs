/*
 * Fetches banner data each time the popup appears and fills its title, image and message. If no
 * banner comes back, the popup closes itself at once. The close icon, the back button and the
 * empty-data path all go through ClosePopup. ClosePopup removes the page from the popup stack and
 * then raises PopupClose, so subscribers learn about every close the same way.
 */
using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.CommanPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>
    /// The notification banner of the player's skin (API GetNotificationBanner), over the home screen
    /// after login and from the bell. PopupClose tells the lobby that the player has closed it.
    /// </summary>
    public class NotificationBaners : PopupPage
    {
        /// <summary>
        /// Raised only from ClosePopup, and only when this page was still on the popup stack.
        /// </summary>
        public event Action PopupClose;

        /// <summary>
        /// Each popup owns its own view model instance, which supplies the banner data.
        /// </summary>
        readonly CommonPagesViewModel vm = new CommonPagesViewModel();
        /// <summary>
        /// These are fields rather than constructor locals because OnAppearing fills them after the
        /// data arrives.
        /// </summary>
        readonly Label lblTitle, lblMessage;
        readonly Image ImgBanner;

        public NotificationBaners()
        {
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromHex("#9907080A");
            Image ImgClosePopup = new Image { StyleId = "ImgClosePopup", Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 32, HeightRequest = 32, HorizontalOptions = LayoutOptions.End };
            TapGestureRecognizer tapClose = new TapGestureRecognizer();
            tapClose.Tapped += (sender, e) => ClosePopup();
            ImgClosePopup.GestureRecognizers.Add(tapClose);
            lblTitle = new Label { StyleId = "lblTitle", Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center };
            ImgBanner = new Image { StyleId = "ImgBanner", Aspect = Aspect.AspectFit };
            lblMessage = new Label { StyleId = "lblMessage", Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalTextAlignment = TextAlignment.Center };
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children = { ImgClosePopup, lblTitle, ImgBanner, lblMessage }
            };
        }

        /// <summary>
        /// The method is async void, so the try block is what keeps a failed fetch from escaping;
        /// such failures are only logged.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The data is fetched on every appearance, so a reopened popup shows fresh data.
                NotificationBanner ObjBanner = await vm.BannerData();
                // A null result closes the popup and raises PopupClose, exactly as if the player
                // had closed it.
                if (ObjBanner == null)
                {
                    ClosePopup();
                    return;
                }
                lblTitle.Text = ObjBanner.Title;
                lblMessage.Text = ObjBanner.Message;
                ImgBanner.Source = ObjBanner.BannerImage;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NotificationBaners-OnAppearing " + ex.Message);
            }
        }

        void ClosePopup()
        {
            try
            {
                // Both a tap and the null-data path can reach here; the membership check skips
                // removal and the event once the page has left the stack.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this);
                    // The event fires right after removal is requested, without waiting for the
                    // removal to finish.
                    PopupClose?.Invoke();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error NotificationBaners-ClosePopup " + ex.Message);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Back follows the same path as the close icon; returning true stops further back
            // handling.
            ClosePopup();
            return true;
        }
    }
}
