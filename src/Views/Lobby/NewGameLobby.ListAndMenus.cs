/*
 * Drives the lobby's table list: it loads the ring-game tables into one of two list views, sorts
 * them, and switches between the views on rotate or pinch gestures. The vertical list
 * (GameTableList) and the flow grid (GameTableList2) share the data, and whichever is visible gets
 * the tables while the other is cleared. The remaining handlers toggle the view model's menu,
 * filter, legend and background-frame flags, open a table picked from the active tables, push the
 * profile page, and release the handle on disposal.
 */
using System;
using System.Linq;
using DLToolkit.Forms.Controls;
using MR.Gestures;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Lobby;
using BriteNo.Views.Profile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace BriteNo.Views.Lobby
{
    public partial class NewGameLobby
    {
        #region Sort Clicked
        /// <summary>
        /// Each tap flips isBlindsAscDscClicked, sorting ascending on one tap and descending on the
        /// next. Only GameTableList is re-sorted. Max_Limit is parsed as a double, so "2", "10" and
        /// "100" sort as 2, 10, 100 rather than the string order "10", "100", "2".
        /// </summary>
        public void OnBlindAscDescTap(object sender, EventArgs e)
        {
            try
            {
                if (isBlindsAscDscClicked == false)
                {
                    isBlindsAscDscClicked = true;
                    GameTableList.ItemsSource = null;
                    // A Max_Limit that does not parse as a number throws inside ToList, after
                    // ItemsSource was set to null, and the empty catch below leaves the list
                    // unbound.
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderBy(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
                else
                {
                    isBlindsAscDscClicked = false;
                    GameTableList.ItemsSource = null;
                    GameTableList.ItemsSource = ObjLobbyTables.RingGameTables.OrderByDescending(x => Convert.ToDouble(x.Max_Limit)).ToList();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Sort Clicked

        #region Load Lobby
        /// <summary>
        /// Binds RingGameTables to the visible view and sets the hidden view's source to null. When
        /// ObjLobbyTables or its RingGameTables is null, both views are cleared and the no-data
        /// icon is shown. A non-null but empty collection still hides the icon.
        /// </summary>
        public void SetDataToList()
        {
            try
            {
                if (ObjLobbyTables != null)
                {
                    if (ObjLobbyTables.RingGameTables != null)
                    {
                        // Visibility is read here, so ChangeGameTableStyle must swap IsVisible
                        // before calling this method.
                        if (GameTableList.IsVisible == true)
                        {
                            GameTableList.ItemsSource = null;
                            GameTableList.ItemsSource = ObjLobbyTables.RingGameTables;
                            GameTableList2.FlowItemsSource = null;
                        }
                        else
                        {
                            GameTableList2.FlowItemsSource = null;
                            GameTableList2.FlowItemsSource = ObjLobbyTables.RingGameTables;
                            GameTableList.ItemsSource = null;
                        }
                        vm.IsShowNoDataFoundIcon = false;
                    }
                    else
                    {
                        GameTableList.ItemsSource = null;
                        GameTableList2.FlowItemsSource = null;
                        vm.IsShowNoDataFoundIcon = true;
                    }
                }
                else
                {
                    GameTableList.ItemsSource = null;
                    GameTableList2.FlowItemsSource = null;
                    vm.IsShowNoDataFoundIcon = true;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Lobby-SetDataToList " + ex.Message.ToString());
            }
        }
        #endregion Load Lobby

        #region Change Game Table Style
        /// <summary>
        /// Rotating a cell toggles the layout on every rotate event.
        /// </summary>
        void Cell_Rotated(object sender, RotateEventArgs e)
        {
            ChangeGameTableStyle();
        }

        void ChangeGameTable_PinchUpdated(System.Object sender, PinchGestureUpdatedEventArgs e)
        {
            // Only the Completed status toggles, so one pinch switches the layout once instead of
            // on every update during the gesture.
            if (e.Status == GestureStatus.Completed)
            {
                ChangeGameTableStyle();
            }
        }

        /// <summary>
        /// Does nothing while the filter panel is open. If neither view is visible, nothing is
        /// swapped, but SetDataToList still binds the data to GameTableList2.
        /// </summary>
        public void ChangeGameTableStyle()
        {
            try
            {
                if (vm.IsFilterVisible == false)
                {
                    if (GameTableList.IsVisible == true)
                    {
                        GameTableList.IsVisible = false;
                        GameTableList2.IsVisible = true;
                    }
                    else if (GameTableList2.IsVisible == true)
                    {
                        GameTableList2.IsVisible = false;
                        GameTableList.IsVisible = true;
                    }
                    SetDataToList();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ChangeGameTableStyle " + ex.Message.ToString());
            }
        }
        #endregion Change Game Table Style

        #region On Image tap
        /// <summary>
        /// Tapping the dimmed background closes overlays. Play-money users get the iPhone menu and
        /// other users get the regular menu, the same split used in MenuOption_OnMenuClicked.
        /// </summary>
        void OnImageBGTap(System.Object sender, EventArgs args)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (vm.IsIPhoneMenuVisible == true)
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                else
                {
                    if (vm.IsMenuVisible == true)
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                if (vm.IsLegendinfoVisible)
                    vm.IsLegendinfoVisible = false;

                // Closing the filter panel this way applies the filters through LobbyFilters
                // before the lobby data is reloaded.
                if (vm.IsFilterVisible == true)
                {
                    vm.BtnFilterSelected = false;
                    vm.IsFilterVisible = false;
                    vm.IsBGFrameVisible = false;
                    LobbyFilters.ApplyFilters();

                    LoadLobbydata();
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OnImageBGTap " + ex.Message.ToString());
            }
        }

        /// <summary>The info icon shows the icon legend over the list, or hides it again.</summary>
        void OnLegendInfoTap(System.Object sender, EventArgs args)
        {
            vm.IsLegendinfoVisible = !vm.IsLegendinfoVisible;
        }
        #endregion On Image tap

        #region Item_Clicked Extention
        /// <summary>
        /// Toggles the filter panel. Closing it reloads the lobby and shows the translated settings
        /// toast, but unlike OnImageBGTap it does not call LobbyFilters.ApplyFilters. Opening it
        /// hides both menus so only one overlay sits over the background frame.
        /// </summary>
        public void ItemClicked_Reset(object sender, EventArgs e)
        {
            try
            {
                if (vm.IsFilterVisible == true)
                {
                    vm.BtnFilterSelected = false;
                    vm.IsFilterVisible = false;
                    vm.IsBGFrameVisible = false;
                    LoadLobbydata();
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgGLobbySettingSet"));
                }
                else
                {
                    vm.IsFilterVisible = true;
                    vm.IsBGFrameVisible = true;
                    vm.IsMenuVisible = false;
                    vm.IsIPhoneMenuVisible = false;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ItemClicked_Reset" + ex.Message.ToString());
            }
        }
        #endregion Item_Clicked Extention

        #region Load Lobby
        public void OnMainLobbyItemClicked(string SomeData)
        {

        }
        #endregion Load Lobby

        #region Table Open Request From Active
        /// <summary>
        /// The work runs on the UI thread because it navigates and sends UI messages. The outer
        /// catch only covers scheduling; exceptions thrown inside the lambda are handled by the
        /// inner catch.
        /// </summary>
        public void OpenTableFromActive(object TableInfo)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The cast to dynamic makes the overload for TableInfo resolve at runtime
                        // from the object's actual type.
                        ModCommon.ImplemultiTable.NotifyMultiGameTableControl((dynamic)TableInfo);

                        // The game-table page is only requested when none is open. Otherwise the
                        // notification above is enough.
                        if (ModCommon.IsGameTableOpen == false)
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                // On iOS the top modal page is popped and awaited first, so the
                                // game table is not shown beneath it.
                                if (Navigation.ModalStack.Count > 0)
                                {
                                    await Navigation.PopModalAsync();
                                }
                            }

                            MessagingCenter.Send((App)Application.Current, "ShowTableGameTable", true);
                        }

                        // RemoveGameLoadingPage is sent on both the success and the failure path,
                        // so the loading page is dismissed either way.
                        MessagingCenter.Send((App)Application.Current, "RemoveGameLoadingPage");

                    }
                    catch (Exception ex)
                    {
                        MessagingCenter.Send((App)Application.Current, "RemoveGameLoadingPage");
                        ModCommon.TraceLog("Error Lobby-OpenTableFromActive [INNER] " + ex.Message.ToString() + ex.StackTrace.ToString());
                    }                    
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Lobby-OpenTableFromActive " + ex.Message.ToString());
            }
        }
        #endregion Table Open Request From Active
        #region bubbleHelp
        /// <summary>
        /// Sets the menu and the background frame to the same value as IsClick, so both open
        /// together and close together. Play-money users get the iPhone menu.
        /// </summary>
        private void MenuOption_OnMenuClicked(bool IsClick)
        {
            try
            {
                if (ModCommon.IsPlayMoneyUser)
                {
                    if (IsClick)
                    {
                        vm.IsIPhoneMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                    }
                    else
                    {
                        vm.IsIPhoneMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
                else
                {
                    if (IsClick)
                    {
                        vm.IsMenuVisible = true;
                        vm.IsBGFrameVisible = true;
                    }
                    else
                    {
                        vm.IsMenuVisible = false;
                        vm.IsBGFrameVisible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobby-MenuOption_OnMenuClicked " + ex.Message.ToString());
            }
        }

        private void OnNickname_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // ProfilePage is pushed only when the top modal page is not already one, so
                    // repeated taps do not stack duplicate profile pages.
                    if (Navigation.ModalStack.Count == 0 || Navigation.ModalStack.Last().GetType() != typeof(ProfilePage))
                    {
                        // The back button flag is set before the push, so the profile page opens
                        // with its back button visible.
                        App.objMainUserViewModel.isBackBtnVisible = true;
                        Navigation.PushModalAsync(new ProfilePage());
                    }
                });
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameLobby-OnNickname_Tapped " + ex.Message.ToString());
            }
        }
        #endregion

        /// <summary>
        /// The finalizer routes through the public Dispose method.
        /// </summary>
        ~NewGameLobby()
        {
            Dispose();
        }
        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose, SuppressFinalize keeps the finalizer from running again
            // for this instance.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns every call after the first into a no-op. The handle is released
        /// only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                handle.Dispose();
            }

            disposed = true;
        }
        #endregion Dispose
    }
}
