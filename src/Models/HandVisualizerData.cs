using System.Collections.Generic;

namespace BriteNo.Models
{
    /// <summary>The web API's answer to GetHandVisualizerData: the hands that match the filter.</summary>
    public class HandVisualizerData
    {
        public List<HandVisualizerDataList> ObjHandVisualizerList { get; set; } = new List<HandVisualizerDataList>();
    }
}
