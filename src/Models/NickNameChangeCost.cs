namespace BriteNo.Models
{
    /// <summary>The reply of the web API's GetNickNameChangeCount: changes made so far and the next one's cost.</summary>
    public class NickNameChangeCost
    {
        public int ChangeCount { get; set; }
        public double Cost { get; set; }
        public string CostMessage { get; set; }
    }
}
