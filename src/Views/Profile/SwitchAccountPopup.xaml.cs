/*
 * Shows a confirmation popup whose question depends on the string passed to the constructor:
 * switching user, or logging out in Spanish or English. Answering yes sends a logout, unsubscribes
 * messages, closes the socket connection, then asks the platform service to close the whole app.
 * Answering no, or closing, pops the top popup off the stack. Leaving the page clears its content
 * and resets IsPageOpen.
 */
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using System;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchAccountPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        private string message = "";
        public bool IsPageOpen;

        public SwitchAccountPopup(object TempObj)
        {
            InitializeComponent();
            // The dynamic cast turns the argument into a string at runtime, so an argument that is
            // not a string throws here.
            message = (dynamic)TempObj;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Any other message leaves AlertMessage with the text set in the XAML.
            if (message == "SETTINGS")
            {
                this.AlertMessage.Text = "Do you really want to switch user?";
            }
            else if (message == "LOGOUT")
            {
                if (SettingsImplementationChanges.Lang == "es")
                {
                    this.AlertMessage.Text = "¿Realmente desea cerrar sesión?";
                }
                else
                {
                    this.AlertMessage.Text = "Do you really want to Logout?";
                }
            }
        }

        async void OnBtnYes(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Disabling yes keeps a second tap from starting a second logout while the first
                // is awaited.
                DisableButton(true);

                try
                {
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex)
                {
                    // Logout failures are only logged, so the app still closes below.
                    ModCommon.TraceLog(string.Format("ERROR SwitchAccountPopup OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    Models.ICloseApplication closer = DependencyService.Get<Models.ICloseApplication>();
                    if (closer != null)
                    {
                        closer.closeApplication();
                    }
                });

                // This runs as soon as the close request is queued, not after it finishes.
                DisableButton(false);

            }
            catch (Exception)
            {

            }
        }

        void OnBtnNo(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                //close popup
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {
            }
        }

        void OnBtnClosePopup(Object sender, EventArgs args)
        {
            try
            {
                //close popup
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {

                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {
            }
        }

        public void DisableButton(Boolean IsDisable)
        {
            if (IsDisable == true)
            {
                ImgYes.IsEnabled = false;
            }
            else
            {
                ImgYes.IsEnabled = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clearing Content lets the page's views be released once it is gone.
            Content = null;
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false means the page does not handle the back press itself.
            return false;
        }
    }
}
