/*
 * Loads the user's recent hands at this table when the popup appears and switches between a
 * single-hand view and a list of hands. OnAppearing binds the page to itself, fetches and
 * deserializes the hands for RoomID, and turns their card numbers into image names. It then binds
 * the list, shows the first hand and starts in the single-hand view. ShowHand fills the notifying
 * HHCurent* header properties and the action list. ShowList derives the visibility of both views,
 * the empty message and the two toggle icons from one flag and Hands.Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.WebCall;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The hand history's data: the last hands the user played at this table (RoomID), from the
    /// web API (GetTableHandHistory), newest first. The "last hand" view shows one hand's actions
    /// street by street; the list shows the hands, and a tap shows that hand.
    /// </summary>
    public partial class PlayerHandHistory
    {
        /// <summary>The tournament of the table (empty at a cash table).</summary>
        public static string TourID;
        /// <summary>
        /// Starts empty, so any ShowList call before a successful load shows the "no hands played"
        /// message; each appearance replaces it.
        /// </summary>
        List<LastHandDetailsList> Hands = new List<LastHandDetailsList>();
        string _HHCurentHandStartDate, _HHCurentHandBlinds, _HHTourId;
        long _HHCurentHandNo;
        /// <summary>
        /// Each setter raises OnPropertyChanged on every assignment, even when the value is
        /// unchanged, so labels bound to the page refresh whenever ShowHand runs.
        /// </summary>
        public string HHCurentHandStartDate { get => _HHCurentHandStartDate; set { _HHCurentHandStartDate = value; OnPropertyChanged(); } }
        public long HHCurentHandNo { get => _HHCurentHandNo; set { _HHCurentHandNo = value; OnPropertyChanged(); } }
        public string HHCurentHandBlinds { get => _HHCurentHandBlinds; set { _HHCurentHandBlinds = value; OnPropertyChanged(); } }
        public string HHTourId { get => _HHTourId; set { _HHTourId = value; OnPropertyChanged(); } }
        /// <summary>
        /// Derived from GameCode on each read and raises no change notification of its own.
        /// </summary>
        public string HHCurentHandGameID => GameCode.ToString();

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The page is its own binding context, so the XAML bindings resolve to the HH*
                // properties.
                BindingContext = this;
                PageLoader.IsVisible = true;
                string result = await WebServiceCall.GetDataFromAPI("GetTableHandHistory", new TableHandFilter { TableId = RoomID.ToString(), UserId = App.objMainUserViewModel.UserId });
                // A reply that deserializes to null becomes an empty list, which ShowList turns
                // into the "no hands played" message.
                Hands = JsonConvert.DeserializeObject<List<LastHandDetailsList>>(result) ?? new List<LastHandDetailsList>();
                // Card fields are converted in place, once per load, before the list is bound, so
                // both views show image names.
                foreach (var hand in Hands) ShowCardImages(hand);
                HandHistoryListview.ItemsSource = Hands;
                // With no hands FirstOrDefault gives null, which ShowHand turns into an empty
                // header.
                ShowHand(Hands.FirstOrDefault());
                ShowList(false);
            }
            catch (Exception ex)
            {
                // A failure skips binding and ShowList, so the views keep their previous
                // visibility; the loader is still hidden in finally.
                ModCommon.TraceLog("Error PlayerHandHistory-OnAppearing " + ex.Message);
            }
            finally
            {
                PageLoader.IsVisible = false;
            }
        }

        /// <summary>The server's cards (0–51) as the user's deck's images.</summary>
        static void ShowCardImages(LastHandDetailsList hand)
        {
            // A numeric card string goes through ModCommon.GetDeckCard, e.g. "12" becomes
            // GetDeckCard(12). Anything that does not parse, including null, empty or an image
            // name, is kept as it is.
            string Image(string card) => int.TryParse(card, out int no) ? ModCommon.GetDeckCard(no) : card;
            hand.MyCard1 = Image(hand.MyCard1); hand.MyCard2 = Image(hand.MyCard2); hand.MyCard3 = Image(hand.MyCard3); hand.MyCard4 = Image(hand.MyCard4);
            hand.MyCard5 = Image(hand.MyCard5); hand.MyCard6 = Image(hand.MyCard6); hand.MyCard7 = Image(hand.MyCard7);
            hand.OpenCard1 = Image(hand.OpenCard1); hand.OpenCard2 = Image(hand.OpenCard2); hand.OpenCard3 = Image(hand.OpenCard3);
            hand.OpenCard4 = Image(hand.OpenCard4); hand.OpenCard5 = Image(hand.OpenCard5);
        }

        /// <summary>One hand's header and its actions, or "no hands played".</summary>
        void ShowHand(LastHandDetailsList hand)
        {
            // For a null hand the number becomes 0, the date and blinds become null and the action
            // list gets no items.
            HHCurentHandNo = hand?.HandNumber ?? 0;
            HHCurentHandStartDate = hand?.StartDate;
            HHCurentHandBlinds = hand?.Blinds;
            // TourID is static, so it is shared by every instance; it must be set before the popup
            // shows. The tournament label is visible only when it has text.
            HHTourId = TourID;
            lblTourId.IsVisible = !string.IsNullOrEmpty(TourID);
            LastHandDetailsListView.ItemsSource = hand?.HandActions;
        }

        void ShowList(bool IsList)
        {
            // Example: IsList true with 3 hands shows the list and hides the details. With 0 hands
            // both views are hidden and only the message shows, whatever IsList is. The two icons
            // depend only on IsList.
            HandHistoryListGrid.IsVisible = IsList && Hands.Count > 0;
            LastHandDetails.IsVisible = !IsList && Hands.Count > 0;
            lblNoHandsPlayed.IsVisible = Hands.Count == 0;
            OnClickHandHistoryImage.IsVisible = !IsList;
            OnClickReturnImage.IsVisible = IsList;
        }

        void OnClickHandHistory(VisualElement sender, TouchCompletedEventArgs args) => ShowList(true);

        void OnClickReturn(VisualElement sender, TouchCompletedEventArgs args) => ShowList(false);

        void HandHistoryListview_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // An item that is not a LastHandDetailsList casts to null and shows the empty header.
            ShowHand(e.Item as LastHandDetailsList);
            ShowList(false);
        }

        void OnBtnClosePopup(object sender, EventArgs e)
        {
            // Removes the page only while it is on the popup stack; the removal task is not
            // awaited.
            if (PopupNavigation.Instance.PopupStack.Contains(this)) PopupNavigation.Instance.RemovePageAsync(this);
        }

        public void Dispose()
        {
            // Detaches both lists from their items.
            HandHistoryListview.ItemsSource = null;
            LastHandDetailsListView.ItemsSource = null;
        }

        /// <summary>A row of the last hand: one action.</summary>
        class LastHandDetailsTemplateLoader
        {
            public object[] parentValues;
            public PlayerHandHistory root;
            /// <summary>
            /// Each call creates a fresh view from the page's HandActionTemplate inside a ViewCell;
            /// root must be set before this is called.
            /// </summary>
            public object LoadDataTemplate() => new ViewCell { View = (View)root.HandActionTemplate.CreateContent() };
        }

        /// <summary>A row of the hand list: one hand's cards and number.</summary>
        class HandHistoryTemplateLoader
        {
            public object[] parentValues;
            public PlayerHandHistory root;
            /// <summary>
            /// Row creation is handed to the page's CreateHandHistoryCell; root must be set first.
            /// </summary>
            public object LoadDataTemplate() => root.CreateHandHistoryCell();
        }
    }
}
