/*
 * Shows a popup with one feedback entry's type and message, bound to a new ProfilePageViewModel,
 * and closes it by popping the top popup.
 */
using System;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;


namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailedFeedbackMessage : Rg.Plugins.Popup.Pages.PopupPage
    {        
        public DetailedFeedbackMessage(dynamic obj)
        {
            // vm is already set here, because field initializers run before the constructor body.
            this.BindingContext = vm;

            InitializeComponent();

            // obj is dynamic, so these members are resolved at runtime, and an object without them
            // throws.
            vm.FeedbackType = obj.FeedbackTypeDetail;
            vm.FeedbackMessage = obj.Message;             
        }

        ProfilePageViewModel vm = new ProfilePageViewModel();

        void OnBtnClosePopup(object sender, System.EventArgs args)
        {
            try
            {
                // Pops only when a popup is on the stack.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Tournament-OnBtnClosePopup " + e.Message.ToString());
            }
        }


        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
