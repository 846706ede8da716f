/*
 * Builds the home-games popup in code, with every entry and picker writing its choice into a
 * HomeGamesViewModel that is also the binding context. The create button checks the view model's
 * validation, asks it for the new home table and, when the answer carries a table id, hands that
 * table to QuickPlayPopup.OpenTable. The join button works the same way with the id bound into
 * JoinTableId, and it shows a toast when no table comes back. Exceptions in either handler are
 * only traced, so after a failure the popup stays open.
 */
using System;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Home;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace BriteNo.Views.Home
{
    /// <summary>
    /// Home games from the side menu: a private table made from its name, stakes, buy-in range (in big blinds) and
    /// session length, or one joined by its id; either opens in the game tab.
    /// </summary>
    public class HomeGamesPopup : PopupPage
    {
        readonly HomeGamesViewModel vm = new HomeGamesViewModel();

        public HomeGamesPopup()
        {
            BackgroundColor = Color.FromHex("#9907080A");
            BindingContext = vm;
            Entry txtTableName = new Entry { StyleId = "txtTableName", Placeholder = App.translateExtension.TranslateTextValue("lblTableName") };
            // The table name reaches the view model only through this handler, not through a
            // binding, so the typed text is pushed on every change.
            txtTableName.TextChanged += (s, e) => vm.TbleName = e.NewTextValue;
            Picker pickBlinds = new Picker { StyleId = "pickBlinds", ItemsSource = vm.ArrBlinds };
            // The handler is attached before SelectedIndex is set, so setting index 5 on the next
            // line raises SelectedIndexChanged and writes the default stake into vm.Blinds. With
            // the order reversed, vm.Blinds would stay unset until the player picks.
            pickBlinds.SelectedIndexChanged += (s, e) => vm.Blinds = (string)pickBlinds.SelectedItem;
            pickBlinds.SelectedIndex = 5;
            Picker pickMinLimit = new Picker { StyleId = "pickMinLimit", ItemsSource = vm.ArrMinMaxLimit };
            pickMinLimit.SelectedIndexChanged += (s, e) => vm.MinLimit = Convert.ToDouble(pickMinLimit.SelectedItem);
            // BuyInLower is used as a position in ArrMinMaxLimit, not as an amount, and the
            // handler above turns the item at that position into vm.MinLimit.
            pickMinLimit.SelectedIndex = vm.BuyInLower;
            Picker pickMaxLimit = new Picker { StyleId = "pickMaxLimit", ItemsSource = vm.ArrMinMaxLimit };
            pickMaxLimit.SelectedIndexChanged += (s, e) => vm.MaxLimit = Convert.ToDouble(pickMaxLimit.SelectedItem);
            pickMaxLimit.SelectedIndex = vm.BuyInUpper;
            Picker pickTime = new Picker { StyleId = "pickTime", ItemsSource = vm.ArrTotalTime };
            // The invariant culture makes an item such as "1.5" parse as 1.5 whatever decimal
            // separator the device uses.
            pickTime.SelectedIndexChanged += (s, e) => vm.Tableshowtime = Convert.ToDouble(pickTime.SelectedItem, System.Globalization.CultureInfo.InvariantCulture);
            pickTime.SelectedIndex = 1;
            Button BtnCreateTable = new Button { StyleId = "BtnCreateTable", Text = App.translateExtension.TranslateTextValue("lblCreateTable") };
            BtnCreateTable.Clicked += OnCreateTable;
            Entry txtJoinTableId = new Entry { StyleId = "txtJoinTableId", Placeholder = App.translateExtension.TranslateTextValue("lblTableId"), Keyboard = Keyboard.Numeric };
            // Entry.Text binds two-way by default, so the typed id is already in vm.JoinTableId
            // when OnJoinTable runs.
            txtJoinTableId.SetBinding(Entry.TextProperty, nameof(vm.JoinTableId));
            Button BtnJoinTable = new Button { StyleId = "BtnJoinTable", Text = App.translateExtension.TranslateTextValue("lblJoin") };
            BtnJoinTable.Clicked += OnJoinTable;
            // The header text is read once from vm.FormTitle here rather than bound, so later
            // changes to FormTitle do not show.
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20),
                BackgroundColor = Color.FromHex("#191919"),
                Children =
                {
                    new Label { StyleId = "lblHeader", Text = vm.FormTitle, Style = (Style)Application.Current.Resources["CommonLabelColor"], HorizontalOptions = LayoutOptions.Center },
                    txtTableName, pickBlinds, pickMinLimit, pickMaxLimit, pickTime, BtnCreateTable, txtJoinTableId, BtnJoinTable
                }
            };
        }

        async void OnCreateTable(object sender, EventArgs e)
        {
            try
            {
                // On false, nothing is requested and the popup stays as it is.
                if (!vm.CreateTableValid())
                {
                    return;
                }
                HomeTable ObjTable = await vm.GetHomeGamesData();
                // A null answer or an empty tableid leaves the popup open without a message,
                // unlike the join path, which shows a toast.
                if (!string.IsNullOrEmpty(ObjTable?.tableid))
                {
                    await QuickPlayPopup.OpenTable(this, ObjTable);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeGamesPopup-OnCreateTable " + ex.Message);
            }
        }

        async void OnJoinTable(object sender, EventArgs e)
        {
            try
            {
                Table ObjTable = await vm.GetJoinPrivateTableData();
                // The ?. treats a null answer the same as a table without an id.
                if (string.IsNullOrEmpty(ObjTable?.tableid))
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgNoPrivateTable"));
                    return;
                }
                await QuickPlayPopup.OpenTable(this, ObjTable);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error HomeGamesPopup-OnJoinTable " + ex.Message);
            }
        }
    }
}
