/*
 * Event handlers for the lobby filter panel. Each Omaha handler keeps a checkbox as two stacked
 * images and uses their opacity as its state, copying that state into a static flag on
 * Models.LobbyFilters. The Players, Stakes and Others headers behave as an accordion: each
 * header's Up/Down arrow opacity records whether its menu is open. Opening one menu collapses the
 * Game, Limit, GameType and other section menus, so at most one of them is open after any header
 * click. Each handler catches exceptions and writes them to ModCommon.TraceLog instead of letting
 * them reach the UI.
 */
using System;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.Menu
{
    public partial class MainLobbyFilters : ContentView
    {
        /// <summary>
        /// Toggles the six-card Omaha filter. An opacity of exactly 1 on RB_Omaha6Card means the
        /// box is unticked, so a click turns the flag on and swaps to RB_Omaha6Card1. Any other
        /// opacity, including a partial one, falls to the else branch and resets to unticked.
        /// </summary>
        void OnOmaha6CardClick(System.Object sender, System.EventArgs args)

        {

            try

            {

                if (RB_Omaha6Card.Opacity == 1)
                {

                    // The flag is written before the images are swapped, so the model and the
                    // visible image only drift apart if an exception is thrown between these
                    // lines.
                    Models.LobbyFilters.b_Omaha6CardTbl = true;

                    RB_Omaha6Card.Opacity = 0;

                    RB_Omaha6Card1.Opacity = 1;

                }

                else

                {

                    Models.LobbyFilters.b_Omaha6CardTbl = false;

                    RB_Omaha6Card.Opacity = 1;

                    RB_Omaha6Card1.Opacity = 0;

                }

            }

            catch (Exception ex)

            {

                // The log entry includes the stack trace as well as the message. The section
                // handlers below log only the message.
                ModCommon.TraceLog("Error OnOmaha6CardClick " + ex.Message + ex.StackTrace);

            }

        }



        /// <summary>
        /// Same two-image toggle as the six-card handler, but it drives the separate RIT flag for
        /// six-card tables through RB_Omaha6CardRIT and RB_Omaha6Card1RIT.
        /// </summary>
        void OnOmaha6CardRITClick(System.Object sender, System.EventArgs args)

        {

            try

            {

                if (RB_Omaha6CardRIT.Opacity == 1)

                {

                    Models.LobbyFilters.b_Omaha6CardTblRITTbl = true;

                    RB_Omaha6CardRIT.Opacity = 0;

                    RB_Omaha6Card1RIT.Opacity = 1;

                }

                else

                {

                    Models.LobbyFilters.b_Omaha6CardTblRITTbl = false;

                    RB_Omaha6CardRIT.Opacity = 1;

                    RB_Omaha6Card1RIT.Opacity = 0;

                }

            }

            catch (Exception ex)

            {

                ModCommon.TraceLog("Error OnOmaha5CardRITClick " + ex.Message + ex.StackTrace);

            }

        }



        /// <summary>
        /// Same two-image toggle for the seven-card Omaha filter. Clicking with RB_Omaha7Card at
        /// opacity 1 sets b_Omaha7CardTbl to true and shows RB_Omaha7Card1. A second click shows
        /// RB_Omaha7Card again and clears the flag.
        /// </summary>
        void OnOmaha7CardClick(System.Object sender, System.EventArgs args)

        {

            try

            {

                if (RB_Omaha7Card.Opacity == 1)

                {

                    Models.LobbyFilters.b_Omaha7CardTbl = true;

                    RB_Omaha7Card.Opacity = 0;

                    RB_Omaha7Card1.Opacity = 1;

                }

                else

                {

                    Models.LobbyFilters.b_Omaha7CardTbl = false;

                    RB_Omaha7Card.Opacity = 1;

                    RB_Omaha7Card1.Opacity = 0;

                }

            }

            catch (Exception ex)

            {

                ModCommon.TraceLog("Error OnOmaha7CardClick " + ex.Message + ex.StackTrace);

            }

        }



        /// <summary>
        /// Same toggle for the seven-card RIT flag. It is independent of the plain seven-card flag,
        /// so both can be on together.
        /// </summary>
        void OnOmaha7CardRITClick(System.Object sender, System.EventArgs args)

        {

            try

            {

                if (RB_Omaha7CardRIT.Opacity == 1)

                {

                    Models.LobbyFilters.b_Omaha7CardTblRITTbl = true;

                    RB_Omaha7CardRIT.Opacity = 0;

                    RB_Omaha7Card1RIT.Opacity = 1;

                }

                else

                {

                    Models.LobbyFilters.b_Omaha7CardTblRITTbl = false;

                    RB_Omaha7CardRIT.Opacity = 1;

                    RB_Omaha7Card1RIT.Opacity = 0;

                }

            }

            catch (Exception ex)

            {

                ModCommon.TraceLog("Error OnOmaha5CardRITClick " + ex.Message + ex.StackTrace);

            }

        }

        /// <summary>
        /// Opens or closes the Players menu. The arrows are the only record of its state: if
        /// UpPlayers is shown the menu is open and gets closed. If DownPlayers is shown it opens,
        /// and every other section is collapsed. If neither arrow has opacity 1, the click does
        /// nothing.
        /// </summary>
        void OnPlayersClick(Object sender, EventArgs args)
        {
            try
            {
                if (UpPlayers.Opacity == 1)
                {
                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;
                    // Closing the Players menu also hides tornament13. Only the Others handler
                    // ever shows it.
                    tornament13.IsVisible = false;

                }
                else if (DownPlayers.Opacity == 1)
                {
                    // Before Players is shown, each other section is collapsed by resetting its
                    // arrow pair to Down and hiding its menu. This keeps a single section
                    // expanded.
                    GameMenu.IsVisible = false;
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;

                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;

                    DownOthers.Opacity = 1;
                    UpOthers.Opacity = 0;
                    OthersMenu.IsVisible = false;

                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;

                    DownPlayers.Opacity = 0;
                    UpPlayers.Opacity = 1;
                    PlayersMenu.IsVisible = true;

                    DownGameType.Opacity = 1;
                    UpGameType.Opacity = 0;
                    GameTypeMenu.IsVisible = false;
                    tornament13.IsVisible = false;

                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnMoneyClick" + ex.Message);
            }
        }

        /// <summary>
        /// Opens or closes the Stakes menu using the same arrow-state rule as OnPlayersClick.
        /// Opening it collapses Limit, Game, Players, Others and GameType and hides tornament13.
        /// </summary>
        void OnStakesClick(Object sender, EventArgs args)
        {
            try
            {
                if (UpStakes.Opacity == 1)
                {
                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;
                    tornament13.IsVisible = false;
                }
                else if (DownStakes.Opacity == 1)
                {
                    DownStakes.Opacity = 0;
                    UpStakes.Opacity = 1;
                    StakesMenu.IsVisible = true;
                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;
                    GameMenu.IsVisible = false;
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;

                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;

                    DownOthers.Opacity = 1;
                    UpOthers.Opacity = 0;
                    OthersMenu.IsVisible = false;

                    DownGameType.Opacity = 1;
                    UpGameType.Opacity = 0;
                    GameTypeMenu.IsVisible = false;
                    tornament13.IsVisible = false;


                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnStakesClick" + ex.Message);
            }
        }

        /// <summary>
        /// Opens or closes the Others menu using the same arrow-state rule. It is the only header
        /// that makes tornament13 visible, so that element appears only while Others is open.
        /// </summary>
        void OnOtherClick(Object sender, EventArgs args)
        {
            try
            {
                if (UpOthers.Opacity == 1)
                {
                    DownOthers.Opacity = 1;
                    UpOthers.Opacity = 0;
                    OthersMenu.IsVisible = false;
                    tornament13.IsVisible = false;
                }
                else if (DownOthers.Opacity == 1)
                {
                    DownOthers.Opacity = 0;
                    UpOthers.Opacity = 1;
                    OthersMenu.IsVisible = true;
                    GameMenu.IsVisible = false;
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;

                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;

                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;

                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;

                    DownGameType.Opacity = 1;
                    UpGameType.Opacity = 0;
                    GameTypeMenu.IsVisible = false;
                    // Any later click on another header, or closing Others, sets this back to
                    // hidden.
                    tornament13.IsVisible = true;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnOtherClick" + ex.Message);
            }
        }
        /// <summary>
        /// Runs for every property change on this view. The name is always passed on to the base
        /// class, which raises PropertyChanged.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (ReadsFocus)
            {
                var isFocused = this.filters.IsFocused;
            }



            base.OnPropertyChanged(propertyName);
        }
        public static void test()
        {
            var son = false;
        }
        /// <summary>
        /// Adds no handling of its own when a child element is removed.
        /// </summary>
        protected override void OnChildRemoved(Element child)
        {

            base.OnChildRemoved(child);
        }
    }
}
