/*
 * Shows a status message that callers set through UpdateCloseTableStatus; pressing OK raises
 * PopupCommand with "CLOSETABLE" and then hides the view. Errors in either step are written to the
 * trace log, not rethrown.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTables.SubViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseGameTableView : ContentView
    {
        public event CocossharpGameTable.POPUPPAGES.PopupCommandDelegate PopupCommand;
        public CloseGameTableView()
        {
            InitializeComponent();
        }
        public void UpdateCloseTableStatus(string text)
        {
            ServerConnectMessage.Text = text;
        }
        private void OnBtnOK(object sender, EventArgs args)
        {
            try
            {
                // Subscribers run before the hide, so if a handler throws, ClosePopup is skipped
                // and the view stays visible.
                PopupCommand?.Invoke(new string[] { "CLOSETABLE" });
                ClosePopup();
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error CloseGameTableView OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }
        public void ClosePopup()
        {
            try
            {
                // Length and rate of 1 make the animation finish almost at once; every tick just
                // sets IsVisible false, whatever the value of v.
                this.Animate("HIDECLOSEGAMETABLEVIEW", new Animation(v =>
                {
                    this.IsVisible = false;
                }, 0, 1), 1, 1, Easing.Linear);
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error CloseGameTableView-ClosePopup " + ex.Message.ToString());
            }
        }
    }
}
