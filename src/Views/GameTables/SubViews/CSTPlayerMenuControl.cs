using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// The table's menu (exit, settings, …). A tournament watcher has no seat to leave, so the
    /// items for a seated player are hidden for him; closing the menu keeps the sit-out state.
    /// </summary>
    public class CSTPlayerMenuControl : StackLayout
    {
        bool isWatcher;
        public bool IsPlayerSitout { get; private set; }

        public void IsTournamentWatcher(bool IsWatcher)
        {
            isWatcher = IsWatcher;
            foreach (var item in Children)
                if (item.StyleId == "SeatedOnly") item.IsVisible = !isWatcher;
        }

        public void ShowHideMenuControl(bool IsShow, bool isSitout)
        {
            IsPlayerSitout = isSitout;
            IsVisible = IsShow;
        }
    }
}
