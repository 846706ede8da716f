namespace BriteNo.Views.Profile {
    using System;
    
    
    /// <summary>
    ///ChatSettingPopup
    /// </summary>
    public partial class ChatSettingPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        private global::Xamarin.Forms.Label lblchatheader;
        private global::Xamarin.Forms.Image ImgClosePopup;
        private global::Xamarin.Forms.Label lblDealerchat;
        private global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView DealerChatPicker;
        private global::Xamarin.Forms.Label lblPlayerchat;
        private global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView PlayerChatPicker;
        private global::Xamarin.Forms.Label lblWinText;
        private global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView WinningTextPicker;
        private global::Xamarin.Forms.Label lblfontsize;
        private global::RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView FontSizePicker;
        private global::Xamarin.Forms.Image Uncheck;
        private global::Xamarin.Forms.Image Check;
        private global::Xamarin.Forms.Label lblDisableEmo;
        private global::BriteNo.Views.Menu.DealerColorPicker ColorPickerSlide1;
        private global::BriteNo.Views.Menu.PlayerColorPicker ColorPickerSlide2;
        private global::BriteNo.Views.Menu.WinningTextColorPicker ColorPickerSlide3;
        private global::BriteNo.Views.Menu.FontSizeSlide FontSizeSLide;
        private global::Xamarin.Forms.Image ImgFooterBG;
        private global::BriteNo.Views.ActionButton.SubmitImage LblBack;
        private global::BriteNo.Views.ActionButton.SubmitImage lblSaveButton;

    }
}
