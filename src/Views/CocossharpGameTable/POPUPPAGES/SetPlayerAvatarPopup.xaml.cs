/*
 * Lets the player change their avatar, either by picking a built-in avatar from a list or by
 * supplying a photo through an ImageCropper from the camera or gallery. A tapped list item's Key
 * goes into the shared view model and is saved with SavePlayerAvatar. A photo's file path arrives
 * in the cropper's Success callback and is passed to UploadPlayerAvatar, which uploads the file's
 * bytes. Both paths end in ShowOnTables, which pushes the view model's ProfileImageSource to every
 * open GameTable. On iOS the popup is closed before the cropper opens; on Android it is closed
 * after the cropper call completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetPlayerAvatarPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region VARIABLES
        public object objEmoji;
        

        public bool IsPageOpen;
        /// <summary>
        /// One view model per popup, serving both as BindingContext and as the holder of ImageArray
        /// or AvatarName just before each save or upload.
        /// </summary>
        readonly ProfilePageViewModel vm = new ProfilePageViewModel();
        
        #endregion

        #region CONSTRUCTOR
        public SetPlayerAvatarPopup()
        {
            // Assigned before InitializeComponent so the XAML bindings resolve against vm as they
            // are created.
            BindingContext = vm;
            InitializeComponent();
        }

        
        #endregion

        /*
         * OnAppearing
         */
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A fresh list is built from the default avatars every time the page appears; each
            // pair's Key is what Handle_DefaultAvatarItemTapped saves as the avatar name.
            DefaultAvatarList.FlowItemsSource = new List<KeyValuePair<string,string>>(AnimationCLS.ObjDefaultAvatar);
            // Jumps to the first item without animation, so a reopened popup starts at the top of
            // the list.
            DefaultAvatarList.FlowScrollTo(0, ScrollToPosition.Start, false);
        }

        /*
         * Camera icon touch clicked
         */
        async void OnCameraIcon(object sender, EventArgs args)
        {
            try
            {
                // Platforms other than iOS and Android match neither branch, so the tap does
                // nothing there.
                if (Device.RuntimePlatform == "iOS")
                {
                    try
                    {
                        await ClosePopup();
                        using (var imgCropper = new ImageCropper())
                        {
                            // The result arrives only through Success, set before the camera
                            // opens; the popup is already closed, so the upload runs without
                            // this page visible.
                            imgCropper.Success = (imageFile) =>
                           {
                               ModCommon.TraceLog("SetPlayerAvatarPopup- From OnCameraIcon ");
                               UploadPlayerAvatar(imageFile);

                           };
                            await imgCropper.ShowCamera(this, null);

                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The [INNER] tag separates cropper or close failures from the outer
                        // catch; the return skips the Android check.
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnCameraIcon[INNER] " + ex.Message + ex.StackTrace);
                        return;
                    }

                }
                if (Device.RuntimePlatform == "Android")
                {
                    // OpenCameraAndroid is async void, so this handler does not wait for it; its
                    // errors are logged inside it.
                    OpenCameraAndroid();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnCameraIcon " + ex.Message + ex.StackTrace);
            }
        }

        /*
         * Gallary icon touch clicked
         */
        async void OnGallaryIcon(object sender, EventArgs args)
        {
            try
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    try
                    {
                        await ClosePopup();
                        using (var imgCropper = new ImageCropper())
                        {
                            imgCropper.Success = (imageFile) =>
                            {
                                ModCommon.TraceLog("SetPlayerAvatarPopup- From OnGallaryIcon ");
                                UploadPlayerAvatar(imageFile);
                            };
                            await imgCropper.ShowGallary(this, null);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnGallaryIcon[INNER] " + ex.Message + ex.StackTrace);
                        return;
                    }

                }
                if (Device.RuntimePlatform == "Android")
                {
                    OpenGalleryAndroid();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OnGallaryIcon " + ex.Message + ex.StackTrace);
            }


        }//End of OnGallaryIcon

        async void OpenCameraAndroid()
        {
            try
            {
                // The popup stays open while the cropper is shown and is closed only after
                // ShowCamera's task completes; if ShowCamera throws, the popup is not closed.
                await new ImageCropper
                {
                    Success = (imageFile) =>
                     {
                         ModCommon.TraceLog("SetPlayerAvatarPopup- From OpenCameraAndroid ");
                         UploadPlayerAvatar(imageFile);
                     }
                }
                .ShowCamera(this, null);
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OpenCameraAndroid " + ex.Message + ex.StackTrace);
            }
        }

        async void OpenGalleryAndroid()
        {
            try
            {
                // Same sequence as OpenCameraAndroid, but opens the gallery.
                await new ImageCropper
                {
                    Success = (imageFile) =>
                    {
                        ModCommon.TraceLog("SetPlayerAvatarPopup- From OpenGalleryAndroid ");
                        UploadPlayerAvatar(imageFile);
                    }
                }
                .ShowGallary(this, null);
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-OpenGalleryAndroid " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>
        /// FileImage is the cropped image's path. All the work is queued onto the main thread, so
        /// the outer catch only sees errors from queueing; read or upload failures land in the
        /// inner catch.
        /// </summary>
        public void UploadPlayerAvatar(string FileImage)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Reads the whole file into memory; a missing or unreadable path throws
                        // here, and neither the upload nor ShowOnTables runs.
                        vm.ImageArray = File.ReadAllBytes(FileImage);                        
                        await vm.UploadProfileImage();
                        // Reached only after the upload completes without an exception, so the
                        // tables never show an image that failed to upload.
                        ShowOnTables();
                    }
                    catch (Exception e1)
                    {
                        ModCommon.TraceLog("Error SetPlayerAvatarPopup-UploadPlayerAvatar[INNER] " + e1.Message + e1.StackTrace);
                    }
                });
            }
            
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-UploadPlayerAvatar " + ex.Message + ex.StackTrace);
            }
        }
        /// <summary>The tables the player sits at show his new avatar (MYAVATAR).</summary>
        void ShowOnTables()
        {
            // OfType skips entries that are not GameTable instances, including nulls; with no
            // active games nothing happens.
            foreach (var table in ModCommon.ActiveGameList.Values.OfType<Views.GameTables.GameTable>()) table.ChangePlayerProfile(vm.ProfileImageSource);
        }

        async void OnBtnClosePopup(object sender, EventArgs args)
        {
            await ClosePopup();
        }

        async void Handle_DefaultAvatarItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // The item is read through dynamic because the list holds key/value pairs; an item
                // with no Key property throws at runtime, which is logged, and the popup stays
                // open.
                vm.AvatarName = Convert.ToString(((dynamic)e.Item).Key);
                // Save, refresh the tables, then close: if the save throws, the tables are not
                // refreshed and the popup remains open.
                await vm.SavePlayerAvatar();
                ShowOnTables();
                await ClosePopup();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-Handle_DefaultAvatarItemTapped " + ex.Message + ex.StackTrace);
            }
        }

        /*
        * To disailog popup
        */
        public async Task ClosePopup()
        {
            try
            {
                // Popping only when the stack is non-empty means a second close call does nothing;
                // PopAsync removes whichever popup is on top.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error SetPlayerAvatarPopup-ClosePopup " + ex.Message + ex.StackTrace);
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Cleared whenever the popup leaves the screen, by any of the close paths or by the
            // back button.
            IsPageOpen = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false leaves the back press unhandled here, so the default back handling
            // applies.
            return false;
        }

    }
}
