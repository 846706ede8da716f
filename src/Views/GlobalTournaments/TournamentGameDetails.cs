/*
 * Opens a tournament game table only when the shared active-game list allows it; otherwise it
 * closes the popup and shows a toast in Spanish or English naming the table cap. SetOpenTableLimit
 * makes that decision from ModCommon.ActiveGameList and ModCommon.MaxTableOpenCount.
 * OnDisappearing stops the tournament timer and releases the lobby refresh timer, and Dispose runs
 * its cleanup once behind a disposed flag.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using BriteNo.ViewModels.Lobby;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Tournament;
using Rg.Plugins.Popup.Services;


namespace BriteNo.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage, IDisposable
    {
        public async Task OpenGameTable(dynamic TableData)
        {
            try
            {
                // The key joins tournament and table ids with a dash, so tournament 7, table 3
                // gives "7-3".
                if (SetOpenTableLimit(TableData.Tournamentid.ToString() + "-" + TableData.tableid.ToString()))
                {
                // The current modal is popped before the table data goes to the multi-table
                // control.
                await Navigation.PopModalAsync();
                ModCommon.ImplemultiTable.NotifyMultiGameTableControl(TableData);

                    Device.BeginInvokeOnMainThread(async () =>
                      {
                        tvm.IsEnableButton = true;
                });

                    tvm.IsEnableButton = true;
                }
                else
                {
                    // Clearing IsTapped and re-enabling the button lets the user try again after a
                    // refusal.
                    IsTapped = false;
                    tvm.IsEnableButton = true;
                    await ModCommon.ClosePopupPage();
                    CustomToast.LongMessage(SettingsImplementationChanges.Lang == "es" ? "¡¡¡Puedes jugar " + ModCommon.MaxTableOpenCount + " mesas a la vez!!!" : "You can play " + ModCommon.MaxTableOpenCount + " tables at a time!!!");
                }
            }
            catch (Exception Ex)
            {
                ModCommon.TraceLog("Error TourneyGameLobby-GetProtectedCommand " + Ex.Message);
            }
        }

        /// <summary>
        /// With a cap of 4 and four entries, a listed key returns true and a new key false; under
        /// the cap, or after an exception, it returns true.
        /// </summary>
        public bool SetOpenTableLimit(string TableId)
        {
            try
			{
				if (ModCommon.ActiveGameList.ContainsKey(TableId))
				{
					return true;
				}
				else if (ModCommon.ActiveGameList.Count >= ModCommon.MaxTableOpenCount)
				{
					return false;
				}
			}
			catch (Exception Ex)
			{
				ModCommon.TraceLog(string.Format("GameTable - SetTableLimit {0} {1}", Ex.Message, Ex.StackTrace));
			}

			return true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            StopTournamentTimer();
            // Setting the field to null makes a later OnDisappearing skip the released timer.
            if (TournamentLobbyRefreshTimer != null)
            {
                TournamentLobbyRefreshTimer.Stop();
                TournamentLobbyRefreshTimer.ReleaseMemory();
                TournamentLobbyRefreshTimer = null;
            }
        }




        #region IDisposable Support
        ~TournamentGameDetails() => Dispose();
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes every call after the first return at once.
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion
    }
}
