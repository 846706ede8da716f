using DLToolkit.Forms.Controls;
using BriteNo.CustomCarouselView;
using BriteNo.Controls;
using BriteNo.Platform.FlowListView;
using BriteNo.Renderers;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables.SubViews;
using BriteNo.Views.IPhone;
using BriteNo.Views.Menu;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using static BriteNo.UtilityClasses.RotationHelper;
namespace BriteNo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewGameLobby : ContentPage, IDisposable
    {
    }
}
