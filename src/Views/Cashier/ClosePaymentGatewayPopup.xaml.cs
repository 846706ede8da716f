/*
 * Shows a popup page with Yes, No and close controls, and removes it from the Rg.Plugins popup
 * stack whichever one is used. Yes also raises PopupClose after removal so the owner can react;
 * the other two only close. ClosePopup removes the page only while IsPageOpen is true, which
 * nothing here sets, so the owner must set it after pushing the page. OnDisappearing clears that
 * flag and drops the content.
 */
using BriteNo.UtilityClasses;


using System;
using System.Linq;
using System.Threading.Tasks;


using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using TouchEffect;
using TouchEffect.EventArgs;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClosePaymentGatewayPopup : PopupPage
    {
        #region ..............Delegate to close the popup outside the class ...........

        /// <summary>
        /// Raised only by the Yes handler, after the page has been removed, so subscribers run once
        /// the popup is off the stack.
        /// </summary>
        public event CocossharpGameTable.POPUPPAGES.PopupCloseDelegate PopupClose;

        #endregion ..............Delegate to close the popup outside the class ...........
        #region ...............Public Fields................
        public bool IsPageOpen = false;
        #endregion ...............Public Fields................

        public ClosePaymentGatewayPopup()
        {
            InitializeComponent();
           
        }       
        #region ...............Event Handlers ................
        private async void OnBtnYes(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();               
                PopupClose?.Invoke();
            }
            catch (Exception ex)
            {
                // Errors from closing or from subscribers are logged and not rethrown, since an
                // async void handler has no caller to catch them.
                ModCommon.TraceLog("Error " + nameof(ClosePaymentGatewayPopup) + " " + nameof(OnBtnYes) + " " + ex.Message);
               
            }
        }

        private async void OnBtnNo(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + nameof(ClosePaymentGatewayPopup) + " " + nameof(OnBtnNo) + " " + ex.Message);
            }
        }

        private async void OnBtnClosePopup(object sender,EventArgs args)
        {
             await ClosePopup();
        }
        #endregion ................Event Handlers ................

        #region ...................Close Popup.....................
        /// <summary>
        /// Once the page is removed, further calls do nothing, because both checks below must pass
        /// first.
        /// </summary>
        public async Task ClosePopup()
        {
            try
            {
                if (IsPageOpen)
                {
                    // Skips removal when the page is no longer on the popup stack.
                    if (PopupNavigation.Instance.PopupStack.Contains(this))
                    {
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(this, true);                     
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error " + nameof(ClosePaymentGatewayPopup) + "-" + nameof(ClosePopup) + " " + ex.Message);
              
            }
        }
        #endregion ...................Close Popup.....................
        #region ......................Popup Overrides...........................

        protected override bool OnBackButtonPressed()
        {
             // Returning false leaves the back press unhandled by this page.
             return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            // Clearing Content releases the view tree, so a reshown instance would have no
            // content.
            Content = null;
        }
        #endregion ......................Popup Overrides......................

       
    }
}
