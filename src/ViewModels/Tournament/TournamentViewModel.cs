/*
 * Fetches one tournament's data from the web service for the signed-in user. Each fetch builds the
 * same filter from a tournament id and the current user's skin and user id. It sends that filter
 * with an operation name through WebServiceCall.GetDataFromAPI and parses the JSON reply with
 * Json.NET. Errors are written to ModCommon.TraceLog and never rethrown, so callers get null (or,
 * for the registration status, the last known value) instead of an exception. Only
 * GetTournamentRegStatus takes its id as an argument; the other three fetches read TourID.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;

namespace BriteNo.ViewModels.Tournament
{
    /// <summary>One tournament's pages (details, registration, unregistration, bounty): its costs, tickets, bounty and the player's registration status.</summary>
    public class TournamentViewModel : ChangePropertyClass
    {
        long _TourID;
        string _BuyIn, _TicketName, _RegisterTicketNote, _BountyType, _BountyFees, _BountyPool, _BountyDesc, _BountyPlayer;
        double _TourneyChips, _VipPoints;
        bool _IsEnableButton = true;

        public TournamentViewModel(long tourId)
        {
            // The parameterless fetches build their filter from this id, so a view model made for
            // one tournament queries only that one unless TourID is reassigned.
            _TourID = tourId;
        }

        public long TourID { get => _TourID; set => SetProperty(ref _TourID, value); }
        public string BuyIn { get => _BuyIn; set => SetProperty(ref _BuyIn, value); }
        public double TourneyChips { get => _TourneyChips; set => SetProperty(ref _TourneyChips, value); }
        public double VipPoints { get => _VipPoints; set => SetProperty(ref _VipPoints, value); }
        public string TicketName { get => _TicketName; set => SetProperty(ref _TicketName, value); }
        public string RegisterTicketNote { get => _RegisterTicketNote; set => SetProperty(ref _RegisterTicketNote, value); }
        public string BountyType { get => _BountyType; set => SetProperty(ref _BountyType, value); }
        public string BountyFees { get => _BountyFees; set => SetProperty(ref _BountyFees, value); }
        public string BountyPool { get => _BountyPool; set => SetProperty(ref _BountyPool, value); }
        public string BountyDesc { get => _BountyDesc; set => SetProperty(ref _BountyDesc, value); }
        public string BountyPlayer { get => _BountyPlayer; set => SetProperty(ref _BountyPlayer, value); }
        public bool IsEnableButton { get => _IsEnableButton; set => SetProperty(ref _IsEnableButton, value); }

        /// <summary>
        /// Unlike the properties above, these plain auto-properties do not go through SetProperty
        /// when assigned.
        /// </summary>
        public string GenericTicket { get; set; }
        public string SpecificTicket { get; set; }
        public string IsFreeRoll { get; set; }
        public double TourFeeTotal { get; set; }
        /// <summary>"true" when a freeroll is entered without a ticket.</summary>
        public string WithOutTicket { get; set; } = "true";
        /// <summary>
        /// Starts as an empty object so readers get a non-null status before the first fetch
        /// completes.
        /// </summary>
        public TourRegData playerRegStatus { get; set; } = new TourRegData();
        public List<TournamentTicket> tourTickets { get; set; }

        /// <summary>
        /// Read at each call, so the ids come from whichever user is signed in at that moment; both
        /// ids are sent as strings.
        /// </summary>
        TourneyLobbyFilter Filter(long tourId) => new TourneyLobbyFilter
        {
            TourId = tourId.ToString(),
            SkinID = App.objMainUserViewModel.SkinID.ToString(),
            UserId = App.objMainUserViewModel.UserId
        };

        /// <summary>The player's registration status (and the tournament's bounty), kept in playerRegStatus.</summary>
        public async Task<TourRegData> GetTournamentRegStatus(long TourID)
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetTournamentRegStatus", Filter(TourID));
                // A JSON null reply deserializes to null and is replaced by an empty status. On an
                // exception the previous value is left in place and returned below.
                playerRegStatus = JsonConvert.DeserializeObject<TourRegData>(result) ?? new TourRegData();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-GetTournamentRegStatus " + ex.Message);
            }
            return playerRegStatus;
        }

        /// <summary>The player's tickets that this tournament accepts.</summary>
        public async Task<List<TournamentTicket>> TourTicketList()
        {
            // Stays null when the call or the parse throws, so callers must check for null before
            // using the list.
            List<TournamentTicket> tickets = null;
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetTourTicketList", Filter(TourID));
                tickets = JsonConvert.DeserializeObject<List<TournamentTicket>>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-TourTicketList " + ex.Message);
            }
            return tickets;
        }

        /// <summary>The tournament as the lobby lists it (GetTournamentInfo).</summary>
        public async Task<TournamentInfo> GetTournamentInfo()
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetTournamentInfo", Filter(TourID));
                // The literal reply "false" becomes null here instead of being passed to the JSON
                // parser as a TournamentInfo.
                return result == "false" ? null : JsonConvert.DeserializeObject<TournamentInfo>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-GetTournamentInfo " + ex.Message);
            }
            return null;
        }

        /// <summary>The tournament's structure, prize pool, stacks and players (GetTourneyInfoData).</summary>
        public async Task<GetTourneyData> GetTourneyInfoData()
        {
            try
            {
                string result = await WebServiceCall.GetDataFromAPI("GetTourneyInfoData", Filter(TourID));
                // Any failure falls through to the null return below.
                return JsonConvert.DeserializeObject<GetTourneyData>(result);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentViewModel-GetTourneyInfoData " + ex.Message);
            }
            return null;
        }
    }
}
