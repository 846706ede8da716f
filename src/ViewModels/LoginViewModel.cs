/*
 * Backs the login page and the registration page. OnLogin checks the fields and hands the name and
 * password to the session's Login on App.objMainUserViewModel. It then raises LoginSuccess or puts
 * the returned reason into LoginError. IsBusy drives the page's busy state and also stops a second
 * login while one runs. OnRegisterUser, bound through RegisterUserIPhone, checks the fields and
 * the privacy consent and posts the account to the web API's RegisterPlayer. It reports the reply
 * in a toast and raises RegisterSuccess when the server accepts it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace BriteNo.ViewModels
{
    /// <summary>
    /// The login page and the registration page: the account's name and password, and what they send.
    /// </summary>
    public partial class LoginViewModel : ChangePropertyClass
    {
        /// <summary>The skin (brand) this app logs in to.</summary>
        const int AppSkinID = 1;

        /// <summary>
        /// Raised only when the session's Login returns "".
        /// </summary>
        public event Action LoginSuccess;
        public event Action RegisterSuccess;
        /// <summary>
        /// The string names the action ("REGISTERCLICK" here), and the bool shows or hides the
        /// page's loader for it.
        /// </summary>
        public event Action<string, bool> ShowHideRegistrationLoader;

        public ICommand RegisterUserIPhone { get; private set; }

        public LoginViewModel()
        {
            // The lambda awaits OnRegisterUser, which catches its own exceptions, so the command
            // never throws to the page.
            RegisterUserIPhone = new Command(async () => await OnRegisterUser());
        }

        string _UserName = "";
        public string UserName { get { return _UserName; } set { SetProperty(ref _UserName, value); } }

        string _Password = "";
        public string Password { get { return _Password; } set { SetProperty(ref _Password, value); } }

        string _LoginError = "";
        public string LoginError { get { return _LoginError; } set { SetProperty(ref _LoginError, value); } }

        bool _IsBusy;
        public bool IsBusy { get { return _IsBusy; } set { SetProperty(ref _IsBusy, value); } }

        string _RegUserName = "";
        public string RegUserName { get { return _RegUserName; } set { SetProperty(ref _RegUserName, value); } }

        string _RegPassword = "";
        public string RegPassword { get { return _RegPassword; } set { SetProperty(ref _RegPassword, value); } }

        bool _IsAcceptPrivacyPolicy;
        public bool IsAcceptPrivacyPolicy { get { return _IsAcceptPrivacyPolicy; } set { SetProperty(ref _IsAcceptPrivacyPolicy, value); } }

        /// <summary>Logs the account in through the lobby socket; an error stays on the page.</summary>
        public async Task OnLogin()
        {
            // A tap during a pending login is ignored, so no second lobby login starts.
            if (IsBusy)
            {
                return;
            }
            try
            {
                // The name is rejected when blank or whitespace, but the password only when empty,
                // so a password of spaces goes through.
                if (string.IsNullOrWhiteSpace(UserName) || string.IsNullOrEmpty(Password))
                {
                    LoginError = App.translateExtension.TranslateTextValue("TMsgEnterUserNamePassword");
                    return;
                }
                // Clears an earlier error before the new attempt.
                LoginError = "";
                IsBusy = true;
                // Only the name is trimmed. The password is sent exactly as typed.
                string result = await App.objMainUserViewModel.Login(UserName.Trim(), Password);
                // Cleared before the result is handled, so the page is no longer busy when the
                // error or the next page shows.
                IsBusy = false;
                if (result == "")
                {
                    LoginSuccess?.Invoke();
                }
                else
                {
                    LoginError = result;
                }
            }
            catch (Exception ex)
            {
                // Also cleared on an exception so the player can try again.
                IsBusy = false;
                ModCommon.TraceLog("Error LoginViewModel-OnLogin " + ex.Message);
            }
        }

        async Task OnRegisterUser()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(RegUserName) || string.IsNullOrEmpty(RegPassword))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgEnterUserNamePassword"));
                    return;
                }
                if (!IsAcceptPrivacyPolicy)
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgAcceptPrivacyPolicy"));
                    return;
                }
                // Shown before the web call. It is hidden both after the reply and in the catch.
                ShowHideRegistrationLoader?.Invoke("REGISTERCLICK", true);
                RegisterFilter filter = new RegisterFilter
                {
                    UserName = RegUserName.Trim(),
                    Password = RegPassword,
                    EmailId = "",
                    SkinID = AppSkinID,
                    DeviceType = ModCommon.CurrentDevice
                };
                string resultData = await WebServiceCall.GetDataFromAPI("RegisterPlayer", filter);
                OnSuccesCall result = JsonConvert.DeserializeObject<OnSuccesCall>(resultData);
                ShowHideRegistrationLoader?.Invoke("REGISTERCLICK", false);
                // The server's message shows whether it accepted the account or not.
                CustomToast.ShortMessage(result.Message);
                if (result.Status)
                {
                    RegisterSuccess?.Invoke();
                }
            }
            catch (Exception ex)
            {
                ShowHideRegistrationLoader?.Invoke("REGISTERCLICK", false);
                // Any exception, including a failed call or an unreadable reply, shows the
                // could-not-connect text.
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error LoginViewModel-OnRegisterUser " + ex.Message);
            }
        }
    }
}
