namespace BriteNo.Models
{
    /// <summary>Ends the app, implemented by the Android head.</summary>
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
