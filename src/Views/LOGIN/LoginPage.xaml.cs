using System;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels;
using BriteNo.Views.IPhone;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.LOGIN
{
    /// <summary>
    /// The first page after the language choice: log in with a user name and password, or open the
    /// registration. It is handed the lobby shell that becomes the screen once the player is logged in.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        LoginViewModel vm = new LoginViewModel();
        Page ObjMainTabPage;

        public LoginPage(Page mainTabPage)
        {
            ObjMainTabPage = mainTabPage;
            ModCommon.ObjLoginViewModel = vm;
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = vm;
            InitializeComponent();
            vm.LoginSuccess += OnLoginSuccess;
        }

        async void OnLoginClick(VisualElement sender, TouchCompletedEventArgs args)
        {
            await vm.OnLogin();
        }

        /// <summary>The lobby shell becomes the screen, and its pages fill in the player's values.</summary>
        void OnLoginSuccess()
        {
            try
            {
                if (ObjMainTabPage != null)
                {
                    Application.Current.MainPage = ObjMainTabPage;
                    MessagingCenter.Send((App)Application.Current, "LoadValuesAfterLogin");
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoginPage-OnLoginSuccess " + ex.Message);
            }
        }

        async void OnRegisterClick(object sender, EventArgs args)
        {
            try
            {
                await Navigation.PushModalAsync(new IPhoneRegister());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error LoginPage-OnRegisterClick " + ex.Message);
            }
        }
    }
}
