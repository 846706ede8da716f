/*
 * Declares that ThemeSettingPopupPage derives from Rg.Plugins.Popup's PopupPage, which is why the
 * code-behind shows and closes it through PopupNavigation. It also holds fields for the named XAML
 * elements, which InitializeComponent assigns.
 */
namespace BriteNo.Views.Profile
{
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\Profile\\ThemeSettingPopupPage.xaml")]
    public partial class ThemeSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblThemeSettHdr;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Image ImgClosePopup;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lbltable;
        /// <summary>
        /// Receives vm.TableList as FlowItemsSource. Its ItemTapped selection changes
        /// SelectedTable.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DLToolkit.Forms.Controls.FlowListView TableItemList;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblFacecard;
        /// <summary>
        /// Receives vm.CardList, not a list named after face cards. Selections here become
        /// SelectedFaceCard.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DLToolkit.Forms.Controls.FlowListView FaceCardItemList;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label lblBackcard;
        /// <summary>
        /// Receives vm.BackCardList. Selections here become SelectedBackCard.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::DLToolkit.Forms.Controls.FlowListView BackCardItemList;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Image ImgFooterBG;
        /// <summary>
        /// A SubmitImage control. Its name suggests going back, but which handler it fires is set
        /// in the markup.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::BriteNo.Views.ActionButton.SubmitImage LblBack;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::BriteNo.Views.ActionButton.SubmitImage lblSaveButton;
    }
}
