using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BriteNo.LanguageHelpers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourneyInfo : Rg.Plugins.Popup.Pages.PopupPage, IDisposable
    {
        public bool IsPageOpen;
        public string TourneyId;
        public string MyRank;
        ObservableCollection<TourneyListClass> TourneyDatalist = new ObservableCollection<TourneyListClass>();
        private readonly CurrencyConverter ObjCurrencyConverter = new CurrencyConverter();

        // Flag: Has Dispose already been called?
        bool disposed = false;
        // Instantiate a SafeHandle instance.
        System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);
        public TourneyInfo()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            OnSetTourneyData();
        }

        /// <summary>
        /// Runs on every OnAppearing, so it clears the list first; without the Clear a reopened
        /// popup would show each row twice. It is async void, so the outer catch is the only place
        /// its errors are handled.
        /// </summary>
        public async void OnSetTourneyData()
        {
            try
            {
                TourneyDatalist.Clear();

                GetTourneyData objTourneyLeaderBoard = await GetTourneyInfoData();
                if (objTourneyLeaderBoard != null)
                {
                    // The order of these Add calls is the order of the rows on screen. Every label
                    // is chosen by comparing SettingsImplementationChanges.Lang with "es"; any
                    // other value gives the English text.
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "ID del Torneo : " : "Tournament ID : ",
                        Value = TourneyId
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Tipo : " : "Type : ",
                        Value = objTourneyLeaderBoard.Gametype
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Límite : " : "Limit : ",
                        Value = objTourneyLeaderBoard.Limit
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Tiempo acción : " : "Action Time : ",
                        Value = objTourneyLeaderBoard.MoveTime
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Banco de timpo : " : "Time Bank : ",
                        Value = objTourneyLeaderBoard.BonusTime
                    });
                    // MyRank.Substring(5) drops the first five characters and throws if MyRank is
                    // shorter than five; the exception goes to the catch below and no rows are
                    // shown.
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Mi posición : " : "My Position : ",
                        Value = MyRank != null ? MyRank.Substring(5) : "-"
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Nivel Actual : " : "Current Level : ",
                        Value = objTourneyLeaderBoard.CurrentLevel
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Próximo Nivel : " : "Next Level : ",
                        Value =objTourneyLeaderBoard.NextLevel
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Puestos Pagos : " : "Places Paid : ",
                       Value = objTourneyLeaderBoard.CurrentPlacesPaid
                    });
                    // The prize pool is the only value passed through the currency converter, with
                    // the "WithoutSymbol" parameter and the app's culture; the other values are
                    // shown as they arrive.
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Bote de Premios : " : "Prize Pool : ",
                        Value = (string)ObjCurrencyConverter.Convert(objTourneyLeaderBoard.TotalPrize, typeof(string), "WithoutSymbol", App.CustCultureInfo)
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Pila más alta : " : "Highest Stack : ",
                       Value = objTourneyLeaderBoard.LargestStack
                    });
                    TourneyDatalist.Add(new TourneyListClass()
                    {
                        HeaderName = SettingsImplementationChanges.Lang == "es" ? "Pila promedio : " : "Average Stack : ",
                         Value = objTourneyLeaderBoard.AverageStack
                    });
                    // ItemsSource is only assigned when data came back; when the result is null
                    // the list keeps whatever source it had before.
                    TourneyInfoList.ItemsSource = TourneyDatalist;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog(string.Format("Hand TourneyInfo OnSetTourneyData() {0} {1}", ex.Message, ex.StackTrace));
            }
        }
        /// <summary>
        /// Never returns null: a failed call or parse is logged and the empty GetTourneyData
        /// created above is returned, so the caller's null check passes and the rows are built from
        /// default field values.
        /// </summary>
        private async Task<GetTourneyData> GetTourneyInfoData()
        {
            GetTourneyData ObjTourneyInfo = new GetTourneyData();
            try
            {
                // TourneyId must be set before the page appears, because it is sent as TourId to
                // the server.
                TourneyLobbyFilter ObjTourneyLobbyFilter = new TourneyLobbyFilter
                {
                    TourId = TourneyId
                };
                string JsonContent = await WebServiceCall.GetDataFromAPI("GetTourneyInfoData",
                    ObjTourneyLobbyFilter);
                ObjTourneyInfo = JsonConvert.DeserializeObject<GetTourneyData>(JsonContent);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TourneyInfo-GetTourneyInfoData " + ex.Message.ToString());
            }

            return ObjTourneyInfo;
        }

        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            // PopAsync is only called when a popup is on the stack. It is not awaited, so the
            // handler returns before the close animation ends.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // IsPageOpen is cleared here, but this class never sets it to true.
            IsPageOpen = false;
        }
        /// <summary>
        /// Returning false passes the back button to the base handling instead of consuming it
        /// here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        /// <summary>
        /// Use C# destructor syntax for finalization code.
        /// This destructor will run only if the Dispose method 
        /// does not get called.
        /// It gives your base class the opportunity to finalize.
        /// Do not provide destructors in types derived from this class.
        /// </summary>
        ~TourneyInfo()
        {
            // The finalizer calls the public Dispose, which disposes the handle and suppresses
            // finalization again from within the finalizer.
            Dispose();
        }

        public void Dispose()
        {
            //This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The disposed flag makes repeated calls do nothing, so the handle is disposed at most
        /// once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    handle.Dispose();

                    // Note that this is not thread safe.
                    // Another thread could start disposing the object
                    // after the managed resources are disposed,
                    // but before the disposed flag is set to true.
                    // If thread safety is necessary, it must be
                    // implemented by the client.
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
    }
}
