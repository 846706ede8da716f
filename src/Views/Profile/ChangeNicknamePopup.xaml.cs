/*
 * Lets the user change a nickname through a ProfilePageViewModel that the popup creates and binds
 * to. The constructor seeds the field with the current user's email, starts a fetch of the
 * change-cost message without waiting for it, and subscribes to the view model's SaveNickName
 * event, which shows a toast and closes the popup. Typed text is cut to 12 characters and reverted
 * when it holds anything other than letters, digits or underscores.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BriteNo.LanguageHelpers;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.ViewModels.Profile;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeNicknamePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        ProfilePageViewModel vm = new ProfilePageViewModel();
        public ChangeNicknamePopup()
        {
            vm.Obj_NickName = App.objMainUserViewModel.UserEmail;
            // Being async void, this returns at its first await, so the cost message reaches the
            // view later through the binding.
            ShowCountCostFromDB();
            BindingContext = vm;
            vm.SaveNickName += () =>
            {
                OnNickNameCreatedSuccessfully();
            };
            InitializeComponent();
        }

        void OnBtnClosePopup(Object sender, EventArgs args)
        {
            try
            {
                // Checking the stack first avoids trying to pop when no popup is open.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            { }
        }

        async void OnNickNameCreatedSuccessfully()
        {
            CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgNickNameUpdate"));
            try
            {
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            { }
        }

        private void UserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.NewTextValue != null)
                {
                    if (e.NewTextValue.Length > 12)
                    {
                        // Setting Text raises TextChanged again with the shortened value, for
                        // example "abcdefghijklm" becoming "abcdefghijkl", and that second pass
                        // runs the character check.
                        UserName.Text = UserName.Text.Remove(12);
                       
                    }
                    Regex rx = new Regex("^[a-zA-Z0-9_]+$");
                    // Empty text is accepted, while a value such as "ab-c" falls back to the
                    // previous text "ab".
                    if (e.NewTextValue.Length > 0 && !rx.IsMatch(e.NewTextValue))
                    {
                        UserName.Text = e.OldTextValue;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChangeNickName-GetVerificationCode " + ex.Message.ToString());
            }
        }

        public async void ShowCountCostFromDB()
        {
            try
            {
                var cost = await vm.ShowChangeCount();
                vm.ShowCostMessage = cost.CostMessage;
            }
            catch(Exception ex)
            {
                ModCommon.TraceLog("Error ChangeNickName-ShowCountCostFromDB " + ex.Message.ToString());
            }
        }
       protected override bool OnBackButtonPressed()
        {
            // Returning false marks the press as not handled, so default back handling runs.
            return false;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Dropping Content releases the controls once the popup leaves the screen, so this
            // instance shows nothing if pushed again.
            this.Content = null;
        }
    }
}
