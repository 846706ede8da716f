/*
 * Draws one seat of the table and keeps it in step with the server's seat commands. The table's
 * BaseGameTable raises UpdatePlayerControl with a seat number, and every seat control subscribes
 * to it through SetBaseTableEvent. Each one moves the call to the main thread, handles the few
 * table-wide commands itself, and ignores the rest unless they name its own seat. Player details
 * go into OBJPlayerModel and the labels, while the three flags isOccupied, isReserved and
 * isUserSeated decide in Refresh whether the details, the Sit button or nothing is shown. Cards
 * are kept as a space-separated code string and are always redrawn from it whole.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables
{
    /// <summary>
    /// One seat of the table: the player's name, chips, cards and his last action, or, while the
    /// seat is free and the user is only watching, a "Sit" button (OnSeatTapped). It follows the
    /// table's seat commands (SETDETAILS, PLAYERCREDIT, CALLOUT, PLAYERACTION, HIDECARDSFOLD,
    /// ALLPLAYERCARDS, PLAYERCARDSINGAME, MOVEPLAYERACTION, CLEARDETAILS, RESERVED/UNRESERVED).
    /// </summary>
    public class CSTPlayerControl : Frame, IDisposable
    {
        /// <summary>
        /// Bound to OBJPlayerModel.PlayerName in the constructor, so it is set through the model
        /// and not directly.
        /// </summary>
        readonly Label lblName = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize12, HorizontalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
        readonly Label lblCredit = new Label { TextColor = Color.Gold, FontSize = App.DefaultFontSize12, HorizontalOptions = LayoutOptions.Center };
        /// <summary>
        /// Holds the seat's last action, "FOLD", the sit-out text or the reserved text, depending
        /// on which command wrote last.
        /// </summary>
        readonly Label lblCallOut = new Label { TextColor = Color.LightGreen, FontSize = App.DefaultFontSize10, HorizontalOptions = LayoutOptions.Center };
        /// <summary>
        /// Holds one CSTImageFrame per shown card; ShowCards and ClearCards rebuild it from scratch
        /// each time.
        /// </summary>
        readonly StackLayout cards = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 1, HorizontalOptions = LayoutOptions.Center };
        readonly Button btnSit = new Button { TextColor = Color.White, BackgroundColor = Color.FromHex("#2E7D32"), IsVisible = false };
        readonly Image imgAvatar = new Image { WidthRequest = 40, HeightRequest = 40, HorizontalOptions = LayoutOptions.Center };
        /// <summary>
        /// Hidden until an emoji command arrives, and hidden again three seconds later.
        /// </summary>
        readonly Image imgEmoji = new Image { WidthRequest = 40, HeightRequest = 40, HorizontalOptions = LayoutOptions.Center, IsVisible = false };
        /// <summary>
        /// Everything about the sitting player (emoji, avatar, cards, name, chips, callout);
        /// Refresh hides it while nobody sits here.
        /// </summary>
        readonly StackLayout details;
        /// <summary>
        /// isOccupied: a player sits here. isReserved: the seat is held for someone. isUserSeated:
        /// the user has a seat somewhere at this table, so no Sit button should appear anywhere.
        /// </summary>
        bool isOccupied, isReserved, isUserSeated;

        /// <summary>
        /// The control's BindingContext, so bindings and the PlayerColorNote handler below follow
        /// this model's properties.
        /// </summary>
        public PlayerModel OBJPlayerModel { get; } = new PlayerModel();
        int _PlayerSeatPosition;
        /// <summary>
        /// The seat number is also written into the Sit button's StyleId, e.g. seat 4 gives
        /// "btnSit4".
        /// </summary>
        public int PlayerSeatPosition { get => _PlayerSeatPosition; set { _PlayerSeatPosition = value; btnSit.StyleId = "btnSit" + value; } }
        /// <summary>The user tapped "Sit" on this free seat.</summary>
        public event Action<int> OnSeatTapped;
        /// <summary>The user tapped the player sitting here (his profile opens).</summary>
        public event Action<int> OnPlayerTapped;

        public CSTPlayerControl()
        {
            Padding = 4;
            CornerRadius = 8;
            HasShadow = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.55);
            WidthRequest = 90;
            btnSit.Text = App.translateExtension.TranslateTextValue("lblSit");
            // The handler reads PlayerSeatPosition at click time, so the page learns which seat
            // was asked for.
            btnSit.Clicked += (s, e) => OnSeatTapped?.Invoke(PlayerSeatPosition);
            // details sits above btnSit, and Refresh shows at most one of the two at a time.
            details = new StackLayout { Spacing = 1, Children = { imgEmoji, imgAvatar, cards, lblName, lblCredit, lblCallOut } };
            Content = new StackLayout { Spacing = 0, Children = { details, btnSit } };
            BindingContext = OBJPlayerModel;
            lblName.SetBinding(Label.TextProperty, nameof(PlayerModel.PlayerName));
            var tap = new TapGestureRecognizer();
            // Taps on an empty seat do nothing; only an occupied seat raises OnPlayerTapped.
            tap.Tapped += (s, e) => { if (isOccupied) OnPlayerTapped?.Invoke(PlayerSeatPosition); };
            GestureRecognizers.Add(tap);
            // The user's colour note on this player shows behind his name.
            OBJPlayerModel.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(PlayerModel.PlayerColorNote)) lblName.BackgroundColor = OBJPlayerModel.PlayerColorNote; };
            // A new control starts in the empty state, so it shows nothing until Refresh has its
            // flags.
            ShowEmpty();
        }

        /// <summary>
        /// The cards as last passed to ShowCards, e.g. "12 -2"; ShowPlayerCard counts its entries
        /// to decide whether a dealt card is new.
        /// </summary>
        public string CardCodes { get; private set; } = "";

        /// <summary>
        /// Must be called once per control; every seat subscribes to the same event and relies on
        /// the seat filter in the handler.
        /// </summary>
        public void SetBaseTableEvent(BaseGameTable baseGameTable)
        {
            // The event can be raised off the UI thread, so each command is marshalled to the main
            // thread before it touches any view.
            baseGameTable.UpdatePlayerControl += e => Device.BeginInvokeOnMainThread(() => BaseGameTable_UpdatePlayerControl(e));
        }

        void BaseGameTable_UpdatePlayerControl(CmdEventArgs e)
        {
            try
            {
                // The command's fields; what each index means depends on the command, as noted
                // case by case.
                string[] d = e.objCommandDetails;
                // Commands for the whole table come with seat 0; the others only concern their seat.
                switch (e.command)
                {
                    // These four are handled for every seat whatever playerSeatNo says, since they
                    // concern the whole table.
                    case "SETMYASEATNUMBER":
                        isUserSeated = true;
                        // Once the user sits, Refresh hides the Sit button on every free seat.
                        Refresh();
                        return;
                    case "CLEARMYSEATNUMBER":
                    case "CLEARSTANDUPNSITOUT":
                        isUserSeated = false;
                        Refresh();
                        return;
                    case "PLAYERACTION":
                        // Whoever's turn it is gets a gold border, and every other seat loses its
                        // border, so only one seat is framed at a time.
                        BorderColor = e.playerSeatNo == PlayerSeatPosition ? Color.Gold : Color.Transparent;
                        return;
                    case "CLEARTABLECARDS":
                        ClearCards();
                        return;
                }
                // All later commands apply only to the seat they name.
                if (e.playerSeatNo != PlayerSeatPosition) return;
                switch (e.command)
                {
                    // d[2] name, d[5] dealer flag, d[6] chips; d[7] cards, d[8] sit-out, d[9] id
                    // and d[10] picture are optional and read only when the array is long enough.
                    case "SETDETAILS":   // PLAYERS tableid name seat email dealer chips cards sitout
                        isOccupied = true;
                        isReserved = false;
                        OBJPlayerModel.PlayerName = d[2];
                        // Convert.ToBoolean accepts only "true"/"false" in any case; any other
                        // text throws, and the rest of SETDETAILS is skipped through the catch
                        // below.
                        OBJPlayerModel.IsDealer = Convert.ToBoolean(d[5]);
                        // Invariant culture, so "1500.5" is read with a dot as the decimal
                        // separator whatever the device language.
                        SetCredit(Convert.ToDouble(d[6], CultureInfo.InvariantCulture));
                        if (d.Length > 7) ShowCards(d[7]);
                        lblCallOut.Text = d.Length > 8 && Convert.ToBoolean(d[8]) ? App.translateExtension.TranslateTextValue("lblSitOut") : "";
                        if (d.Length > 10) SetPlayerProfile(Convert.ToInt32(d[9]), d[10]);
                        // Refresh runs last, after isOccupied has been set, so the details replace
                        // the Sit button.
                        Refresh();
                        break;
                    case "MYAVATAR":   // MYAVATAR seat picture: the player changed his avatar
                        SetAvatar(d[2]);
                        break;
                    case "PLAYERBACK":   // IS_SITOUT / IS_BACK: "false" while the player sits out
                        // The page sends "false" for IS_SITOUT and "true" for IS_BACK/BACK1, so
                        // only a sitting-out player gets the label.
                        lblCallOut.Text = d[0] == "false" ? App.translateExtension.TranslateTextValue("lblSitOut") : "";
                        break;
                    case "PLAYERCREDIT":   // CREDIT email seat chips
                        SetCredit(Convert.ToDouble(d[3], CultureInfo.InvariantCulture));
                        break;
                    case "MOVEPLAYERACTION":   // MOVE seat action bet chips pot
                        // d[4] is the seat's chips left after the move; the bet itself is drawn by
                        // the page's chip control.
                        SetCredit(Convert.ToDouble(d[4], CultureInfo.InvariantCulture));
                        break;
                    case "CALLOUT":
                        // E.g. {"CALL","20"} shows "CALL 20"; with no second field or an empty
                        // one, only "CALL" is shown.
                        lblCallOut.Text = d.Length > 1 && d[1] != "" ? d[0] + " " + d[1] : d[0];
                        break;
                    case "OWNEMOJI":   // EMOJI email seat key fromseat: shown on the seat for a few seconds
                    case "EMOJI":   // (one thrown at this seat, from the other emojis)
                        // The key d[3] is looked up in either the throw-emoji or the own-emoji
                        // sprite table; a missing key throws and is logged below.
                        imgEmoji.Source = (e.command == "EMOJI" ? AnimationCLS.objEmojiSpriteBtn : AnimationCLS.objOwnEmojiSpriteBtn)[d[3]];
                        imgEmoji.IsVisible = true;
                        // Returning false stops the timer after a single run, which hides the
                        // emoji after three seconds.
                        Device.StartTimer(TimeSpan.FromSeconds(3), () => { imgEmoji.IsVisible = false; return false; });
                        break;
                    case "HIDECARDSFOLD":
                        ClearCards();
                        lblCallOut.Text = "FOLD";
                        break;
                    case "ALLPLAYERCARDS":   // seat email "c1 c2"
                        if (d.Length > 3) ShowCards(d[3]);
                        break;
                    case "PLAYERCARDSINGAME":   // the user's own cards
                        // The fields themselves are the card codes, so they are joined back into
                        // the "c1 c2" form ShowCards reads.
                        ShowCards(string.Join(" ", d));
                        break;
                    case "CLEARDETAILS":
                        isOccupied = false;
                        // The user stays seated only if d[0] is "1" and he was already seated; any
                        // other value clears isUserSeated.
                        isUserSeated = d.Length > 0 && d[0] == "1" && isUserSeated;
                        ShowEmpty();
                        break;
                    case "RESERVED":
                        isReserved = true;
                        Refresh();
                        break;
                    case "UNRESERVED":
                        isReserved = false;
                        Refresh();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure in a command (bad index, bad number, unknown emoji) is logged with
                // the command name and does not reach the table.
                ModCommon.TraceLog("Error CSTPlayerControl-UpdatePlayerControl " + e.command + " " + ex.Message);
            }
        }

        /// <summary>The player's id and picture (PLAYERS after the status), and the user's saved note on him.</summary>
        void SetPlayerProfile(int playerId, string imageURL)
        {
            OBJPlayerModel.PlayerId = playerId;
            SetAvatar(imageURL);
            // The user's saved notes are keyed by player id; a player without a note, or a note
            // without a colour, gives "".
            string color = SettingsImplementationChanges.ObjPlayerNote.TryGetValue(playerId, out PlayerNoteDetails note) ? note.PlayerColorCode : "";
            // An empty colour becomes transparent; otherwise the hex string is converted through
            // Xamarin's Color into System.Drawing.Color.
            OBJPlayerModel.PlayerColorNote = string.IsNullOrEmpty(color) ? System.Drawing.Color.Transparent : (System.Drawing.Color)Color.FromHex(color);
            OBJPlayerModel.PlayerColorNoteSource = string.IsNullOrEmpty(color) ? "name_chips.png" : ModCommon.GetColorImageBG(color);
        }

        void SetAvatar(string imageURL)
        {
            OBJPlayerModel.PlayerImageURL = imageURL;
            // An empty URL sets Source to null, which clears the avatar instead of loading an
            // empty path.
            imgAvatar.Source = string.IsNullOrEmpty(imageURL) ? null : (ImageSource)imageURL;
        }

        void SetCredit(double credit)
        {
            OBJPlayerModel.PlayerCredit = credit;
            // Tournament chips show as a whole number, e.g. 1500.0 as "1500"; other tables use
            // ToKMB's short form.
            lblCredit.Text = OBJPlayerModel.IsTourney ? credit.ToString("0", CultureInfo.InvariantCulture) : ModCommon.ToKMB(credit);
        }

        /// <summary>
        /// Resets the model and labels to a free seat; isOccupied and isReserved are left to the
        /// caller and read by the Refresh call at the end.
        /// </summary>
        void ShowEmpty()
        {
            OBJPlayerModel.PlayerName = "";
            OBJPlayerModel.PlayerCredit = 0;
            OBJPlayerModel.IsDealer = false;
            OBJPlayerModel.PlayerId = 0;
            SetAvatar("");
            OBJPlayerModel.PlayerColorNote = System.Drawing.Color.Transparent;
            lblCredit.Text = lblCallOut.Text = "";
            BorderColor = Color.Transparent;
            ClearCards();
            // Refresh runs after the reset, so the free-seat state decides what shows.
            Refresh();
        }

        void Refresh()
        {
            // Example: a free, unreserved seat while the user watches shows the Sit button and
            // hides the details.
            details.IsVisible = isOccupied;
            // The Sit button needs all three conditions: nobody sits here, the seat is not
            // reserved, and the user has no seat.
            btnSit.IsVisible = !isOccupied && !isReserved && !isUserSeated;
            // A disabled control (a seat number above the table's size) stays hidden whatever its
            // state.
            IsVisible = IsEnabled && (isOccupied || btnSit.IsVisible || isReserved);
            // The reserved text is written only when no player sits here; it stays until another
            // command overwrites lblCallOut.
            if (isReserved && !isOccupied) lblCallOut.Text = App.translateExtension.TranslateTextValue("lblReserved");
        }

        /// <summary>Cards as the server sends them, "12 40": numbers show face up, -2 face down, -1 none.</summary>
        void ShowCards(string codes)
        {
            // Existing frames are removed first, so every call draws exactly the given codes.
            ClearCards();
            CardCodes = codes;
            foreach (var code in codes.Split(' '))
            {
                // Non-numbers and -1 are skipped, so "12 -1" shows one card.
                if (!int.TryParse(code, out int card) || card == -1) continue;
                var frame = new CSTImageFrame { WidthRequest = 26, HeightRequest = 38 };
                // Zero and above show face up; any other negative number, such as -2, keeps the
                // frame blank and lays the back image on top.
                if (card >= 0) frame.SetCardValue(card.ToString());
                else frame.Children.Add(new Image { Source = SettingsImplementationChanges.BACKCARDNAME, Aspect = Aspect.Fill });
                // A blank frame has opacity 0, so it is forced to 1 here; otherwise a face-down
                // card's back image would be invisible.
                frame.Opacity = 1;
                cards.Children.Add(frame);
            }
        }

        public void ClearCards()
        {
            // Clears the code string with the frames, so a later ShowPlayerCard counts from zero.
            CardCodes = "";
            cards.Children.Clear();
        }

        /// <summary>A card dealt to this seat lands: face down, or face up when its number is known.</summary>
        public Task ShowPlayerCard(int cardPos, int CardNo)
        {
            try
            {
                // An empty CardCodes must count as no cards; splitting "" would give one empty
                // entry.
                var codes = CardCodes == "" ? new string[0] : CardCodes.Split(' ');
                // cardPos is 1-based and is only added when it lies beyond the cards already
                // shown. Example: CardCodes "12" and cardPos 2 with CardNo -2 give "12 -2", while
                // a repeat for position 2 is ignored.
                if (cardPos > codes.Length)
                {
                    ShowCards((CardCodes + " " + CardNo).Trim());
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error CSTPlayerControl-ShowPlayerCard " + ex.Message);
            }
            // All the work is done synchronously, so the returned task is already complete.
            return Task.CompletedTask;
        }

        public void Dispose()
        {
            // Dropping the subscribers releases the page's handlers held by this control.
            OnSeatTapped = null;
            OnPlayerTapped = null;
        }
    }
}
