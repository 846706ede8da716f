/*
 * Shows a popup that asks for a table password and checks the entry against the expected password
 * passed to the constructor. The typed text is read from the GameLobbyViewModel bound to the page.
 * A matching password closes the popup and raises ProtectedTableCommand with true. Closing or
 * cancelling raises it with false. The eye icons switch whether the entry is masked.
 */
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.ViewModels.Lobby;

namespace BriteNo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordProtectedPanel : PopupPage
    {
        string _Password;
        /// <summary>
        /// OnBtnOK reads the typed password from this view model's Password property.
        /// </summary>
        GameLobbyViewModel vm = new GameLobbyViewModel();
        public PasswordProtectedPanel(dynamic ObjLobbyData)
        {
            // The dynamic argument is converted to string at runtime, so a non-string value throws
            // here, before the binding context is set.
            _Password = ObjLobbyData;
            this.BindingContext = vm;
            InitializeComponent();
        }

        /// <summary>
        /// Subscribers learn the outcome: true only after a correct password, false when the user
        /// closes or cancels.
        /// </summary>
        public event ProtectedTableCommandDelegate ProtectedTableCommand;


        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (ProtectedTableCommand != null)
                    ProtectedTableCommand(false);
                // Pops only when a popup is on the stack, so nothing is popped from an empty
                // stack.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception e)
            { }
        }
        private void OnTapPass(object sender, EventArgs args)
        {
            try
            {
                // Opacity marks which icon is showing. If EyeOn is hidden (0), it becomes visible
                // and the text is masked; otherwise EyeOff shows and the text is revealed.
                if (EyeOn.Opacity == 0)
                {
                    EyeOn.Opacity = 1;
                    EyeOff.Opacity = 0;
                    Password.IsPassword = true;

                }
                else
                {

                    EyeOn.Opacity = 0;
                    EyeOff.Opacity = 1;
                    Password.IsPassword = false;
                }
                if (_Password != null)
                    Password.CursorPosition = _Password.Length + 1;


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnTapPass" + ex.Message.ToString());
            }
        }
        async void OnBtnCanclePopup(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
                if (ProtectedTableCommand != null)
                    ProtectedTableCommand(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message.ToString());
            }
        }
        async void OnBtnOK(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // Plain string equality, so "abc" matches only "abc", including case.
                if (vm.Password == _Password)
                {
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                    if (ProtectedTableCommand != null)
                        ProtectedTableCommand(true);
                }
                else
                {
                    // Clears the entry so the user can retype, and the popup stays open.
                    vm.Password = "";
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgInvalidPass"));
                    return;

                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PasswordProtectedPanel OnBtnFoldPopup" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returning true consumes the hardware back button, so the popup closes only through its
        /// buttons.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
