using System;
using Xamarin.Forms;
using Lottie.Forms;
using BriteNo.Helper;
using BriteNo.Models;
using BriteNo.Services;
using System.Net.Http;
using BriteNo.ViewModels;
using Newtonsoft.Json;
using DLToolkit.Forms.Controls;
using Xamarin.Forms.PlatformConfiguration;
using BriteNo.UtilityClasses;
using System.Net.Http.Headers;
using BriteNo.Droid;

namespace BriteNo.Views.Lobby
{
    /// <summary>
    ///  
    /// New GameLobby
    /// 
    /// </summary>

    public partial class NewGameLobby : ContentPage, IDisposable
    {
        /// <summary>
        /// Tap handler for the lobby list. IsTapped guards against re-entry, so a second tap is
        /// ignored until the flag is cleared again.
        /// </summary>
        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;


                // A tap that arrives while one is still being handled falls through and does
                // nothing.
                if (IsTapped == false)
                {

                    IsTapped = true;

                    ObjLobbyData = (ModelLobbyData)e.Item;


                    OnTapOpenGameTable();



                }
            }catch(Exception ex)
            {
                // Clears the guard on failure; otherwise every later tap would be ignored.
                IsTapped = false;
                ModCommon.TraceLog("Error NewGameLobby-Handle_ItemTapped " + ex.Message.ToString()); 
            }
        }

        public async void OnTapOpenGameTable()
        {

            try
            {
                // The table is only opened when no game table is already open, but the flags below
                // are reset either way.
                if (!ModCommon.IsGameTableOpen)
                {
                    ModCommon.ImplemultiTable.NotifyMultiGameTableControl(ObjLobbyData);
                    MessagingCenter.Send<App, bool>((App)Application.Current, "ShowTableGameTable", true);
                }

              vm.IsBusy = false;
                IsTapped = false;
                

            }
            catch (Exception ex)
            {

                // Both flags are reset here as well, so a failed open leaves the lobby tappable
                // and not busy.
                IsTapped = false;
                vm.IsBusy = false;
                ModCommon.TraceLog("Error Lobby-GetProtectedCommand[INNER] " + ex.Message.ToString());


            }


        }

    }
}
