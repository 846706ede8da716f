namespace BriteNo.Models
{
    /// <summary>
    /// What one seat shows: the player, his chips and the table's kind (Omaha card count,
    /// tournament, anonymous), whether he holds the dealer button, and the seat number.
    /// </summary>
    public class PlayerModel : ChangePropertyClass
    {
        string _PlayerName = "";
        double _PlayerCredit;
        bool _IsDealer;
        System.Drawing.Color _PlayerColorNote = System.Drawing.Color.Transparent;
        string _PlayerColorNoteSource = "name_chips.png";
        public string PlayerName { get => _PlayerName; set => SetProperty(ref _PlayerName, value); }
        public double PlayerCredit { get => _PlayerCredit; set => SetProperty(ref _PlayerCredit, value); }
        public bool IsDealer { get => _IsDealer; set => SetProperty(ref _IsDealer, value); }
        /// <summary>The colour of the user's note on this player, and the name plate drawn in it.</summary>
        public System.Drawing.Color PlayerColorNote { get => _PlayerColorNote; set => SetProperty(ref _PlayerColorNote, value); }
        public string PlayerColorNoteSource { get => _PlayerColorNoteSource; set => SetProperty(ref _PlayerColorNoteSource, value); }
        public int PlayerId { get; set; }
        /// <summary>The name shown in chat (the anonymous tables hide the real one) and the avatar.</summary>
        public string PlayerDisplayName => IsAnonymousTable ? "Player " + MySeatNo : PlayerName;
        public string PlayerImageURL { get; set; }
        public int MySeatNo { get; set; }
        public bool IsOmaha { get; set; }
        public bool IsOmaha5Card { get; set; }
        public bool IsOmaha6Card { get; set; }
        public bool IsOmaha7Card { get; set; }
        public bool IsTourney { get; set; }
        public bool IsAnonymousTable { get; set; }
    }
}
