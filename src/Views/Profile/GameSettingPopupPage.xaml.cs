/*
 * Maps a command parameter of "Disable", "Min" or "BigBlind" onto one of three view-model text
 * properties (PreFlop1, PreFlop2, PreFlop3) and keeps the popup's controls in step with it. Each
 * handler hides its slider and label for "Disable" and shows them for "BigBlind". It leaves them
 * unchanged for "Min", then hides its PreFSlide element. Exceptions are caught and written with
 * ModCommon.TraceLog rather than leaving the handler.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.ViewModels.Profile;
using BriteNo.UtilityClasses;
using BriteNo.Views.Profile;
using BriteNo.ViewModels;
namespace BriteNo.Views.Profile
{
    public partial class GameSettingPopupPage : PopupPage
    {
        /// <summary>
        /// The parameter is compared through dynamic, so a string argument is matched by value, and
        /// any other value falls through every branch. This handler hides PreFSlide1 only inside a
        /// matched branch, so an unmatched parameter leaves it visible.
        /// </summary>
        private void PrePostCommand1(object ObjParameter)
        {
            try
            {
                if ((dynamic)ObjParameter == "Disable")
                {
                    vm.PreFlop1 = "Disable";
                    // The slider and its label are always switched together so the pair stays in
                    // step.
                    if (BigBlind1Slider.IsVisible == true)
                    {
                        BigBlind1Slider.IsVisible = false;
                        lbelBigBlind1.IsVisible = false;
                    }

                    HideRakeSlide();
                }
                else if ((dynamic)ObjParameter == "Min")
                {
                    vm.PreFlop1 = "Min";
                    HideRakeSlide();
                }
                else if ((dynamic)ObjParameter == "BigBlind")
                {
                    // The stored text differs from the parameter: "BigBlind" becomes "Big Blind"
                    // with a space, so code reading PreFlop1 must test for the spaced form.
                    vm.PreFlop1 = "Big Blind";
                    if (BigBlind1Slider.IsVisible == false)
                    {
                        BigBlind1Slider.IsVisible = true;
                        lbelBigBlind1.IsVisible = true;
                    }
                    HideRakeSlide();
                }
            }
            catch (Exception ex)
            {
                // The message names the handler so log lines from the three handlers can be told
                // apart.
                ModCommon.TraceLog("Error Gamesetting-PrePostCommand1 " + ex.Message);
            }
        }
        /// <summary>
        /// Called from each recognised choice, so picking any option hides the PreFSlide1 element.
        /// </summary>
        private void HideRakeSlide()
        {
            PreFSlide1.IsVisible = false;

        }

        private void PrePostCommand2(object ObjParameter)
        {
            try
            {
                if ((dynamic)ObjParameter == "Disable")
                {
                    vm.PreFlop2 = "Disable";
                    if (BigBlind2Slider.IsVisible == true)
                    {
                        BigBlind2Slider.IsVisible = false;
                        lbelBigBlind2.IsVisible = false;
                    }
                }
                else if ((dynamic)ObjParameter == "Min")
                {
                    vm.PreFlop2 = "Min";
                }
                else if ((dynamic)ObjParameter == "BigBlind")
                {
                    vm.PreFlop2 = "Big Blind";
                    if (BigBlind2Slider.IsVisible == false)
                    {
                        BigBlind2Slider.IsVisible = true;
                        lbelBigBlind2.IsVisible = true;
                    }
                }
                // Sits outside the branches, so PreFSlide2 is hidden even when the parameter
                // matches none of the three options.
                HideRakeSlide2();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-PrePostCommand2 " + ex.Message);
            }
        }

        private void HideRakeSlide2()
        {
            PreFSlide2.IsVisible = false;
        }

        private void PrePostCommand3(object ObjParameter)
        {
            try
            {
                if ((dynamic)ObjParameter == "Disable")
                {
                    vm.PreFlop3 = "Disable";

                    if (BigBlindSlider3.IsVisible == true)
                    {
                        BigBlindSlider3.IsVisible = false;
                        lbelBigBlind3.IsVisible = false;
                    }
                }
                else if ((dynamic)ObjParameter == "Min")
                {
                    vm.PreFlop3 = "Min";
                }
                else if ((dynamic)ObjParameter == "BigBlind")
                {
                    vm.PreFlop3 = "Big Blind";
                    if (BigBlindSlider3.IsVisible == false)
                    {
                        BigBlindSlider3.IsVisible = true;
                        lbelBigBlind3.IsVisible = true;
                    }
                }

                // PreFSlide3 is hidden whatever the parameter, unless an exception was thrown
                // earlier in the try block.
                HideRakeSlide3();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Gamesetting-PrePostCommand3 " + ex.Message);
            }
        }

        private void HideRakeSlide3()
        {
            PreFSlide3.IsVisible = false;
        }
    }
}
