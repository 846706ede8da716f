/*
 * Shows a confirmation popup. Its Yes handler logs the user out, drops message subscriptions and
 * the socket connection, then asks a platform-registered service to close the application. Its
 * Cancel and close handlers dismiss the topmost popup instead.
 */
namespace BriteNo.Views.Profile {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using BriteNo.LanguageHelpers;
    using BriteNo.UtilityClasses;
    using BriteNo.Views.ActionButton;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmLanguageSetting : Rg.Plugins.Popup.Pages.PopupPage {
        
        public ConfirmLanguageSetting() {
            // The binding context is set before the XAML loads so that bindings in the markup
            // resolve against this page's own members.
            this.BindingContext = this;
            this.InitializeComponent();
        }
        
        // Action to be performed When Yes button is pressed
        private async void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) {
            try {
                // Yes stays disabled while the awaited logout runs, so a second tap cannot start
                // another logout.
                this.DisableButton(true);
                // Failures in logout or cleanup are only traced, so the application close below
                // still runs.
                try {
                    await App.objMainUserViewModel.SendLogout();
                    ModCommon.UnsubscribeMessage();
                    App.objMainUserViewModel.CloseSocketConnection();
                }
                catch (Exception ex) {
                    ModCommon.TraceLog(string.Format("ERROR ConfirmLanguageSetting OnBtnYes MESSAGE : {0} ,STACK TRACE : {1}", ex.Message, ex.StackTrace));
                }
                // Closing is queued onto the main thread. If no ICloseApplication implementation
                // is registered, nothing closes.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => {
                    global::BriteNo.Models.ICloseApplication closeApplicationService = Xamarin.Forms.DependencyService.Get<global::BriteNo.Models.ICloseApplication>();
                    if ((closeApplicationService != null)) {
                        closeApplicationService.closeApplication();
                    }
                });
                // The button is re-enabled as soon as the close is queued, which can be before the
                // close actually runs.
                this.DisableButton(false);
            }
            catch (Exception) {
            }
        }
        
        // Action to be performed When Cancel button is pressed
        private void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) {
            // The stack count is checked so that PopAsync is only called when a popup is open. The
            // pop is not awaited.
            if ((Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)) {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }
        
        // to close popup
        private void OnBtnClosePopup(object sender, System.EventArgs args) {
            // remove popup from stacl
            if ((Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)) {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }
        
        // to disable/ enable Yes button
        public void DisableButton(bool IsDisable) {
            if (IsDisable) {
                this.ImgYes.IsEnabled = false;
            }
            else {
                this.ImgYes.IsEnabled = true;
            }
        }
        
        protected override bool OnBackButtonPressed() {
            // Returning false tells Xamarin.Forms this page did not handle the back press.
            return false;
        }
    }
}
