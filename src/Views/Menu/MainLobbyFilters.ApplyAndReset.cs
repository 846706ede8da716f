/*
 * Lobby filter panel backed by the shared static Models.LobbyFilters state. Apply commits the
 * checked options. Reset unchecks every option image, clears the filter flags and restores the
 * game checks from the current GameType tab. Both handlers then raise ItemClicked_Reset for the
 * hosting page. Both also catch any exception into a trace log, and in that case the event is not
 * raised. A nested DataFactory and ItemObj supply a fixed list of unchecked items whose
 * ImageCheckBox text follows IsDone.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.ViewModels;
using BriteNo.Views.Menu;

namespace BriteNo.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainLobbyFilters : ContentView
    {
        /// <summary>Debug switch of OnPropertyChanged: when set, it reads whether the panel has the focus.</summary>
        bool ReadsFocus;
        /// <summary>Raised when the panel asks its page to close it and reload the lobby.</summary>
        public event EventHandler ItemClicked_Reset;
        public MainLobbyFilters()
        {
            // Builds the XAML tree, which assigns the RB_ image fields that the Reset handler
            // reads; before it runs those fields are null.
            InitializeComponent();
        }
        /// <summary>Apply: the checked options become the lobby's filter and the page closes the panel and reloads the list.</summary>
        void OnApplyFiltersClick(object sender, EventArgs args)
        {
            try
            {
                // ApplyFilters works on static state, so the chosen filters stay in effect after
                // this panel is gone. If it throws, the next line is skipped and the listener is
                // never told.
                Models.LobbyFilters.ApplyFilters();
                // With no subscriber the filters are still applied; only the notification is
                // skipped.
                ItemClicked_Reset?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                UtilityClasses.ModCommon.TraceLog("Error MainLobbyFilters-OnApplyFiltersClick " + ex.Message);
            }
        }

        /// <summary>
        /// Reset: every option is unchecked (only the game tab's own game stays chosen), and the page closes the
        /// panel and reloads the list unfiltered.
        /// </summary>
        void OnResetFiltersClick(object sender, EventArgs args)
        {
            try
            {
                // Each option is drawn as two stacked images, an unchecked one and a checked one.
                // Unchecking shows the first (opacity 1) and hides the second (opacity 0).
                // Twenty-nine pairs are listed, covering speed, limit, table size, stakes, table
                // flags and game variants.
                foreach (var (off, on) in new[] { (RB_TurboImage, RB_TurboImage1), (RB_SuperTbroImage, RB_SuperTbroImage1), (RB_NoLimitImage, RB_NoLimitImage1),
                    (RB_PotLimitImage, RB_PotLimitImage1), (RB_BetLimitImage, RB_BetLimitImage1), (RB_NineImage, RB_NineImage1), (RB_EightPlayersImage, RB_EightPlayersImage1),
                    (RB_SixPlayersImage, RB_SixPlayersImage1), (RB_FourPlayersImage, RB_FourPlayersImage1), (RB_TwoPlayersImage, RB_TwoPlayersImage1), (RB_MicroImage, RB_MicroImage1),
                    (RB_LowImage, RB_LowImage1), (RB_MediumImage, RB_MediumImage1), (RB_HighImage, RB_HighImage1), (RB_PrivatetblImage, RB_PrivatetblImage1),
                    (RB_HideTblImage, RB_HideTblImage1), (RB_HideEmpttblImage, RB_HideEmpttblImage1), (RB_BadTablImage, RB_BadTablImage1), (RB_AnotblImage, RB_AnotblImage1),
                    (RB_TGameImage, RB_TGameImage1), (RB_TexasRITImage, RB_TexasRITImage1), (RB_OmahaImage, RB_OmahaImage1), (RB_OmahaRITImage, RB_OmahaRITImage1),
                    (RB_Omaha5Card, RB_Omaha5Card1), (RB_Omaha5CardRIT, RB_Omaha5CardRIT1), (RB_Omaha6Card, RB_Omaha6Card1), (RB_Omaha6CardRIT, RB_Omaha6Card1RIT),
                    (RB_Omaha7Card, RB_Omaha7Card1), (RB_Omaha7CardRIT, RB_Omaha7Card1RIT) })
                {
                    off.Opacity = 1;
                    on.Opacity = 0;
                }
                // Clears the model flags behind those images, so the stored filters match the
                // now-unchecked view.
                Models.LobbyFilters.b_SpeedNormal = Models.LobbyFilters.b_SpeedTurbo = Models.LobbyFilters.b_SpeedSuperTurbo = false;
                Models.LobbyFilters.b_NoLimit = Models.LobbyFilters.b_PotLimit = Models.LobbyFilters.b_BetLimit = false;
                Models.LobbyFilters.b_NinePlayers = Models.LobbyFilters.b_EightPlayers = Models.LobbyFilters.b_SixPlayers = Models.LobbyFilters.b_FourPlayers = Models.LobbyFilters.b_TwoPlayers = false;
                Models.LobbyFilters.b_MicroStakes = Models.LobbyFilters.b_LowStakes = Models.LobbyFilters.b_MediumStakes = Models.LobbyFilters.b_HighStakes = false;
                Models.LobbyFilters.b_PrivateTbl = Models.LobbyFilters.b_HideFullTbl = Models.LobbyFilters.b_HideEmptyTbl = Models.LobbyFilters.b_BadBeatsTbl = Models.LobbyFilters.b_AnonymousTbl = false;
                // The game checks go back to what the chosen tab sets; each setter rebuilds the lists sent to the server.
                switch (Models.LobbyFilters.GameType)
                {
                    // GameType is matched exactly, with case and spelling significant: "TX"
                    // selects the Texas setter and nothing else.
                    case "TX": Models.LobbyFilters.SetTexasTab(); break;
                    case "OH": Models.LobbyFilters.SetOmahaTab(); break;
                    case "5CARD": Models.LobbyFilters.SetOmaha5CardTab(); break;
                    case "6CARD": Models.LobbyFilters.SetOmaha6CardTab(); break;
                    case "7CARD": Models.LobbyFilters.SetOmaha7CardTab(); break;
                    // Any GameType outside the five codes, including null, falls through to
                    // SetGameType.
                    default: Models.LobbyFilters.SetGameType(); break;
                }
                // Raised only after every flag and game list has been reset, so a listener that
                // reloads the lobby sees the cleared state.
                ItemClicked_Reset?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the panel's state may be partly reset when
                // this runs.
                UtilityClasses.ModCommon.TraceLog("Error MainLobbyFilters-OnResetFiltersClick " + ex.Message);
            }
        }
        internal class DataFactory
        {
            /// <summary>
            /// Returns a new list on every call, so callers can change their copy without affecting
            /// later calls.
            /// </summary>
            public List<ItemObj> GetItems()
            {
                // Twelve items with Ids 1 to 12, each with IsDone false, so every ImageCheckBox
                // starts as "Uncheck".
                var item = new List<ItemObj>()
                {
                    new ItemObj { Id = 1, Name = "Isabelle ", IsDone = false },
                    new ItemObj { Id = 2, Name = "Ernesto", IsDone = false },
                    new ItemObj { Id = 3, Name = "Imani", IsDone = false },
                    new ItemObj { Id = 4, Name = "Sariah", IsDone = false },
                    new ItemObj { Id = 5, Name = "Colten", IsDone = false },
                    new ItemObj { Id = 6, Name = "Marissa ", IsDone = false },
                    new ItemObj { Id = 7, Name = "Byron", IsDone = false },
                    new ItemObj { Id = 8, Name = "Milagros", IsDone = false },
                    new ItemObj { Id = 9, Name = "Tiara", IsDone = false },
                    new ItemObj { Id = 10, Name = "Josephine", IsDone = false },
                    new ItemObj { Id = 11, Name = "Giada", IsDone = false },
                    new ItemObj { Id = 12, Name = "Taniyah", IsDone = false },

                };
                return item;
            }
        }

        public class ItemObj
        {
            public Int32 Id { get; set; }
            public string Name { get; set; }
            public bool IsDone { get; set; }
            /// <summary>
            /// Computed on each read from IsDone and never stored: true gives "Check", false gives
            /// "Uncheck". It has no setter, so it changes only when IsDone does.
            /// </summary>
            public string ImageCheckBox
            {
                get
                {
                    if (IsDone) return "Check";
                    return "Uncheck";
                }
            }
        }
    }
}
