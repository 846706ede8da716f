namespace BriteNo.Views.Menu {
    using System;
    using System.Linq;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using BriteNo.UtilityClasses;
    using BriteNo.ViewModels.Profile;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class DealerColorPicker : global::Xamarin.Forms.ContentView {
        
        public event DealerColorCommandDelegate DealerColorCommand;
        private BriteNo.ViewModels.Profile.ProfilePageViewModel vm = new BriteNo.ViewModels.Profile.ProfilePageViewModel();
        public DealerColorPicker() {
            BindingContext = vm;
            InitializeComponent();
            GetDColorList();
        }


        public async void GetDColorList()
        {
            await vm.ShowDealerColorList();
            ColorItemList.FlowItemsSource = vm._ChooseDealerColor;
        }

        private void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                    return;
                ColorTapped(e.Item);

            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error theme-ItemTapped " + e1.Message.ToString());
            }
        }


        void ColorTapped(object ObjTemp)
        {
            try
            {
                foreach (ProfilePageViewModel.AllSoundType personObj in vm._ChooseDealerColor.Cast<object>().ToList())
                {
                    personObj.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;
                var BankImgListSel = vm._ChooseDealerColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();

                var SoundIDList = vm._ChooseDealerColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.BackColor).ToList();
                if (BankImgListSel.Count > 0)
                {
                    vm.SelectedDealerColor = SoundIDList[0];
                    DealerColorCommand?.Invoke(vm.SelectedDealerColor);
                }
            }
            catch (Exception e1)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + e1.Message.ToString());
            }

        }
    }
}
