using System.Collections.Generic;
using BriteNo.Models;

namespace BriteNo.UtilityClasses
{
    /// <summary>The last hand's pots and who won each (the side pots the replayer moves to their winners).</summary>
    public static class GameTableChanges
    {
        public static List<HandWinnerPot> lstHandWinners;
    }
}
