/*
 * Maps four message kinds onto the platform toast's length flag and its position strings.
 */
using System;
using BriteNo.Models;
using Xamarin.Forms;

namespace BriteNo.UtilityClasses
{
    /// <summary>
    /// Short messages over the screen, shown by the platform's toast (Models.IToastMessage).
    /// </summary>
    public static class CustomToast
    {
        /// <summary>
        /// Short toasts appear only at the centre; long ones can go at the centre, top or bottom.
        /// </summary>
        public static void ShortMessage(string message) => Show(message, false, "CENTER");
        public static void LongMessage(string message) => Show(message, true, "CENTER");
        public static void LongMessageTop(string message) => Show(message, true, "TOP");
        public static void LongMessageBottom(string message) => Show(message, true, "BOTTOM");

        static void Show(string message, bool isLong, string position)
        {
            try
            {
                // When no IToastMessage implementation is registered, nothing is shown and no
                // error is logged.
                DependencyService.Get<IToastMessage>()?.ShowToast(message, isLong, position);
            }
            catch (Exception ex)
            {
                // A failure inside the platform toast is logged and never reaches the caller.
                ModCommon.TraceLog("Error CustomToast-Show " + ex.Message);
            }
        }
    }
}
