/*
 * A content view whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRen.Views.Lobby {
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class infoLegendicons : ContentView {
		public infoLegendicons ()
		{
			// Builds the XAML-defined children; named elements stay null until this runs.
			InitializeComponent ();
		}
	}
}
