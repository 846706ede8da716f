/*
 * Builds a game table page's handlers and view model, wires its events, and leaves the page when
 * setup or connection fails.
 */
using Newtonsoft.Json.Linq;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        /// <summary>
        /// Any exception pops the modal page, then calls OnReloadTable with the translated
        /// couldn't-connect text.
        /// </summary>
        private async Task InitializeComponent()
        {
            try
            {
                // Gets table's object.
                objBaseGameTable = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(IsTourney ? objTable.TournamentName : objTable.TableName));
                // Gets table's action handler object.
                objBaseGameTableAction = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(IsTourney ? objTable.TournamentName : objTable.TableName));
                // Gets table's player before play action handler object.
                objBaseGameTablePrePlayeAction = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(IsTourney ? objTable.TournamentName : objTable.TableName));
                // Gets table's all commands handler object.
                objBaseGameTableAllCommandAction = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(IsTourney ? objTable.TournamentName : objTable.TableName));
                // Gets player's all commands handler object.
                objBaseGamePlayerAllCommandAction = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(IsTourney ? objTable.TournamentName : objTable.TableName));
                objGameTablesViewModel = new GameTablesViewModel(objTable);
                // Binds game table update event.
                objGameTablesViewModel.UpdateGameTable += async obj => await ObjGameTablesViewModel_UpdateGameTable(obj);

                #region Command movetables handler
                // Updates move tables view.
                objGameTablesViewModel.UpdateGameTableMove += async obj => await ObjGameTablesViewModel_UpdateGameTableMove(obj);
                #endregion

                // #8896
                objGameTablesViewModel.UpdateGameTableAllCommands += async obj => await ObjBaseGameTableAllCommandAction_UpdatePlayerControl(obj);
                // #8896
                objGameTablesViewModel.UpdateGameTablePlayerCommands += async obj => await ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl(obj);

                // Binds No internet connection event.
                objGameTablesViewModel.NoInternetConnection += IsShow => ShowNoInternetView(IsShow);
                // Binds lodder event
                objGameTablesViewModel.GettingGpsLocationLodder += IsShow => ShowGpsLodderView(IsShow);
                // Binds watcher event
                objGameTablesViewModel.IsTourneyWatcher += IsWatcher => IsShowTournamentWatcher(IsWatcher);
                // Binds sponsor event
                // #10516
                objGameTablesViewModel.SetDefaultSponserSize += IsExists => SetDefaultSponserSize(IsExists);


                PlayersServerActions();
                BindingContext = objGameTablesViewModel;
                // Setsup game table new theme.
                SetTableTheme();
                // Hides player controls.
                // #7242
                objBaseGameTableAction?.NotifyPlayerControl(pos: 0, strCommand: "HIDECONTROL", strCommandArray: new string[] { "" });
                // Hide pre play actions
                // #7242
                objBaseGameTablePrePlayeAction?.NotifyPlayerControl(pos: 0, strCommand: "HIDEPREPLAY", strCommandArray: new string[] { "" });
                // Hide bet bar
                ShowHideBetBar(false);
                // If game table is for tournament mode. Hides necessary fields
                if (IsTourney == true)
                {
                    objBaseGameTable?.NotifyPlayerControl(0, "TOURNAMENTSTRINGFORMAT", new string[] { "TOURNAMENTSTRINGFORMAT", });
                }
                // Binds swipe gesture.
                SwipeUpGeasture.Swiped += SwipeGestureRecognizer_Swiped;
                MainGridLayout.GestureRecognizers.Add(SwipeUpGeasture);
                HideActionControlButtons();
                //#8870
                //#8875
                try
                {
                    if (!objGameTablesViewModel.objAsyncSocketClient.Connected)
                    {
                        await Navigation.PopModalAsync();
                        OnReloadTable(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                    }
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTable InitializeComponent " + ex.Message + ex.StackTrace);
                }
                // Sets animation duration.
                objGameTablesViewModel.SetAnimationDuration(false);
            }
            catch (Exception ex)
            {
                await Navigation.PopModalAsync();
                OnReloadTable(App.translateExtension.TranslateTextValue("lblCouldntConnecttoServer"));
                ModCommon.TraceLog("Error Gametable InitializeComponent" + ex.Message);
            }
        }
    }
}
