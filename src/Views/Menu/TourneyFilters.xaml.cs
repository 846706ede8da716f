using System;
using System.Collections.Generic;
using Xamarin.Forms;
using BriteNo.Models;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.Menu
{
    /// <summary>The filter panel's set-up and the checks that have no handler of their own (TourneyFilters.cs has the others).</summary>
    public partial class TourneyFilters : ContentView
    {
        /// <summary>Raised by the reset: the lobby filters its list again.</summary>
        public event EventHandler ItemClicked_Reset;

        // A check's image name → how its flag is written.
        readonly Dictionary<string, Action<bool>> Checks = new Dictionary<string, Action<bool>>
        {
            ["RB_NormalImage"] = v => LobbyFilters.b_SpeedNormal = v,
            ["RB_TurboImage"] = v => LobbyFilters.b_SpeedTurbo = v,
            ["RB_SuperTbroImage"] = v => LobbyFilters.b_SpeedSuperTurbo = v,
            ["RB_NoLimitImage"] = v => LobbyFilters.b_NoLimit = v,
            ["RB_PotLimitImage"] = v => LobbyFilters.b_PotLimit = v,
            ["RB_BetLimitImage"] = v => LobbyFilters.b_BetLimit = v,
            ["RB_FreeRollImage"] = v => TournamentFilters.b_FreeRoll = v,
            ["RB_GuranantedTourImage"] = v => TournamentFilters.b_GuranantedTour = v,
            ["RB_NonGurImage"] = v => TournamentFilters.b_NonGauranted = v,
            ["RB_AnnouncedImage"] = v => TournamentFilters.b_AnnouncedStatus = v,
            ["RB_RegStatmage"] = v => TournamentFilters.b_RegisteringStatus = v,
            ["RB_RunImage"] = v => TournamentFilters.b_RunningStatus = v,
            ["RB_CancelledImage"] = v => TournamentFilters.b_CancelledStatus = v,
            ["RB_FinishImage"] = v => TournamentFilters.b_FinishStatus = v,
            ["RB_HideTblImage"] = v => TournamentFilters.b_LateRegistration = v,
            ["RB_PrivatetblImage"] = v => LobbyFilters.b_PrivateTbl = v,
            ["RB_HideEmpttblImage"] = v => LobbyFilters.b_HideEmptyTbl = v,
        };

        public TourneyFilters()
        {
            InitializeComponent();
        }

        /// <summary>Flips a check (the tapped row's StyleId names its image pair) and its flag, then rebuilds the filters.</summary>
        void OnCheckClick(object sender, EventArgs args)
        {
            try
            {
                string name = ((Element)sender).StyleId;
                var off = this.FindByName<Image>(name);
                var on = this.FindByName<Image>(name + "1");
                bool check = off.Opacity == 1;
                Checks[name](check);
                off.Opacity = check ? 0 : 1;
                on.Opacity = check ? 1 : 0;
                TournamentFilters.ApplyFilters();
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TournyFilters-OnCheckClick " + e.Message);
            }
        }
    }
}
