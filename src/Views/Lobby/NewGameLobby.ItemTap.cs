/*
 * Handles a tap on a lobby list row by storing the tapped ModelLobbyData in ObjLobbyData and
 * calling OnTapOpenGameTable, with IsTapped guarding against repeat taps.
 */
using System;
using Xamarin.Forms;
using BriteNo.Models;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.Lobby
{
    /// <summary>
    ///  
    /// New GameLobby
    /// 
    /// </summary>

    public partial class NewGameLobby : ContentPage, IDisposable
    {
        private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;


                // IsTapped stays true after a successful open, so further taps are ignored; the
                // catch clears it so a failed attempt does not block later taps.
                if (IsTapped == false)
                {

                    IsTapped = true;

                    // A row that is not ModelLobbyData throws here and is logged by the catch.
                    ObjLobbyData = (ModelLobbyData)e.Item;


                    OnTapOpenGameTable();



                }
            }catch(Exception ex)
            {
                IsTapped = false;
                ModCommon.TraceLog("Error NewGameLobby-Handle_ItemTapped " + ex.Message.ToString()); 
            }
        }

    }
}
