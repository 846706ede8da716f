/*
 * Holds the career page's filter choices, sends them with the current user's ids to the
 * GetCareerTabData web method, and copies the returned totals and rates into bindable properties.
 * The counts are kept as strings for display, while the six rates stay in percent and each
 * Progress property divides its rate by 100 for a ring control. Callers set the filter properties
 * before calling GetCareerTabData; a failed or refused reply leaves the previous figures in place.
 */
using System;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;

namespace BriteNo.ViewModels.Profile
{
    /// <summary>The career page (the profile's statistics): the game type and report asked for, and the figures the server computed.</summary>
    public class CareerViewModel : ChangePropertyClass
    {
        /// <summary>
        /// These start values show Texas Holdem with zero counts until a reply arrives.
        /// </summary>
        string _HeaderText = "Texas Holdem", _Career_TotalGames = "0", _Career_Winner = "0", _Career_TotalHands = "0";
        public string HeaderText { get { return _HeaderText; } set { SetProperty(ref _HeaderText, value); } }
        /// <summary>
        /// The defaults ask for main type "G", sub-type "Texas", no tournament type and the day
        /// report "D"; they go to the server exactly as stored.
        /// </summary>
        public string FilterMainType { get; set; } = "G";
        public string FilterSubType { get; set; } = "Texas";
        public string TournamentType { get; set; } = "";
        public string ReportType { get; set; } = "D";
        /// <summary>
        /// The four dates are sent as the caller formatted them and stay null until set.
        /// </summary>
        public string RptStartDate { get; set; }
        public string RptEndDate { get; set; }
        public string RptGraphStartDate { get; set; }
        public string RptGraphEndDate { get; set; }

        public string Career_TotalGames { get { return _Career_TotalGames; } set { SetProperty(ref _Career_TotalGames, value); } }
        public string Career_Winner { get { return _Career_Winner; } set { SetProperty(ref _Career_Winner, value); } }
        public string Career_TotalHands { get { return _Career_TotalHands; } set { SetProperty(ref _Career_TotalHands, value); } }
        // The rates in percent, and the same as a share of the ring (0 to 1).
        public double Career_VIPI { get; set; }
        public double Career_PFR { get; set; }
        public double Career_WTSD { get; set; }
        public double Career_WSSD { get; set; }
        public double Career_BET3 { get; set; }
        public double Career_CBET { get; set; }
        /// <summary>
        /// Example: a VPIP of 25 gives 0.25 here. These are computed on each read; neither they nor
        /// the rates above go through SetProperty.
        /// </summary>
        public double Career_ProgressVPIP => Career_VIPI / 100;
        public double Career_ProgressPFR => Career_PFR / 100;
        public double Career_ProgressWTSD => Career_WTSD / 100;
        public double Career_ProgressWSSD => Career_WSSD / 100;
        public double Career_ProgressBET3 => Career_BET3 / 100;
        public double Career_ProgressCBET => Career_CBET / 100;

        /// <summary>The report of the chosen game type and days from the server; null when it failed.</summary>
        public async Task<CareerTabData> GetCareerTabData()
        {
            try
            {
                CareerFilter filter = new CareerFilter
                {
                    UserId = App.objMainUserViewModel.UserId, SkinID = App.objMainUserViewModel.SkinID,
                    FilterMainType = FilterMainType, FilterSubType = FilterSubType, TournamentType = TournamentType, ReportType = ReportType,
                    RptStartDate = RptStartDate, RptEndDate = RptEndDate, RptGraphStartDate = RptGraphStartDate, RptGraphEndDate = RptGraphEndDate
                };
                string resultData = await WebServiceCall.GetDataFromAPI("GetCareerTabData", filter);
                CareerTabData data = JsonConvert.DeserializeObject<CareerTabData>(resultData);
                // A null body or a false Status returns before any property changes, so the page
                // keeps its earlier figures.
                if (data == null || !data.Status)
                    return null;
                Career_TotalGames = data.TotalGames.ToString();
                Career_Winner = data.TotalWinner.ToString();
                Career_TotalHands = data.TotalHands.ToString();
                Career_VIPI = data.VPIP;
                Career_PFR = data.PFR;
                Career_WTSD = data.WTSD;
                Career_WSSD = data.WSSD;
                Career_BET3 = data.BET3;
                Career_CBET = data.CBET;
                return data;
            }
            catch (Exception ex)
            {
                // Network and JSON errors are traced and also reported as null, so callers see a
                // single failure value.
                ModCommon.TraceLog("Error CareerViewModel-GetCareerTabData " + ex.Message);
                return null;
            }
        }
    }
}
