namespace BriteNo.Models
{
    /// <summary>The platform's location switch (DependencyService): whether the device's location service is on.</summary>
    public interface IGPSPermission
    {
        bool IsLocationEnabled();
    }
}
