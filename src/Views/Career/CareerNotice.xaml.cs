/*
 * A popup page that closes itself from a button handler by popping the top of the shared popup
 * stack, and reports hardware back presses as unhandled.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Career
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CareerNotice : Rg.Plugins.Popup.Pages.PopupPage
    {
        public CareerNotice()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handle button close 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // The count check skips popping when no popup is showing, and any exception is
                // swallowed.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    // Removes the topmost popup, which need not be this page.
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {
            }
        }

        //override the hardware back button
        protected override bool OnBackButtonPressed()
        {
            // Returning false reports the back press as not handled by this page.
            return false;
        }
    }
}
