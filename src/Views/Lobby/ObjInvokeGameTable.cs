/*
 * Forwards table data to any handlers subscribed to UpdateMultiTable, and does nothing when none
 * are attached.
 */
#pragma warning disable 1591

namespace BriteNo.Views.Lobby {
    
    
    /// <summary>
    /// ObjInvokeGameTable
    /// </summary>
    public class ObjInvokeGameTable {
        
        public void NotifyMultiGameTableControl(dynamic tableData) {
            if ((this.UpdateMultiTable != null)) {
                // The local copy keeps an unsubscribe between the check and the call from causing
                // a null invocation.
                NotifyChildDelegate handler = UpdateMultiTable;
                if ((handler != null)) {
                    handler.Invoke(tableData);
                }
            }
        }
        
        public event global::BriteNo.Views.Lobby.NotifyChildDelegate UpdateMultiTable;
    }
}
#pragma warning restore 1591
