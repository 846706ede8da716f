/*
 * A Xamarin.Forms page that lets the user choose English or Hindi and applies the choice app-wide.
 * On appearing, it loads the stored language into the view model and highlights it. The language
 * buttons and reset only change the view model's pending choice. Either the confirm handler or the
 * touch-completed handler saves that choice to settings, sets the app culture, and then replaces
 * the main page with a new login page. Most handlers log exceptions and carry on.
 */
using BriteNo.UtilityClasses;
using BriteNo.Views.Lobby;
using BriteNo.Views.LOGIN;
using BriteNo.ViewModels.Profile;
using System;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguagePageIOS : ContentPage
    {
        private string callFrom;
        /// <summary>
        /// Cleared in OnDisappearing; nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen = false;
        ProfilePageViewModel vm = new ProfilePageViewModel();

        public LanguagePageIOS(string CallFrom)
        {
            callFrom = CallFrom;
            // Set before InitializeComponent so the XAML bindings created there resolve against
            // vm.
            BindingContext = vm;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The stored language overwrites any unsaved pick, so a choice that was never
                // saved is dropped when the page reappears.
                vm.SelectedLang = SettingsImplementationChanges.Lang;
                SetLangTab(vm.SelectedLang);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error General Settings-OnAppearing " + ex.Message);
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
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message);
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
                ModCommon.TraceLog("Error General Settings-OnDisableBtnClick " + ex.Message);
            }
        }

        /// <summary>
        /// Each language has two stacked buttons, and the selected language shows its "1" variant
        /// at opacity 1. For "en", EnglishBtn1 and HindiBtn are visible. Any value other than "en"
        /// or "hi" changes neither the buttons nor vm.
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
                ModCommon.TraceLog("Error Language Settings-SetLangTab " + ex.Message);
            }
        }

        public async void OnConfirm(object sender, EventArgs args)
        {
            try
            {
                OnSaveClick();
            }
            catch (Exception ex) { }
        }

        private void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                OnSaveClick();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-Handle_TouchCompleted " + ex.Message);
            }
        }

        public async void OnSaveClick()
        {
            try
            {
                SaveLanguageSetting();
                // Replacing MainPage discards the current navigation stack and builds fresh pages
                // after the culture is set. SaveLanguageSetting catches its own errors, so this
                // navigation still runs if saving fails.
                Application.Current.MainPage = new LoginPage(new MainTabPage());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnSaveClick " + ex.Message);
            }
        }

        public void SaveLanguageSetting()
        {
            try
            {
                SettingsImplementationChanges.Lang = vm.SelectedLang;
                // Only an empty value becomes "NO"; any existing value is left as it is.
                if (SettingsImplementationChanges.ShowLangPopup == "")
                {
                    SettingsImplementationChanges.ShowLangPopup = "NO";
                }
                // Changes done for the resx lang control at app level

                System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(vm.SelectedLang);

                // If the CultureInfo constructor throws for the name, Lang has already been saved
                // but this assignment is skipped.
                App.MultiLangCultureInfo = culture;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-SaveLanguageSetting " + ex.Message);
            }

        }

        public void OnResetButton(object sender, EventArgs args)
        {
            try
            {
                SetLangTab("en");
                // Reset only selects English and shows a toast; nothing is saved until the user
                // confirms.
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgLangSettingReset"));
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Language Settings-OnResetButton " + ex.Message);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

    }
}
