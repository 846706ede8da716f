/*
 * Records the second post-flop option chosen in the settings popup into vm.PostFlopS2, toggles the
 * percentage slider to match, then hides the PostFSlide2 panel. The argument is compared as a
 * string: "Disable" hides PostFlop2Slider and lbelPostFlop2, "% of Pot" shows them, and the other
 * listed values leave their visibility as it was. Exceptions are only written to the trace log.
 */
using BriteNo.UtilityClasses;
using System;
using Xamarin.Forms;

namespace BriteNo.Views.Profile
{
    public partial class GameSettingPopupPage
    {
        private void PostCommand2(dynamic ObjParameter)
        {
            try
            {
                // An argument matching none of the six values changes no setting here but still
                // reaches HideRakeSlide6.
                if (ObjParameter == "Disable")
                {
                    vm.PostFlopS2 = "Disable";
                    if (PostFlop2Slider.IsVisible)
                    {
                        PostFlop2Slider.IsVisible = false;
                        lbelPostFlop2.IsVisible = false;
                    }
                }
                else if (ObjParameter == "Min")
                {
                    vm.PostFlopS2 = "Min";
                }
                else if (ObjParameter == "1/2 Pot")
                {
                    vm.PostFlopS2 = "1/2 Pot";
                }
                else if (ObjParameter == "2/3 Pot")
                {
                    vm.PostFlopS2 = "2/3 Pot";
                }
                else if (ObjParameter == "3/4 Pot")
                {
                    vm.PostFlopS2 = "3/4 Pot";
                }
                else if (ObjParameter == "% of Pot")
                {
                    vm.PostFlopS2 = "% of Pot";
                    if (PostFlop2Slider.IsVisible == false)
                    {
                        PostFlop2Slider.IsVisible = true;
                        lbelPostFlop2.IsVisible = true;
                    }
                }

                // Runs after every choice, recognised or not, so PostFSlide2 closes once a
                // selection is made.
                HideRakeSlide6();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-PostCommand2 " + ex.Message.ToString());
            }

        }

        private void HideRakeSlide6()
        {
            PostFSlide2.IsVisible = false;
        }


    }

}
