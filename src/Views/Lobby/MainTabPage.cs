/*
 * Builds a two-tab page, lobby first and game table second, and switches between them when the app
 * sends the "ShowTableGameTable" message with true or false.
 */
using System;
using Xamarin.Forms;
using BriteNo.Views.Lobby;
using Xamarin.Essentials;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;

namespace BriteNo.Views.Lobby
{
    public class MainTabPage : TabbedPage
    {
        public MainTabPage()
        {
            // Set before the game table tab is built, so the tab and ModCommon hold the same
            // instance.
            ModCommon.ImplemultiTable= new ObjInvokeGameTable();
            this.Children.Add(new MainLobby());
            this.Children.Add(new MultiGameTable(ModCommon.ImplemultiTable));
            this.CurrentPage = this.Children[0];
            MessagingCenter.Subscribe<App, bool>(App.Current, "ShowTableGameTable", (sender, TableInfo) =>
            {
                OpenTableFromActive(TableInfo);
            });
        }
       
    
        void OpenTableFromActive(bool isGameTable)
        {
            try
            {
                if (isGameTable)
                {
                    // Index 1 is the game table because the constructor adds the lobby first.
                    CurrentPage = this.Children[1];
                }
                else
                {
                    CurrentPage = this.Children[0];
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the current tab stays as it was.
                ModCommon.TraceLog("Error MainLobby-OpenTableFromActive " + ex.Message.ToString());
            }
        }
    }
}
