namespace BriteNo.Models
{
    /// <summary>The reply of a web API call that only says whether it worked.</summary>
    public class OnSuccesCall
    {
        public bool Status { get; set; }
        public string Message { get; set; }
    }
}
