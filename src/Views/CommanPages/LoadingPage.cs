using Xamarin.Forms;

namespace BriteNo.Views.CommanPages
{
    /// <summary>A busy overlay inside a page or popup while its data loads (shown through IsVisible).</summary>
    public class LoadingPage : ContentView
    {
        public LoadingPage()
        {
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
            Content = new ActivityIndicator { IsRunning = true, Color = Color.White, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        }
    }
}
