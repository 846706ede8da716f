/*
 * Runs a registration screen whose controls bind to a LoginViewModel, which is set as
 * BindingContext before InitializeComponent so XAML bindings resolve against it. The view model
 * drives the page through two events: a success event closes the modal, and a loader event shows
 * or hides the register spinner. Page handlers toggle privacy-policy acceptance and password
 * visibility by swapping opacity between paired images, writing the acceptance flag back to the
 * view model. Each event handler logs exceptions through ModCommon.TraceLog instead of rethrowing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.Views.CommanPages;
using Rg.Plugins.Popup.Services;

namespace BriteNo.Views.IPhone
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IPhoneRegister : ContentPage
    {

        /// <summary>
        /// Single view model for the page; the constructor subscribes to its events and the
        /// handlers read and write its properties.
        /// </summary>
        LoginViewModel vm = new LoginViewModel();

        #region METHODES

        public IPhoneRegister()
        {
            // The flag starts false, and OnAcceptBtnClick keeps it in step with which checkbox
            // image is visible.
            vm.IsAcceptPrivacyPolicy = false;
            BindingContext = vm;
            InitializeComponent();

            vm.RegisterSuccess += () => OnRegisterSuccess();
            vm.ShowHideRegistrationLoader += (LoaderName, IsShow) => { ShowPageLoders(LoaderName, IsShow); };
        }

        /// <summary>
        /// Marshals the toast onto the main thread so it can be called from callbacks that may run
        /// off the UI thread.
        /// </summary>
        private void ShowToastMessage(string msg) => Device.BeginInvokeOnMainThread(() => { CustomToast.ShortMessage(msg); });

        void OnBtnClose(object sender, EventArgs args)
        {
            try
            {
                Navigation.PopModalAsync();

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneRegister-OnBtnClose " + ex.Message);
            }
        }

        public void OnAcceptBtnClick(object sender, EventArgs args)
        {
            try
            {
                // AcceptBtn1 visible means accepted. For example, a first tap with AcceptBtn1 at
                // opacity 0 shows it, hides AcceptBtn and sets the flag true, and a second tap
                // reverses all three.
                if (AcceptBtn1.Opacity == 0)
                {
                    AcceptBtn1.Opacity = 1;
                    AcceptBtn.Opacity = 0;
                    vm.IsAcceptPrivacyPolicy = true;
                }
                else
                {
                    AcceptBtn.Opacity = 1;
                    AcceptBtn1.Opacity = 0;
                    vm.IsAcceptPrivacyPolicy = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneRegister-OnAcceptBtnClick " + ex.Message);
            }
        }

        public void OnAcceptLableClick(object sender, EventArgs args)
        {
            try
            {
                // Shows the terms as a popup over this modal rather than navigating away from it.
                ProfileWebView popup = new ProfileWebView("TermsOfServices");
                PopupNavigation.Instance.PushAsync(popup);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneRegister-OnAcceptLableClick " + ex.Message);
            }
        }

        public void OnRegisterSuccess()
        {

            try
            {
                // Closes the modal without animation once the view model reports success.
                Navigation.PopModalAsync(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneRegister-OnRegisterSuccess " + ex.Message);
            }
        }

        void OnTapPass(object sender, EventArgs args)
        {
            try
            {

                // The length is read before IsPassword changes, so the cursor position below comes
                // from the text length rather than wherever the toggle leaves it.
                int CurrPlace = vm.RegPassword.Length;
                // EyeOn hidden means the text is currently shown, so this tap masks it again.
                if (EyeOn.Opacity == 0)
                {
                    EyeOn.Opacity = 1;
                    EyeOff.Opacity = 0;
                    txt_Password.IsPassword = true;
                }
                else
                {
                    EyeOn.Opacity = 0;
                    EyeOff.Opacity = 1;
                    txt_Password.IsPassword = false;
                }

                txt_Password.CursorPosition = CurrPlace + 1;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error IPhoneRegister-OnTapPass " + ex.Message);
            }
        }

        public async void ShowPageLoders(string LoderName, bool IsShow)
        {
            try
            {
                // Only the REGISTERCLICK loader name is handled; any other name leaves the page
                // unchanged.
                if (LoderName == "REGISTERCLICK")
                {
                    if (IsShow)
                    {
                        LoderRegisterParent.IsVisible = true;
                        PageRegisterLoder.IsRunning = true;
                        // Press animation: shrinks the button to 95% over 100 ms, then restores
                        // it, with each step awaited in turn.
                        await Btn_RegisterUser.ScaleTo(0.95, 100);
                        await Btn_RegisterUser.ScaleTo(1, 100);

                    }
                    else
                    {
                        LoderRegisterParent.IsVisible = false;
                        PageRegisterLoder.IsRunning = false;
                    }
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Register-ShowPageLoders " + ex.Message);
            }
        }
        #endregion



    }
}
