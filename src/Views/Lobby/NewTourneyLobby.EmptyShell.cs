using System;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.CustomControls;
using BriteNo.Models;
using BriteNo.Models.ServerModels;
using Newtonsoft.Json.Linq;
using Plugin.SimpleAudioPlayer;
using Plugin.Settings;
using BriteNo.Resx;

namespace BriteNo.Views.Lobby
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewTourneyLobby : ContentPage, IDisposable
    {
    }
}
