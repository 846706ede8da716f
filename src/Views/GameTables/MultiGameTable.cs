using System;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using BriteNo.Views.Lobby;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// The game tab: holds the open tables (ModCommon.ActiveGameList, shown in the strip of
    /// App.PlayerCardsList) and shows one of them. The lobby pages hand it a table through
    /// ObjInvokeGameTable.UpdateMultiTable (their row, or a Table); an open table comes to the
    /// front again, a new one is opened, up to ModCommon.MaxTableOpenCount. "SwitchGameTable"
    /// (from the strip) shows another open table, "CloseTableFromActiveList" closes one.
    /// </summary>
    public class MultiGameTable : ContentPage
    {
        readonly ObjInvokeGameTable objInvokeGameTable;
        GameTable CurrentTable;
        string ClosedFromList;

        public MultiGameTable(ObjInvokeGameTable ObjInvoke)
        {
            Title = App.translateExtension.TranslateTextValue("lblGameTables");
            objInvokeGameTable = ObjInvoke;
            objInvokeGameTable.UpdateMultiTable += OpenGameTable;
            var back = new Button { Text = App.translateExtension.TranslateTextValue("lblLobby"), StyleId = "btnBackToLobby", HorizontalOptions = LayoutOptions.Center };
            back.Clicked += (s, e) => ShowLobby();
            // Back from the table in front: the lobby comes to the front, the table stays open in the strip.
            Application.Current.ModalPopped += (s, e) => { if (e.Modal == CurrentTable) ShowLobby(); };
            var show = new Button { Text = App.translateExtension.TranslateTextValue("lblOpenTables"), StyleId = "btnShowTable", HorizontalOptions = LayoutOptions.Center };
            show.Clicked += (s, e) => ShowGameTable(CurrentTable?.RefererID ?? ModCommon.ActiveGameList.Keys.FirstOrDefault());
            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { show, back } };
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "SwitchGameTable", (sender, TableID) => ShowGameTable(TableID));
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "CloseTableFromActiveList", (sender, TableID) => CloseGameTable(TableID));
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "GameTableClosed", (sender, TableID) => OnGameTableClosed(TableID));
            MessagingCenter.Subscribe<App, string[]>((App)Application.Current, BriteNo.Constants.CommandConstants.CHANGETABLEID, (sender, ids) => ChangeTableID(ids[0], ids[1]));
        }

        /// <summary>The lobby handed over a table to open (a lobby row or a Table).</summary>
        void OpenGameTable(dynamic tableData)
        {
            object data = tableData;
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A tournament's table (GetTournamentInfo) carries the same fields as a lobby table.
                    if (data is TournamentInfo tourney)
                    {
                        data = Newtonsoft.Json.JsonConvert.DeserializeObject<Table>(Newtonsoft.Json.JsonConvert.SerializeObject(tourney));
                    }
                    if (!(data is Table table))
                    {
                        ModCommon.TraceLog("Error MultiGameTable-OpenGameTable: not a table " + data);
                        return;
                    }
                    string key = string.IsNullOrEmpty(table.Tournamentid) ? table.tableid : table.Tournamentid + "-" + table.tableid;
                    if (ModCommon.ActiveGameList.ContainsKey(key))
                    {
                        ShowGameTable(key);
                        return;
                    }
                    if (ModCommon.ActiveGameList.Count >= ModCommon.MaxTableOpenCount)
                    {
                        CustomToast.LongMessage(SettingsImplementationChanges.Lang == "es" ?
                            "¡¡¡Puedes jugar " + ModCommon.MaxTableOpenCount + " mesas a la vez!!!" :
                            "You can play " + ModCommon.MaxTableOpenCount + " tables at a time!!!");
                        return;
                    }
                    // The table server is the one the lobby row names.
                    if (data is ModelLobbyData row)
                    {
                        ModCommon.SetTableServer(row.GameID, row.TableServer);
                    }
                    ModCommon.IsGameTableOpen = true;
                    var page = new GameTable(table);
                    ModCommon.ActiveGameList[page.RefererID ?? key] = page;
                    ShowGameTable(page.RefererID ?? key);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error MultiGameTable-OpenGameTable " + ex.Message + ex.StackTrace);
                }
            });
        }

        /// <summary>Brings an open table to the front (the one shown before steps back).</summary>
        async void ShowGameTable(string TableID)
        {
            try
            {
                if (TableID == null || !ModCommon.ActiveGameList.TryGetValue(TableID, out object found) || !(found is GameTable page)) return;
                ModCommon.IsGameTableOpen = true;
                SetActiveTable(page);
                foreach (var card in App.PlayerCardsList) card.IsSelected = card.TableID == TableID;
                if (CurrentTable == page && Navigation.ModalStack.Contains(page)) return;
                var previous = CurrentTable;
                CurrentTable = page;
                if (previous != null && Navigation.ModalStack.LastOrDefault() == previous) await Navigation.PopModalAsync(false);
                await Navigation.PushModalAsync(page, false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-ShowGameTable " + ex.Message);
            }
        }

        /// <summary>The lobby comes to the front; no table is in front any more.</summary>
        void ShowLobby()
        {
            ModCommon.IsGameTableOpen = false;
            SetActiveTable(null);
            MessagingCenter.Send((App)Application.Current, "ShowTableGameTable", false);
        }

        /// <summary>The table in front is the active one (its messages show, its sounds play, its board animates); the others are not.</summary>
        void SetActiveTable(GameTable front)
        {
            foreach (var table in ModCommon.ActiveGameList.Values.OfType<GameTable>())
                if (table.BindingContext is GameTablesViewModel vm) vm.IsGameTabActive = table == front;
        }

        /// <summary>Leaves a table from the active-tables list.</summary>
        void CloseGameTable(string TableID)
        {
            if (TableID != null && ModCommon.ActiveGameList.TryGetValue(TableID, out object found) && found is GameTable page)
            {
                ClosedFromList = TableID;
                page.OnExitTable(true);
            }
        }

        /// <summary>A tournament moved the user from one of its tables to another: the open table keeps its page under the new key.</summary>
        void ChangeTableID(string from, string to)
        {
            if (ModCommon.ActiveGameList.TryGetValue(from, out object page))
            {
                ModCommon.ActiveGameList.Remove(from);
                ModCommon.ActiveGameList[to] = page;
            }
            foreach (var card in App.PlayerCardsList.Where(c => c.TableID == from)) card.TableID = to;
        }

        /// <summary>A table was left: another open table comes to the front, or the lobby when none is left.</summary>
        void OnGameTableClosed(string TableID)
        {
            try
            {
                if (CurrentTable?.RefererID == TableID) CurrentTable = null;
                // Closed from the active list: that list stays in front and is fetched again.
                if (TableID == ClosedFromList)
                {
                    ClosedFromList = null;
                    MessagingCenter.Send((App)Application.Current, "ActiveTableListAndCount");
                    return;
                }
                ModCommon.IsGameTableOpen = ModCommon.ActiveGameList.Count > 0;
                if (ModCommon.IsGameTableOpen)
                    ShowGameTable(ModCommon.ActiveGameList.Keys.First());
                else
                    ShowLobby();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MultiGameTable-OnGameTableClosed " + ex.Message);
            }
        }
    }
}
