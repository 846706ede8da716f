namespace BriteNo.Models
{
    /// <summary>The platform's toast, implemented by the Android head.</summary>
    public interface IToastMessage
    {
        void ShowToast(string message, bool isLong, string position);
    }
}
