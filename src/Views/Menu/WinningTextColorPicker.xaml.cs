/*
 * Lets the user pick a winning-text colour. The view model loads the colour items, the flow list
 * shows them, and a tap marks one item and raises WinningColorCommand with its BackColor string.
 * Each item's ImageOpacity2 holds the selection state (1 marks the selected item, 0 the rest),
 * shared with the view model's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DLToolkit.Forms.Controls;
using BriteNo.ViewModels.Lobby;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;

namespace BriteNo.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WinningTextColorPicker : ContentView
    {
        #region GLOBALVELABEL
        /// <summary>
        /// Raised with the chosen BackColor; the null-conditional invoke means having no subscriber
        /// is fine.
        /// </summary>
        public event WinningTextColorCommandDelegate WinningColorCommand;
        readonly ProfilePageViewModel vm = new ProfilePageViewModel();
        #endregion
        #region CONSTRUCTOR
        public WinningTextColorPicker()
        {
            BindingContext = vm;
            InitializeComponent();

            // Because the method is async void, the constructor returns before the list has
            // loaded.
            GetWTColorList();

        }
        public async void GetWTColorList()
        {
            await vm.ShowWinningTextColorList();
            // Set only after the await, so the flow list stays empty until loading finishes.
            ColorItemList.FlowItemsSource = vm._ChooseWinningTextColor;
        }


        private void ColorItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                {
                    return;
                }
                this.ColorTapped(e.Item);

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error WinningTextColorPicker-ItemTapped " + ex.Message.ToString());
            }
        }
        private void ColorTapped(object ObjTemp)
        {
            try
            {
                // Clearing every item first leaves at most one item at opacity 1.
                foreach (var allcolor in vm._ChooseWinningTextColor)
                {
                    allcolor.ImageOpacity2 = 0;
                }
                ((dynamic)ObjTemp).ImageOpacity2 = 1;

                // Both queries filter the same items, so keys1[0] exists whenever keys.Count is
                // above zero.
                List<string> keys = vm._ChooseWinningTextColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList<string>();
                List<string> keys1 = vm._ChooseWinningTextColor.Where(x => x.ImageOpacity2 == 1).Select(x => x.BackColor).ToList<string>();
                if (keys.Count > 0)
                {
                    vm.SelectedThemeColor = keys1[0];
                    WinningColorCommand?.Invoke(vm.SelectedThemeColor);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so no event is raised.
                ModCommon.TraceLog("Error WinningTextColorPicker-BankListItemTapped " + ex.Message.ToString());
            }
        }
        #endregion
    }
}
