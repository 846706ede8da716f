/*
 * Shows three font-size choices (Small, Medium, Large) and marks the chosen one by giving its
 * check image opacity 1 and hiding the other two. A tap updates the checks, then raises
 * FontSizeCommand with the choice's name. FontSizeViewLoad sets the checks without raising the
 * event, so the host can show a stored choice. Exceptions are caught and sent to
 * ModCommon.TraceLog.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;
namespace BriteNo.Views.Menu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FontSizeSlide : ContentView
    {
        /// <summary>
        /// Receives "Small", "Medium" or "Large". The null-conditional invoke skips the call when
        /// nobody has subscribed.
        /// </summary>
        public event FontSizeCommandDelegate FontSizeCommand;
        public FontSizeSlide()
        {
            InitializeComponent();
        }
        void OnItemSmallClick(object sender, EventArgs args)
        {
            try
            {
                // Opacity 0 hides a check but keeps its layout space, so the rows do not shift.
                Chk_Small.Opacity = 1;
                Chk_Medium.Opacity = 0;
                Chk_Large.Opacity = 0;
                // The checks change before the event fires, so a subscriber's exception is logged
                // while the new check stays shown.
                FontSizeCommand?.Invoke("Small");
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemSmallClick " + ex.Message.ToString()); }
        }
        void OnItemMediumClick(object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 0;
                Chk_Medium.Opacity = 1;
                Chk_Large.Opacity = 0;
                FontSizeCommand?.Invoke("Medium");
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemMediumClick " + ex.Message.ToString()); }
        }
        void OnItemLargeClick(object sender, EventArgs args)
        {
            try
            {
                Chk_Small.Opacity = 0;
                Chk_Medium.Opacity = 0;
                Chk_Large.Opacity = 1;
                FontSizeCommand?.Invoke("Large");
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemLargeClick " + ex.Message.ToString()); }
        }
        /// <summary>
        /// The comparison is case-sensitive, so "small", null or any other value leaves the checks
        /// as they were.
        /// </summary>
        public void FontSizeViewLoad(String StrName)
        {
            try
            {
                if (StrName == "Small")
                {
                    Chk_Small.Opacity = 1;
                    Chk_Medium.Opacity = 0;
                    Chk_Large.Opacity = 0;
                }
                else if (StrName == "Medium")
                {
                    Chk_Small.Opacity = 0;
                    Chk_Medium.Opacity = 1;
                    Chk_Large.Opacity = 0;
                }
                else if (StrName == "Large")
                {
                    Chk_Small.Opacity = 0;
                    Chk_Medium.Opacity = 0;
                    Chk_Large.Opacity = 1;
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Menus-FontSizeSlide-OnItemLargeClick " + ex.Message.ToString()); }
        }
    }
}
