/*
 * Loads the page's layout from its XAML markup, then finds each named element and keeps it in a
 * field for the rest of the partial class.
 */
namespace BriteNo.Views.Lobby
{
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Lobby\\NewGameLobby.xaml")]
    public partial class NewGameLobby : global::Xamarin.Forms.ContentPage, global::System.IDisposable
    {
        global::Xamarin.Forms.ScrollView LobbyContentView;
        global::Xamarin.Forms.StackLayout LobbyScrollviewHolder;
        global::Xamarin.Forms.Label label;
        global::DLToolkit.Forms.Controls.FlowListView MyClubsList;
        global::Xamarin.Forms.DataTemplate view;
        /// <summary>
        /// Must run before any of these fields is read, since each stays null until its lookup here
        /// assigns it.
        /// </summary>
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(BriteNo.Views.Lobby.NewGameLobby));
            LobbyContentView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ScrollView>
                                                                                    (this, "LobbyContentView");
            LobbyScrollviewHolder =
                global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(
                    this, "LobbyScrollviewHolder");
            label = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "label");
            MyClubsList = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::DLToolkit.Forms.Controls.FlowListView>
                                                                                     (this, "MyClubsList");
            view = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.DataTemplate>(
                        this, "view");
        }
    }
}
