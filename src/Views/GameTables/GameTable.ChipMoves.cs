/*
 * Sets translation offsets on the player chip views PlayerChip2 to PlayerChip10 from a supplied
 * double, passes pot and side-pot finish notifications with their two values on to the completion
 * handlers, plays the "Pot" sound from a group of one-argument handlers, and captures and shares a
 * screenshot. The setter and sound methods keep no state of their own and take a single double,
 * the shape of a Xamarin.Forms animation step callback. The two finish handlers take a double and
 * a bool, the shape of its finished callback.
 */
using System;
using Xamarin.Forms;
using BriteNo.Models;
using BriteNo.ViewModels;
using Rg.Plugins.Popup.Services;
using BriteNo.UtilityClasses;
using DLToolkit.Forms.Controls;
using XamForms.Controls;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Pages;
using Newtonsoft.Json;
using Rectangle = Xamarin.Forms.Rectangle;

namespace BriteNo.Views.GameTables
{
    public partial class GameTable : ContentPage, IDisposable
    {
        
        #region Chip Animation

        // Player chip move
        private void MovePlayerChip2X(double v)
        {
            // Translation is an offset from the position the layout gave the chip, so a value of
            // 40 draws it 40 units to the right and 0 puts it back, without re-running layout.
            PlayerChip2.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip2Y(double v)
        {
            // Same as the X setter on the vertical axis: positive values move the chip down,
            // negative values move it up.
            PlayerChip2.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip3X(double v)
        {
            PlayerChip3.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip3Y(double v)
        {
            PlayerChip3.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip3XAgain(double v)
        {
            // Assigns the same property as MovePlayerChip3X; each Again variant for chips 3 to 10
            // mirrors its plain counterpart, so either can drive the chip and the last value
            // assigned wins.
            PlayerChip3.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip3YAgain(double v)
        {
            PlayerChip3.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip4X(double v)
        {
            PlayerChip4.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip4Y(double v)
        {
            PlayerChip4.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip4XAgain(double v)
        {
            PlayerChip4.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip4YAgain(double v)
        {
            PlayerChip4.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip5X(double v)
        {
            PlayerChip5.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip5Y(double v)
        {
            PlayerChip5.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip5XAgain(double v)
        {
            PlayerChip5.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip5YAgain(double v)
        {
            PlayerChip5.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip6X(double v)
        {
            PlayerChip6.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip6Y(double v)
        {
            PlayerChip6.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip6XAgain(double v)
        {
            PlayerChip6.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip6YAgain(double v)
        {
            PlayerChip6.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip7X(double v)
        {
            PlayerChip7.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip7Y(double v)
        {
            PlayerChip7.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip7XAgain(double v)
        {
            PlayerChip7.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip7YAgain(double v)
        {
            PlayerChip7.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip8X(double v)
        {
            PlayerChip8.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip8Y(double v)
        {
            PlayerChip8.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip8XAgain(double v)
        {
            PlayerChip8.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip8YAgain(double v)
        {
            PlayerChip8.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip9X(double v)
        {
            PlayerChip9.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip9Y(double v)
        {
            PlayerChip9.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip9XAgain(double v)
        {
            PlayerChip9.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip9YAgain(double v)
        {
            PlayerChip9.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip10X(double v)
        {
            // Chip 10 is the highest-numbered chip handled here, and this group has no setter for
            // a PlayerChip1.
            PlayerChip10.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip10Y(double v)
        {
            PlayerChip10.TranslationY = v;
        }

        // Player chip move
        private void MovePlayerChip10XAgain(double v)
        {
            PlayerChip10.TranslationX = v;
        }

        // Player chip move
        private void MovePlayerChip10YAgain(double v)
        {
            PlayerChip10.TranslationY = v;
        }



        #endregion

        #region Pot Movement Handler
        //HandlePotMovement 1
        private void OnPotMovementFinished(double v, bool c)
        {
            // Passes the final value and the bool on unchanged, so what they mean is decided by
            // OnCompleteMovePotToWinner.
            OnCompleteMovePotToWinner(v, c);
        }

        //HandlePotMovement 2
        private async void PlayPotMovementSound2(double obj)
        {
            // The double argument is ignored and exists only so the method fits a one-double
            // callback; because the method is async void, whoever invokes it does not wait for the
            // sound to finish.
            await PlayGameTableSound("Pot");
        }
        //HandlePotMovement 3 
        private async void PlayPotMovementSound3(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 4 
        private async void PlayPotMovementSound4(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 5 
        private async void PlayPotMovementSound5(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 6 
        private async void PlayPotMovementSound6(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 7 
        private async void PlayPotMovementSound7(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 8 
        private async void PlayPotMovementSound8(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 9 
        private async void PlayPotMovementSound9(double obj)
        {
            await PlayGameTableSound("Pot");
        }

        //HandlePotMovement 10 
        private async void PlayPotMovementSound10(double obj)
        {
            // Sound handlers 2 through 10 are identical and each plays the "Pot" sound, so
            // changing the sound name means editing every one of them.
            await PlayGameTableSound("Pot");
        }
        //HandleSidePotMovement 1 
        private void OnSidePotMovementFinished(double v, bool c)
        {
            // Side-pot counterpart of OnPotMovementFinished, forwarding both values unchanged to
            // OnCompleteMoveSidePotToWinner.
            OnCompleteMoveSidePotToWinner(v, c);
        }

        #endregion
        /// <summary>
        /// Async void, so callers cannot await it or observe its exceptions; the whole body sits
        /// inside the try block so failures end up in the log instead.
        /// </summary>
        private async void ShareTourneyWinnerScreenShot()
        {
            try
            {
                // The type test is false when Get yields null, so capture and share run only when
                // a screenshot implementation is registered.
                if (DependencyService.Get<IScreenshotManager>() is IScreenshotManager)
                {
                    // Take screenshot and share it
                    var croppedByteData = await DependencyService.Get<IScreenshotManager>().CaptureAsync();
                    // Starts only after CaptureAsync has completed, so the sound does not play
                    // until the image has been taken.
                    PlayGameTableSound("Screenshot");
                    // Resolved separately from the screenshot manager and not type-tested; any
                    // exception raised while obtaining or starting it is caught below.
                    DependencyService.Get<IShare>().ShareAsync(croppedByteData);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged under a fixed tag, so the stack trace is
                // dropped and the page carries on without sharing.
                ModCommon.TraceLog("GameTable TourneyWinnerShareScreenShot[INNER]" + ex.Message);
            }
        }
        
    }
}
