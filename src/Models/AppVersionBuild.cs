namespace BriteNo.Models
{
    /// <summary>The platform's app version (DependencyService).</summary>
    public interface AppVersionBuild
    {
        string GetVersionNumber();
    }
}
