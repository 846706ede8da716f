using System;
using Xamarin.Forms;

namespace BriteNo.ViewModels.GameTables
{
    /// <summary>
    /// The table's running state that the command handlers keep: the user's seat, the hand and
    /// session, blinds and stakes as numbers, the pot, and the names the table header shows.
    /// </summary>
    public partial class GameTablesViewModel
    {
        int _MySeatNo = -1;
        double _PotValue, _SmallBlind, _BigBlind;
        string _TableDetails, _TableNameId, _TourenyName, _TourenyWinAmt, _TourenyTicketPrice;

        /// <summary>The user's seat, -1 while only watching.</summary>
        public int MySeatNo { get { return _MySeatNo; } set { SetProperty(ref _MySeatNo, value); } }
        public long SessionID { get; set; }
        public long HandNumber { get; set; }
        public double PotValue { get { return _PotValue; } set { SetProperty(ref _PotValue, value); } }
        public new double SmallBlind { get { return _SmallBlind; } set { SetProperty(ref _SmallBlind, value); } }
        public new double BigBlind { get { return _BigBlind; } set { SetProperty(ref _BigBlind, value); } }
        public double MinStake { get; set; }
        public double MaxStake { get; set; }
        public float Ante { get; set; }
        public string TourneyID { get; set; }
        public string TourneyName { get; set; }
        /// <summary>"M" for a multi-table tournament, "S" for a sit-and-go.</summary>
        public string TourneyType { get; set; }
        public string TableDetails { get { return _TableDetails; } set { SetProperty(ref _TableDetails, value); } }
        public string TableNameId { get { return _TableNameId; } set { SetProperty(ref _TableNameId, value); } }
        public string TourenyName { get { return _TourenyName; } set { SetProperty(ref _TourenyName, value); } }
        public string TourenyWinAmt { get { return _TourenyWinAmt; } set { SetProperty(ref _TourenyWinAmt, value); } }
        public string TourenyTicketPrice { get { return _TourenyTicketPrice; } set { SetProperty(ref _TourenyTicketPrice, value); } }
        /// <summary>The navigation of the table page, for pages the table opens.</summary>
        public INavigation Navigation { get; set; }

        /// <summary>The table page lets go of this view model: nothing is handed to it any more.</summary>
        public void UnsubscribeTable()
        {
            UpdateGameTable = null;
            UpdateGameTableMove = null;
            UpdateGameTableAllCommands = null;
            UpdateGameTablePlayerCommands = null;
        }
    }
}
