/*
 * Shows a popup where four on/off settings are toggled and then saved to
 * SettingsImplementationChanges or dropped. Each setting is drawn as two stacked buttons: the one
 * whose name ends in 1 is visible (opacity 1) when the setting is on, and the other is visible
 * when it is off. OnAppearing loads the stored values into the view model vm and sets the button
 * pairs to match. The click handlers read the current opacity to decide which way to flip and
 * update vm. Only SaveGeneralSetting, called by Save and Reset, writes vm back to the stored
 * settings.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GeneralSettingPopupPage : PopupPage
    {
        public bool IsPageOpen = false;
        /// <summary>
        /// Holds the pending values between opening and saving; it lives as long as the page, and
        /// OnAppearing reloads it from storage each time the page is shown.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public GeneralSettingPopupPage()
        {
            // The binding context is set before InitializeComponent so XAML bindings resolve
            // against vm as soon as they are created.
            this.BindingContext = vm;
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                //Disable popup
                vm.IsDisablePopup = SettingsImplementationChanges.IsDisablePopup;
                // The same pattern repeats for each setting below: stored value into vm, then
                // exactly one button of the pair at opacity 1.
                if (vm.IsDisablePopup == true)
                {
                    DisableBtn1.Opacity = 1;
                    DisableBtn.Opacity = 0;
                }
                else
                {
                    DisableBtn1.Opacity = 0;
                    DisableBtn.Opacity = 1;
                }

                //Enable Sponsor
                vm.IsEnableSponsor = SettingsImplementationChanges.IsEnableSponsor;
                if (vm.IsEnableSponsor == true)
                {
                    EnableSponsorBtn1.Opacity = 1;
                    EnableSponsorBtn.Opacity = 0;
                }
                else
                {
                    EnableSponsorBtn1.Opacity = 0;
                    EnableSponsorBtn.Opacity = 1;
                }

                //Block Invite
                vm.IsBlockInvite = SettingsImplementationChanges.IsBlockInvite;
                if (vm.IsBlockInvite == true)
                {
                    BinvitationBtn1.Opacity = 1;
                    BinvitationBtn.Opacity = 0;
                }
                else
                {
                    BinvitationBtn1.Opacity = 0;
                    BinvitationBtn.Opacity = 1;
                }
                //ExitBtn
                vm.LangStatus = SettingsImplementationChanges.ShowLangPopup;
                // This setting is stored as the string "YES" or "NO" rather than a bool; any other
                // value, including null, shows as off.
                if (vm.LangStatus == "YES")
                {
                    ExitBtn1.Opacity = 1;
                    ExitBtn.Opacity = 0;
                }
                else
                {
                    ExitBtn1.Opacity = 0;
                    ExitBtn.Opacity = 1;
                }
            }
            catch (Exception Ex)
            {
                // Any exception is only logged, so pairs set before the failure keep their new
                // opacity and the rest keep their XAML defaults.
                ModCommon.TraceLog("Error General Settings-OnAppearing " + Ex.Message);
            }
        }
        //Disable Pop-up
        public void OnDisableBtnClick(object sender, EventArgs args)
        {
            try
            {
                // The visible button is the source of truth for the toggle; exact comparison with
                // 0 holds because this page only ever sets opacity to 0 or 1. For example, if
                // DisableBtn1 is at 0 the popup is currently shown as enabled, so the click turns
                // it on and sets IsDisablePopup to true.
                if (DisableBtn1.Opacity == 0)
                {
                    DisableBtn1.Opacity = 1;
                    DisableBtn.Opacity = 0;
                    vm.IsDisablePopup = true;
                }
                else
                {
                    DisableBtn.Opacity = 1;
                    DisableBtn1.Opacity = 0;
                    vm.IsDisablePopup = false;
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + Ex.Message);
            }
        }
        //Enable Sponsor Pop-up
        public void OnEnableSponsorBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Same flip as the disable-popup toggle, for the sponsor setting.
                if (EnableSponsorBtn1.Opacity == 0)
                {
                    EnableSponsorBtn1.Opacity = 1;
                    EnableSponsorBtn.Opacity = 0;
                    vm.IsEnableSponsor = true;
                }
                else
                {
                    EnableSponsorBtn.Opacity = 1;
                    EnableSponsorBtn1.Opacity = 0;
                    vm.IsEnableSponsor = false;
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-OnEnableSponsorBtnClick " + Ex.Message);
            }
        }
        //Block invitation Pop-up
        public void OnBinvitationBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Same flip, for blocking invitations.
                if (BinvitationBtn1.Opacity == 0)
                {
                    BinvitationBtn1.Opacity = 1;
                    BinvitationBtn.Opacity = 0;
                    vm.IsBlockInvite = true;
                }
                else
                {
                    BinvitationBtn.Opacity = 1;
                    BinvitationBtn1.Opacity = 0;
                    vm.IsBlockInvite = false;
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-OnBinvitationBtnClick " + Ex.Message);
            }
        }
        //Disable Exit btn
        private void OnExitBtnClick(object sender, EventArgs args)
        {
            try
            {
                // Same flip, but it writes the string values that ShowLangPopup stores.
                if (ExitBtn1.Opacity == 0)
                {
                    ExitBtn1.Opacity = 1;
                    ExitBtn.Opacity = 0;
                    vm.LangStatus = "YES";
                }
                else
                {
                    ExitBtn.Opacity = 1;
                    ExitBtn1.Opacity = 0;
                    vm.LangStatus = "NO";
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-OnExitBtnClick " + Ex.Message);
            }
        }
        //save function
        public void SaveGeneralSetting()
        {
            try
            {
                // Copies vm into the stored settings; until this runs, toggles affect only vm and
                // the buttons.
                SettingsImplementationChanges.IsEnableSponsor = vm.IsEnableSponsor;
                SettingsImplementationChanges.IsDisablePopup = vm.IsDisablePopup;
                SettingsImplementationChanges.IsBlockInvite = vm.IsBlockInvite;
                //Disable Pop Up Table
                SettingsImplementationChanges.IsPopTable = vm.IsPopTable;
                SettingsImplementationChanges.ShowLangPopup = vm.LangStatus;
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-SaveGeneralSetting " + Ex.Message);
            }
        }
        #region Save and Cancel
        /// <summary>
        /// Save
        /// </summary>
        private void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Saving comes before the toast and the close, so the settings are stored even if
                // closing fails.
                SaveGeneralSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgGenralSettingSave"));
                // The stack is checked first so PopAsync is never called when no popup is open;
                // the task is not awaited, so the handler returns before the popup is gone.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-Handle_TouchCompleted " + Ex.Message);
            }
        }
        /// <summary>
        /// Closes without saving; the vm changes are discarded because OnAppearing reloads vm from
        /// storage on the next show.
        /// </summary>
        private void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }
        /// <summary>
        /// Behaves like Cancel: closes the popup without saving.
        /// </summary>
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }
        /// <summary>
        ///ResetButton
        /// </summary>
        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                #region Disable Pop-up
                // Only settings that are currently on are switched off; ones already off are left
                // unchanged.
                if (DisableBtn1.Opacity == 1)
                {
                    DisableBtn1.Opacity = 0;
                    DisableBtn.Opacity = 1;
                    vm.IsDisablePopup = false;
                }
                #endregion
                #region Block invitation
                if (BinvitationBtn1.Opacity == 1)
                {
                    BinvitationBtn1.Opacity = 0;
                    BinvitationBtn.Opacity = 1;
                    vm.IsBlockInvite = false;
                }
                #endregion
                #region Enable Sponsor
                if (EnableSponsorBtn1.Opacity == 1)
                {
                    EnableSponsorBtn1.Opacity = 0;
                    EnableSponsorBtn.Opacity = 1;
                    vm.IsEnableSponsor = false;
                }
                #endregion
                #region ExitBtn
                if (ExitBtn1.Opacity == 1)
                {
                    ExitBtn1.Opacity = 0;
                    ExitBtn.Opacity = 1;
                    vm.LangStatus = "NO";
                }
                #endregion
                // Unlike Cancel, Reset saves straight away and leaves the popup open, so the
                // cleared values are stored even if the user then cancels.
                SaveGeneralSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgGenralSettingReset"));
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error General Settings-OnResetButton " + Ex.Message);
            }
        }
        #endregion
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The flag is cleared whenever the popup leaves the screen, whether through Save,
            // Cancel or close.
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled by this page, so the default back
            // handling applies.
            return false;
        }
    }
}
