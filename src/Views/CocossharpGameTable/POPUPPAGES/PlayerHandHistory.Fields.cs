/*
 * Holds the popup's round-name lists for two game variants, plus two static integers shared by
 * every instance.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using BriteNo.LanguageHelpers;
using Rg.Plugins.Popup.Pages;
using System.Net.Http;
using System.Net.NetworkInformation;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Contracts;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class PlayerHandHistory : PopupPage, IDisposable
    {
        #region Public Properties

        /// <summary>
        /// Four labels in street order, from pre-flop to river; the list below holds the same
        /// values.
        /// </summary>
        private string[] roundNamesPLO = new string[] { "PreFlopS", "FlopS", "TurnS", "RiverS" };
        private string[] roundNamesNLH = new string[] { "PreFlopS", "FlopS", "TurnS", "RiverS" };
        /// <summary>
        /// Static, so one assignment applies to all instances; it is zero until set.
        /// </summary>
        public static int GameCode;
        public static int RoomID;


        #endregion
    }
}
