using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Cashier;
using Rg.Plugins.Popup.Services;

namespace BriteNo.Views.Cashier
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CashierHomePage : Xamarin.Forms.ContentPage
    {
		/// <summary>
		/// Constructors. 
		/// </summary>
		public CashierHomePage ()
        {
            try
            {				
			
				InitializeComponent();
                // Binds the page title to a "Title" property on whatever BindingContext is set
                // later.
                this.SetBinding(TitleProperty, new Binding("Title"));
            }
            catch (Exception ex)
            {
            }
        }

		/// <summary>
		/// Opens the cashier on a tab: "DASHBOARD", "DEPOSIT", "WITHDRAW", "REDEEM", "KYCDOCUMENT", "ADDBANK" or "EMAIL".
		/// </summary>
		public CashierHomePage(string TabName) : this()
		{
			try
			{
				BindingContext = vm;
				TransactionList.ItemTemplate = new DataTemplate(new TransactionCellTemplate { root = this }.LoadDataTemplate);
				RedeemPointsList.ItemTemplate = new DataTemplate(LoadDataTemplate);
				vm.OpenDepositPage += OnOpenDepositPage;
				vm.ShowWithdrawConfirmPopup += OnShowWithdrawConfirmPopup;
				App.objMainUserViewModel.PropertyChanged += (s, e) =>
				{
					if (e.PropertyName == nameof(App.objMainUserViewModel.PlayerChip)) vm.AvailableCredit = App.objMainUserViewModel.PlayerChip;
				};
				SetTabs(TabName);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error Cashier-CashierHomePage " + ex.Message);
			}
		}

		CashierViewModel vm = new CashierViewModel();
		CancelWithdrawRequest ObjCancelWithdrawRequest;
		WithdrawConfirmPopup ObjWithdrawConfirmPopup;
		UploadKYCDocument ObjUploadKYCDocument;
		/// <summary>1 MB: a document up to twice this size is accepted (GetFileSize).</summary>
		const double maxSizeInBytes = 1000000;

		/// <summary>The balances on the dashboard, then a fresh CREDITINFO from the lobby server.</summary>
		void BindDashBoardData()
		{
			try
			{
				vm.AvailableCredit = App.objMainUserViewModel.PlayerChip;
				App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute("CREDITINFO\n");
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error Cashier-BindDashBoardData " + ex.Message);
			}
		}

		/// <summary>After a pending request changed: the balance the withdraw tab shows, fresh from the lobby server.</summary>
		void GetPaymentgatewayNotes()
		{
			BindDashBoardData();
		}

		void OnTabTapped(object sender, EventArgs e)
		{
			SetTabs(Convert.ToString(((TappedEventArgs)e).Parameter));
		}

		/// <summary>The action buttons carry their action in ClassId (a quick amount, "GETDEPOSIT", "OnBtnWITHDRAW", …).</summary>
		void OnActionCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			OnQuickActionClick(sender, new TouchEffect.EventArgs.TouchCompletedEventArgs(sender.ClassId));
		}

		async void OnUploadKYCClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				ObjUploadKYCDocument = new UploadKYCDocument(vm.KYCStatus);
				ObjUploadKYCDocument.PopupClose += OnCloseKYCPopup;
				await PopupNavigation.Instance.PushAsync(ObjUploadKYCDocument);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error Cashier-OnUploadKYCClick " + ex.Message);
			}
		}
    }
}
