// Stand-in for the Xamarin.Essentials package: screen, position and main thread, answered by the phone stand-in.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>Screen size in pixels and pixels per device-independent unit.</summary>
    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => Platform.MainDisplay;
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public enum GeolocationAccuracy
    {
        Best
    }

    public class GeolocationRequest
    {
        /// <summary>The phone stand-in always has a fix, so accuracy and timeout change nothing.</summary>
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(Platform.LastKnownLocation);

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Platform.LastKnownLocation);
    }

    /// <summary>The UI thread is the one Xamarin.Forms' Device runs on.</summary>
    public static class MainThread
    {
        public static bool IsMainThread => !Xamarin.Forms.Device.IsInvokeRequired;

        /// <summary>Runs the action at once on the UI thread, else posts it there.</summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
        }
    }
}
