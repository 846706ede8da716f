/*
 * Shows another player's profile as a popup over a game table and lets the user attach a private
 * note to that player: one of six colours, a tag text and a mute flag. The caller sets PlayerName,
 * PlayerID, ProfileURL and SeatNo before the page appears. OnAppearing copies those into the bound
 * view model, resets the tick marks and avatar background, and starts an asynchronous profile
 * fetch. Closing saves the note into the shared SettingsImplementationChanges.ObjPlayerNote
 * dictionary, keyed by player id, stores it as JSON and broadcasts seat, colour and id through
 * MessagingCenter. Tapping an emoji instead raises PopupCommand and closes without saving the
 * note.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using DLToolkit.Forms.Controls;
using MR.Gestures;
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using TouchEffect;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowOtherProfileData : PopupPage, IDisposable
    {
        #region Private members

        /// <summary>
        /// Used as the page's binding context; it holds the palette, the chosen colour code, the
        /// tag text, the mute flag and the displayed profile values.
        /// </summary>
        readonly GameTablePopupViewModel vm = new GameTablePopupViewModel();
        /// <summary>
        /// Converted to a string and passed as the second argument of PopupCommand when an emoji is
        /// tapped.
        /// </summary>
        public dynamic objEmoji;
        /// <summary>
        /// PlayerName and PlayerID are copied into the view model on each appearance; the id then
        /// serves as the key into the shared note dictionary.
        /// </summary>
        public dynamic PlayerName;
        public dynamic PlayerID;
        /// <summary>
        /// Sent as text as the first element of the "SetPlayerNoteColor" message, so it must be
        /// non-null when a note is saved or removed.
        /// </summary>
        public dynamic SeatNo;
        public string ProfileURL;
        /// <summary>
        /// Cleared in OnDisappearing.
        /// </summary>
        public bool IsPageOpen;
        /// <summary>
        /// Assigned when the asynchronous fetch in GetProfileData completes.
        /// </summary>
        ProfileDataOnTable ObjProfileData;
        /// <summary>
        /// A new instance is created on every appearance and set to null on disappearing, so a
        /// saved note never carries values from an earlier showing.
        /// </summary>
        PlayerNoteDetails ObjPlayerDetails;
        /// <summary>
        /// When true, OnSaveColorCode takes the save path even if colour and tag are empty and mute
        /// is off, so the existing entry is overwritten rather than removed.
        /// </summary>
        bool IsExists;
        #endregion

        #region Event Delegates
        public event PopupCloseDelegate PopupClose;
        public event PopupCommandDelegate PopupCommand;
        #endregion

        #region Event Handlers
        public ShowOtherProfileData()
        {
            try
            {
                // These six hex strings are compared exactly as strings with NoteColorCode in
                // GetPlayerAvatar and SetSavedValues, so a stored code must match one of them
                // character for character.
                vm.FNoteColor = "#ff84ff";
                vm.SNoteColor = "#83d7c0";
                vm.TNoteColor = "#00abe1";
                vm.FourNoteColor = "#f3595b";
                vm.FifthNoteColor = "#ffc875";
                vm.SixNoteColor = "#37c766";
                vm.TagText = "";
                // The binding context is set before InitializeComponent, so bindings see the
                // palette values when the XAML is built.
                BindingContext = vm;
                InitializeComponent();
                // The emoji grid is filled from a copy of the sprite collection and scrolled back
                // to its first item.
                EmojiItemList.FlowItemsSource = AnimationCLS.objEmojiSpriteBtn.ToList();
                EmojiItemList.FlowScrollTo(0, ScrollToPosition.Start, false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error  ShowEmojiPopup ShowEmojiPopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            try
            {
                // The order of the calls below matters: NoteColorCode is first cleared, then
                // GetPlayerCodeData runs, and the ticks and avatar are derived from whatever
                // colour code is present afterwards.
                ObjPlayerDetails = new PlayerNoteDetails();
                vm.lblUserName = PlayerName;
                vm.lblUserId = PlayerID;
                vm.PlayerImageURL = ProfileURL;
                vm.NoteColorCode = "";
                vm.TagText = "";
                GetPlayerCodeData();
                SetSavedValues();
                GetPlayerAvatar();
                GetProfileData();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnAppearing " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Saves when any note value is present or the player already has an entry; otherwise it
        /// removes an existing entry. Example: colour "", tag "", IsExists false and not muted
        /// removes the player's entry and rebroadcasts, while the same values with mute on store an
        /// entry that has only IsMutePlayer set.
        /// </summary>
        public void OnSaveColorCode()
        {
            try
            {
                if ((vm.NoteColorCode != "") || (vm.TagText != "") || IsExists || vm.IsPlayerMute)
                {
                    ObjPlayerDetails.PlayerColorCode = vm.NoteColorCode;
                    ObjPlayerDetails.PlayerTagText = vm.TagText;
                    ObjPlayerDetails.IsMutePlayer = vm.IsPlayerMute;
                    // Overwrites or adds, so each player id holds at most one note.
                    if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                    {
                        SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId] = ObjPlayerDetails;
                        
                    }
                    else
                    {
                        SettingsImplementationChanges.ObjPlayerNote.Add(vm.lblUserId, ObjPlayerDetails);
                    }
                    ListConvertToJson();
                    vm.PlayerCodeColor = Xamarin.Forms.Color.FromHex(vm.NoteColorCode);
                    vm.TagText = vm.TagText;
                }
                else if (SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                {
                    SettingsImplementationChanges.ObjPlayerNote.Remove(vm.lblUserId);
                    ListConvertToJson();
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnSaveColorCode " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Maps the current colour code to an avatar background image; an empty or unrecognised
        /// code falls back to "AvatarBlack".
        /// </summary>
        public void GetPlayerAvatar()
        {
            try
            {
                if (vm.NoteColorCode != "")
                {
                    if (vm.NoteColorCode == vm.FNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarPurple";
                    }
                    else if (vm.NoteColorCode == vm.SNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarSeaGreen";
                    }
                    else if (vm.NoteColorCode == vm.TNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarBlue";
                    }
                    else if (vm.NoteColorCode == vm.FourNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarRed";
                    }
                    else if (vm.NoteColorCode == vm.FifthNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarYellow";
                    }
                    else if (vm.NoteColorCode == vm.SixNoteColor)
                    {
                        BG_PlayerAvatar.Source = "AvatarGreen";
                    }
                    else
                    {
                        BG_PlayerAvatar.Source = "AvatarBlack";
                    }

                }
                else
                {
                    BG_PlayerAvatar.Source = "AvatarBlack";
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-GetPlayerAvatar " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Caps the note text at 30 characters. Example: a 31-character entry is trimmed to its
        /// first 30. Setting Text raises this handler again with exactly 30 characters, which
        /// passes the check and stops there.
        /// </summary>
        void ClubNotice_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (e.NewTextValue != null && e.NewTextValue.Length > 30)
                {
                    ColorNote.Text = ColorNote.Text.Remove(30);
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData-ClubNotice_TextChanged " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only the "MutePlayer" key is acted on; the mute flag follows the checkbox state and is
        /// saved when the popup closes.
        /// </summary>
        void CSTCheckBox_OnCheckedChanged(string arg1, bool arg2)
        {
            try
            {
                if (arg1 == "MutePlayer")
                {
                    vm.IsPlayerMute = arg2;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData CSTCheckBox_OnCheckedChanged " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the complaint page on top of this popup with the player's name and id; this popup
        /// is not closed.
        /// </summary>
        async void OnReportAbuse(VisualElement sender, TouchCompletedEventArgs args)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new OtherUserComplaintData(vm.lblUserName, vm.lblUserId), true);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowOtherProfileData OnReportAbuse " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs as async void, so OnAppearing does not wait for it. Any exception is caught and
        /// ignored without logging, which leaves ObjProfileData at its previous value.
        /// </summary>
        public async void GetProfileData()
        {
            try
            {
                ObjProfileData = await vm.GetProfileDataOnTable(vm.lblUserId);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends the selected emoji to the listener as ("EMOJI", objEmoji text, the item's Key,
        /// ""), then notifies PopupClose and pops. OnSaveColorCode is not called on this path.
        /// </summary>
        void Handle_EmojiItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                dynamic selectedItem = e.Item;
                if (PopupCommand != null)
                {
                    string emojiText = Convert.ToString(objEmoji);
                    string emojiKey = Convert.ToString(selectedItem.Key);
                    PopupCommand("EMOJI", emojiText, emojiKey, "");
                }
                PopupClose?.Invoke();
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowEmojiPopup Handle_EmojiItemTapped " + ex.Message.ToString() + ex.StackTrace);
            }

        }

        /// <summary>
        /// Saves the note before notifying and closing, so listeners receive the broadcast before
        /// PopupClose fires.
        /// </summary>
        void OnBtnClosePopup(System.Object sender, System.EventArgs args)
        {
            try
            {
                OnSaveColorCode();
                PopupClose?.Invoke();
                // Pops only when the popup stack is not empty.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error ShowEmojiPopup OnBtnClosePopup " + ex.Message.ToString() + ex.StackTrace);
            }
        }

        /// <summary>
        /// Each of the six tap handlers passes a fixed name to SetColors, which selects the
        /// matching tick, colour and avatar.
        /// </summary>
        void FirstTap(System.Object sender, System.EventArgs args)
        {
            SetColors("FirstColor");
        }

        void SecondTap(System.Object sender, System.EventArgs args)
        {
            SetColors("SecondColor");
        }

        void ThirdTap(System.Object sender, System.EventArgs args)
        {
            SetColors("ThirdColor");
        }

        void FourthTap(System.Object sender, System.EventArgs args)
        {
            SetColors("FourthColor");
        }

        void FifthTap(System.Object sender, System.EventArgs args)
        {
            SetColors("FifthColor");
        }

        void SixthTap(System.Object sender, System.EventArgs args)
        {
            SetColors("SixthColor");
        }

        /// <summary>
        /// Each branch toggles its own tick and clears the other five, so at most one colour is
        /// ever ticked. Example: with Tick1 visible, FirstTap sets it to 0, shows "AvatarBlack" and
        /// sets NoteColorCode to "". Tapping SecondTap instead turns Tick2 on, sets the code to
        /// "#83d7c0" and hides Tick1.
        /// </summary>
        void SetColors(string StrName)
        {
            try
            {
                if (StrName == "FirstColor")
                {
                    Tick1.Opacity = Tick1.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick1.Opacity == 0 ? "AvatarBlack" : "AvatarPurple";
                    vm.NoteColorCode = Tick1.Opacity == 1 ? vm.FNoteColor : "";
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;

                }
                else if (StrName == "SecondColor")
                {
                    Tick2.Opacity = Tick2.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick2.Opacity == 0 ? "AvatarBlack" : "AvatarSeaGreen";
                    vm.NoteColorCode = Tick2.Opacity == 1 ? vm.SNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "ThirdColor")
                {
                    Tick3.Opacity = Tick3.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick3.Opacity == 0 ? "AvatarBlack" : "AvatarBlue";
                    vm.NoteColorCode = Tick3.Opacity == 1 ? vm.TNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "FourthColor")
                {
                    Tick4.Opacity = Tick4.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick4.Opacity == 0 ? "AvatarBlack" : "AvatarRed";
                    vm.NoteColorCode = Tick4.Opacity == 1 ? vm.FourNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick5.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "FifthColor")
                {
                    Tick5.Opacity = Tick5.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick5.Opacity == 0 ? "AvatarBlack" : "AvatarYellow";
                    vm.NoteColorCode = Tick5.Opacity == 1 ? vm.FifthNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick6.Opacity = 0;
                }
                else if (StrName == "SixthColor")
                {
                    Tick6.Opacity = Tick6.Opacity == 0 ? 1 : 0;
                    BG_PlayerAvatar.Source = Tick6.Opacity == 0 ? "AvatarBlack" : "AvatarGreen";
                    vm.NoteColorCode = Tick6.Opacity == 1 ? vm.SixNoteColor : "";
                    Tick1.Opacity = 0;
                    Tick2.Opacity = 0;
                    Tick3.Opacity = 0;
                    Tick4.Opacity = 0;
                    Tick5.Opacity = 0;
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTable-SetColors " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Clears all six ticks and then lights only the one whose palette value equals
        /// NoteColorCode. An empty or unmatched code leaves every tick hidden.
        /// </summary>
        void SetSavedValues()
        {
            try                                                                                             
            {
                Tick1.Opacity = 0;
                Tick2.Opacity = 0;
                Tick3.Opacity = 0;
                Tick4.Opacity = 0;
                Tick5.Opacity = 0;
                Tick6.Opacity = 0;

                if (vm.NoteColorCode != "")
                {
                    if (vm.NoteColorCode == vm.FNoteColor)
                    {
                        Tick1.Opacity = 1;
                    }
                    else if (vm.NoteColorCode == vm.SNoteColor)
                    {
                        Tick2.Opacity = 1;
                    }
                    else if (vm.NoteColorCode == vm.TNoteColor)
                    {
                        Tick3.Opacity = 1;
                    }
                    else if (vm.NoteColorCode == vm.FourNoteColor)
                    {
                        Tick4.Opacity = 1;
                    }
                    else if (vm.NoteColorCode == vm.FifthNoteColor)
                    {
                        Tick5.Opacity = 1;
                    }
                    else if (vm.NoteColorCode == vm.SixNoteColor)
                    {
                        Tick6.Opacity = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorNotePopup-SetSavedValues " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Serialises the whole note dictionary, not just this player's entry, into PlayerNoteData,
        /// then broadcasts [seat, colour, id] under "SetPlayerNoteColor" with the current App as
        /// sender.
        /// </summary>
        public void ListConvertToJson()
        {
            try
            {
                SettingsImplementationChanges.PlayerNoteData = JsonConvert.SerializeObject(SettingsImplementationChanges.ObjPlayerNote);

                // After a removal NoteColorCode can be "", so listeners receive an empty colour
                // for that seat. If SeatNo is null this line throws after the JSON has already
                // been stored, and the broadcast is skipped.
                string[] strPlyrNote = new string[3] { SeatNo.ToString(), vm.NoteColorCode, vm.lblUserId.ToString() };
                MessagingCenter.Send<App, string[]>((App)Application.Current, "SetPlayerNoteColor", strPlyrNote);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error PlayerColorNotePopup-ListConvertToJson " + ex.Message.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Resets the career statistics shown in the view model so a later showing does not display
        /// stale figures before new data arrives.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;
            vm.Career_VIPI = 0;
            vm.Career_TotalHands = "0";
            vm.Career_TotalGames = "0";
            ObjPlayerDetails = null;


        }
        /// <summary>
        /// Returns false rather than calling the base; this path does not go through
        /// OnBtnClosePopup, so OnSaveColorCode is not called here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
        /// <summary>
        /// The finalizer calls the public Dispose, which sets the disposed flag and suppresses
        /// further finalization.
        /// </summary>
        ~ShowOtherProfileData()
        {
            Dispose();
        }
        /// <summary>
        /// The handle wraps a zero pointer with ownsHandle set to false, so disposing it does not
        /// release any operating-system handle.
        /// </summary>
        private System.Runtime.InteropServices.SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(System.IntPtr.Zero, false);
        /// <summary>
        /// Makes a second call to Dispose a no-op.
        /// </summary>
        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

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

    }
}
