/*
 * Shows one seat of the hand replayer, bound to its own PlayerModel. SetBaseTableEvent subscribes
 * the seat to the table's UpdatePlayerControl event and moves each event onto the main thread.
 * There, CLEARDETAILS and HIDECARDS can act on any seat, while every other command applies only
 * when its seat number matches PlayerSeatPosition. The cards row is rebuilt from a space-separated
 * code string kept in CardCodes. The seat stays hidden until SETDETAILS fills it.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using Xamarin.Forms;

namespace BriteNo.Views.GameTableVisualizer
{
    /// <summary>
    /// One seat of the hand replayer: the player's name, chips, cards and last action, as the
    /// replayed seat commands set them (SETDETAILS, MOVEPLAYERACTION, PLAYERCREDIT, CALLOUT,
    /// HIDECARDSFOLD, ALLPLAYERCARDS, PLAYERBACK; seat 0: CLEARDETAILS, HIDECARDS).
    /// </summary>
    public class CSTVisualizerPlayerControl : Frame
    {
        readonly Label lblName = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize12, HorizontalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
        readonly Label lblCredit = new Label { TextColor = Color.Gold, FontSize = App.DefaultFontSize12, HorizontalOptions = LayoutOptions.Center };
        readonly Label lblCallOut = new Label { TextColor = Color.LightGreen, FontSize = App.DefaultFontSize10, HorizontalOptions = LayoutOptions.Center };
        readonly StackLayout cards = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 1, HorizontalOptions = LayoutOptions.Center };

        /// <summary>
        /// Serves as the BindingContext: the name label is bound to it, while the credit and
        /// callout labels are set directly.
        /// </summary>
        public PlayerModel OBJPlayerModel { get; } = new PlayerModel();
        int _PlayerSeatPosition;
        /// <summary>
        /// Keeps the model's seat number and the StyleId in step; for example, seat 3 gives StyleId
        /// "Seat3".
        /// </summary>
        public int PlayerSeatPosition { get => _PlayerSeatPosition; set { _PlayerSeatPosition = value; OBJPlayerModel.MySeatNo = value; StyleId = "Seat" + value; } }
        PlayerState _PlayerControlState;
        /// <summary>While nobody sits here: hidden, or shown as a seat to sit on.</summary>
        public PlayerState PlayerControlState { get => _PlayerControlState; set { _PlayerControlState = value; if (OBJPlayerModel.PlayerName == "") IsVisible = value != PlayerState.HIDE; } }
        /// <summary>The seat's cards as the server writes them ("12 40": numbers face up, -2 face down, -1 none).</summary>
        public string CardCodes { get; private set; } = "";

        /// <summary>
        /// The control starts hidden, and SETDETAILS or ShowEmpty decide when it appears.
        /// </summary>
        public CSTVisualizerPlayerControl()
        {
            Padding = 4;
            CornerRadius = 8;
            HasShadow = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.55);
            WidthRequest = 90;
            Content = new StackLayout { Spacing = 1, Children = { cards, lblName, lblCredit, lblCallOut } };
            BindingContext = OBJPlayerModel;
            lblName.SetBinding(Label.TextProperty, nameof(PlayerModel.PlayerName));
            IsVisible = false;
        }

        /// <summary>
        /// A null table is ignored, and each call adds another handler.
        /// </summary>
        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            if (baseGameTable != null)
                baseGameTable.UpdatePlayerControl += e => Device.BeginInvokeOnMainThread(() => BaseGameTable_UpdatePlayerControl(e));
        }

        void BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                // Field positions differ by command; the index comments on each case give the
                // layout the code reads.
                string[] d = e.objCommandDetails;
                switch (e.command)
                {
                    // Seat 0 empties every seat; any other number empties only the matching seat.
                    case "CLEARDETAILS":
                        if (e.playerSeatNo == 0 || e.playerSeatNo == PlayerSeatPosition) ShowEmpty();
                        return;
                    // HIDECARDS has no seat check, so it clears cards and callouts on every seat.
                    case "HIDECARDS":
                        ClearCards();
                        lblCallOut.Text = "";
                        return;
                }
                if (e.playerSeatNo != PlayerSeatPosition) return;
                switch (e.command)
                {
                    // Reads d[2] as the name, d[5] as the dealer flag, d[6] as the chips and the
                    // optional d[7] as the card codes. A bad bool or number throws and is logged
                    // with the command name.
                    case "SETDETAILS":   // PLAYERS tableid name seat email dealer chips cards
                        OBJPlayerModel.PlayerName = d[2];
                        OBJPlayerModel.IsDealer = Convert.ToBoolean(d[5]);
                        // The invariant culture parses "1500.5" with a dot whatever the device
                        // locale is.
                        SetCredit(Convert.ToDouble(d[6], CultureInfo.InvariantCulture));
                        ShowCards(d.Length > 7 ? d[7] : "");
                        lblCallOut.Text = "";
                        IsVisible = true;
                        break;
                    case "MOVEPLAYERACTION":   // MOVE seat action bet chips pot
                        // Shows the action text from d[2] and refreshes the chips from d[4].
                        lblCallOut.Text = d[2];
                        SetCredit(Convert.ToDouble(d[4], CultureInfo.InvariantCulture));
                        break;
                    case "PLAYERCREDIT":   // CREDIT email seat chips
                        SetCredit(Convert.ToDouble(d[3], CultureInfo.InvariantCulture));
                        break;
                    case "CALLOUT":
                        // ["RAISE","200"] shows "RAISE 200"; ["CHECK",""] or ["CHECK"] shows just
                        // "CHECK".
                        lblCallOut.Text = d.Length > 1 && d[1] != "" ? d[0] + " " + d[1] : d[0];
                        break;
                    case "HIDECARDSFOLD":
                        ClearCards();
                        lblCallOut.Text = "FOLD";
                        break;
                    case "ALLPLAYERCARDS":   // ALLPLAYERCARDS seat c1 c2 ...
                        // Skips the command and seat fields and joins the rest; for example, [cmd,
                        // "4", "12", "-2"] becomes "12 -2".
                        ShowCards(string.Join(" ", d, 2, d.Length - 2));
                        break;
                    case "PLAYERBACK":
                        // Only the exact text "true" restores full opacity; anything else dims the
                        // seat to half.
                        Opacity = d[0] == "true" ? 1 : 0.5;
                        break;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTVisualizerPlayerControl-UpdatePlayerControl " + e.command + " " + ex.Message);
            }
        }

        void SetCredit(double credit)
        {
            OBJPlayerModel.PlayerCredit = credit;
            // Tournament chips appear as whole numbers, so 1500.6 shows "1501"; other tables use
            // the ToKMB short form.
            lblCredit.Text = OBJPlayerModel.IsTourney ? credit.ToString("0", CultureInfo.InvariantCulture) : ModCommon.ToKMB(credit);
        }

        /// <summary>
        /// Resets the model and the labels but leaves the seat visible as an empty place unless its
        /// state is HIDE.
        /// </summary>
        void ShowEmpty()
        {
            OBJPlayerModel.PlayerName = "";
            OBJPlayerModel.PlayerCredit = 0;
            OBJPlayerModel.IsDealer = false;
            lblCredit.Text = lblCallOut.Text = "";
            ClearCards();
            IsVisible = PlayerControlState != PlayerState.HIDE;
        }

        /// <summary>
        /// "12 -2 -1 x" draws two cards: 12 face up and -2 face down. The -1 and the non-number are
        /// skipped, though CardCodes keeps the whole string.
        /// </summary>
        void ShowCards(string codes)
        {
            ClearCards();
            CardCodes = codes;
            foreach (var code in codes.Split(' '))
            {
                if (!int.TryParse(code, out int card) || card == -1) continue;
                var frame = new CSTImageFrame { WidthRequest = 26, HeightRequest = 38 };
                // Any negative code other than -1 falls to the face-down back image.
                if (card >= 0) frame.SetCardValue(card.ToString());
                else frame.Children.Add(new Image { Source = SettingsImplementationChanges.BACKCARDNAME, Aspect = Aspect.Fill });
                cards.Children.Add(frame);
            }
        }

        void ClearCards()
        {
            CardCodes = "";
            cards.Children.Clear();
        }

        /// <summary>A card dealt to this seat lands: face down, or face up when its number is known.</summary>
        public Task ShowPlayerCard(int cardPos, int CardNo)
        {
            try
            {
                // An empty string counts as zero cards, because splitting "" would give one empty
                // element.
                var codes = CardCodes == "" ? new string[0] : CardCodes.Split(' ');
                // cardPos counts from 1, and a card is appended only past the current count, so a
                // repeated position is ignored. With CardCodes "12", cardPos 2 and CardNo -2, the
                // result is "12 -2"; from "", cardPos 1 and CardNo 5 give "5" after Trim.
                if (cardPos > codes.Length) ShowCards((CardCodes + " " + CardNo).Trim());
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTVisualizerPlayerControl-ShowPlayerCard " + ex.Message);
            }
            // The work is synchronous, so the method returns an already completed task.
            return Task.CompletedTask;
        }
    }
}
