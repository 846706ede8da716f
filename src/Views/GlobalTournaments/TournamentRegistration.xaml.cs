/*
 * Drives a popup for registering the player in one tournament, paying by cash, tournament chips,
 * VIP points or a ticket. OnAppearing copies the caller-supplied tournamentInfo into the view
 * model. It then starts the registration-status and ticket requests without awaiting them, and
 * SetRegistrationList enables the payment options the player's balances allow. Each option is a
 * pair of buttons; the one whose second button has opacity 1 is the current choice, and SetTab,
 * CheckRegistrationType and OnOK all read or write that state. OnOK builds a tab-separated
 * REGISTERPLAYER command from the choice, sends it over the shared socket client and closes the
 * popup. Every close path raises TournyRegisterCommand.
 */
namespace BriteNo.Views.GlobalTournaments
{
    using BriteNo.Models;
    using BriteNo.UtilityClasses;
    using BriteNo.ViewModels;
    using BriteNo.ViewModels.Lobby;
    using BriteNo.ViewModels.Tournament;
    using Rg.Plugins.Popup.Extensions;
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TournamentRegistration : PopupPage
    {
        /// <summary>
        /// View model shared with the XAML bindings; every option handler writes its ticket name,
        /// notes and fee into it.
        /// </summary>
        TournamentViewModel tvm;
        /// <summary>
        /// Must be assigned by the caller before the popup appears; OnAppearing reads it at once,
        /// and a null value ends in the logged catch.
        /// </summary>
        public TournamentInfo tournamentInfo;
        /// <summary>
        /// Registration code sent in OnOK: "R" cash, "TC" tournament chips, "VP" VIP points, "TK"
        /// ticket. SetTab and CheckRegistrationType both set it.
        /// </summary>
        string TournamentType;

        CurrencyConverter ObjCurrencyConverter = new CurrencyConverter();
        public bool IsPageOpen;
        /// <summary>
        /// Only ever set to true, in GetTourTicketList, so on a later appearance of the same page
        /// it keeps its earlier value.
        /// </summary>
        bool IsTicketExists = false;
        /// <summary>
        /// Raised with no arguments whenever the popup closes: on success, cancel, deposit, the
        /// close button and the back button.
        /// </summary>
        public event RegisterCommandDelegate TournyRegisterCommand;
        public TournamentRegistration()
        {
            // The binding context is set before InitializeComponent so the XAML bindings resolve
            // against this view model on creation.
            tvm = new TournamentViewModel(0);
            this.BindingContext = tvm;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                tvm.GenericTicket = tournamentInfo.GenericTicket;
                tvm.SpecificTicket = tournamentInfo.SpecificTicket;
                tvm.TourID = Convert.ToInt32(tournamentInfo.Tournamentid);
                // BuyIn is a dash-separated string whose first two parts are summed for the
                // displayed fee, e.g. "10-1" shows 11 after currency formatting. A value with no
                // dash, such as "FREEROLL", is shown as it is.
                tvm.BuyIn = tournamentInfo.BuyIn.Contains("-") ? Convert.ToString(ObjCurrencyConverter.Convert((Convert.ToDouble(tournamentInfo.BuyIn.Split('-')[0]) + Convert.ToDouble(tournamentInfo.BuyIn.Split('-')[1])), typeof(string), null, App.CustCultureInfo)) : tournamentInfo.BuyIn;
                tvm.TourneyChips = tournamentInfo.TourneyChips;
                tvm.VipPoints = tournamentInfo.VipPoints;
                tvm.IsFreeRoll = tournamentInfo.IsFreeRoll;
                tvm.RegisterTicketNote = "";
                // GetTourRegStatus and GetTourTicketList are async void, so this method goes on
                // without waiting. SetRegistrationList therefore runs before any ticket list
                // arrives and sees IsTicketExists as it stood before this call.
                GetTourRegStatus(tvm.TourID);
                SetRegistrationList();

                if (tournamentInfo.AcceptTicket == "Y")
                {
                    // When tickets arrive, this overwrites the ticket name and notes
                    // SetRegistrationList set, and switches the selection to the ticket option.
                    GetTourTicketList();
                }
                else
                {
                    if (SettingsImplementationChanges.Lang == "es")
                    {
                        tvm.TicketName = "No se encontró ticket";
                    }
                    else
                    {
                        tvm.TicketName = "No Ticket Found";
                    }
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnAppearing " + ex.Message.ToString());
            }
        }      

        /// <summary>
        /// Fills tvm.playerRegStatus through the view model; OnOK reads its REGALWD and MinLimit
        /// fields, so a tap on OK before this finishes works on whatever value is there.
        /// </summary>
        public async void GetTourRegStatus(long TourID)
        {
            try
            {
                await tvm.GetTournamentRegStatus(TourID);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration GetTourRegStatus " + ex.Message.ToString());
            }

        }

        /// <summary>
        /// Loads the player's tickets for this tournament and fills the picker with their ticket
        /// numbers. If at least one is found, the first becomes the current ticket name and the
        /// ticket option is selected. If the list is null or empty, the name becomes "No Ticket
        /// Found" and the note shows the not-available message.
        /// </summary>
        public async void GetTourTicketList()
        {
            try
            {
                tvm.tourTickets = await tvm.TourTicketList();
                if (tvm.tourTickets != null)
                {
                    List<String> Tickets = tvm.tourTickets.Select(x => x.TicketNo).ToList();
                    if (Tickets.Count > 0)
                    {
                        TicketPicker.ItemsSource = Tickets;
                        tvm.TicketName = Tickets[0];
                        // Guards against a ticket whose TicketNo is null; such a first entry
                        // leaves IsTicketExists false and falls through to the not-found text.
                        if (tvm.TicketName != null)
                        {
                            IsTicketExists = true;
                            SetTab("TICKETS");
                        }
                    }
                }
                if (!IsTicketExists)
                {
                    tvm.TicketName = "No Ticket Found";
                    tvm.RegisterTicketNote = App.translateExtension.TranslateTextValue("TMsgTourTicketNotAvalible");
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration GetTourTicketList " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Enables the payment options the player can afford and picks the one that starts
        /// selected. A disabled option keeps its XAML defaults; here only the IsEnabled, opacity
        /// and text colour of allowed options change. A BuyIn other than "FREEROLL" must have at
        /// least two dash-separated numbers; otherwise the split index throws, the catch logs it
        /// and the remaining setup is skipped.
        /// </summary>
        private void SetRegistrationList()
        {
            try
            {
                if (tournamentInfo.BuyIn == "FREEROLL")
                {
                    tournamentInfo.BuyIn = "FREEROLL";
                }
                else
                {
                    // Sum of the first two BuyIn parts, e.g. "10-1-0.5" gives 11. The cash check
                    // below compares the player's chips against this total.
                    tvm.TourFeeTotal = Convert.ToDouble(tournamentInfo.BuyIn.Split('-')[0]) + Convert.ToDouble(tournamentInfo.BuyIn.Split('-')[1]);
                }

                // Freeroll path: every affordable option gets its second button at opacity 1,
                // while cash is set back to unselected. With both chips and VIP points affordable,
                // two options show as selected, and CheckRegistrationType then picks "TC" because
                // it tests chips before VIP points.
                if (tvm.IsFreeRoll == "Y")
                {
                    if (tournamentInfo.IsAllowRegWithTournyChip)
                    {
                        // The tournament-chip option is enabled only if the tournament allows it
                        // and the player holds at least the required chips, e.g. 500 held against
                        // 500 required passes.
                        if (App.objMainUserViewModel.PlayerTourneyChips >= tournamentInfo.TourneyChips)
                        {
                            TourneyChipsBtn1.IsEnabled = true;
                            TourneyChipsBtn2.IsEnabled = true;

                            TourneyChipsBtn1.Opacity = 0;
                            TourneyChipsBtn2.Opacity = 1;
                            LblTournyChips.IsEnabled = true;
                            LblTournyChips.TextColor = Color.White;
                        }
                    }
                    if (tournamentInfo.IsAllowRegWithVIPPoints)
                    {
                        if (App.objMainUserViewModel.VIPChips >= tournamentInfo.VipPoints)
                        {
                            VIPPointsBtn1.IsEnabled = true;
                            VIPPointsBtn2.IsEnabled = true;

                            VIPPointsBtn1.Opacity = 0;
                            VIPPointsBtn2.Opacity = 1;
                            LblVIPPoints.IsEnabled = true;
                            LblVIPPoints.TextColor = Color.White;
                        }
                    }
                    // Ticket registration only needs AcceptTicket; the picker button, ticket label
                    // and sort icon become visible whether or not tickets were found.
                    if (tournamentInfo.AcceptTicket == "Y")
                    {
                        UseTicketsBtn1.IsEnabled = true;
                        UseTicketsBtn2.IsEnabled = true;

                        UseTicketsBtn1.Opacity = 0;
                        UseTicketsBtn2.Opacity = 1;
                        LblUseTickets.IsEnabled = true;
                        LblUseTickets.TextColor = Color.White;
                        PicketBtn.IsVisible = true;
                        LblTicketName.IsVisible = true;
                        IconSort.IsVisible = true;
                        // On first appearance IsTicketExists is still false here, because the
                        // ticket list is fetched after this method returns.
                        if (!IsTicketExists)
                        {
                            tvm.TicketName = "No Ticket Found";
                            tvm.RegisterTicketNote = App.translateExtension.TranslateTextValue("TMsgTourTicketNotAvalible");
                        }
                        else
                        {
                            tvm.TicketName = "Select Ticket";
                        }
                    }


                    PayCashBtn1.Opacity = 1;
                    PayCashBtn2.Opacity = 0;
                }
                else
                {
                    if (tournamentInfo.IsAllowRegWithTournyChip)
                    {
                        if (App.objMainUserViewModel.PlayerTourneyChips >= tournamentInfo.TourneyChips)
                        {
                            TourneyChipsBtn1.IsEnabled = true;
                            TourneyChipsBtn2.IsEnabled = true;

                            LblTournyChips.IsEnabled = true;
                            LblTournyChips.TextColor = Color.White;
                        }
                    }
                    if (tournamentInfo.IsAllowRegWithVIPPoints)
                    {
                        if (App.objMainUserViewModel.VIPChips >= tournamentInfo.VipPoints)
                        {
                            VIPPointsBtn1.IsEnabled = true;
                            VIPPointsBtn2.IsEnabled = true;

                            LblVIPPoints.IsEnabled = true;
                            LblVIPPoints.TextColor = Color.White;
                        }
                    }
                    // Cash is compared against the summed fee, e.g. 11 needed for "10-1"; 10.99
                    // chips leaves cash disabled and shows the balance-not-available note.
                    if (App.objMainUserViewModel.PlayerChip >= tvm.TourFeeTotal)
                    {
                        PayCashBtn1.IsEnabled = true;
                        PayCashBtn2.IsEnabled = true;
                        LblPayCash.IsEnabled = true;

                        PayCashBtn1.Opacity = 0;
                        PayCashBtn2.Opacity = 1;
                        LblPayCash.TextColor = Color.White;


                        // Builds the text "fee + charges + third part" from the formatted BuyIn
                        // parts; a missing third part is shown as "0".
                        string[] ArrBuyinAmount = tournamentInfo.BuyIn.Split('-');
                        string BuyinAmount = "";
                        if (ArrBuyinAmount.Length >= 2)
                        {
                            string Moneyfee = Convert.ToString(ObjCurrencyConverter.Convert(Convert.ToDouble(ArrBuyinAmount[0]), typeof(string), null, App.CustCultureInfo));
                            string BuyinCharges = Convert.ToString(ObjCurrencyConverter.Convert(Convert.ToDouble(ArrBuyinAmount[1]), typeof(string), null, App.CustCultureInfo));
                            string GSTCharges = ArrBuyinAmount.Length > 2 ? Convert.ToString(ObjCurrencyConverter.Convert(Convert.ToDouble(ArrBuyinAmount[2]), typeof(string), null, App.CustCultureInfo)) : "0";
                            // The third part's formatted text is split on spaces and its first
                            // token parsed as a number. A value of 2 or less is shown as "0", so
                            // "10-1-0.5" reads as 10 + 1 + 0 after formatting. If that token is
                            // not numeric, the parse throws into the method's catch.
                            string[] ARrGST = GSTCharges.Split(' ');
                            if (Convert.ToDouble(ARrGST[0]) <= 2)
                            {
                                GSTCharges = "0";
                            }
                            BuyinAmount = Moneyfee + " + " + BuyinCharges + " + " + GSTCharges;
                        }
                        if (SettingsImplementationChanges.Lang == "es")
                        {
                            tvm.RegisterTicketNote = "¿Quieres pagar  " + BuyinAmount + " por este evento?";
                        }
                        else
                        {
                            tvm.RegisterTicketNote = "Do you wish to pay " + BuyinAmount + " for this event?";
                        }
                    }
                    else
                    {
                        tvm.RegisterTicketNote = App.translateExtension.TranslateTextValue("TMsgBalanceNotAvalible");
                    }

                    // Runs after the cash note, so when AcceptTicket is "Y" and no ticket exists
                    // yet, the ticket-not-available note replaces the pay prompt.
                    if (tournamentInfo.AcceptTicket == "Y")
                    {
                        UseTicketsBtn1.IsEnabled = true;
                        UseTicketsBtn2.IsEnabled = true;

                        LblUseTickets.IsEnabled = true;
                        LblUseTickets.TextColor = Color.White;
                        PicketBtn.IsVisible = true;
                        LblTicketName.IsVisible = true;
                        IconSort.IsVisible = true;
                        if (!IsTicketExists)
                        {
                            tvm.TicketName = "No Ticket Found";
                            tvm.RegisterTicketNote = App.translateExtension.TranslateTextValue("TMsgTourTicketNotAvalible");
                        }
                        else
                        {
                            tvm.TicketName = "Select Ticket";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration SetRegistrationList " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Tap handlers for the four options; each only moves the selection through SetTab. They do
        /// not check whether the option's buttons are enabled.
        /// </summary>
        public void OnPayCash(object sender, EventArgs args)
        {
            try
            {
                SetTab("CASH");

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnPayCash " + ex.Message.ToString());
            }
        }
        public void OnPayTourneyChips(object sender, EventArgs args)
        {
            try
            {
                SetTab("TOURNEYCHIPS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnPayTourneyChips " + ex.Message.ToString());
            }
        }
        public void OnPayVIPPoints(object sender, EventArgs args)
        {
            try
            {
                SetTab("VIPPOINTS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnPayVIPPoints " + ex.Message.ToString());
            }
        }
        public void OnUseTickets(object sender, EventArgs args)
        {
            try
            {
                SetTab("TICKETS");
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnUseTickets " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Opens the ticket picker only once a ticket list has been loaded; Focus pops the platform
        /// picker and IsVisible shows the control.
        /// </summary>
        public void OnTapSelectTicket(object sender, EventArgs args)
        {
            try
            {
                if (tvm.tourTickets != null)
                {
                    TicketPicker.Focus();
                    TicketPicker.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnTapSelectTicket " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Marks one option as selected by setting its first button to opacity 0 and its second to
        /// 1, with the reverse for the others. It also records the registration code and updates
        /// the prompt. Any other string leaves everything unchanged.
        /// </summary>
        void SetTab(string RegisterOn)
        {
            try
            {
                switch (RegisterOn)
                {
                    case "CASH":
                        PayCashBtn1.Opacity = 0;
                        PayCashBtn2.Opacity = 1;
                        TourneyChipsBtn1.Opacity = 1;
                        TourneyChipsBtn2.Opacity = 0;
                        VIPPointsBtn1.Opacity = 1;
                        VIPPointsBtn2.Opacity = 0;
                        UseTicketsBtn1.Opacity = 1;
                        UseTicketsBtn2.Opacity = 0;
                        TournamentType = "R";
                        // The cash prompt shows the raw BuyIn string, e.g. "10-1", rather than the
                        // summed and formatted fee from SetRegistrationList.
                        tvm.RegisterTicketNote = "Do you wish to pay " + tournamentInfo.BuyIn + " for this event?"; ;
                        break;
                    case "TOURNEYCHIPS":
                        PayCashBtn1.Opacity = 1;
                        PayCashBtn2.Opacity = 0;
                        TourneyChipsBtn1.Opacity = 0;
                        TourneyChipsBtn2.Opacity = 1;
                        VIPPointsBtn1.Opacity = 1;
                        VIPPointsBtn2.Opacity = 0;
                        UseTicketsBtn1.Opacity = 1;
                        UseTicketsBtn2.Opacity = 0;

                        TournamentType = "TC";
                        tvm.RegisterTicketNote = "Do you wish to pay by Tournament chips " + tournamentInfo.TourneyChips + " for this event?";
                        break;
                    case "VIPPOINTS":
                        PayCashBtn1.Opacity = 1;
                        PayCashBtn2.Opacity = 0;
                        TourneyChipsBtn1.Opacity = 1;
                        TourneyChipsBtn2.Opacity = 0;
                        VIPPointsBtn1.Opacity = 0;
                        VIPPointsBtn2.Opacity = 1;
                        UseTicketsBtn1.Opacity = 1;
                        UseTicketsBtn2.Opacity = 0;
                        TournamentType = "VP";

                        tvm.RegisterTicketNote = "Do you wish to pay by VIP Points " + tournamentInfo.VipPoints + " for this event?";
                        break;
                    case "TICKETS":
                        PayCashBtn1.Opacity = 1;
                        PayCashBtn2.Opacity = 0;
                        TourneyChipsBtn1.Opacity = 1;
                        TourneyChipsBtn2.Opacity = 0;
                        VIPPointsBtn1.Opacity = 1;
                        VIPPointsBtn2.Opacity = 0;
                        UseTicketsBtn1.Opacity = 0;
                        UseTicketsBtn2.Opacity = 1;
                        TournamentType = "TK";
                        // Without a ticket, the ticket tab keeps the current note, which
                        // GetTourTicketList or SetRegistrationList set to the not-available
                        // message.
                        if (IsTicketExists)
                        {
                            tvm.RegisterTicketNote = "Congratulations!!! You already have a ticket for this tournament.";
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration SetTab " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Close button: notifies the listener before popping, so the handler runs while this popup
        /// is still on the stack.
        /// </summary>
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            TournyRegisterCommand?.Invoke();
            ClosePopup();
        }

        /// <summary>
        /// Recovers the registration code from the button opacities, testing cash, chips, VIP
        /// points and tickets in that order; if no second button is at opacity 1, TournamentType
        /// keeps its previous value.
        /// </summary>
        public void CheckRegistrationType()
        {
            //"R", "TC", "VP", "TK"
            if (PayCashBtn2.Opacity == 1)
            {
                TournamentType = "R";
            }
            else if (TourneyChipsBtn2.Opacity == 1)
            {
                TournamentType = "TC";
            }
            else if (VIPPointsBtn2.Opacity == 1)
            {
                TournamentType = "VP";
            }
            else if (UseTicketsBtn2.Opacity == 1)
            {
                TournamentType = "TK";
            }
        }
        /// <summary>
        /// Sends the registration only when the status allows it (REGALWD "Y"), then requests fresh
        /// credit info, raises the event and closes. The first matching branch wins; the
        /// free-ticket branch ignores the chosen option. A command is sent only when the socket
        /// client exposes a SendCommand; otherwise nothing is sent and the popup stays open.
        /// </summary>
        void OnOK(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {                
                CheckRegistrationType();
                if (tvm.playerRegStatus.REGALWD == "Y")
                {
                    string Command = string.Empty;

                    // A zero MinLimit with WithOutTicket "true" registers with the FREEROLLTICKET
                    // marker and code "O", whatever option is selected.
                    if (Convert.ToDouble(tvm.playerRegStatus.MinLimit) == 0 && tvm.WithOutTicket == "true")
                        Command = string.Format("REGISTERPLAYER\t{0}\t{1}\tFREEROLLTICKET\tR\t{2}\tO\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    else if (Convert.ToDouble(tvm.playerRegStatus.MinLimit) >= 0 && TournamentType == "R" && App.objMainUserViewModel.PlayerChip >= Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                        Command = string.Format("REGISTERPLAYER\t{0}\t{1}\t\tR\t{2}\tRM\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    else if (TournamentType == "TC" && App.objMainUserViewModel.PlayerTourneyChips >= Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                        Command = string.Format("REGISTERPLAYER\t{0}\t{1}\t\tR\t{2}\tTC\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    else if (TournamentType == "VP" && App.objMainUserViewModel.VIPChips >= Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                        Command = string.Format("REGISTERPLAYER\t{0}\t{1}\t\tR\t{2}\tVP\t{3}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    else if (TournamentType == "TK" && tvm.TicketName != "Select Ticket" && tvm.TicketName != "No Ticket Found" && !string.IsNullOrEmpty(tvm.TicketName))
                    {
                        // The ticket number is the text before the first '|', trimmed, e.g. "T123
                        // | Gold" sends "T123".
                        var TicketNo = tvm.TicketName.Split('|')[0].ToString().Trim();
                        // Fields in order: tournament id, user email, ticket number (blank for the
                        // other types), "R", device IP, payment code, device; the newline ends the
                        // command.
                        Command = string.Format("REGISTERPLAYER\t{0}\t{1}\t{2}\tR\t{3}\tTK\t{4}\n", tvm.TourID, App.objMainUserViewModel.UserEmail, TicketNo, ModCommon.MyIPAddress, ModCommon.CurrentDevice);
                    }
                    if (!string.IsNullOrWhiteSpace(Command))
                    {
                        if (App.objMainUserViewModel.objAsyncSocketClient.SendCommand != null)
                        {
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(Command);
                            // CREDITINFO follows the registration on the same client, so the
                            // balances can be refreshed after the charge.
                            App.objMainUserViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("CREDITINFO\n"));

                            TournyRegisterCommand?.Invoke();
                            ClosePopup();
                        }
                    }
                    else if (((string.IsNullOrEmpty(tvm.TicketName) && TournamentType == "TK") || (tvm.TicketName == "Select Ticket" || tvm.TicketName == "No Ticket Found")))
                    {
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTourTicketNotAvalible"));//Ticket Not Available
                    }
                    else if (TournamentType == "TC" && App.objMainUserViewModel.PlayerTourneyChips < Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTourChipsNotAvalible"));//Tournament Chips Not Available
                    }
                    else if (TournamentType == "VP" && App.objMainUserViewModel.VIPChips < Convert.ToDouble(tvm.playerRegStatus.MinLimit))
                    {
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgTourVIPPointNotAvalible"));//VIP Points Not Available
                    }
                    else
                        CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgBalanceNotAvalible"));//Balance Not Available
                }
                else
                {
                    // Any REGALWD other than "Y" shows the already-registered message and sends
                    // nothing.
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgAlreadyRegister"));
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnOK " + ex.Message.ToString());
            }
        }
        void OnBtnCancel(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                TournyRegisterCommand?.Invoke();
                ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnCancel " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Queues the cashier push on the main thread and closes this popup at once. The cashier
        /// page opens with "DEPOSIT" only when the modal stack is empty or its top page is not
        /// already a CashierHomePage, so repeated taps do not stack cashier pages.
        /// </summary>
        void OnBtnDepositClick(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        if ((Navigation.ModalStack.Count == 0) || (Navigation.ModalStack.Last().GetType() != typeof(BriteNo.Views.Cashier.CashierHomePage)))
                        {
                            App.objMainUserViewModel.isBackBtnVisible = true;
                            Navigation.PushModalAsync(new BriteNo.Views.Cashier.CashierHomePage("DEPOSIT"));
                        }
                    }
                    catch (Exception) { }
                });
                ClosePopup();
                // Raised after ClosePopup returns, which happens at its first await, so the pop
                // may still be in progress.
                TournyRegisterCommand?.Invoke();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration OnDeposit " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the chosen picker text as the ticket name that OnOK later splits on '|', and
        /// hides the picker. An index of -1, when the selection is cleared, is ignored.
        /// </summary>
        private void TicketPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (TicketPicker.SelectedIndex >= 0)
                {
                    tvm.TicketName = TicketPicker.Items[TicketPicker.SelectedIndex];
                    TicketPicker.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TournamentRegistration TicketPicker_SelectedIndexChanged " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Pops whatever popup is on top of the shared popup stack, not necessarily this one, and
        /// does nothing when the stack is empty.
        /// </summary>
        public async void ClosePopup()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }
        /// <summary>
        /// Notifies the listener and returns false, so the back press is not marked as handled by
        /// this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            TournyRegisterCommand?.Invoke();
            return false;
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Public flag cleared whenever the popup leaves the screen; nothing in this class sets
            // it to true.
            IsPageOpen = false;
        }
    }
}
