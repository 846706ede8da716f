/*
 * Shows a popup for editing chat display settings: dealer, player and winning-text colours, a chat
 * font size and an emoticon switch. The settings are held in a ProfilePageViewModel that serves as
 * the binding context, and each OnAppearing reloads them from SettingsImplementationChanges. Four
 * slides (three colour pickers and a font size slide) are shown at most one at a time, since each
 * toggle handler hides the other three when it opens its own. A colour chosen on a picker slide
 * arrives through that slide's event, is stored in the view model and closes the slide. Edits
 * reach SettingsImplementationChanges only through SaveChatSetting, which the confirm and reset
 * handlers call; the cancel and close handlers just pop the popup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Animations;
using BriteNo.ViewModels;
using Rg.Plugins.Popup.Services;
using BriteNo.ViewModels.Profile;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatSettingPopup : PopupPage
    {

        /// <summary>
        /// OnDisappearing clears this flag, but nothing in this class sets it to true.
        /// </summary>
        public bool IsPageOpen;
        /// <summary>
        /// Working copy of the settings for this page instance; the XAML bindings and every handler
        /// below read and write it.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public ChatSettingPopup()
        {
            // Assigned before InitializeComponent, so the elements built from XAML inherit vm as
            // their context when they are created.
            this.BindingContext = vm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading on every appearance discards unsaved edits left in vm from an earlier
            // showing of the same instance.
            vm.SelectedDealerColor = SettingsImplementationChanges.DColor;
            vm.SelectedPlayerColor = SettingsImplementationChanges.PColor;
            vm.SelectedWinningTextColor = SettingsImplementationChanges.WColor;
            vm.SelectedFontColor = SettingsImplementationChanges.FColor;
            vm.ChatFontSizeText = SettingsImplementationChanges.ChatFontSizeText;
            vm.DisableEmo= SettingsImplementationChanges.DisableEmoticons;
            // Every slide starts hidden, whatever state it was left in when the popup last closed.
            ColorPickerSlide1.IsVisible = false;
            ColorPickerSlide2.IsVisible = false;
            ColorPickerSlide3.IsVisible = false;
            FontSizeSLide.IsVisible = false;
            try
            {
                // Check and Uncheck show the emoticon state by opacity, with exactly one of them
                // at 1; OnDisableEmo and ResetSetting keep this pairing in step with
                // vm.DisableEmo.
                if (vm.DisableEmo)
                {
                    Check.Opacity = 1;
                    Uncheck.Opacity = 0;
                }
                else
                {
                    Check.Opacity = 0;
                    Uncheck.Opacity = 1;
                }
                // Passes the stored size label, such as "Medium", to the font size slide.
                FontSizeSLide.FontSizeViewLoad(vm.ChatFontSizeText);
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnAppearing " + xe.Message.ToString());
            }
        }

        /// <summary>
        /// Toggles the dealer colour slide: a tap on an open slide closes it, and otherwise it
        /// opens and the other three slides close. The next three handlers follow the same pattern
        /// for their own slides.
        /// </summary>
        void OnDealerChatPicker(object sender, EventArgs args)
        {
            try
            {
                if (ColorPickerSlide1.IsVisible)
                {
                    ColorPickerSlide1.IsVisible = false;
                }
                else
                {
                    ColorPickerSlide1.IsVisible = true;
                    // A colour picked on this slide reaches LoadColorSlide1 through this event.
                    ColorPickerSlide1.DealerColorCommand += LoadColorSlide1;
                    ColorPickerSlide2.IsVisible = false;
                    ColorPickerSlide3.IsVisible = false;
                    FontSizeSLide.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnDealerChatPicker " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Same toggle as the dealer picker, applied to the player colour slide and
        /// LoadColorSlide2.
        /// </summary>
        void OnPlayerChatPicker(object sender, EventArgs args)
        {
            try
            {
                if (ColorPickerSlide2.IsVisible)
                {
                    ColorPickerSlide2.IsVisible = false;
                }
                else
                {
                    ColorPickerSlide2.IsVisible = true;
                    ColorPickerSlide2.PlayerColorCommand += LoadColorSlide2;
                    ColorPickerSlide1.IsVisible = false;
                    ColorPickerSlide3.IsVisible = false;
                    FontSizeSLide.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnPlayerChatPicker " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Same toggle, applied to the winning-text colour slide and LoadColorSlide3.
        /// </summary>
        void OnWinningTextPicker(object sender, EventArgs args)
        {
            try
            {
                if (ColorPickerSlide3.IsVisible)
                {
                    ColorPickerSlide3.IsVisible = false;
                }
                else
                {
                    ColorPickerSlide3.IsVisible = true;
                    ColorPickerSlide3.WinningColorCommand += LoadColorSlide3;
                    ColorPickerSlide1.IsVisible = false;
                    ColorPickerSlide2.IsVisible = false;
                    FontSizeSLide.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnWinningTextPicker " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Font size toggle; this slide reports its choice through FontSizeCommand rather than a
        /// subscribed event.
        /// </summary>
        void OnFontSizePicker(object sender, EventArgs args)
        {
            try
            {
                if (FontSizeSLide.IsVisible)
                {
                    FontSizeSLide.IsVisible = false;
                }
                else
                {
                    FontSizeSLide.IsVisible = true;
                    ColorPickerSlide1.IsVisible = false;
                    ColorPickerSlide2.IsVisible = false;
                    ColorPickerSlide3.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChatSettingPopup-OnFontSizePicker " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores a chosen font colour in vm without closing any slide.
        /// </summary>
        public async void LoadColorSlide4(dynamic objCommandParameter)
        {
            try {
                vm.SelectedFontColor = objCommandParameter;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide4 " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Receives the winning-text colour from slide 3 and closes that slide. The value lives
        /// only in vm until SaveChatSetting runs.
        /// </summary>
        public async void LoadColorSlide3(dynamic objCommandParameter)
        {
            try {
                vm.SelectedWinningTextColor = objCommandParameter;
                ColorPickerSlide3.IsVisible = false;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide3 " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Player colour counterpart of LoadColorSlide3, fed by slide 2.
        /// </summary>
        public async void LoadColorSlide2(dynamic objCommandParameter)
        {
            try {
                vm.SelectedPlayerColor = objCommandParameter;
                ColorPickerSlide2.IsVisible = false;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide2 " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Dealer colour counterpart, fed by slide 1.
        /// </summary>
        public async void LoadColorSlide1(dynamic objCommandParameter)
        {
            try {
                vm.SelectedDealerColor = objCommandParameter;
                ColorPickerSlide1.IsVisible = false;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide1 " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Maps a size label to a numeric size and the matching label. For example, "Large" gives
        /// ChatFontSize = App.DefaultFontSize18 as a string and ChatFontSizeText = "Large". Any
        /// other value leaves vm unchanged, but the slide still closes.
        /// </summary>
        void FontSizeCommand(object ObjParameter)
        {
            try
            {
                // The dynamic cast makes == compare string values at runtime when the parameter is
                // a string; object == string would compare references.
                if ((dynamic)ObjParameter == "Small")
                {
                    vm.ChatFontSize = App.DefaultFontSize12.ToString();
                    vm.ChatFontSizeText = "Small";
                    
                }
                else if ((dynamic)ObjParameter == "Medium")
                {
                    vm.ChatFontSize = App.DefaultFontSize15.ToString();
                    vm.ChatFontSizeText = "Medium";
                }
                else if ((dynamic)ObjParameter == "Large")
                {
                    vm.ChatFontSize = App.DefaultFontSize18.ToString();
                    vm.ChatFontSizeText = "Large";
                }
                // Closes the font size slide after any choice, matching or not.
                HideRakeSlide();
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup FontSizeCommand " + xe.Message.ToString() + xe.StackTrace);
            }
        }
        void HideRakeSlide()
        {
            FontSizeSLide.IsVisible = false;
        }
        /// <summary>
        /// Decides the new state from Check's opacity rather than from vm.DisableEmo, then sets
        /// both opacities and vm so all three stay consistent.
        /// </summary>
        void OnDisableEmo(object sender, EventArgs args)
        {
            try
            {
                if (Check.Opacity == 0)
                {
                    Check.Opacity = 1;
                    Uncheck.Opacity = 0;
                    vm.DisableEmo = true;
                }
                else
                {
                    Uncheck.Opacity = 1;
                    Check.Opacity = 0;
                    vm.DisableEmo = false;
                }
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup OnDisableEmo " + xe.Message.ToString() + xe.StackTrace);
            }
        }
        /// <summary>
        /// Copies the working values from vm into SettingsImplementationChanges; a failure part-way
        /// is logged, and the fields already assigned stay written.
        /// </summary>
        public void SaveChatSetting()
        {
            try
            {
                SettingsImplementationChanges.DColor = vm.SelectedDealerColor;
                SettingsImplementationChanges.PColor = vm.SelectedPlayerColor;
                SettingsImplementationChanges.WColor = vm.SelectedWinningTextColor;
                SettingsImplementationChanges.ChatFontSizeText = vm.ChatFontSizeText;
                SettingsImplementationChanges.DisableEmoticons = vm.DisableEmo;
                SettingsImplementationChanges.ChatFontSize = vm.ChatFontSize;
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup SaveChatSetting " + xe.Message.ToString() + xe.StackTrace);
            }
        }
        /// <summary>
        /// Closes every slide at once, whichever one is open.
        /// </summary>
        void HideAllSlides(object sender, EventArgs args)
        {
            try
            {
                ColorPickerSlide1.IsVisible = false;
                ColorPickerSlide2.IsVisible = false;
                ColorPickerSlide3.IsVisible = false;
                FontSizeSLide.IsVisible = false;
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup HideAllSlides " + xe.Message.ToString() + xe.StackTrace);
            }
        }
        /// <summary>
        /// Cancel path: closes the top popup without saving, so edits made in vm are not written.
        /// The count check avoids popping an empty stack.
        /// </summary>
        void CancelHandle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(animate: true);
            }

        }

        /// <summary>
        /// Confirm path: saves first, then shows a translated toast, then closes the popup.
        /// </summary>
        void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {

                SaveChatSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChatSettingSave"));
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(animate: true);
                }
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup Handle_TouchCompleted " + xe.Message.ToString() + xe.StackTrace);
            }
        }
        /// <summary>
        /// Same close-without-saving behaviour as the cancel touch handler.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(animate: true);
            }
        }
        /// <summary>
        /// Restores defaults and writes them to storage straight away, without waiting for confirm.
        /// </summary>
        void ResetSetting(object sender, EventArgs args)
        {
            try
            {
                // The chained assignment stores the default in SettingsImplementationChanges first
                // and then copies it into vm. The picker list is reloaded after each colour reset.
                vm.SelectedDealerColor = SettingsImplementationChanges.DColor = "#00ffff";               
                ColorPickerSlide1.GetDColorList();
                vm.SelectedPlayerColor = SettingsImplementationChanges.PColor = "#FFFFFF";
                ColorPickerSlide2.GetPColorList();
                vm.SelectedWinningTextColor = SettingsImplementationChanges.WColor = "#FFFFFF";
                ColorPickerSlide3.GetWTColorList();
                // The font size goes back to the "Small" label with App.DefaultFontSize12.
                vm.ChatFontSize = App.DefaultFontSize12.ToString();
                vm.ChatFontSizeText = "Small";
                // Flips the checkbox only if it is currently checked, so after a reset emoticons
                // are always enabled.
                if (Check.Opacity == 1)
                {
                    Check.Opacity = 0;
                    Uncheck.Opacity = 1;
                    vm.DisableEmo = false;
                }
                // Refreshes the font size slide with "Small" before SaveChatSetting writes the
                // size and emoticon fields, which the colour lines above did not store directly.
                FontSizeSLide.FontSizeViewLoad(vm.ChatFontSizeText);
                SaveChatSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChatSettingReset"));
            }
            catch (Exception xe)
            {
                ModCommon.TraceLog("Error ChatSettingPopup ResetSetting " + xe.Message.ToString() + xe.StackTrace);
            }
        }
        /// <summary>
        /// Clears IsPageOpen whenever the popup leaves the screen, whether it was closed by
        /// confirm, cancel or back.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.IsPageOpen = false;
        }
        /// <summary>
        /// Returning false leaves the back button unhandled here, so the default back handling goes
        /// ahead and nothing is saved.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

    }
}
