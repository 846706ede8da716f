/*
 * Shows a confirmation popup before leaving a game table, with the message chosen by whether a
 * hand is in progress and by the app language ("es" or anything else). The Exit button raises
 * PopupCommand with "EXITTABLE" and then PopupClose. Cancel and the close control raise only
 * PopupClose. Every button path then pops the top popup.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TouchEffect;
using TouchEffect.EventArgs;
using BriteNo.UtilityClasses;
namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TableExitPopup : PopupPage, IDisposable
    {
        /// <summary>
        /// Raised on every button-driven close path, so subscribers can tidy up whether or not the
        /// user chose to exit.
        /// </summary>
        public event PopupCloseDelegate PopupClose;
        /// <summary>
        /// Receives a one-element string array; this popup only ever sends "EXITTABLE".
        /// </summary>
        public event PopupCommandDelegate PopupCommand;
        /// <summary>
        /// Cleared in OnDisappearing, so callers can read it to tell whether the popup is still
        /// showing.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// Set by the caller before the popup appears; OnAppearing reads it to pick the warning
        /// text.
        /// </summary>
        public bool IsInGame = false;
        #region Dispose Data member.  
        /// <summary>  
        /// Track whether Dispose has been called.  
        /// </summary>  
        private bool disposed;
        /// <summary>
        /// Created over IntPtr.Zero with ownsHandle false, so disposing it closes no OS handle.
        /// </summary>
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        #endregion
        public TableExitPopup()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The text is chosen on each appearance, so changes to IsInGame or the language made
            // before a reshow take effect.
            if (!IsInGame)
            {
                if(SettingsImplementationChanges.Lang == "es")
                {
                    TableExitMessage.Text = "¿Estás seguro que quieres abandonar la mesa?";
                }
                else
                {
                    TableExitMessage.Text = "Are you sure want to leave the table.";
                }
            }
            else
            {
                if (SettingsImplementationChanges.Lang == "es")
                {
                    TableExitMessage.Text = "Estás en medio de una mano.\n ¿Estás seguro que quieres abandonar la mesa?";
                }
                else
                {
                    TableExitMessage.Text = "You are in the middle of a hand.\n Are you sure want to leave the table.";
                }
            }
        }

        private void OnBtnExit(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                // The command is raised before PopupClose so the exit request reaches subscribers
                // before any close handling runs.
                PopupCommand?.Invoke(new string[1] { "EXITTABLE" });
                PopupClose?.Invoke();
                // Guards against popping an empty popup stack, which PopAsync does not allow.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    // Not awaited, so the handler returns before the pop animation finishes.
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableExitPopup OnBtnExit " + ex.Message + ex.StackTrace);
            }
        }
        private void OnBtnCancel(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                PopupClose?.Invoke();
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableExitPopup OnBtnCancel " + ex.Message + ex.StackTrace);
            }
        }
        void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                PopupClose?.Invoke();
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error TableExitPopup OnBtnClosePopup " + ex.Message + ex.StackTrace);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
        }

        /// <summary>
        /// Returns false rather than true, so the back press is not reported as handled.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        ~TableExitPopup()
        {
            Dispose();
        }
        #region IDisposible  
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The disposed flag makes repeated calls do nothing, so the handle is disposed at most
        /// once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.  
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed  
                // and unmanaged resources.  
                if (disposing)
                {
                    // Dispose managed resources.  
                    handle.Dispose();
                }
                // Note disposing has been done.  
                disposed = true;
            }
        }
        #endregion  
    }
}
