/*
 * Shows a settings menu as a popup and opens a sub-popup for whichever menu entry is tapped. The
 * constructor binds the view model, and the menu list is then loaded from it asynchronously and
 * set as the list's items. A tap is routed by the item's SMenuName to push the matching popup onto
 * the Rg popup stack. Most sub-popups are built once with this page and reused, and an IsPageOpen
 * flag stops a second push while one is showing. Errors are written to the trace log rather than
 * rethrown.
 */
using System;
using BriteNo.ViewModels.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Null until its menu entry is first tapped, then replaced by a new instance on each open,
        /// as is ObjBindMailBox.
        /// </summary>
        Changepassword ObjChangepassword;
        BindMailBox ObjBindMailBox;
        /// <summary>
        /// The view model serves as the page's BindingContext and also supplies the menu entries.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// These popup fields are created along with this page and pushed again on later taps, so
        /// state held in one popup instance carries over between opens.
        /// </summary>
        GeneralSettingPopupPage ObjGeneralSettingPopupPage = new GeneralSettingPopupPage();
        SoundSettingPopupPage ObjSoundSettingPopupPage = new SoundSettingPopupPage();
        ThemeSettingPopupPage ObjThemeSettingPopupPage = new ThemeSettingPopupPage();
        GameSettingPopupPage ObjGameSettingPopupPage = new GameSettingPopupPage();
        LanguagePopup ObjLanguagePopup = new LanguagePopup("Settings");
        SwitchAccountPopup ObjSwitchAccountPopup = new SwitchAccountPopup("SETTINGS");
        ChatSettingPopup ObjChatSettingPopup = new ChatSettingPopup();

        public SettingPopup()
        {
            // Set before InitializeComponent, so the bindings the XAML creates see vm when they
            // are built.
            BindingContext = vm;
            InitializeComponent();
            // Not awaited, so the constructor returns before the menu is filled and ItemsSource is
            // assigned once loading finishes.
            BindDataToSettingsListView();
        }
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {

                // Skips the pop when the popup stack is empty; otherwise it pops whichever popup
                // is on top, and the returned task is not awaited.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// As an async void method its exceptions cannot reach the caller, so failures from
        /// ShowSettingList are caught and logged here.
        /// </summary>
        public async void BindDataToSettingsListView()
        {
            try
            {
                await vm.ShowSettingList();
                // Read only after the await, so the list is already filled when it is handed to
                // the view.
                SettingsMenu.ItemsSource = vm.SettingsMenuList;

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Settings-BindDataToSettingsListView " + ex.Message);
            }
        }
        void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // A tap that carries no item is ignored.
                if (e.Item == null)
                    return;

                // Fire-and-forget: OnSetttingTap is async void and logs its own errors.
                OnSetttingTap(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Settings-Handle_ItemTapped " + ex.Message);
            }
        }
        /// <summary>
        /// SMenuName is resolved at run time; an item without it throws, and the outer catch logs
        /// the error. The names are compared exactly and case-sensitively, and a name that matches
        /// no branch does nothing.
        /// </summary>
        public async void OnSetttingTap(dynamic ObjSettings)
        {
            try
            {
                if (ObjSettings.SMenuName == "General")
                {
                    if (!ObjGeneralSettingPopupPage.IsPageOpen)
                    {
                        // The flag is set before the awaited push, so a second tap during the push
                        // animation already sees the page as open.
                        ObjGeneralSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjGeneralSettingPopupPage, true);
                    }

                }
                else if (ObjSettings.SMenuName == "Sound")
                {
                    if (!ObjSoundSettingPopupPage.IsPageOpen)
                    {
                        ObjSoundSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjSoundSettingPopupPage, true);
                    }

                }
                else if (ObjSettings.SMenuName == "Theme")
                {
                    if (!ObjThemeSettingPopupPage.IsPageOpen)
                    {
                        ObjThemeSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjThemeSettingPopupPage, true);
                    }

                }
                else if (ObjSettings.SMenuName == "Password")
                {


                    try
                    {
                        // This return leaves the whole method while the previous change-password
                        // popup is still flagged as open.
                        if (ObjChangepassword != null && ObjChangepassword.IsPageOpen)
                            return;

                        // A fresh instance is built for each open, so nothing typed into an
                        // earlier change-password popup is kept.
                        ObjChangepassword = new Changepassword();
                        ObjChangepassword.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjChangepassword, true);

                    }
                    catch (Exception ee)
                    {
                        // Failures here are logged with their own tag, and control then falls
                        // through to the end of the method.
                        ModCommon.TraceLog("Error Settings-OnSetttingTap[OPEN CHANNGE PASSWORD] " + ee.Message);

                    }

                }
                else if (ObjSettings.SMenuName == "Game")
                {

                    if (!ObjGameSettingPopupPage.IsPageOpen)
                    {
                        ObjGameSettingPopupPage.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjGameSettingPopupPage, true);
                    }

                }
                else if (ObjSettings.SMenuName == "Language")
                {
                    if (!ObjLanguagePopup.IsPageOpen)
                    {
                        ObjLanguagePopup.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjLanguagePopup, true);
                    }

                }
                else if (ObjSettings.SMenuName == "SwitchAccount")
                {

                    if (!ObjSwitchAccountPopup.IsPageOpen)
                    {
                        ObjSwitchAccountPopup.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjSwitchAccountPopup, true);
                    }
                }
                else if (ObjSettings.SMenuName == "Chat")
                {

                    if (!ObjChatSettingPopup.IsPageOpen)
                    {
                        ObjChatSettingPopup.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjChatSettingPopup, true);
                    }
                }
                else if (ObjSettings.SMenuName == "BINDEMAIL")
                {

                    try
                    {
                        // This check works like the change-password one: it returns early only
                        // while the earlier bind-email popup is flagged open.
                        if (ObjBindMailBox != null && ObjBindMailBox.IsPageOpen)
                            return;

                        ObjBindMailBox = new BindMailBox();
                        ObjBindMailBox.IsPageOpen = true;
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ObjBindMailBox, true);

                    }
                    catch (Exception ee)
                    {
                        ModCommon.TraceLog("Error Settings-OnSetttingTap[OPEN BINDEMAIL POPUP] " + ee.Message);

                    }

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Settings-OnSetttingTap " + ex.Message);
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returns false, reporting the back press as not handled by this page.
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears the page's visual tree after the base handler runs, once the popup leaves the
            // screen.
            Content = null;
        }
    }
}
