/*
 * Every property setter goes through the inherited SetProperty, passing a ref to its own backing
 * field, instead of assigning the field directly.
 */
namespace BriteNo.Models
{
    /// <summary>
    /// One open table in the small tab strip: its key (table id, or "tournamentid-tableid"),
    /// the user's cards there and whether it is the table on screen.
    /// </summary>
    public class PlayerCards : ChangePropertyClass
    {
        /// <summary>
        /// Each property has its own backing field. A new property needs its own field passed to
        /// SetProperty, or its setter would overwrite another property's value.
        /// </summary>
        string _TableID, _PlayerCard1, _PlayerCard2, _PlayerCard3, _PlayerCard4, _PlayerCard5, _PlayerCard6, _PlayerCard7, _HighLightCard;
        /// <summary>
        /// Both flags start false, so a new tab is neither highlighted nor selected until set.
        /// </summary>
        bool _IsHighlight, _IsSelected;
        /// <summary>
        /// For a tournament the key joins two ids with a hyphen, so it cannot be parsed as one
        /// number.
        /// </summary>
        public string TableID { get => _TableID; set => SetProperty(ref _TableID, value); }
        public string PlayerCard1 { get => _PlayerCard1; set => SetProperty(ref _PlayerCard1, value); }
        public string PlayerCard2 { get => _PlayerCard2; set => SetProperty(ref _PlayerCard2, value); }
        public string PlayerCard3 { get => _PlayerCard3; set => SetProperty(ref _PlayerCard3, value); }
        public string PlayerCard4 { get => _PlayerCard4; set => SetProperty(ref _PlayerCard4, value); }
        public string PlayerCard5 { get => _PlayerCard5; set => SetProperty(ref _PlayerCard5, value); }
        public string PlayerCard6 { get => _PlayerCard6; set => SetProperty(ref _PlayerCard6, value); }
        public string PlayerCard7 { get => _PlayerCard7; set => SetProperty(ref _PlayerCard7, value); }
        public string HighLightCard { get => _HighLightCard; set => SetProperty(ref _HighLightCard, value); }
        public bool IsHighlight { get => _IsHighlight; set => SetProperty(ref _IsHighlight, value); }
        public bool IsSelected { get => _IsSelected; set => SetProperty(ref _IsSelected, value); }
    }
}
