using Xamarin.Forms;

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
        Color _PlayerColorNote = Color.Transparent;
        public string PlayerName { get => _PlayerName; set => SetProperty(ref _PlayerName, value); }
        public double PlayerCredit { get => _PlayerCredit; set => SetProperty(ref _PlayerCredit, value); }
        public bool IsDealer { get => _IsDealer; set => SetProperty(ref _IsDealer, value); }
        public Color PlayerColorNote { get => _PlayerColorNote; set => SetProperty(ref _PlayerColorNote, value); }
        public int MySeatNo { get; set; }
        public bool IsOmaha { get; set; }
        public bool IsOmaha5Card { get; set; }
        public bool IsOmaha6Card { get; set; }
        public bool IsOmaha7Card { get; set; }
        public bool IsTourney { get; set; }
        public bool IsAnonymousTable { get; set; }
    }
}
