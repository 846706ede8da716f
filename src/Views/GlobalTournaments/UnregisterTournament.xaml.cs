/*
 * Shows a popup that confirms leaving a tournament. The constructor binds a new view model holding
 * the tournament id. On confirm, the page sends an unregister command and a credit request through
 * the app's shared socket client, raises TournyRegisterCommand for listeners, then closes itself.
 */
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Tournament;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GlobalTournaments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnregisterTournament : PopupPage
    {
        TournamentViewModel vm;
        public event RegisterCommandDelegate TournyRegisterCommand;
        /// <summary>
        /// Reset to false whenever the page disappears.
        /// </summary>
        public bool IsPageOpen=false;

        public UnregisterTournament(dynamic tempObj)
        {
            vm = new TournamentViewModel(0);
            vm.TourID = tempObj;
            this.BindingContext = vm;
            InitializeComponent();
        }

        void OnBtnClosePopup(object sender, System.EventArgs args)
        {
            // Pops only when a popup is on the stack.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }

        async void OnConfirm(object sender, System.EventArgs args)
        {
            try
            {
                // When SendCommand is null, nothing is sent, the event is not raised and the popup
                // stays open.
                if (App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                {
                    // Tab-separated and newline-terminated; a TourID of 42 gives
                    // "UNREGISTERPLAYER\t42\tM\n".
                    string sendDataStrMsg = string.Format("UNREGISTERPLAYER\t{0}\t{1}\n", vm.TourID, "M");
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(sendDataStrMsg);
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));
                    TournyRegisterCommand?.Invoke();

                    if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Tournament-OnConfirmButtonnClick " + ex.Message.ToString());
            }            
        }

        protected override bool OnBackButtonPressed()
        {
            // The event fires on back navigation too, even though nothing was sent.
            TournyRegisterCommand?.Invoke();
            // Returning false leaves the default back-button handling in place.
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }
    }
}
