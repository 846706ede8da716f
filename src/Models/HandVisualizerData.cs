namespace BriteNo.Models
{
    /// <summary>The hands the replayer's search found (API GetHandVisualizerData); its rows come with the replayer (issue 10).</summary>
    public class HandVisualizerData
    {
    }
}
