/*
 * A popup for changing the password whose controls bind to its own ProfilePageViewModel. The
 * submit tap runs that model's ChangePassword command. The model's PasswordChanged event, like the
 * cancel and close handlers, pops the top popup.
 */
using System;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    /// <summary>The settings' change of password: the old one, the new one twice, checked by the server.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Changepassword : PopupPage
    {
        public bool IsPageOpen = false;
        readonly ProfilePageViewModel vm = new ProfilePageViewModel();

        public Changepassword()
        {
            // The binding context is set before InitializeComponent, so the XAML bindings resolve
            // against vm as soon as they are created.
            BindingContext = vm;
            InitializeComponent();
            vm.PasswordChanged += ClosePopup;
        }

        void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            // The page does not close here; it closes only when the view model raises
            // PasswordChanged, which the constructor wired to ClosePopup.
            vm.ChangePassword.Execute(null);
        }

        void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }

        void ClosePopup()
        {
            try
            {
                // PopAsync removes whichever popup is on top, which is this page while it is the
                // latest shown; the count check keeps an empty stack from reaching it.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Changepassword-ClosePopup " + ex.Message); }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
