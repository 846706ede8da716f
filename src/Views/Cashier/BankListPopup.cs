/*
 * Shows a list of banks as a popup and reports the tapped bank to whoever opened it through one of
 * three events. The caller passes the list and a mode string; the mode decides which event fires
 * and what data goes with it. A tap marks one item as selected by swapping its two image-opacity
 * flags, reads the selection back out of the list, raises the event, then closes the topmost
 * popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using BriteNo.ViewModels.Cashier;
using static BriteNo.ViewModels.Cashier.CashierViewModel;

namespace BriteNo.Views.Cashier
{
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BankListPopup : global::Rg.Plugins.Popup.Pages.PopupPage
    {
        IEnumerable<AllBanks> BankListData;
        /// <summary>
        /// Set as BindingContext in the constructor, before InitializeComponent, so the XAML
        /// bindings resolve against it when the page is built.
        /// </summary>
        CashierViewModel vm = new CashierViewModel();
        /// <summary>
        /// Expected values are "CallFromAddBank", "CallFromBankDetails" and
        /// "CallFromSelectDepositBank"; any other value makes a tap only change the flags and never
        /// raise an event or close the popup.
        /// </summary>
        string CallFromName;

        public event BankMenuCommandDelegate BankMenuCommand;
        public event SavedBankMenuCommandDelegate SaveBankMenuCommand;
        public event SelectDeposiBankCommandDelegate SelectDepositBankMenuCommand;

        public BankListPopup(dynamic TempObj, string CallFrom)
        {
            this.BindingContext = vm;
            InitializeComponent();
            // The same dynamic object feeds the ListView and the field below. The field assignment
            // converts it at run time, so it must be an IEnumerable<AllBanks>, or the constructor
            // throws.
            BankListView.ItemsSource = TempObj;
            BankListData = TempObj;
            CallFromName = CallFrom;
        }

        private void BankItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                if (e.Item == null)
                {
                    return;
                }
                else
                {                    
                    // Any exception from the tap handling is caught here and written to the trace
                    // log with a "Cashier-BankItemTapped" prefix.
                    BankListItemTapped(e.Item);
                }
            }
            catch (Exception ex)
            {
                BriteNo.UtilityClasses.ModCommon.TraceLog("Error Cashier-BankItemTapped " + ex.Message.ToString());
            }
        }

        public async void BankListItemTapped(dynamic ObjTemp)
        {
            try
            {
                // The selection lives in the items themselves: clearing every item first keeps at
                // most one item with ImageOpacity2 == 1, as long as the tapped object is in this
                // list.
                foreach (var item in BankListData)
                {
                    item.ImageOpacity2 = 0;
                    item.ImageOpacity1 = 1;
                }

                ObjTemp.ImageOpacity1 = 0;
                ObjTemp.ImageOpacity2 = 1;

                if (CallFromName == "CallFromAddBank")
                {
                    // Both lists come from the same filter, so with a single selection each holds
                    // one element, for example one BankID and its MyBankName.
                    List<string> ListString = BankListData.Where(x => x.ImageOpacity2 == 1).Select(x => x.BankID).ToList();
                    List<string> ListString1 = BankListData.Where(x => x.ImageOpacity2 == 1).Select(x => x.MyBankName).ToList();

                    if (ListString.Count > 0)
                    {
                        // Handlers run before the popup is popped, so subscribers see the
                        // selection while the popup is still on the stack.
                        BankMenuCommand?.Invoke(ListString, ListString1);
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                        }
                    }
                }
                else if (CallFromName == "CallFromBankDetails")
                {
                    List<string> ListString = BankListData.Where(x => x.ImageOpacity2 == 1).Select(x => x.MyBankName).ToList();
                    List<int> ListInt = BankListData.Where(x => x.ImageOpacity2 == 1).Select(x => x.Index).ToList();

                    if (ListString.Count > 0)
                    {
                        SaveBankMenuCommand?.Invoke(ListString, ListInt);
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                        }
                    }
                }
                else if (CallFromName == "CallFromSelectDepositBank")
                {
                    // SingleOrDefault yields null when nothing is selected, and then no event
                    // fires and the popup stays open.
                    var SelectedDatas = BankListData.SingleOrDefault(x => x.ImageOpacity2 == 1);
                    if (SelectedDatas != null)
                    {
                        SelectDepositBankMenuCommand?.Invoke(SelectedDatas);
                        if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                        {
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BriteNo.UtilityClasses.ModCommon.TraceLog("Error Cashier-BankListItemTapped " + ex.Message.ToString());
            }
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    // The pop is started but not awaited, so the handler returns at once and only
                    // exceptions thrown before the task starts reach the empty catch.
                    _ = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false does not consume the press, so the default back-button handling
            // still runs.
            return false;
        }
    }
}
