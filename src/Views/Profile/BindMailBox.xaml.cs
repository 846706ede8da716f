/*
 * Shows a popup for binding an email address, backed by its own LoginViewModel. The constructor
 * sets the starting state from the app-wide user's IsEmailVerified flag. It also routes the view
 * model's ShowHideRegistrationLoader event into ShowPageLoders, so the view model can switch the
 * send-OTP spinner by name. The send button hands the work to the view model, and the cancel and
 * close handlers pop the popup stack.
 */
using System;
using BriteNo.UtilityClasses;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BindMailBox : PopupPage
    {
        public bool IsPageOpen = false;
        /// <summary>
        /// Each page instance creates its own view model, so its state is not shared with other
        /// instances.
        /// </summary>
        LoginViewModel vm = new LoginViewModel();

        public event PopupCloseDelegate PopupClose;
        public BindMailBox()
        {
            // Assigned before InitializeComponent, so the XAML elements inherit vm as soon as they
            // are built.
            BindingContext = vm;
            InitializeComponent();
            if (!App.objMainUserViewModel.IsEmailVerified)
            {
                vm.IsEmailNotbind = true;
            }
            else
            {
                vm.IsEmailNotbind = false;
                // For an already verified email, only the layout changes: the back label spans two
                // columns.
                ShowPageLoders("EMAILVERIFIED", true);

            }

            // Subscribed after the call above, so the EMAILVERIFIED case is applied directly, not
            // through the event.
            vm.ShowHideRegistrationLoader += (LoaderName, IsShow) =>
            {
                ShowPageLoders(LoaderName, IsShow);
            };
        }

        private void CancelHandle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            ClosePopup();
        }

        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Any exception from the view model is logged and swallowed, and the popup stays
                // open.
                vm.OnVerifyAndBindMail();
            }
            catch (Exception ex) { ModCommon.TraceLog("Error BindMailBox Handle_TouchCompleted " + ex.Message.ToString() + ex.StackTrace); }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }
        public void ClosePopup()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error BindMailBox ClosePopup " + ex.Message.ToString() + ex.StackTrace); }
        }
        /// <summary>
        /// Only SENDEMAILOTP and EMAILVERIFIED have an effect. For SENDEMAILOTP with IsShow true,
        /// the spinner is shown and the send button pulses to 0.95 scale and back, 100 ms each way.
        /// </summary>
        public async void ShowPageLoders(string LoderName, bool IsShow)
        {
            try
            {
                if (LoderName == "SENDEMAILOTP")
                {
                    if (IsShow == true)
                    {
                        LoderEmailParentOTP.IsVisible = true;
                        PageEmailLoderOTP.IsRunning = true;
                        await Btn_SendEmailOTP.ScaleTo(.95, 100);
                        await Btn_SendEmailOTP.ScaleTo(1, 100);

                    }
                    else
                    {
                        LoderEmailParentOTP.IsVisible = false;
                        PageEmailLoderOTP.IsRunning = false;

                    }
                }
                else if (LoderName == "EMAILVERIFIED")
                {
                    Grid.SetColumnSpan(LblBack, 2);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Register-ShowPageLoders " + ex.Message.ToString());
            }
        }


        protected override bool OnBackButtonPressed()
        {
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Reset before PopupClose is raised, so handlers see the page as closed; Content is
            // cleared last.
            IsPageOpen = false;
            if (PopupClose != null)
            {
                PopupClose();
            }
            Content = null;

        }
    }
}
