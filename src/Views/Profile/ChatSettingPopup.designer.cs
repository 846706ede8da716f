namespace BriteNo.Views.Profile {
    using System;
    
    
    /// <summary>
    ///ChatSettingPopup
    /// </summary>
    public partial class ChatSettingPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ChatSettingPopup));
            lblchatheader = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblchatheader");
            ImgClosePopup = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "ImgClosePopup");
            lblDealerchat = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblDealerchat");
            DealerChatPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView>(this, "DealerChatPicker");
            lblPlayerchat = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblPlayerchat");
            PlayerChatPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView>(this, "PlayerChatPicker");
            lblWinText = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblWinText");
            WinningTextPicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView>(this, "WinningTextPicker");
            lblfontsize = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblfontsize");
            FontSizePicker = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView>(this, "FontSizePicker");
            Uncheck = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "Uncheck");
            Check = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "Check");
            lblDisableEmo = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "lblDisableEmo");
            ColorPickerSlide1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::BriteNo.Views.Menu.DealerColorPicker>(this, "ColorPickerSlide1");
            ColorPickerSlide2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::BriteNo.Views.Menu.PlayerColorPicker>(this, "ColorPickerSlide2");
            ColorPickerSlide3 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::BriteNo.Views.Menu.WinningTextColorPicker>(this, "ColorPickerSlide3");
            FontSizeSLide = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::BriteNo.Views.Menu.FontSizeSlide>(this, "FontSizeSLide");
            ImgFooterBG = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Image>(this, "ImgFooterBG");
            LblBack = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::BriteNo.Views.ActionButton.SubmitImage>(this, "LblBack");
            lblSaveButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::BriteNo.Views.ActionButton.SubmitImage>(this, "lblSaveButton");
        }
        
        private async void LoadColorSlide1(dynamic objCommandParameter) {
            try {
                vm.SelectedDealerColor = objCommandParameter;
                ColorPickerSlide1.IsVisible = false;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide1 " + ex.Message.ToString());
            }
        }
        
        private async void LoadColorSlide2(dynamic objCommandParameter) {
            try {
                vm.SelectedPlayerColor = objCommandParameter;
                ColorPickerSlide2.IsVisible = false;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide2 " + ex.Message.ToString());
            }
        }
        
        private async void LoadColorSlide3(dynamic objCommandParameter) {
            try {
                vm.SelectedWinningTextColor = objCommandParameter;
                ColorPickerSlide3.IsVisible = false;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide3 " + ex.Message.ToString());
            }
        }
        
        private async void LoadColorSlide4(dynamic objCommandParameter) {
            try {
                vm.SelectedFontColor = objCommandParameter;
            }
            catch (Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error ChatSettingPopup-LoadColorSlide4 " + ex.Message.ToString());
            }
        }
    }
}
