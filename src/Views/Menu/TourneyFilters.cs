/*
 * Handles taps on a tournament filter panel, keeping the static filter flags in LobbyFilters and
 * TournamentFilters in step with what the panel shows. Each filter is drawn as two stacked images
 * whose opacities are swapped on each tap. The opacity of the first image, not the flag, decides
 * which way a tap toggles. A clear handler writes default values to every flag it covers, redraws
 * the matching image pairs, then calls TournamentFilters.ApplyFilters and ItemClicked_Reset. The
 * remaining handlers run an accordion of section menus, where opening a section collapses other
 * sections, and every handler logs any exception through ModCommon.TraceLog instead of letting it
 * escape.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.Views;
using BriteNo.UtilityClasses;
using BriteNo.Models;
namespace BriteNo.Views.Menu
{
    public partial class TourneyFilters : ContentView
    {


        /// <summary>
        /// Toggles TournamentFilters.b_HideFullTourn. RB_BadTablImage at full opacity means the
        /// flag is off, so a tap turns it on and shows RB_BadTablImage1 instead. The handler only
        /// writes the flag and does not call ApplyFilters itself.
        /// </summary>
        void OnBadBeatsTblClick(object sender, EventArgs args)
        {


            try
            {

                // The exact comparison with 1 works because this file only ever writes 0 or 1 to
                // these opacities. Any other starting value falls to the else branch and turns the
                // flag off.
                if (RB_BadTablImage.Opacity == 1)
                {


                    // The flag is written before the images swap. If a later line threw, the catch
                    // would only log, leaving the flag and the images out of step.
                    TournamentFilters.b_HideFullTourn = true;

                    RB_BadTablImage.Opacity = 0;
                    RB_BadTablImage1.Opacity = 1;
                }
                else
                {
                    TournamentFilters.b_HideFullTourn = false;

                    RB_BadTablImage.Opacity = 1;
                    RB_BadTablImage1.Opacity = 0;
                }
            }
            catch(Exception e)
            {
                // The exception is logged and swallowed, so a failed tap gives the user no
                // feedback.
                ModCommon.TraceLog("Error OnBadBeatsTblClick " + e.Message);
            }

        }//OnBadBeatsTblClick close
        /// <summary>
        /// Same two-image toggle as above, driving TournamentFilters.b_TexasSng from the
        /// RB_TexasSNGImage pair. For example, with RB_TexasSNGImage at 1 a tap sets the flag true,
        /// hides that image and shows RB_TexasSNGImage1.
        /// </summary>
        void OnTSNGClick(object sender, EventArgs args)
        {

            try
            {

                if (RB_TexasSNGImage.Opacity == 1)
                {


                    TournamentFilters.b_TexasSng = true;

                    RB_TexasSNGImage.Opacity = 0;
                    RB_TexasSNGImage1.Opacity = 1;
                }
                else
                {
                    TournamentFilters.b_TexasSng = false;

                    RB_TexasSNGImage.Opacity = 1;
                    RB_TexasSNGImage1.Opacity = 0;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error OnTSNGClick " + e.Message);
            }
        }//OnTSNGClick close

        /// <summary>
        /// Same toggle for TournamentFilters.b_OmahaSng, read from and redrawn on the
        /// RB_OmahaSNGImage pair.
        /// </summary>
        void OnOmahaSNGClick(object sender, EventArgs args)
        {

            try
            {

                if (RB_OmahaSNGImage.Opacity == 1)
                {


                    TournamentFilters.b_OmahaSng = true;

                    RB_OmahaSNGImage.Opacity = 0;
                    RB_OmahaSNGImage1.Opacity = 1;
                }
                else
                {
                    TournamentFilters.b_OmahaSng = false;

                    RB_OmahaSNGImage.Opacity = 1;
                    RB_OmahaSNGImage1.Opacity = 0;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error OnTSNGClick " + e.Message);
            }
        }//OnOmahaSNGClick close

        /// <summary>
        /// Same toggle for TournamentFilters.b_TexasMtt, using the RB_TexasMTTImage pair as the
        /// state to flip.
        /// </summary>
        void OnTexasMTTClick(object sender, EventArgs args)
        {

            try
            {

                if (RB_TexasMTTImage.Opacity == 1)
                {


                    TournamentFilters.b_TexasMtt = true;

                    RB_TexasMTTImage.Opacity = 0;
                    RB_TexasMTTImage1.Opacity = 1;
                }
                else
                {
                    TournamentFilters.b_TexasMtt = false;

                    RB_TexasMTTImage.Opacity = 1;
                    RB_TexasMTTImage1.Opacity = 0;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error OnTexasMTTClick " + e.Message);
            }
        }//OnTexasMTTClick close
        /// <summary>
        /// Same toggle for TournamentFilters.b_OmahaMtt, using the RB_OmahaMTTImage pair as the
        /// state to flip.
        /// </summary>
        void OnOmahaMTTClick(object sender, EventArgs args)
        {

            try
            {

                if (RB_OmahaMTTImage.Opacity == 1)
                {


                    TournamentFilters.b_OmahaMtt = true;

                    RB_OmahaMTTImage.Opacity = 0;
                    RB_OmahaMTTImage1.Opacity = 1;
                }
                else
                {
                    TournamentFilters.b_OmahaMtt = false;

                    RB_OmahaMTTImage.Opacity = 1;
                    RB_OmahaMTTImage1.Opacity = 0;
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error OnTexasMTTClick " + e.Message);
            }
        }//OnOmahaMTTClick close

        /// <summary>
        /// Writes default values to the lobby and tournament filter flags and sets each image pair
        /// to match, so that later toggle taps read the correct state from the first image's
        /// opacity.
        /// </summary>
        void onFilterClearClick(object sender, EventArgs args)
        {
            try
            {

                // Speed, limit, prize and status flags all default to true, shown by hiding the
                // first image and showing the second.
                LobbyFilters.b_SpeedNormal = true;
                RB_NormalImage.Opacity = 0;
                RB_NormalImage1.Opacity = 1;


                LobbyFilters.b_SpeedTurbo = true;
                RB_TurboImage.Opacity = 0;
                RB_TurboImage1.Opacity = 1;


                LobbyFilters.b_SpeedSuperTurbo = true;
                RB_SuperTbroImage.Opacity = 0;
                RB_SuperTbroImage1.Opacity = 1;


                LobbyFilters.b_NoLimit = true;
                RB_NoLimitImage.Opacity = 0;
                RB_NoLimitImage1.Opacity = 1;


                LobbyFilters.b_PotLimit = true;
                RB_PotLimitImage.Opacity = 0;
                RB_PotLimitImage1.Opacity = 1;


                LobbyFilters.b_BetLimit = true;
                RB_BetLimitImage.Opacity = 0;
                RB_BetLimitImage1.Opacity = 1;


                TournamentFilters.b_FreeRoll = true;
                RB_FreeRollImage.Opacity = 0;
                RB_FreeRollImage1.Opacity = 1;


                TournamentFilters.b_GuranantedTour = true;
                RB_GuranantedTourImage.Opacity = 0;
                RB_GuranantedTourImage1.Opacity = 1;


                TournamentFilters.b_NonGauranted = true;
                RB_NonGurImage.Opacity = 0;
                RB_NonGurImage1.Opacity = 1;


                TournamentFilters.b_AnnouncedStatus = true;
                RB_AnnouncedImage.Opacity = 0;
                RB_AnnouncedImage1.Opacity = 1;


                TournamentFilters.b_RegisteringStatus = true;
                RB_RegStatmage.Opacity = 0;
                RB_RegStatmage1.Opacity = 1;



                TournamentFilters.b_RunningStatus = true;
                RB_RunImage.Opacity = 0;
                RB_RunImage1.Opacity = 1;


                TournamentFilters.b_CancelledStatus = true;
                RB_CancelledImage.Opacity = 0;
                RB_CancelledImage1.Opacity = 1;


                TournamentFilters.b_FinishStatus = true;
                RB_FinishImage.Opacity = 0;
                RB_FinishImage1.Opacity = 1;
                // These five flags default to false, the opposite of the ones above, so their
                // first image is made visible instead.
                LobbyFilters.b_PrivateTbl = false;
                RB_PrivatetblImage.Opacity = 1;
                RB_PrivatetblImage1.Opacity = 0;

                TournamentFilters.b_LateRegistration = false;
                RB_HideTblImage.Opacity = 1;
                RB_HideTblImage1.Opacity = 0;

                LobbyFilters.b_HideFullTbl = false;

                RB_HideTblImage.Opacity = 1;
                RB_HideTblImage1.Opacity = 0;



                TournamentFilters.b_HideFullTourn = false;
                RB_BadTablImage.Opacity = 1;
                RB_BadTablImage1.Opacity = 0;

                LobbyFilters.b_HideEmptyTbl = false;

                RB_HideEmpttblImage.Opacity = 1;
                RB_HideEmpttblImage1.Opacity = 0;




                // The four game-type flags are set true here, matching the four toggle handlers
                // above. For example, RB_TexasMTTImage is now at 0, so the next OnTexasMTTClick
                // takes its else branch and sets b_TexasMtt false.
                TournamentFilters.b_TexasMtt = true;

                RB_TexasMTTImage.Opacity = 0;
                RB_TexasMTTImage1.Opacity = 1;


                TournamentFilters.b_OmahaMtt = true;

                RB_OmahaMTTImage.Opacity = 0;
                RB_OmahaMTTImage1.Opacity = 1;


                TournamentFilters.b_TexasSng = true;

                RB_TexasSNGImage.Opacity = 0;
                RB_TexasSNGImage1.Opacity = 1;


                TournamentFilters.b_OmahaSng = true;

                RB_OmahaSNGImage.Opacity = 0;
                RB_OmahaSNGImage1.Opacity = 1;


                // ApplyFilters is called only after every flag above has been written, so it runs
                // on the full set of defaults. ItemClicked_Reset then runs last with the same
                // sender and args.
                TournamentFilters.ApplyFilters();
                ItemClicked_Reset(sender, args);
            }
            catch (Exception e)
            {
                // An exception anywhere above stops the remaining resets and skips ApplyFilters
                // and ItemClicked_Reset. It is only logged.
                ModCommon.TraceLog("Error TournyFilters-onFilterClearClick" + e.Message);

            }
        }//onFilterClearClick close


        /// <summary>
        /// Accordion header for the Game section, where UpGame at full opacity marks the section as
        /// open. A tap on an open section closes it. A tap on a closed one opens GameMenu and
        /// closes the other sections by resetting their arrows and hiding their menus. If neither
        /// arrow is at opacity 1, nothing changes.
        /// </summary>
        void OnGameClick(object sender, EventArgs args)
        {
            try
            {


                // The Up arrow is checked first, so if both arrows were ever at 1 the tap would
                // close the section.
                if (UpGame.Opacity == 1)
                {
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;
                    GameMenu.IsVisible = false;
                    // tornament13 is hidden whenever this section opens or closes, so it stays
                    // visible only while the Others section is the last one opened.
                    tornament13.IsVisible = false;
                }
                else if (DownGame.Opacity == 1)
                {
                    DownGame.Opacity = 0;

                    UpGame.Opacity = 1;
                    GameMenu.IsVisible = true;
                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;
                    DownMoney.Opacity = 1;
                    UpMoney.Opacity = 0;
                    MoneyMenu.IsVisible = false;
                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;
                    DownStakes.Opacity = 1;
                    UpStakes.Opacity = 0;
                    StakesMenu.IsVisible = false;
                    DownOthers.Opacity = 1;
                    UpOthers.Opacity = 0;
                    OthersMenu.IsVisible = false;
                    tornament13.IsVisible = false;
                }
            }//try close
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TournyFilters-OnGameClick" + e.Message);

            }
        }// OnGameClick close

        /// <summary>
        /// Accordion header for the Limit section, using UpLimit and DownLimit as its open state
        /// and LimitMenu as its body. It follows the same open and close rules as OnGameClick.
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
                    tornament13.IsVisible = false;
                }
                else if (DownLimit.Opacity == 1)
                {
                    // Opening Limit resets the arrows and menus of the Money, Game, Players,
                    // Stakes and Others sections, so only one menu stays expanded.
                    DownLimit.Opacity = 0;

                    UpLimit.Opacity = 1;
                    LimitMenu.IsVisible = true;
                    DownMoney.Opacity = 1;
                    UpMoney.Opacity = 0;
                    MoneyMenu.IsVisible = false;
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
                    tornament13.IsVisible = false;
                }
            }//try close

            catch (Exception e)
            {
                ModCommon.TraceLog("Error TournyFilters-OnLimitClick" + e.Message);

            }
        }//OnLimitClick close

        /// <summary>
        /// Despite its name, this handler drives the Money section: UpMoney and DownMoney hold the
        /// state and MoneyMenu is the body. It uses the same single-open rules as the other
        /// headers.
        /// </summary>
        void OnGameTypeClick(object sender, EventArgs args)
        {

            try
            {

                if (UpMoney.Opacity == 1)
                {
                    DownMoney.Opacity = 1;
                    UpMoney.Opacity = 0;
                    MoneyMenu.IsVisible = false;
                    tornament13.IsVisible = false;
                }
                else if (DownMoney.Opacity == 1)
                {
                    DownMoney.Opacity = 0;

                    UpMoney.Opacity = 1;
                    MoneyMenu.IsVisible = true;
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
            }//try close
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TournyFilters-OnGameTypeClick" + e.Message);

            }
        }//OnGameTypeClick close



        /// <summary>
        /// Accordion header for the Players section. Unlike the others, the opening branch closes
        /// the other sections first and sets its own arrows and PlayersMenu last. The end state is
        /// the same, with only PlayersMenu visible.
        /// </summary>
        void OnPlayersClick(object sender, EventArgs args)
        {

            try
            {

                if (UpPlayers.Opacity == 1)
                {
                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;
                    tornament13.IsVisible = false;

                }
                else if (DownPlayers.Opacity == 1)
                {
                    // The order of these writes does not matter to the result, because each one
                    // targets a different element and none of them are read back within this
                    // branch.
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
                    DownMoney.Opacity = 1;
                    UpMoney.Opacity = 0;
                    MoneyMenu.IsVisible = false;
                    DownPlayers.Opacity = 0;
                    UpPlayers.Opacity = 1;
                    PlayersMenu.IsVisible = true;
                    tornament13.IsVisible = false;
                }
            }//try close
            catch (Exception e)
            {
                ModCommon.TraceLog("Error TournyFilters-OnPlayersClick" + e.Message);

            }
        }//OnPlayersClick close        
        /// <summary>
        /// Accordion header for the Stakes section, with UpStakes and DownStakes as its state and
        /// StakesMenu as its body.
        /// </summary>
        void OnStakesClick(object sender, EventArgs args)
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
                    // Opening Stakes resets the Game, Players, Money and Others sections. The
                    // Limit arrows and LimitMenu are not written here.
                    DownStakes.Opacity = 0;

                    UpStakes.Opacity = 1;
                    StakesMenu.IsVisible = true;
                    GameMenu.IsVisible = false;
                    DownGame.Opacity = 1;
                    UpGame.Opacity = 0;
                    DownPlayers.Opacity = 1;
                    UpPlayers.Opacity = 0;
                    PlayersMenu.IsVisible = false;
                    DownMoney.Opacity = 1;
                    UpMoney.Opacity = 0;
                    MoneyMenu.IsVisible = false;
                    DownOthers.Opacity = 1;
                    UpOthers.Opacity = 0;
                    OthersMenu.IsVisible = false;
                    tornament13.IsVisible = false;
                }
            }//try close

            catch (Exception e)
            {
                ModCommon.TraceLog("Error TournyFilters-OnStakesClick" + e.Message);

            }
        }//OnStakesClick close

        /// <summary>
        /// Accordion header for the Others section. It is the only handler that shows tornament13:
        /// opening Others makes it visible, and closing Others or opening any other section hides
        /// it again.
        /// </summary>
        void OnOtherClick(object sender, EventArgs args)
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
                    DownMoney.Opacity = 1;
                    UpMoney.Opacity = 0;
                    MoneyMenu.IsVisible = false;
                    DownLimit.Opacity = 1;
                    UpLimit.Opacity = 0;
                    LimitMenu.IsVisible = false;
                    // Worked case: with DownOthers at 1, a tap shows OthersMenu and tornament13. A
                    // following tap on Game takes OnGameClick's opening branch and sets
                    // tornament13 back to hidden.
                    tornament13.IsVisible = true;
                }
            }//try close

            catch (Exception e)
            {
                // The failure is logged and swallowed, so a tap that throws partway can leave some
                // arrows and menus updated and others not.
                ModCommon.TraceLog("Error TournyFilters-OnStakesClick" + e.Message);

            }
        }//OnOtherClick close


    }
}
