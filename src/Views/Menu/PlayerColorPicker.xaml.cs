/*
 * Binds the picker to its own ProfilePageViewModel and fills the flow list once the colour list
 * has loaded. On a tap it marks only the tapped colour and raises PlayerColorCommand with that
 * colour's BackColor.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;

namespace BriteNo.Views.Menu
{
    /// <summary>The colour picker of the players' chat text (the chat settings' second picker), like DealerColorPicker.</summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerColorPicker : ContentView
    {
        public event PlayerColorCommandDelegate PlayerColorCommand;
        readonly ProfilePageViewModel vm = new ProfilePageViewModel();

        public PlayerColorPicker()
        {
            BindingContext = vm;
            InitializeComponent();
            GetPColorList();
        }

        /// <summary>
        /// The list source is set only after ShowPlayerColorList completes, so the picker starts
        /// empty.
        /// </summary>
        public async void GetPColorList()
        {
            await vm.ShowPlayerColorList();
            ColorItemList.FlowItemsSource = vm._ChoosePlayerColor;
        }

        void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                // Every mark is cleared before the tapped one is set to 1, so exactly one colour
                // appears chosen.
                foreach (ProfilePageViewModel.AllSoundType color in vm._ChoosePlayerColor)
                    color.ImageOpacity2 = 0;
                ((ProfilePageViewModel.AllSoundType)e.Item).ImageOpacity2 = 1;
                vm.SelectedPlayerColor = ((ProfilePageViewModel.AllSoundType)e.Item).BackColor;
                PlayerColorCommand?.Invoke(vm.SelectedPlayerColor);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorPicker-ColorItemTapped " + ex.Message);
            }
        }
    }
}
