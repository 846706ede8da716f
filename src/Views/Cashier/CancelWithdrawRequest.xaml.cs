/*
 * Shows a player's pending withdrawal transactions in a popup and lets them cancel one. Tapping a
 * row's image stores that row's bound item and opens a confirmation popup, whose PopupClose event
 * is wired to the cancel request. If the server replies with success, the page shows a toast,
 * raises RefreshWithdrawTab for its subscriber and removes itself from the popup stack; otherwise
 * it shows a generic error toast. The bindable IsInProcess flag is true while the request runs.
 */
using System;
using System.Linq;
using System.Net;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;
using BriteNo.UtilityClasses;
using Newtonsoft.Json;
using BriteNo.WebCall;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using BriteNo.Models;
using BriteNo.Views.CommanPages;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CancelWithdrawRequest : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Row chosen by the most recent tap; OnConfirmCancel reads its RequestId and TransId, so
        /// it must be set before the confirmation fires.
        /// </summary>
        BriteNo.Models.PendingTransList ObjPendingTransList;
        public bool IsPageOpen = false;
        ConfirmationPage ObjConfirmationPage;
        /// <summary>
        /// Registered under the name "IsInProcess" despite the field's name, with default false and
        /// two-way binding; the IsInProcess property below reads and writes it.
        /// </summary>
        public static readonly BindableProperty TableDefaultBackgroundProperty =
             BindableProperty.Create("IsInProcess", typeof(bool), typeof(CancelWithdrawRequest), false, BindingMode.TwoWay, null);
        public event RefreshWithdrawTabDelegate RefreshWithdrawTab;
      
        public CancelWithdrawRequest(BriteNo.Models.PlayerPendingTransactions ObjPendingWithdrawTrans)
        {
            // Bindings in the page resolve against the page's own members.
            BindingContext = this;
            InitializeComponent();            
            // Each list row's BindingContext becomes one item of this collection, which
            // OnCancelRequest relies on when it reads the tapped image's context.
            PendingTransList.ItemsSource = ObjPendingWithdrawTrans.ObjPendingTransactions;
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            ClosePopup();
        }
        private void OnCancelRequest(object sender, EventArgs e)
        {
            try
            {
                // Cleared first, so a failed cast in the next lines leaves no row from an earlier
                // tap behind.
                ObjPendingTransList = null;
                // A sender that is not an Image throws InvalidCastException, which the catch below
                // logs.
                Image ObjEditRemmark = (Image)sender;
                ObjPendingTransList = (BriteNo.Models.PendingTransList)ObjEditRemmark.BindingContext;

                if(ObjPendingTransList != null)
                {
                    ShowConfirmationoPopup();
                }
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Error CancelWithdrawRequest OnCancelRequest " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        public async void ShowConfirmationoPopup()
        {

            try
            {

                // Tapping again while a confirmation is still open returns here instead of
                // stacking a second popup.
                if (ObjConfirmationPage != null && ObjConfirmationPage.IsPageOpen)
                    return;

                ObjConfirmationPage = new BriteNo.Views.CommanPages.ConfirmationPage();
                ObjConfirmationPage.IsPageOpen = true;
                // The handler is attached to each new instance, so every confirmation page has
                // exactly one subscription.
                ObjConfirmationPage.PopupClose += OnConfirmCancel;
                await PopupNavigation.Instance.PushAsync(ObjConfirmationPage, true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest ShowConfirmationoPopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        public async System.Threading.Tasks.Task OnConfirmCancel()
        {
            try
            {
                IsInProcess = true;
                CancelPendingRequestFilter objCancelPendingRequestFilter = new CancelPendingRequestFilter()
                {
                    SkinId = App.objMainUserViewModel.SkinID,
                    RequestId = ObjPendingTransList.RequestId,
                    TransactionId = ObjPendingTransList.TransId,
                    NickName = App.objMainUserViewModel.UserEmail,
                    IPAddress = ModCommon.MyIPAddress
                };

                string response = await WebServiceCall.GetDataFromAPI("CancelPendingRequest", objCancelPendingRequestFilter);

                var res = response;
                // Only a reply whose Status is true counts as success; a failed cancellation
                // comes back with Status false.
                var Responce = JsonConvert.DeserializeObject(res) as JObject;

                // The nullable cast makes a missing or null Status yield null, which is not equal
                // to true, so that reply goes to the error toast.
                if (Responce != null && (bool?)Responce["Status"] == true)
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgWithdrawReqCancled"));

                    // No subscriber is required, so the event is raised only when one is attached.
                    if (RefreshWithdrawTab != null)
                    {
                        RefreshWithdrawTab();
                    }                    
                    ClosePopup();
                }
                else
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgSomethingWrong"));

                }
                // This is skipped when an exception is thrown; the catch block clears the spinner
                // then.
                IsInProcess = false;
            }
            catch (Exception ex)
            {

                ModCommon.TraceLog("Error CancelWithdrawRequest OnConfirmCancel " + ex.Message.ToString() + ex.StackTrace);
                IsInProcess = false;

            }
        }
        public void ClosePopup()
        {
            try
            {
                // Removal happens only if the page is still on the stack, so calling ClosePopup
                // again after it has already closed does nothing.
                if (PopupNavigation.Instance.PopupStack.Contains(this))
                {
                    PopupNavigation.Instance.RemovePageAsync(this);
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error CancelWithdrawRequest ClosePopup " + e.Message.ToString());
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The class never sets this flag to true itself; it is only reset here when the page
            // leaves the screen.
            IsPageOpen = false;
        }
        public bool IsInProcess
        {
            get { return (bool)GetValue(CancelWithdrawRequest.TableDefaultBackgroundProperty); }
            set { SetValue(CancelWithdrawRequest.TableDefaultBackgroundProperty, value); }
        }
    }
}
