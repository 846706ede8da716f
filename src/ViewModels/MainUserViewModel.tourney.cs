using System;
using Xamarin.Forms;
using BriteNo.UtilityClasses;

namespace BriteNo.ViewModels
{
    public partial class MainUserViewModel
    {
        bool _isBackBtnVisible;
        public bool isBackBtnVisible { get { return _isBackBtnVisible; } set { SetProperty(ref _isBackBtnVisible, value); } }

        /// <summary>
        /// The lobby server's tournament lines: OPENTOURNAMENTTABLE (a registered tournament starts: MainLobby queues it
        /// and shows the popup) and the replies to REGISTERPLAYER/UNREGISTERPLAYER (a refusal is shown with its reason).
        /// </summary>
        void OnTourneyCommandReceived(string[] cmd)
        {
            try
            {
                switch (cmd[0])
                {
                    case "OPENTOURNAMENTTABLE":
                        Device.BeginInvokeOnMainThread(() => MessagingCenter.Send<App, string[]>((App)Application.Current, "OPENTOURNAMENTTABLE", cmd));
                        break;
                    case "REGISTERPLAYER":
                    case "UNREGISTERPLAYER":
                        if (cmd.Length > 3 && cmd[1] != "OK")
                            Device.BeginInvokeOnMainThread(() => CustomToast.ShortMessage(cmd[3]));
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainUserViewModel-OnTourneyCommandReceived " + ex.Message);
            }
        }
    }
}
