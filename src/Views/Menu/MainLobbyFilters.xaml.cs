/*
 * Handles taps on a lobby filter panel using two patterns. Most handlers are two-state toggles:
 * each owns a pair of images whose opacities are kept opposite, reads the current state from the
 * first image, swaps both images and writes the matching bool into a LobbyFilters member. The
 * image is the only state the handler consults; the flag just mirrors it. OnGameClick,
 * OnLimitClick and OnGameTypeClick instead work as an accordion: they swap an up/down arrow pair
 * and show or hide a section menu, and opening one section closes the others and hides
 * tornament13. Every handler catches its own exceptions and logs them through ModCommon.TraceLog,
 * so nothing escapes the event.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.Models;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.Menu
{
    public partial class MainLobbyFilters : ContentView
    {

        /// <summary>
        /// Toggles the turbo speed filter. State is read from RB_TurboImage rather than from
        /// LobbyFilters.b_SpeedTurbo, so the image and the flag must start in agreement. Otherwise
        /// the first tap writes the value the flag already held.
        /// </summary>
        void OnSpeedTurboClick(object sender, EventArgs args)
        {
            try
            {
                // This is an exact comparison on a double. Opacity 1.0 counts as off and turns the
                // filter on. Any other value, such as 0 or 0.99, takes the else branch and turns
                // it off.
                if (RB_TurboImage.Opacity == 1)
                {
                    // The flag is set before the images. If a setter below throws, the catch logs
                    // the error with the flag already changed and the images possibly not swapped.
                    LobbyFilters.b_SpeedTurbo = true;
                    RB_TurboImage.Opacity = 0;
                    RB_TurboImage1.Opacity = 1;
                }
                else
                {
                    LobbyFilters.b_SpeedTurbo = false;
                    RB_TurboImage.Opacity = 1;
                    RB_TurboImage1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with its message and stack trace, then the handler
                // returns normally. The toggle is left half done or not done, and no error reaches
                // the caller.
                ModCommon.TraceLog("Error OnSpeedTurboClick " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the super turbo filter using the same scheme, keyed on RB_SuperTbroImage. It
        /// never touches b_SpeedTurbo, so both speed flags can be true together. Example: starting
        /// at opacities 1 and 0, a tap gives true with 0 and 1. A second tap sees 0, takes the else
        /// branch, and restores false with 1 and 0.
        /// </summary>
        void OnSpeedSpTurboClick(object sender, EventArgs args)
        {
            try
            {
                if (RB_SuperTbroImage.Opacity == 1)
                {
                    LobbyFilters.b_SpeedSuperTurbo = true;
                    RB_SuperTbroImage.Opacity = 0;
                    RB_SuperTbroImage1.Opacity = 1;
                }
                else
                {
                    LobbyFilters.b_SpeedSuperTurbo = false;
                    RB_SuperTbroImage.Opacity = 1;
                    RB_SuperTbroImage1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnSpeedSpTurboClick " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Toggles the no-limit filter from RB_NoLimitImage. The no-limit, pot-limit and bet-limit
        /// handlers each touch only their own flag and image pair, so any combination of the three
        /// can be on at once.
        /// </summary>
        void OnNoLimitClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_NoLimitImage.Opacity == 1)
                {
                    LobbyFilters.b_NoLimit = true;
                    RB_NoLimitImage.Opacity = 0;
                    RB_NoLimitImage1.Opacity = 1;
                }
                else
                {
                    LobbyFilters.b_NoLimit = false;
                    RB_NoLimitImage.Opacity = 1;
                    RB_NoLimitImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                // From here on, the catches log only ex.Message, not ex.StackTrace, so where a
                // failure occurred is not recorded.
                ModCommon.TraceLog("Error MainLobbyFilter-OnNoLimitClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the pot-limit filter. The first image at opacity 1 turns the flag on and hides
        /// that image. Anything else turns the flag off and shows it again.
        /// </summary>
        void OnPotLimitClick(object sender, EventArgs args)
        {
            try
            {


                if (RB_PotLimitImage.Opacity == 1)
                {
                    // Setting this flag does not clear b_NoLimit or b_BetLimit.
                    LobbyFilters.b_PotLimit = true;

                    RB_PotLimitImage.Opacity = 0;
                    RB_PotLimitImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_PotLimit = false;

                    RB_PotLimitImage.Opacity = 1;
                    RB_PotLimitImage1.Opacity = 0;
                }



            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnPotLimitClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the bet-limit filter in the same way, with RB_BetLimitImage as the deciding
        /// image and RB_BetLimitImage1 as its opposite.
        /// </summary>
        void OnBetLimitClick(object sender, EventArgs args)
        {
            try
            {


                if (RB_BetLimitImage.Opacity == 1)
                {
                    LobbyFilters.b_BetLimit = true;
                    RB_BetLimitImage.Opacity = 0;
                    RB_BetLimitImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_BetLimit = false;

                    RB_BetLimitImage.Opacity = 1;
                    RB_BetLimitImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnBetLimitClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the nine-player filter. Each player-count handler (nine, eight, six, four, two)
        /// owns one flag and one image pair and clears no other, so choosing six does not deselect
        /// nine.
        /// </summary>
        void OnPlayersNineClick(object sender, EventArgs args)
        {
            try
            {


                if (RB_NineImage.Opacity == 1)
                {
                    // True here means RB_NineImage1 is now the visible image of the pair.
                    LobbyFilters.b_NinePlayers = true;
                    RB_NineImage.Opacity = 0;
                    RB_NineImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_NinePlayers = false;

                    RB_NineImage.Opacity = 1;
                    RB_NineImage1.Opacity = 0;


                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnPlayersNineClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the eight-player filter, deciding on RB_EightPlayersImage. A tap while that
        /// image is at opacity 0 or any value other than 1 writes false.
        /// </summary>
        void OnPlayersEightClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_EightPlayersImage.Opacity == 1)
                {
                    LobbyFilters.b_EightPlayers = true;

                    RB_EightPlayersImage.Opacity = 0;
                    RB_EightPlayersImage1.Opacity = 1;
                }
                else
                {
                    LobbyFilters.b_EightPlayers = false;

                    RB_EightPlayersImage.Opacity = 1;
                    RB_EightPlayersImage1.Opacity = 0;

                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnPlayersEightClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the six-player filter. Example: from 1/0, a tap gives true with 0/1, and the
        /// next tap gives false with 1/0.
        /// </summary>
        void OnSixPlayersClick(object sender, EventArgs args)
        {
            try
            {


                if (RB_SixPlayersImage.Opacity == 1)
                {
                    LobbyFilters.b_SixPlayers = true;
                    RB_SixPlayersImage.Opacity = 0;
                    RB_SixPlayersImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_SixPlayers = false;

                    RB_SixPlayersImage.Opacity = 1;
                    RB_SixPlayersImage1.Opacity = 0;
                }



            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnSixPlayersClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the four-player filter from RB_FourPlayersImage. The two images always end at
        /// opposite opacities, so the next tap can read state from the first one alone.
        /// </summary>
        void OnFoursPlayersClick(object sender, EventArgs args)
        {
            try
            {


                if (RB_FourPlayersImage.Opacity == 1)
                {
                    LobbyFilters.b_FourPlayers = true;
                    RB_FourPlayersImage.Opacity = 0;
                    RB_FourPlayersImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_FourPlayers = false;

                    RB_FourPlayersImage.Opacity = 1;
                    RB_FourPlayersImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnFoursPlayersClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the two-player filter. It writes only b_TwoPlayers, independent of the other
        /// player counts.
        /// </summary>
        void OnTwoPlayersClick(object sender, EventArgs args)
        {
            try
            {


                if (RB_TwoPlayersImage.Opacity == 1)
                {
                    LobbyFilters.b_TwoPlayers = true;

                    RB_TwoPlayersImage.Opacity = 0;
                    RB_TwoPlayersImage1.Opacity = 1;
                }
                else
                {
                    LobbyFilters.b_TwoPlayers = false;

                    RB_TwoPlayersImage.Opacity = 1;
                    RB_TwoPlayersImage1.Opacity = 0;

                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnTwoPlayersClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the micro-stakes filter. Like the player counts, the four stakes handlers
        /// (micro, low, medium, high) do not exclude one another, so several stakes flags can be
        /// true together.
        /// </summary>
        void OnMicroStakesClick(object sender, EventArgs args)
        {
            try
            {

                // An opacity of exactly 1 on RB_MicroImage is the off state that this tap turns
                // on.
                if (RB_MicroImage.Opacity == 1)
                {
                    LobbyFilters.b_MicroStakes = true;

                    RB_MicroImage.Opacity = 0;
                    RB_MicroImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_MicroStakes = false;

                    RB_MicroImage.Opacity = 1;
                    RB_MicroImage1.Opacity = 0;

                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnMicroStakesClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the low-stakes filter, reading RB_LowImage and writing b_LowStakes. It does not
        /// change the micro, medium or high flags.
        /// </summary>
        void OnLowStakesClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_LowImage.Opacity == 1)
                {
                    LobbyFilters.b_LowStakes = true;

                    RB_LowImage.Opacity = 0;
                    RB_LowImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_LowStakes = false;

                    RB_LowImage.Opacity = 1;
                    RB_LowImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnLowStakesClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the medium-stakes filter from RB_MediumImage in the same two-state way.
        /// </summary>
        void OnMediumStakesClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_MediumImage.Opacity == 1)
                {
                    LobbyFilters.b_MediumStakes = true;

                    RB_MediumImage.Opacity = 0;
                    RB_MediumImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_MediumStakes = false;

                    RB_MediumImage.Opacity = 1;
                    RB_MediumImage1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                // The log text here carries the same handler label as the low-stakes catch.
                ModCommon.TraceLog("Error MainLobbyFilter-OnLowStakesClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the high-stakes filter. If the images were ever both at 0, a tap takes the else
        /// branch, writes false and restores the 1/0 pair.
        /// </summary>
        void OnHighStakesClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_HighImage.Opacity == 1)
                {
                    LobbyFilters.b_HighStakes = true;

                    RB_HighImage.Opacity = 0;
                    RB_HighImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_HighStakes = false;

                    RB_HighImage.Opacity = 1;
                    RB_HighImage1.Opacity = 0;

                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnHighStakesClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the private-table filter, deciding on RB_PrivatetblImage.
        /// </summary>
        void OnPrivateTblClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_PrivatetblImage.Opacity == 1)
                {
                    LobbyFilters.b_PrivateTbl = true;
                    RB_PrivatetblImage.Opacity = 0;
                    RB_PrivatetblImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_PrivateTbl = false;

                    RB_PrivatetblImage.Opacity = 1;
                    RB_PrivatetblImage1.Opacity = 0;
                }



            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnPrivateTblClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the hide-full-tables filter. It is independent of the hide-empty filter, so both
        /// can be on at once.
        /// </summary>
        void OnHidefullTblClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_HideTblImage.Opacity == 1)
                {
                    // The flag becomes true only from the 1-opacity state of RB_HideTblImage.
                    LobbyFilters.b_HideFullTbl = true;
                    RB_HideTblImage.Opacity = 0;
                    RB_HideTblImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_HideFullTbl = false;

                    RB_HideTblImage.Opacity = 1;
                    RB_HideTblImage1.Opacity = 0;
                }



            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnHidefullTblClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the hide-empty-tables filter from RB_HideEmpttblImage. Its catch logs the
        /// message only.
        /// </summary>
        void OnHideEmpTblClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_HideEmpttblImage.Opacity == 1)
                {
                    LobbyFilters.b_HideEmptyTbl = true;
                    RB_HideEmpttblImage.Opacity = 0;
                    RB_HideEmpttblImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_HideEmptyTbl = false;
                    RB_HideEmpttblImage.Opacity = 1;
                    RB_HideEmpttblImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnHideEmpTblClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the bad-beats table filter. Example: with RB_BadTablImage at 0 and
        /// RB_BadTablImage1 at 1, a tap writes false and returns the pair to 1 and 0.
        /// </summary>
        void OnBadBeatsTblClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_BadTablImage.Opacity == 1)
                {
                    LobbyFilters.b_BadBeatsTbl = true;
                    RB_BadTablImage.Opacity = 0;
                    RB_BadTablImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_BadBeatsTbl = false;
                    RB_BadTablImage.Opacity = 1;
                    RB_BadTablImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnBadBeatsTblClick" + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the anonymous-table filter, keyed on RB_AnotblImage and writing b_AnonymousTbl.
        /// </summary>
        void OnAnonyamsTblClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_AnotblImage.Opacity == 1)
                {
                    LobbyFilters.b_AnonymousTbl = true;
                    RB_AnotblImage.Opacity = 0;
                    RB_AnotblImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_AnonymousTbl = false;

                    RB_AnotblImage.Opacity = 1;
                    RB_AnotblImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error MainLobbyFilter-OnAnonyamsTblClick" + ex.Message);
            }
        }

        /// <summary>
        /// Opens or closes the Game section. An up arrow at opacity 1 means the section is open, so
        /// the tap closes it. A down arrow at 1 means it is closed, so the tap opens it and forces
        /// the Limit, Players, Stakes, Others and GameType sections shut. If neither arrow is at
        /// exactly 1, the tap does nothing.
        /// </summary>
        void OnGameClick(object sender, EventArgs args)
        {
            try
            {
                // This is the closing branch. Only this section's arrows and menu change, and any
                // other section left open stays open.
                if (UpGame.Opacity == 1)
                {
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;
                    GameMenu.IsVisible = false;
                    // tornament13 is hidden on both branches, so any tap that changes the section
                    // also removes it.
                    tornament13.IsVisible = false;


                }
                else if (DownGame.Opacity == 1)
                {
                    // This branch is reached only when the down arrow is fully visible. The arrow
                    // swap and the menu show happen before the other sections are reset.
                    DownGame.Opacity = 0;
                    UpGame.Opacity = 1;
                    GameMenu.IsVisible = true;

                    // Each other section is reset to its closed form: down arrow 1, up arrow 0,
                    // menu hidden. The arrows must match the menu, because each section's own
                    // handler decides what to do from the arrow opacity alone.
                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;

                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;

                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;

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
                ModCommon.TraceLog("Error MainLobbyFilter-OnGameClick" + ex.Message);
            }
        }
        /// <summary>
        /// Opens or closes the Limit section with the same accordion logic as OnGameClick. It reads
        /// UpLimit first to close, then DownLimit to open.
        /// </summary>
        void OnLimitClick(object sender, EventArgs args)
        {
            try
            {
                if (UpLimit.Opacity == 1)
                {
                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;
                    // Closing hides tornament13 as well as LimitMenu.
                    tornament13.IsVisible = false;
                }
                else if (DownLimit.Opacity == 1)
                {

                    DownLimit.Opacity = 0;
                    UpLimit.Opacity = 1;
                    // Showing LimitMenu first and then resetting the rest leaves Limit as the only
                    // open section among the six handled here.
                    LimitMenu.IsVisible = true;


                    // Here the menu is hidden before its arrows are reset, unlike the arrow-first
                    // order used for the other sections. Both orders reach the same end state.
                    GameMenu.IsVisible = false;
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;

                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;

                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;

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
                // The log label here reads OnGameClick, so a logged Limit failure appears under
                // the Game handler's name.
                ModCommon.TraceLog("Error MainLobbyFilter-OnGameClick" + ex.Message);
            }
        }
        /// <summary>
        /// Opens or closes the GameType section, which holds the game-variant toggles below.
        /// Opening it closes the Game, Players, Stakes, Others and Limit sections and hides
        /// tornament13.
        /// </summary>
        void OnGameTypeClick(object sender, EventArgs args)
        {
            try
            {
                if (UpGameType.Opacity == 1)
                {
                    DownGameType.Opacity = 1;
                    UpGameType.Opacity = 0;
                    GameTypeMenu.IsVisible = false;
                    tornament13.IsVisible = false;

                }
                else if (DownGameType.Opacity == 1)
                {

                    DownGameType.Opacity = 0;
                    UpGameType.Opacity = 1;
                    // GameTypeMenu is made visible before the other menus are hidden. Any
                    // exception in the reset lines leaves two menus showing until the next tap.
                    GameTypeMenu.IsVisible = true;

                    GameMenu.IsVisible = false;
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;

                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;

                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;

                    DownOthers.Opacity = 1;
                    UpOthers.Opacity = 0;
                    OthersMenu.IsVisible = false;

                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;
                    tornament13.IsVisible = false;

                }

            }
            catch (Exception ex)
            {
                // The log label names OnMoneyClick rather than this handler.
                ModCommon.TraceLog("Error MainLobbyFilter-OnMoneyClick" + ex.Message);
            }
        }

        /// <summary>
        /// Toggles the Texas game filter. Like the other variant toggles below, it sets only its
        /// own flag, so several game variants can be selected together.
        /// </summary>
        void OnTexasClick(object sender, EventArgs args)
        {
            try
            {

                // RB_TGameImage at exactly 1 turns b_TexasTbl on. Any other opacity turns it off.
                if (RB_TGameImage.Opacity == 1)
                {
                    LobbyFilters.b_TexasTbl = true;
                    RB_TGameImage.Opacity = 0;
                    RB_TGameImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_TexasTbl = false;
                    RB_TGameImage.Opacity = 1;
                    RB_TGameImage1.Opacity = 0;
                }


            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnTexasClick " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the Texas RIT filter from RB_TexasRITImage. It is separate from b_TexasTbl, so
        /// one can be on with the other off.
        /// </summary>
        void OnTexasRITClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_TexasRITImage.Opacity == 1)
                {
                    LobbyFilters.b_TexasRITTbl = true;
                    RB_TexasRITImage.Opacity = 0;
                    RB_TexasRITImage1.Opacity = 1;
                }
                else
                {
                    LobbyFilters.b_TexasRITTbl = false;
                    RB_TexasRITImage.Opacity = 1;
                    RB_TexasRITImage1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnTexasRITClick " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the Omaha filter from RB_OmahaImage. Its catch uses the Texas RIT handler's log
        /// label, so failures here are recorded under that name.
        /// </summary>
        void OnOmahaClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_OmahaImage.Opacity == 1)
                {
                    LobbyFilters.b_OmahaTbl = true;
                    RB_OmahaImage.Opacity = 0;
                    RB_OmahaImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_OmahaTbl = false;
                    RB_OmahaImage.Opacity = 1;
                    RB_OmahaImage1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnTexasRITClick " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the Omaha RIT filter in the same two-state way, writing b_OmahaRITTbl.
        /// </summary>
        void OnOmahaRITClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_OmahaRITImage.Opacity == 1)
                {
                    LobbyFilters.b_OmahaRITTbl = true;
                    RB_OmahaRITImage.Opacity = 0;
                    RB_OmahaRITImage1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_OmahaRITTbl = false;
                    RB_OmahaRITImage.Opacity = 1;
                    RB_OmahaRITImage1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnOmahaRITClick " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the five-card Omaha filter. Unlike the other pairs, its images are named
        /// RB_Omaha5Card and RB_Omaha5Card1, with no Image suffix.
        /// </summary>
        void OnOmaha5CardClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_Omaha5Card.Opacity == 1)
                {
                    LobbyFilters.b_Omaha5CardTbl = true;
                    // After this tap RB_Omaha5Card sits at 0, so the next tap falls to the else
                    // branch and writes false.
                    RB_Omaha5Card.Opacity = 0;
                    RB_Omaha5Card1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_Omaha5CardTbl = false;
                    RB_Omaha5Card.Opacity = 1;
                    RB_Omaha5Card1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnOmaha5CardClick " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// Toggles the five-card Omaha RIT filter. Example: from 1/0 a tap gives true with 0/1, and
        /// the next tap gives false with 1/0. It is independent of b_Omaha5CardTbl.
        /// </summary>
        void OnOmaha5CardRITClick(object sender, EventArgs args)
        {
            try
            {

                if (RB_Omaha5CardRIT.Opacity == 1)
                {
                    LobbyFilters.b_Omaha5CardRITTbl = true;
                    RB_Omaha5CardRIT.Opacity = 0;
                    RB_Omaha5CardRIT1.Opacity = 1;

                }
                else
                {
                    LobbyFilters.b_Omaha5CardRITTbl = false;
                    RB_Omaha5CardRIT.Opacity = 1;
                    RB_Omaha5CardRIT1.Opacity = 0;
                }

            }
            catch (Exception ex)
            {
                // The exception is logged with its stack trace, and the flag and images keep
                // whatever values were set before it was thrown.
                ModCommon.TraceLog("Error OnOmaha5CardRITClick " + ex.Message + ex.StackTrace);
            }
        }
    }
}
