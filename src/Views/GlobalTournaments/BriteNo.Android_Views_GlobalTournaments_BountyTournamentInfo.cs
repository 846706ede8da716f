/*
 * A popup that shows the bounty details of one tournament. The constructor turns the passed object
 * into a tournament id, creates a view model for it and binds the page to that view model. Each
 * time the page appears, it asynchronously fetches the player's registration status and copies the
 * bounty fields onto the view model. While doing so it swaps known English phrases in the
 * description for translated text and shows either the pool labels or the player labels, depending
 * on the bounty type. The close button and a touch both pop the top popup.
 */
namespace BriteNo.Views.GlobalTournaments {
    
    
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class BountyTournamentInfo : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        /// <summary>
        /// The page's binding context, so bounty values written to it here reach the bound labels.
        /// </summary>
        private  BriteNo.ViewModels.Tournament.TournamentViewModel tvm;
        
        public  bool IsPageOpen;
        
        /// <summary>
        /// Starts as an empty instance so the field is never null before the first fetch finishes.
        /// </summary>
        private  BriteNo.Models.TourRegData playerRegStatus = new BriteNo.Models.TourRegData();
        
        /// <summary>
        /// Convert.ToInt32 must accept TempObj, so "42" becomes 42, while a non-numeric value
        /// throws here and no page is built.
        /// </summary>
        public BountyTournamentInfo(dynamic TempObj) {
            this.tvm = new global::BriteNo.ViewModels.Tournament.TournamentViewModel(0);
            this.tvm.TourID = System.Convert.ToInt32(TempObj);
            this.BindingContext = this.tvm;
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            try {
                // The method being called is async void, so this catch only sees errors raised
                // before its first await.
                GetTourRegStatus(this.tvm.TourID);
            }
            catch (System.Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog(("Error BountyTournamentInfo-OnAppearing " + ex.Message));
            }
        }
        
        public async void GetTourRegStatus(long TourID) {
            try {
                this.playerRegStatus = await this.tvm.GetTournamentRegStatus(TourID);
                this.tvm.BountyType = this.playerRegStatus.BountyType;
                this.tvm.BountyFees = this.playerRegStatus.BountyFee;
                this.tvm.BountyPool = this.playerRegStatus.BountyPool;
                // The Replace calls are ordinal and case-sensitive, so only exact phrases are
                // translated. A null BountyDesc throws and is logged below, and no labels are
                // shown.
                this.tvm.BountyDesc = this.playerRegStatus.BountyDesc.Replace("Progressive bounty at least", App.translateExtension.TranslateTextValue("BountyDis1")).Replace("will be awarded for each player you eliminate", App.translateExtension.TranslateTextValue("BountyDis2")).Replace("and remaining amount added to progresive bounty", App.translateExtension.TranslateTextValue("BountyDis3")).Replace("added to your own bounty", App.translateExtension.TranslateTextValue("BountyDis4")).Replace("Beat the pro player and win the bounty prize", App.translateExtension.TranslateTextValue("BountyDis5"));
                this.tvm.BountyPlayer = this.playerRegStatus.BountyPlayer;
                // Any other value, including null, shows the player labels. Labels are only ever
                // made visible, never hidden again.
                if (((this.tvm.BountyType == "KNOCKOUT") 
                            || (this.tvm.BountyType == "PROGRESSIVE"))) {
                    this.LblBountyPool.IsVisible = true;
                    this.LblBountyPoolTxt.IsVisible = true;
                }
                else {
                    this.LblBountyPlayer.IsVisible = true;
                    this.LblBountyPlayerTxt.IsVisible = true;
                }
            }
            catch (System.Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog(("Error BountyTournamentInfo-GetTourRegStatus " + ex.Message));
            }
        }
        
        private void OnBtnClosePopup(object sender, System.EventArgs args) {
            // PopAsync is not awaited, so a failure in it is not observed here.
            if ((global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)) {
                global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
        }
        
        private void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args) {
            try {
                if ((global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)) {
                    global::Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (System.Exception ex) {
                global::BriteNo.UtilityClasses.ModCommon.TraceLog(("Error Language BountyTournamentInfo-Handle_TouchCompleted " + ex.Message));
            }
        }
        
        protected override bool OnBackButtonPressed() {
            // Returning false does not mark the back press as handled.
            return false;
        }
        
        protected override void OnDisappearing() {
            base.OnDisappearing();
            this.IsPageOpen = false;
        }
    }
}
