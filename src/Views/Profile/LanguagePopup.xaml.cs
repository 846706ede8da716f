/*
 * Lets the user pick English or Hindi in a popup. The pending choice is kept in the bound view
 * model's SelectedLang until a save step writes it to SettingsImplementationChanges.Lang and
 * App.MultiLangCultureInfo. The constructor argument picks the mode. With "Settings", the popup
 * shows reset, back, save and a note, and saving pushes a ConfirmLanguageSetting popup over this
 * one. With any other value, it shows the background image and confirm button, and saving closes
 * the popup. The language buttons and reset only change the pending choice, never the stored
 * setting.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.ViewModels.Profile;
using BriteNo.UtilityClasses;
using BriteNo;
using BriteNo.LanguageHelpers;
using System.Globalization;


namespace BriteNo.Views.Profile
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class LanguagePopup : PopupPage
    {
        public bool IsPageOpen;
        /// <summary>
        /// Serves as the binding context and holds the pending choice that SaveLanguageSetting
        /// reads.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Compared with "Settings" in OnAppearing and OnSaveClick; any other value, null included,
        /// takes the first-start path in both.
        /// </summary>
        string callFrom;
        public LanguagePopup(string CallFrom)
        {
            callFrom = CallFrom;
            BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // Reloads the stored language each time the popup appears, so an unsaved pick from
                // an earlier showing is dropped.
                vm.SelectedLang = SettingsImplementationChanges.Lang;
                // A stored value other than "en" or "hi" leaves the buttons at their XAML
                // opacities and SelectedLang at that stored value.
                SetLangTab(vm.SelectedLang);

                if (callFrom == "Settings")
                {
                    this.IconReset.IsVisible = true;
                    this.ImgBackgroundImagePopup.IsVisible = false;
                    this.LblBack.IsVisible = true;
                    this.lblSaveButton.IsVisible = true;
                    this.LblLanguageNote.IsVisible = true;
                }
                else
                {
                    // The choice at the app's first start shows over the login background with its confirm button.
                    this.ImgBackgroundImagePopup.IsVisible = true;
                    this.btnConfirm.IsVisible = true;
                    this.lblConfirm.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnAppearing " + ex.Message.ToString());
            }
        }

        public void OnEnglishBtnClick(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("en");                
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message.ToString());
            }
        }

        public void OnHindiBtnClick(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("hi");               
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message.ToString());
            }
        }
       

        /// <summary>
        /// Each language has a pair of overlapping buttons, and opacity decides which one shows.
        /// For "hi", EnglishBtn becomes 1, EnglishBtn1 0, HindiBtn 0 and HindiBtn1 1, and
        /// SelectedLang becomes "hi". Any other string changes nothing.
        /// </summary>
        private void SetLangTab(string StrBtnName)
        {
            try
            {
                if (StrBtnName == "en")
                {
                    EnglishBtn.Opacity = 0;
                    EnglishBtn1.Opacity = 1;
                    HindiBtn.Opacity = 1;
                    HindiBtn1.Opacity = 0;
                    vm.SelectedLang = "en";        
                }
                else if (StrBtnName == "hi")
                {
                    EnglishBtn.Opacity = 1;
                    EnglishBtn1.Opacity = 0;
                    HindiBtn.Opacity = 0;
                    HindiBtn1.Opacity = 1;
                    vm.SelectedLang = "hi";                   
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SetLangTab " + ex.Message.ToString());
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // Pops only when at least one popup is on the stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnBtnClosePopup " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Closes the popup like OnBtnClosePopup, but it is raised by a touch effect and has no
        /// error logging.
        /// </summary>
        private void CancelHandle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {            
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
        }
        public async void OnConfirm(object sender, EventArgs args)
        {
            try
            {
                // Shrinks the button to 0.6 and then back to 0.7 scale over 100 ms each as press
                // feedback; saving starts only after both animations finish.
                await this.btnConfirm.ScaleTo(0.6, 100);
                await this.btnConfirm.ScaleTo(0.7, 100);

                OnSaveClick();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Save entry point for the Settings mode's save label, raised by a touch effect.
        /// </summary>
        private void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                OnSaveClick();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-Handle_TouchCompleted " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// The setting is written before any navigation, so the confirmation popup, or the screen
        /// under a closed popup, already sees the new language.
        /// </summary>
        public async void OnSaveClick()
        {
            try
            {
                SaveLanguageSetting();
                if (callFrom == "Settings")
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new ConfirmLanguageSetting(), true);
                }
                else
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnSaveClick " + ex.Message.ToString());
            }
        }
        public void SaveLanguageSetting()
        {
            try
            {
                SettingsImplementationChanges.Lang = vm.SelectedLang;
                // Only an empty ShowLangPopup is replaced with "NO"; any other stored value is
                // kept.
                if (SettingsImplementationChanges.ShowLangPopup == "")
                {
                    SettingsImplementationChanges.ShowLangPopup = "NO";
                }
                // Lang is already written before this line, so if building the culture throws, the
                // error is logged but the stored language stays changed.
                CultureInfo culture = new CultureInfo(vm.SelectedLang);
                App.MultiLangCultureInfo = culture;              
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SaveLanguageSetting " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Returning false leaves the hardware back button to its default handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        /// <summary>
        /// Reset only selects English and shows a toast; the stored setting changes only when the
        /// user saves.
        /// </summary>
        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("en");
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgLangSettingReset"));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnResetButton " + ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
