using System;
using BriteNo.UtilityClasses;
using BriteNo.Views.Profile;
using Rg.Plugins.Popup.Services;

namespace BriteNo.Views.IPhone {
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class IPhoneMenuOption : global::Xamarin.Forms.ContentView {
        
        public event global::BriteNo.Views.Menu.GlobalMenunDelegate OnMenuClicked;

        public IPhoneMenuOption() {
            this.InitializeComponent();
        }
        
        private void OnReloadChipsClick(object sender, System.EventArgs args) {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                try {
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("REFILLPLAYMONEY" + "\t" + App.objMainUserViewModel.UserEmail + "\t" + App.objMainUserViewModel.SkinID.ToString() + "\n"));
                    App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO" + "\n"));
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgChipsNotAvalible"));
                    OnMenuClicked?.Invoke(false);
                }
                catch(Exception ex) {
                    ModCommon.TraceLog("Error IPhoneMenuOption OnDashboardClick"+ ex.Message.ToString());
                }
            });

        }
        
        private void OnLogoutClick(object sender, System.EventArgs args) {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
              {
                  try
                  {
                      await PopupNavigation.Instance.PushAsync(new SwitchAccountPopup("LOGOUT"));
                      OnMenuClicked(false);
                  }
                  catch (Exception ex)
                  {
                      ModCommon.TraceLog("Error IPhoneMenuOption OnLogoutClick " + ex.Message.ToString());
                  }
              });
        }
    }
}
