/*
 * A popup page that shows the current player's name, id and a grid of their own emoji during a
 * table game. On appearing, it copies the public PlayerName and PlayerID fields into the view
 * model, loads and rewinds the emoji list, then starts a profile fetch without awaiting it.
 * Tapping an emoji raises PopupCommand with an "EMOJI" command array, then PopupClose, then pops
 * the top popup; the close button does only the last two steps. Callers set PlayerName, PlayerID
 * and objEmoji and subscribe to the events before pushing the page.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;
using Rg.Plugins.Popup.Services;
using BriteNo.Models;
using BriteNo.ViewModels.GameTables;
using System.Linq;
using BriteNo.Effects;
using System.Runtime.InteropServices;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOwnProfileData : PopupPage, IDisposable
    {
        /// <summary>
        /// The view model is assigned as BindingContext before InitializeComponent, so the XAML
        /// bindings resolve against it from the start.
        /// </summary>
        GameTablePopupViewModel vm = new GameTablePopupViewModel();
        public dynamic objEmoji;
        public dynamic PlayerName;
        public dynamic PlayerID;
        public object EmojiLeft;
        public object TimeBankLeft;
        public bool IsPageOpen;
        ProfileDataOnTable ObjProfileData;
        /// <summary>
        /// A single avatar popup is created in the constructor and reused; its IsPageOpen flag
        /// keeps it from being pushed twice.
        /// </summary>
        SetPlayerAvatarPopup ObjSetPlayerAvatarPopup;
        public ShowOwnProfileData()
        {
            try
            {
                BindingContext = vm;
                InitializeComponent();
                ObjSetPlayerAvatarPopup = new SetPlayerAvatarPopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup ShowOwnEmojiPopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Because this is async void, ObjProfileData is filled at some later point, callers cannot
        /// await it, and any exception is swallowed.
        /// </summary>
        public async void GetProfileData()
        {
            try
            {
                ObjProfileData = await vm.GetProfileDataOnTable(App.objMainUserViewModel.UserId);
            }
            catch (Exception)
            {

            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // GetUserProfile contains no await, so it runs to completion here and name and id
                // are set before the list is shown.
                GetUserProfile();
                // ToList builds a new list from the sprite collection, which becomes the grid's
                // item source.
                OwnEmojiItemList.FlowItemsSource = AnimationCLS.objOwnEmojiSpriteBtn.ToList();
                // Scrolls to index 0 without animation, resetting any scroll position left from an
                // earlier showing.
                OwnEmojiItemList.FlowScrollTo(0, ScrollToPosition.Start, false);
                GetProfileData();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup OnAppearing " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        public async void GetUserProfile()
        {
            try
            {
                vm.lblUserName = PlayerName;
                vm.lblUserId = PlayerID;
            }
            catch (Exception)
            {
            }
        }

        private void Handle_EmojiItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                dynamic item = e.Item;
                var handler = PopupCommand;
                if (handler != null)
                {
                    // The array holds the command name, objEmoji as a string, the tapped item's
                    // Key and an own-emoji marker. Because item is dynamic, a missing Key throws
                    // at runtime; the error is logged and the close and pop steps are skipped.
                    handler(new string[] { "EMOJI", Convert.ToString(objEmoji), Convert.ToString(item.Key), "ISOWNEMOJI" });
                }

                var handlerPopup = PopupClose;
                if (handlerPopup != null)
                {
                    handlerPopup();
                }

                // Pops only when the stack is non-empty; PopAsync removes whichever popup is on
                // top and is not awaited.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup Handle_EmojiItemTapped " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        private void OnProfileClick(object sender, EventArgs args)
        {
            try
            {
                // The avatar popup opens only for non-play-money users and only when it is not
                // already open; the flag is set before the push.
                if(!ModCommon.IsPlayMoneyUser && ( !ObjSetPlayerAvatarPopup.IsPageOpen))
                {
                    ObjSetPlayerAvatarPopup.IsPageOpen = true;
                    PopupNavigation.Instance.PushAsync(ObjSetPlayerAvatarPopup);
                }
            }
            catch (Exception)
            {

            }
        }


        private void OnBtnClosePopup(object sender, EventArgs args)
        {
            try
            {
                var handlerPopup = PopupClose;
                if (handlerPopup != null)
                {
                    handlerPopup();
                }

                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowOwnEmojiPopup OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Clears IsPageOpen so an owner that checks it can show the page again.
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled here, so the default back behaviour
            // applies.
            return false;
        }
        /// <summary>
        /// Wraps a zero pointer with ownsHandle set to false, so disposing it releases no native
        /// resource.
        /// </summary>
        SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        ~ShowOwnProfileData()
        {
            Dispose();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        bool disposed;
        /// <summary>
        /// The disposed flag makes repeat calls return at once; the handle is disposed only on the
        /// disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }

        public event PopupCommandDelegate PopupCommand;
        public event PopupCloseDelegate PopupClose;
    }
}
