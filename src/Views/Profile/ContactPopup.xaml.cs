/*
 * Shows the app version, logs the screen metrics when built, and lets the player close the popup,
 * open the feedback list, or open a mail draft or one of two social pages. Each link tap builds a
 * Uri and passes its text to openURL, which asks the device to open it.
 */
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactPopup
    {
        public ContactPopup()
        {
            InitializeComponent();
            lblVersionNumber.Text = "V " + ModCommon.CurrentVersion;
            // Writes the display height, width, density, both scale factors and bar height to the
            // trace log as one line, each value after its label.
            string test = "Height=" +    " " + App.DisplayScreenHeight +" "+  "Width=" + " " + App.DisplayScreenWidth + " " + "Density=" + " " + App.DSF + " " + "ScaleX=" + " " + App.DisplayScaleX + " " + "ScaleY=" + " " + App.DisplayScaleY +  " " + "BarHeight=" + " " + App.BarHeight;
            ModCommon.TraceLog(test);           
        }
        private  void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                // PopAsync is called only when at least one popup is on the stack.
                if(PopupNavigation.Instance.PopupStack.Count>0)
                    PopupNavigation.Instance.PopAsync();
            }
            catch (Exception)
            {

            }
        }
        
        private async void OnFeedbackClick(object sender, EventArgs args)
        {
            try
            {
                // The player's feedback and the replies to it open over this popup.
                await PopupNavigation.Instance.PushAsync(new FeedbackRecordList(), true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ContactPopup-OnFeedbackClick " + ex.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Content is cleared after the base handler runs, so the page holds no view tree once
            // it has disappeared.
            this.Content = null;
        }

        private void onTapMail(object sender, EventArgs args)
        {
            try
            {
                Uri uri;

                // Play-money users get one mail address and all other users get another.
                if (ModCommon.IsPlayMoneyUser)
                {
                    uri = new Uri("mailto:info@cardtable.example");
                }
                else
                {
                    uri = new Uri("mailto:care@cardtable.example");
                }
               
                openURL(uri.ToString());

            }
            catch (Exception)
            {
                
            }
        }

        private void onTapFB(object sender, EventArgs args)
        {
            try
            {
                Uri uri = new Uri("https://www.facebook.com/ExampleCardTable/");
                openURL(uri.ToString());
            }
            catch(Exception)
            {

            }
        }

        private void onTapTwitter(object sender, EventArgs args)
        {
            try
            {
                Uri uri = new Uri("https://twitter.com/ExampleCardTable");
                openURL(uri.ToString());
            }
            catch(Exception)
            {

            }
        }

        private void openURL(string url)
        {
            try
            {
                // Any exception from opening the link is swallowed, so a failed tap leaves the
                // popup as it was.
                Device.OpenUri(new System.Uri(url));
            }
            catch (Exception)
            {

            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled here, so the default back handling
            // applies.
            return false;
        }
    }
}
