using System.Collections.Generic;

namespace BriteNo.ViewModels.MicochartModel
{
    /// <summary>A bar graph of the career page: one bar a label (the day) and a value (the balance).</summary>
    public class GraphChart
    {
        public List<KeyValuePair<string, double>> Entries { get; } = new List<KeyValuePair<string, double>>();
    }
}
