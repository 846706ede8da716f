using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>One pot of a hand (1-9 are side pots), its amount and the seats that won it.</summary>
    public class HandWinnerPot
    {
        public double potNo { get; set; }
        public double handWinnerAmt { get; set; }
        public List<HandWinner> handWinners { get; set; } = new List<HandWinner>();
    }
}
