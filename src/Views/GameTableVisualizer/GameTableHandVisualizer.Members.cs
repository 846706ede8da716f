using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using Xamarin.Forms;

namespace BriteNo.Views.GameTableVisualizer
{
    /// <summary>
    /// The replayer's parts that its other files call: the bets, pots and dealer button of the
    /// table (built in the constructor), and the handlers of the view model's seat actions.
    /// </summary>
    public partial class GameTableHandVisualizer
    {
        /// <summary>The buy-in that MAINCREDIT recorded, for the credits popup.</summary>
        AskCreditData BuyInPot => ObjCreditData;
        /// <summary>The replayer's table has no artwork frame over the board (the live table's flop artwork).</summary>
        bool IsArtworkFrameDelete = true;

        CSTImageChip AddChip(double y = 0)
        {
            var chip = new CSTImageChip { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, DefaultY = y };
            Grid.SetRow(chip, 0);
            Grid.SetRowSpan(chip, 2);
            Grid.SetColumn(chip, 0);
            MainGridLayout.Children.Add(chip);
            return chip;
        }

        /// <summary>Each seat's bet in front of it; the seat layout moves them to their places.</summary>
        public void PlayerChips()
        {
            PlayerChip1 = AddChip(); PlayerChip2 = AddChip(); PlayerChip3 = AddChip(); PlayerChip4 = AddChip(); PlayerChip5 = AddChip();
            PlayerChip6 = AddChip(); PlayerChip7 = AddChip(); PlayerChip8 = AddChip(); PlayerChip9 = AddChip(); PlayerChip10 = AddChip();
        }

        /// <summary>The main pot above the board with its amount, and the side pots in a row under it.</summary>
        public void PlayerSidePots()
        {
            double potY = App.ConvertHeightPixelsToDp(180) * -1;
            MainPot = AddChip(potY);
            SidePot1 = AddChip(); SidePot2 = AddChip(); SidePot3 = AddChip(); SidePot4 = AddChip(); SidePot5 = AddChip();
            SidePot6 = AddChip(); SidePot7 = AddChip(); SidePot8 = AddChip(); SidePot9 = AddChip();
            var sidePots = new[] { SidePot1, SidePot2, SidePot3, SidePot4, SidePot5, SidePot6, SidePot7, SidePot8, SidePot9 };
            for (int i = 0; i < sidePots.Length; i++)
            {
                sidePots[i].DefaultX = (i - 4) * 60;
                sidePots[i].DefaultY = potY + 30;
            }
            lblMainPot = new Label { TextColor = Color.White, FontSize = App.DefaultFontSize12, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, TranslationY = potY - 25 };
            lblMainPot.SetBinding(Label.TextProperty, new Binding("PotValue", stringFormat: "POT {0:0.##}"));
            Grid.SetRow(lblMainPot, 0);
            Grid.SetRowSpan(lblMainPot, 2);
            MainGridLayout.Children.Add(lblMainPot);
        }

        public void DealerButton()
        {
            DealerBtn = new Image { Source = "dealer.png", WidthRequest = 22, HeightRequest = 22, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
            Grid.SetRow(DealerBtn, 0);
            Grid.SetRowSpan(DealerBtn, 2);
            MainGridLayout.Children.Add(DealerBtn);
        }

        /// <summary>The round's name shows for a moment over the board.</summary>
        void DrawArtwork(string Round)
        {
            var art = new Label { Text = Round, TextColor = Color.Gold, FontSize = App.DefaultFontSize20, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, InputTransparent = true };
            Grid.SetRowSpan(art, 2);
            MainGridLayout.Children.Add(art);
            art.FadeTo(0, 1000).ContinueWith(t => Device.BeginInvokeOnMainThread(() => MainGridLayout.Children.Remove(art)));
        }

        void OnReserveAction(string[] seats, string email)
        {
            foreach (var seat in seats)
                if (int.TryParse(seat, out int no)) objBaseGameTable?.NotifyPlayerControl(no, "RESERVED", new[] { email });
        }

        void OnMarkReserveAction(string[] seats) => OnReserveAction(seats, "");

        void OnSetReserveUnReserveAction(int seat, bool reserved)
        {
            objBaseGameTable?.NotifyPlayerControl(seat, reserved ? "RESERVED" : "UNRESERVED", new[] { "" });
        }

        /// <summary>The seats of the hand's table, in seat order; OnSetPlayerSeatControlAction turns them around the user's seat.</summary>
        void OnOpenPlayerSeatControlAction()
        {
            PlayerPositionArray = Enumerable.Range(1, Math.Max(2, Convert.ToInt32(objTable.Maxplayers))).ToList();
        }

        /// <summary>Commands for every seat: SETPOSITIONS (bets, pot and button back to their places), else handed to the seats.</summary>
        void OnSetAllPlayerAction(string command, string[] details)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    if (command != "SETPOSITIONS")
                    {
                        OnSetAllPlayerAction(command);
                        return;
                    }
                    foreach (var chip in new[] { PlayerChip1, PlayerChip2, PlayerChip3, PlayerChip4, PlayerChip5, PlayerChip6, PlayerChip7, PlayerChip8, PlayerChip9, PlayerChip10, MainPot })
                    {
                        chip.TranslationX = chip.DefaultX;
                        chip.TranslationY = chip.DefaultY;
                    }
                    if (DealerSeatNo > 0) SetDealerChip(DealerSeatNo);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTableHandVisualizer-OnSetAllPlayerAction " + ex.Message);
                }
            });
        }

        /// <summary>PLAYERCARDS tableid seats: the cards fly to each seat in the hand, one round after the other.</summary>
        void OnSetPlayerCardsAnimationAction(string[] cmd)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    List<int> seats = cmd[2].Split(',').Select(s => Convert.ToInt32(s)).ToList();
                    int cardsEach = IsOmahaTable7 ? 7 : IsOmahaTable6 ? 6 : IsOmahaTable5 ? 5 : IsOmahaTable || IsOmahaTourney ? 4 : 2;
                    var deal = new Animation();
                    int step = 0, steps = seats.Count * cardsEach;
                    for (int card = 1; card <= cardsEach; card++)
                        foreach (int seat in seats)
                        {
                            var one = GetAnimationObjectNew(step, seat, card, -2);
                            if (one != null) deal.Add((double)step / steps, (double)(step + 1) / steps, one);
                            step++;
                        }
                    deal.Commit(this, "DEALCARDS", 16, (uint)(150 * steps));
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error GameTableHandVisualizer-OnSetPlayerCardsAnimationAction " + ex.Message);
                }
            });
        }

        /// <summary>UpdateGameTable: the hole cards are dealt (ALLPLAYERCARDS from PLAYERCARDS); the hand's record starts if the user's seat has not started it.</summary>
        Task ObjGameTablesViewModel_UpdateGameTable(CmdEventArgs e)
        {
            if (e.command == "ALLPLAYERCARDS" && CurrentHandDeatials == null)
                CurrentHandDeatials = new LastHandDetailsList { HandNumber = HandNum };
            return Task.CompletedTask;
        }
    }
}
