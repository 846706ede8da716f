/*
 * Binds an e-mail address to the logged-in account in two steps. OnSendEmailOTP asks the web API's
 * SendEmailOTP to mail a code to RegUserEmailId. OnVerifyAndBindMail then posts the same address
 * with the code from EmailOTP to VerifyEmailOTP. Both build their request in NewEmailBindFilter
 * from the session's user id and skin, so a login must come first. A verified reply marks the
 * session's e-mail as verified, stores the address there, hides the binding fields and raises
 * ShowHideRegistrationLoader with "EMAILVERIFIED".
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
    /// <summary>Binding an e-mail address to the account (BindMailBox): a code is sent to the address, the player enters it.</summary>
    public partial class LoginViewModel
    {
        string _RegUserEmailId = "", _EmailOTP = "";
        bool _IsEmailNotbind;
        public string RegUserEmailId { get { return _RegUserEmailId; } set { SetProperty(ref _RegUserEmailId, value); } }
        public string EmailOTP { get { return _EmailOTP; } set { SetProperty(ref _EmailOTP, value); } }
        /// <summary>The account has no verified e-mail yet: the address and code fields show.</summary>
        public bool IsEmailNotbind { get { return _IsEmailNotbind; } set { SetProperty(ref _IsEmailNotbind, value); } }
        /// <summary>
        /// The getter builds a new Command on each read.
        /// </summary>
        public ICommand SendEmailOTPEmailBinding => new Command(async () => await OnSendEmailOTP());

        EmailBindFilter NewEmailBindFilter()
        {
            // A null field becomes "" and both fields are trimmed, so an address typed with a
            // trailing space is sent without it.
            return new EmailBindFilter { UserId = App.objMainUserViewModel.UserId, SkinID = App.objMainUserViewModel.SkinID, EmailId = (RegUserEmailId ?? "").Trim(), OTP = (EmailOTP ?? "").Trim() };
        }

        async Task OnSendEmailOTP()
        {
            try
            {
                // Only the address is required here. The code is still empty at this step and is
                // sent as "".
                if (string.IsNullOrWhiteSpace(RegUserEmailId))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgEnterEmail"));
                    return;
                }
                // The "SENDEMAILOTP" key lets the page show a loader for this button alone. It is
                // hidden after the reply and in the catch.
                ShowHideRegistrationLoader?.Invoke("SENDEMAILOTP", true);
                string resultData = await WebServiceCall.GetDataFromAPI("SendEmailOTP", NewEmailBindFilter());
                ShowHideRegistrationLoader?.Invoke("SENDEMAILOTP", false);
                // The ?. means a reply that deserializes to null gives no message object, and no
                // exception is thrown here.
                CustomToast.ShortMessage(JsonConvert.DeserializeObject<OnSuccesCall>(resultData)?.Message);
            }
            catch (Exception ex)
            {
                ShowHideRegistrationLoader?.Invoke("SENDEMAILOTP", false);
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error LoginViewModel-OnSendEmailOTP " + ex.Message);
            }
        }

        /// <summary>Sends the code the player entered; once the server takes it, the session's e-mail is verified.</summary>
        public async void OnVerifyAndBindMail()
        {
            try
            {
                // Both the address and the code are needed before the server is asked.
                if (string.IsNullOrWhiteSpace(RegUserEmailId) || string.IsNullOrWhiteSpace(EmailOTP))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgEnterEmailOTP"));
                    return;
                }
                // The filter is kept so that the address stored on success is exactly the trimmed
                // one the server verified.
                EmailBindFilter filter = NewEmailBindFilter();
                string resultData = await WebServiceCall.GetDataFromAPI("VerifyEmailOTP", filter);
                OnSuccesCall result = JsonConvert.DeserializeObject<OnSuccesCall>(resultData);
                CustomToast.ShortMessage(result?.Message);
                // A null reply or a false Status leaves the session unverified, and only the toast
                // shows.
                if (result != null && result.Status)
                {
                    App.objMainUserViewModel.IsEmailVerified = true;
                    App.objMainUserViewModel.UserEmailID = filter.EmailId;
                    IsEmailNotbind = false;
                    // The loader event doubles as the signal that tells the page the address is
                    // verified.
                    ShowHideRegistrationLoader?.Invoke("EMAILVERIFIED", true);
                }
            }
            catch (Exception ex)
            {
                // No loader was shown for this step, so only the toast and the log follow a
                // failure.
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error LoginViewModel-OnVerifyAndBindMail " + ex.Message);
            }
        }
    }
}
