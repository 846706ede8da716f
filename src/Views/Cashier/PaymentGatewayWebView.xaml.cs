/*
 * Hosts a payment gateway page inside a hybrid web view and turns the pipe-delimited strings that
 * page sends back into either a server update or an on-screen result summary. The constructor
 * gives the web view the gateway details and registers MakePayment as its action. A "TransID"
 * message is forwarded to the UpdateTransaction API, while "success" or "failure" hides the web
 * view and fills a list of header/value rows. The IsSuccess flag set there decides whether the
 * close button raises PopupClose before the modal is popped. The hardware back button instead
 * opens a confirmation popup whose close handler pops the modal.
 */
using System;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.NativeControls;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;
using Newtonsoft.Json;
using BriteNo.WebCall;
using Xamarin.Forms;
using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
using System.Collections.ObjectModel;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaymentGatewayWebView : ContentPage
    {
        /// <summary>
        /// Confirmation popup opened by the back button, kept so that a second back press while it
        /// is open is ignored.
        /// </summary>
        ClosePaymentGatewayPopup ObjClosePaymentPage;
        /// <summary>
        /// Rows bound to List_PaymentDetails; cleared and rebuilt on each result message, so only
        /// the latest result is shown.
        /// </summary>
        ObservableCollection<PaymentGateWayStatus> ObjPaymentStatus = new ObservableCollection<PaymentGateWayStatus>();
        /// <summary>
        /// True only after a "success" message; read by OnBtnClosePage to decide whether PopupClose
        /// is raised.
        /// </summary>
        bool IsSuccess;
        public PaymentGatewayWebView(PayGatewayDetails vm)
        {
            try
            {
                this.BindingContext = vm;
                InitializeComponent();
                // The web view gets the same details object used as the binding context, then
                // MakePayment as the action that receives the gateway page's messages.
                hybridWebView.objPayGatewayDetails = vm;
                hybridWebView.RegisterAction(MakePayment);

            }
            catch (Exception er)
            {
                // Errors here are only logged, so the page can still be shown partly set up.
                ModCommon.TraceLog("PaymentGatewayWebView : " + er.Message);
            }
        }
        /// <summary>
        /// Expects "status|field1|field2|field3|field4|message". For example,
        /// "success|ORD1|PAY9|100.00|x|Paid" shows Order Id ORD1, Payment Id PAY9, Amount 100.00,
        /// Status success and banner text "Paid". Index 4 is never read. Success and failure need
        /// at least six fields and TransID needs four; with fewer, the indexing throws and the
        /// exception is caught and logged.
        /// </summary>
        public async void MakePayment(string temp)
        {
            string[] ObjGatewayResponse;
            try
            {
                // A null message throws here and is caught by the outer handler.
                ObjGatewayResponse = temp.Split('|');

                OnSuccesCall ObjSuccessCall = new OnSuccesCall
                {
                    Message = ObjGatewayResponse[0],
                };
                // "TransID" is matched case-sensitively after trimming, while "success" and
                // "failure" are compared in lower case.
                if (ObjSuccessCall.Message.Trim() == "TransID")
                {
                    // For this message the transaction id is taken from index 1 and the order id
                    // from index 2, with the hash at index 3.
                    UpdatePayUTxnid ObjTransID = new UpdatePayUTxnid
                    {
                        OrderId = ObjGatewayResponse[2],
                        TxnId = ObjGatewayResponse[1],
                        hash = ObjGatewayResponse[3]
                    };
                    string data = await WebServiceCall.GetDataFromAPI("UpdateTransaction", ObjTransID);
                    PayGatewayDetails ObjGatewayDateils = JsonConvert.DeserializeObject<PayGatewayDetails>(data);


                }
                else if (ObjSuccessCall.Message.Trim().ToLower() == "success")
                {
                    // View properties are changed inside a main-thread invoke, and exceptions
                    // raised there are caught by the inner handler, not the outer one.
                    Device.BeginInvokeOnMainThread(() =>
                    {

                        try
                        {
                            IsSuccess = true;
                            hybridWebView.IsVisible = false;
                            GrdPaymentDetails.IsVisible = true;
                            // The success colour for the banner; the failure branch uses a
                            // different colour and otherwise builds the same rows.
                            BoxTransMsg.BackgroundColor = Color.FromHex("#95B75D");
                            // Index 5 supplies the banner message.
                            lblTransMsg.Text = ObjGatewayResponse[5];
                            ObjPaymentStatus.Clear();
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Order Id",
                                Values = ObjGatewayResponse[1]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Payment Id",
                                Values = ObjGatewayResponse[2]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Amount",
                                Values = ObjGatewayResponse[3]
                            });
                            // The timestamp is the device's local time when the result is
                            // displayed, not a value from the gateway.
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Date And Time",
                                Values = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt")
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Status",
                                Values = ObjGatewayResponse[0]
                            });
                            List_PaymentDetails.ItemsSource = ObjPaymentStatus;
                        }
                        catch (Exception error)
                    {
                         ModCommon.TraceLog("PaymentGatewayWebView MakePayment - OnSuccess : " + error.Message);
                    }
                });
                }
                else if (ObjSuccessCall.Message.Trim().ToLower() == "failure")
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            // Resets the flag, so the close button after a failure pops the page
                            // without raising PopupClose.
                            IsSuccess = false;
                            hybridWebView.IsVisible = false;
                            GrdPaymentDetails.IsVisible = true;
                            BoxTransMsg.BackgroundColor = Color.FromHex("#b64645");
                            lblTransMsg.Text = ObjGatewayResponse[5];
                            ObjPaymentStatus.Clear();
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Order Id",
                                Values = ObjGatewayResponse[1]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Payment Id",
                                Values = ObjGatewayResponse[2]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Amount",
                                Values = ObjGatewayResponse[3]
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Date And Time",
                                Values = DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss tt")
                            });
                            ObjPaymentStatus.Add(new PaymentGateWayStatus
                            {
                                HeaderName = "Status",
                                Values = ObjGatewayResponse[0]
                            });
                            List_PaymentDetails.ItemsSource = ObjPaymentStatus;
                        }
                        catch (Exception error)
                    {
                        ModCommon.TraceLog("PaymentGatewayWebView MakePayment - OnFailure : " + error.Message);
                    }
                });
                }
            }
            catch (Exception error)
            {
                ModCommon.TraceLog("PaymentGatewayWebView MakePayment : " + error.Message);
            }
        }
        /// <summary>
        /// Toggled on every appearing cell, so the alternating colours follow the order in which
        /// cells appear, not the item index; cells created again while scrolling can get the other
        /// colour.
        /// </summary>
        bool IsRowEven = false;
        private void Cell_OnAppearing(object sender, EventArgs e)
        {
            try
            {
                ViewCell viewCell = (ViewCell)sender;
                if (viewCell.View != null)
                {
                    if (IsRowEven)
                    {
                        viewCell.View.BackgroundColor = Color.FromHex("#262632");
                    }
                    else
                    {
                        viewCell.View.BackgroundColor = Color.FromHex("#292D33");
                    }
                }
                // Toggled even when the cell has no view, so such cells still shift the
                // alternation.
                IsRowEven = !IsRowEven;
            }
            catch (Exception) { }

        }
        private void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                object objItemSelected = e.Item;
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PaymentGatewayWebView-Handle_ItemTapped " + ex.Message.ToString());
            }

        }
        #region OnBtnClose
        /// <summary>
        /// Raises PopupClose only after a success, then always pops this modal page with animation.
        /// </summary>
        async void OnBtnClosePage(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                if (IsSuccess)
                {
                   
                        PopupClose?.Invoke();
                }
                await Navigation.PopModalAsync();
            }
            catch (Exception er)
            {
                ModCommon.TraceLog("PaymentGatewayWebView OnBtnConfirmPopup : " + er.Message);
            }
        }
        #endregion
        #region OnBackButtonPressed
        /// <summary>
        /// Always returns true, so the default back navigation never runs; the page is closed only
        /// through the popup or the close button.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                // While the confirmation popup is open, further back presses are consumed and
                // nothing else happens.
                if (ObjClosePaymentPage != null && ObjClosePaymentPage.IsPageOpen)
                {
                    return true;
                }
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // A new popup is created on each back press that passes the check, and the
                        // handler is attached to that instance.
                        ObjClosePaymentPage = new ClosePaymentGatewayPopup();
                        ObjClosePaymentPage.PopupClose += PopupCloseCommand;
                        ObjClosePaymentPage.IsPageOpen = true;
                        await PopupNavigation.Instance.PushAsync(ObjClosePaymentPage, true);

                    }
                    catch (Exception er)
                    {
                        ModCommon.TraceLog("Error PaymentGatewayWebView-OnBackButtonPressed[INNER] " + er.Message.ToString());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PaymentGatewayWebView-OnBackButtonPressed " + ex.Message.ToString());
            }
            return true;
        }
        #endregion
        #region PopupCloseCommand
        /// <summary>
        /// Closes this page without animation when the confirmation popup reports its close; unlike
        /// the close button, it never raises PopupClose.
        /// </summary>
        private async Task PopupCloseCommand()
        {
            try
            {
                await Navigation.PopModalAsync(false);

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PaymentGatewayWebView-PopupCloseCommand " + ex.Message.ToString());
            }
        }
        #endregion
        /// <summary>
        /// One header/value row of the result summary shown in the list.
        /// </summary>
        public class PaymentGateWayStatus : ChangePropertyClass
        {
            public string HeaderName { get; set; }
            public string Values { get; set; }
        }

        /// <summary>
        /// Raised only from OnBtnClosePage, and only when the last result was a success.
        /// </summary>
        public event PopupCloseDelegate PopupClose;

    }
}
