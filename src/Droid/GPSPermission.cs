using BriteNo.Models;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(BriteNo.Droid.GPSPermission))]
namespace BriteNo.Droid
{
    /// <summary>The device's location is on when the location service can give a position.</summary>
    public class GPSPermission : IGPSPermission
    {
        public bool IsLocationEnabled()
        {
            try
            {
                return Geolocation.GetLastKnownLocationAsync().Result != null;
            }
            catch (System.Exception)
            {
                // Location switched off or not available on this device.
                return false;
            }
        }
    }
}
