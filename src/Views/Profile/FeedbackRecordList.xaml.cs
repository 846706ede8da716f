/*
 * Shows feedback records in a popup list and opens a detail popup for a tapped record. The
 * constructor binds the page to a view model, builds the view, then starts a load it does not
 * await, which fills FeedBackListView when data arrives.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.ViewModels.Profile;
using BriteNo.Models;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackRecordList : PopupPage
    {
         FeedBackData _FeedBackData;
        private bool IsClicked;
        public FeedbackRecordList()

        {
            // The field initializer for vm runs before this constructor body, so the binding
            // context gets a live view model.
            BindingContext = vm;
            InitializeComponent();
            // This runs after InitializeComponent so that FeedBackListView exists, and any load
            // errors are swallowed.
            GetFeedBackList();
        }

        private ProfilePageViewModel vm = new ProfilePageViewModel();

        public async void  GetFeedBackList()
        {
            try
            {
                 _FeedBackData = await vm.BindFeedBackList();

                if (_FeedBackData != null)
                {
                    FeedBackListView.ItemsSource = _FeedBackData.ObjFeedBackList;
                }
            }
            catch (Exception)
            {

            }
        }

        void OnItemTapFeedBack(object sender, ItemTappedEventArgs g)
        {
            try
            {
                if (g.Item == null)
                {
                  
                    return;
                }
                 OnFeedbackTap(g.Item);    
            }
            catch (Exception)
            {
            }
        }
        public async void OnFeedbackTap(object TempObj)
        {
            try
            {

                // While a push is still being awaited, further taps do nothing.
                if (IsClicked == false)
                {
                    IsClicked = true;

                    // The dynamic cast picks the DetailedFeedbackMessage constructor at runtime
                    // from the item's actual type.
                    await PopupNavigation.Instance.PushAsync(new DetailedFeedbackMessage((dynamic)TempObj), true);

                    IsClicked = false;
                }
            }
            catch (Exception)
            {
            }
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    // The pop is not awaited.
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled, so default back handling applies.
            return false;
        }
    }
}
