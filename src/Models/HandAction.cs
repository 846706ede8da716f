namespace BriteNo.Models
{
    /// <summary>One action of a past hand as the hand history lists it.</summary>
    public class HandAction
    {
        public string PlayerPosition { get; set; }
        public string Nickname { get; set; }
        public string ActionType { get; set; }
        public double ActionAmount { get; set; }
        public double PlayerCurrentCredit { get; set; }
        public string Round { get; set; }
    }
}
