/*
 * Drives a profile screen. The constructor binds the page to a ProfilePageViewModel and subscribes
 * to three app-wide messages: one updates the shown nickname, one reloads profile values after
 * login, and one toggles the menu. The IsPlayMoneyUser flag picks which of two menu panels
 * (IPhoneMenuOption or MenuOption) is used, each shown and hidden together with FrameTourn. In
 * SetLoadValues the same flag chooses between a default avatar with hidden legal links and a
 * profile image fetch. Tap handlers push popups or a modal Career page, most of them guarded by
 * the shared IsClicked flag, and disposal releases one placeholder handle once.
 */
using Microsoft.Win32.SafeHandles;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using BriteNo.Views.Career;
using BriteNo.Views.CommanPages;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage, IDisposable
    {
        /// <summary>
        /// Single view model instance used both by XAML bindings and by the handlers below, which
        /// write its properties directly.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Wraps IntPtr.Zero with ownsHandle set to false, so disposing it never closes an OS
        /// handle; it is the only resource Dispose(bool) releases.
        /// </summary>
        SafeHandle handle = new SafeFileHandle(IntPtr.Zero, false);
        /// <summary>
        /// Set once Dispose(bool) has run, so later calls return at its first check.
        /// </summary>
        private bool disposed = false;
        #region Constructor
        /// <summary>
        /// Shared by several tap handlers: while one handler has it set, taps on the other guarded
        /// items are ignored as well.
        /// </summary>
        private bool IsClicked = false;
        public ProfilePage()
        {
            // BindingContext is assigned before InitializeComponent, so bindings declared in XAML
            // resolve against vm as soon as the controls are created.
            BindingContext = vm;
            InitializeComponent();
            // Replaces the displayed name with the nickname carried by the message; this overrides
            // the email that SetLoadValues writes into the same property.
            MessagingCenter.Subscribe<App, string>(Application.Current, "UpdatePlayerNickName", (sender, NickName) =>
            {
                vm.lblUserName = NickName;
            });
            // Profile values are filled only when this message arrives, not in the constructor or
            // OnAppearing.
            MessagingCenter.Subscribe<App>((App)Application.Current, "LoadValuesAfterLogin", (sender) =>
            {
                SetLoadValues();
            });

            // Delegates to Menuoption, so each message flips the menu's visibility rather than
            // forcing a fixed state.
            MessagingCenter.Subscribe<App>((App)Application.Current, "SetMenuOptionTabActive", (sender) =>
            {
                Menuoption();
            });
        }
        #endregion Constructor

        #region method to setActive all Menu bar



        /// <summary>
        /// override methode of OnAppearing() to hide the menu option when the page appears
        /// </summary>
        protected override void OnAppearing()
        {
            try
            {
                base.OnAppearing();
              
                // Passing false hides the active menu panel and FrameTourn whenever the page
                // appears, so a menu left open is closed on return.
                MenuOption_OnMenuClicked(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnAppearing " + ex.Message.ToString());
            }
        }

        #endregion method to setActive all Menu bar

        #region

        /// <summary>
        ///  event method to hide the menu option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnImageBGTap(object sender, EventArgs args)
        {
            try
            {
                // Tapping the background can only hide the menu, never show it; which panel is
                // checked depends on the user type.
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnImageBGTap " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Toggles the active panel. For example, if MenuOption is visible both it and FrameTourn
        /// are hidden; if it is hidden both are shown, so FrameTourn follows the panel's state
        /// rather than its own. Unlike the other handlers, exceptions here are swallowed without
        /// logging.
        /// </summary>
        public void Menuoption()
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IPhoneMenuOption.IsVisible)
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
                else
                {
                    if (MenuOption.IsVisible)
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                    else
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region OnAppearing OnLoading
        /// <summary>
        /// SetLoadValues method used to SetLoadValues of the page
        /// </summary>
        public async void SetLoadValues()
        {
            try
            {
                // The email serves as the displayed user name until an UpdatePlayerNickName
                // message replaces it.
                vm.lblUserName = App.objMainUserViewModel.UserEmail;
                vm.lblUserId = App.objMainUserViewModel.UserId.ToString();
                // Play-money users get the default avatar on both this page's view model and the
                // app-wide one. The privacy, terms and fair-gaming links are hidden, and the
                // return skips GetProfileImage.
                if (ModCommon.IsPlayMoneyUser)
                {
                    vm.ProfileImageSource = "DefaultAvatar25";
                    App.objMainUserViewModel.ProfileImageSource = "DefaultAvatar25";
                    ImgPrivacyPolicy.IsVisible = false; PrivacyPolicy.IsVisible = false;
                    ImgTermsofService.IsVisible = false;
                    lblTermsServ.IsVisible = false;
                    ImgFairGame.IsVisible = false;
                    lblFairGame.IsVisible = false;
                    return;
                }
                // Because the method is async void, the try block is what catches failures from
                // this awaited call; they are logged and not rethrown.
                await vm.GetProfileImage();

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-SetLoadValues " + ex.Message.ToString());
            }
        }
        #endregion

        #region OnSendOutContactClick
        /// <summary>
        /// OnSendOutContactClick event method used to navigate to ContactPopup Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnSendOutContactClick(object sender, EventArgs args)
        {
            try
            {
                // IsClicked is set before the await and cleared only after PushAsync completes, so
                // repeated taps during the push animation do not open a second popup.
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new ContactPopup(), true);
                    IsClicked = false;
                }
               
               
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnSendOutContactClick " + ex.Message.ToString());
            }
        }
        #endregion

        #region OnProfileSettingsClick
        /// <summary>
        /// OnProfileSettingsClick event method used to navigate to SettingPopup Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnProfileSettingsClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new SettingPopup(), true);
                    IsClicked = false;
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnProfileSettingsClick " + ex.Message.ToString());
            }
        }
        #endregion

        #region OnPlayerNameClick
        /// <summary>
        /// OnPlayerNameClick event method used to navigate to ChangeNicknamePopup Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private async void OnPlayerNameClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    await PopupNavigation.Instance.PushAsync(new ChangeNicknamePopup(), true);
                    IsClicked = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnPlayerNameClick " + ex.Message.ToString());
            }
        }
        #endregion

        #region OnStatClick
        /// <summary>
        /// OnStatClick event method used to navigate to Career Page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnStatClick(object sender, EventArgs args)
        {
            try
            {
                // Career is pushed only when the modal stack is empty or its top page is not
                // already Career. For example, with Career on top a second tap does nothing, while
                // with an empty stack the first check alone allows the push.
                if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(Career.Career))
                {
                    // The app-wide flag is set before the push, so the Career page sees it when it
                    // is created.
                    App.objMainUserViewModel.isBackBtnVisible = true;
                    // The push is not awaited, so the handler returns and the catch only sees
                    // exceptions thrown synchronously by the call.
                    Navigation.PushModalAsync(new Career.Career());
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnStatClick " + ex.Message.ToString());
            }
        }
        #endregion

        #region OnFairGamingClick
        /// <summary>
        /// OnFairGamingClick event method used to navigate to ProfileWebView page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnFairGamingClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    // ProfileWebView receives the key FairGaming; the push task is not awaited, so
                    // IsClicked is cleared as soon as the call returns.
                    PopupNavigation.Instance.PushAsync(new ProfileWebView("FairGaming"), true);
                    IsClicked = false;
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnFairGamingClick " + ex.Message.ToString());
            }
        }
        #endregion

        #region  OnPrivacyPolicyImgClick
        /// <summary>
        /// OnPrivacyPolicyImgClick event method used to navigate to ProfileWebView page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnPrivacyPolicyImgClick(object sender, EventArgs args)
        {
            try
            {
                string Type = "IOSPrivacyPolicy";
                if (ModCommon.IsPlayMoneyUser)
                    Type = "PrivacyPolicy";
                else
                    Type = "PrivacyPolicy";
                if (!IsClicked)
                {
                    IsClicked = true;

                    // The web view is opened with the key chosen into Type above, under the same
                    // IsClicked guard as the other links.
                    PopupNavigation.Instance.PushAsync(new ProfileWebView(Type), true);
                    IsClicked = false;
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnPrivacyPolicyImgClick " + ex.Message.ToString());
            }
        }
        #endregion

        #region OnTermsofServiceClick
        /// <summary>
        /// OnTermsofServiceClick event method used to navigate to ProfileWebView page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnTermsofServiceClick(object sender, EventArgs args)
        {
            try
            {
                if (!IsClicked)
                {
                    IsClicked = true;
                    // Same pattern as the other web view links, with the key TermsOfServices.
                    PopupNavigation.Instance.PushAsync(new ProfileWebView("TermsOfServices"), true);
                    IsClicked = false;
                }
                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-OnPrivacyPolicyImgClick " + ex.Message.ToString());
            }
        }
        #endregion

        /// <summary>
        /// uses to call nativa profile image upload screen.
        /// </summary>
        public async void OnNativeProfileImage(object sender, EventArgs args)
        {
            try
            {
                // Only non-play-money users can open the avatar popup, matching SetLoadValues,
                // which gives play-money users a fixed default avatar.
                if (!ModCommon.IsPlayMoneyUser)
                    await PopupNavigation.Instance.PushAsync(new SetPlayerAvatarPopup(), true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error EditClub-changeProfile " + ex.Message.ToString());
            }
        }

        

        /// <summary>
        /// Sets the menu state explicitly instead of toggling: true shows the active panel and
        /// FrameTourn, false hides both. OnAppearing is the caller here and passes false.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        IPhoneMenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;

                    }
                    else
                    {
                        IPhoneMenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
                else {
                    if (IsClick)
                    {
                        MenuOption.IsVisible = true;
                        FrameTourn.IsVisible = true;

                    }
                    else
                    {
                        MenuOption.IsVisible = false;
                        FrameTourn.IsVisible = false;
                    }
                }
               
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Profile-MenuOption_OnMenuClicked " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization after it
        /// completes.
        /// </summary>
        ~ProfilePage()
        {
            Dispose();
        }

        /// <summary>
        /// Releases the handle through Dispose(true), then removes the object from the finalization
        /// queue.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The managed handle is released only when disposing is true. disposed is set in either
        /// case, so later calls return at the first check.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
    }
}
