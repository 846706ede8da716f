/*
 * Edits sound preferences in a popup page. On appearing it loads the sound list from
 * ProfilePageViewModel and restores the volume and the mute-all choice from
 * SettingsImplementationChanges. Each item's state is held in its ImageOpacity1/ImageOpacity2
 * pair. The mute-all choice is held by whichever of RB_MuteImage and RB_MuteImage1 has opacity 1,
 * so the visible images carry the selection. Tap and mute handlers flip those opacities, and the
 * confirm handler turns them into the view model's boolean flags, saves them and closes the popup.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.Profile;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SoundSettingPopupPage
    {
        /// <summary>
        /// Public flag that OnDisappearing resets to false.
        /// </summary>
        public bool IsPageOpen = false;
        /// <summary>
        /// Also the page's BindingContext, so XAML bindings and the code-behind share this one
        /// instance.
        /// </summary>
        ProfilePageViewModel vm = new ProfilePageViewModel();
        /// <summary>
        /// Points to the same collection as vm.SoundList once GetSoundList finishes. Until then it
        /// is null, and handlers that query it throw, which their catch blocks log.
        /// </summary>
        IEnumerable<ProfilePageViewModel.AllSoundType> allSoundType;
        /// <summary>
        /// Lock object for OnSoundClick. Callers holding it run one at a time.
        /// </summary>
        private Object mulipleClick = new Object();
        public SoundSettingPopupPage()
        {
            BindingContext = vm;
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // GetSoundList is async void and is not awaited, so the settings below are applied
            // while the list may still be loading.
            GetSoundList();
            try
            {
                vm.lblVolume = SettingsImplementationChanges.MaxVolume;
                vm.IsMuteAll = SettingsImplementationChanges.IsMuteAll;
                // Opacity 1 on RB_MuteImage marks mute-all as selected. RB_MuteImage1 at opacity 1
                // marks it as not selected. Later handlers read these opacities back as state.
                if (vm.IsMuteAll)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;                   
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;
                }
            }
            catch (Exception e) { ModCommon.TraceLog("Error SoundSettings-OnAppearing " + e.Message.ToString()); }
        }
        public async void GetSoundList()
        {
            try
            {
                await vm.ShowSoundList();
                // Binds the list view and keeps the same collection in allSoundType, so opacity
                // changes made through either are the ones later read by the confirm handler.
                SoundList.ItemsSource = vm.SoundList;
                allSoundType = vm.SoundList;
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error SoundSettings-GetSoundList " + e.Message.ToString());
            }
        }
        void SoundItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Ignores taps that carry no item.
                if (e.Item == null)
                    return;                
                BankListItemTapped(e.Item);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error Cashier-BankItemTapped " + ex.Message.ToString());
            }
        }

        public async void BankListItemTapped(object ObjTemp)
        {
            try
            {
                // Accessed through dynamic, so the properties are resolved at run time. An item
                // without them raises a binder exception, which the catch logs.
                dynamic soundItem = ObjTemp;
                // Swaps the two opacities. An item with neither at 1 is left unchanged.
                if (soundItem.ImageOpacity2 == 1)
                {
                    soundItem.ImageOpacity2 = 0;
                    soundItem.ImageOpacity1 = 1;
                }
                else if (soundItem.ImageOpacity1 == 1)
                {
                    soundItem.ImageOpacity1 = 0;
                    soundItem.ImageOpacity2 = 1;
                }

                // Items with ImageOpacity2 at 1 are the selected ones, the same test
                // Handle_TouchCompleted uses.
                List<string> SoundList = allSoundType.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                if (SoundList.Count > 0)
                {
                    // If any item is still selected, the mute-all image is turned off. For
                    // example, after OnMuteClick selects all items, tapping one item deselects it,
                    // but the others keep the count above zero, so mute-all is cleared.
                    if (RB_MuteImage.Opacity == 1)
                    {
                        RB_MuteImage.Opacity = 0;
                        RB_MuteImage1.Opacity = 1;
                    }
                }
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error Cashier-BankListItemTapped " + e.Message.ToString());
            }
        }

        public void OnSoundClick(object sender, EventArgs args)
        {
            try
            {
                lock (mulipleClick)
                {
                    // The tapped Image's BindingContext is its sound item, and its SoundID picks
                    // the effect to play.
                    dynamic SID = ((Image)sender).BindingContext;
                    dynamic SoundId = SID.SoundID;
                    PlaySound(SoundId);
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error OnSoundClick " + ex.Message.ToString()); }
        }

        public async void OnMuteClick(object sender, EventArgs args)
        {
            try
            {
                // Selecting mute-all also marks every item selected. Deselecting it leaves the
                // items as they are.
                if (RB_MuteImage.Opacity == 0)
                {
                    RB_MuteImage.Opacity = 1;
                    RB_MuteImage1.Opacity = 0;
                    foreach (var soundObj in vm.SoundList)
                    {
                        soundObj.ImageOpacity1 = 0;
                        soundObj.ImageOpacity2 = 1;
                    }
                }
                else
                {
                    RB_MuteImage.Opacity = 0;
                    RB_MuteImage1.Opacity = 1;

                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error OnMuteClick " + ex.Message.ToString()); }
        }

        public void PlaySound(string soundId)
        {
            try
            {
                AnimationCLS.PlayGameSoundEffect(soundId);
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error SoundSetting-PlaySound " + e.Message.ToString());
            }
        }

        public void SaveSoundSetting()
        {
            try
            {
                // Copies every view-model flag and the volume into SettingsImplementationChanges.
                // Any exception here is swallowed without logging.
                SettingsImplementationChanges.IsTurnEnd = vm.IsTurnEnd;
                SettingsImplementationChanges.IsCardShuffle = vm.IsCardShuffle;
                SettingsImplementationChanges.IsYourTurn = vm.IsYourTurn;
                SettingsImplementationChanges.IsPlayerFold = vm.IsPlayerFold;
                SettingsImplementationChanges.IsPlayerBet = vm.IsPlayerBet;
                SettingsImplementationChanges.IsPlayerCheck = vm.IsPlayerCheck;
                SettingsImplementationChanges.IsPlayerAllIn = vm.IsPlayerAllIn;
                SettingsImplementationChanges.IsMuteAll = vm.IsMuteAll;
                SettingsImplementationChanges.IsPlayerRaise = vm.IsPlayerRaise;
                SettingsImplementationChanges.IsCardDeal = vm.IsCardDeal;
                SettingsImplementationChanges.IsChipMove = vm.IsChipMove;                
                SettingsImplementationChanges.MaxVolume = vm.lblVolume;                
            }
            catch (Exception) { }
        }

        void CancelHandle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Pops only when a popup is on the stack. PopAsync is not awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync(true);
            }
        }

        void Handle_TouchCompleted(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                // Collects the SoundIDs of selected items before the flags are rebuilt.
                List<string> SoundList = allSoundType.Where(x => x.ImageOpacity2 == 1).Select(x => x.SoundID).ToList();
                if (RB_MuteImage.Opacity == 1)
                {
                    // With mute-all selected, every flag, including IsMuteAll, is set true
                    // regardless of which items are selected.
                    vm.IsMuteAll = true;
                    vm.IsTurnEnd = true;
                    vm.IsYourTurn = true;
                    vm.IsPlayerFold = true;
                    vm.IsPlayerBet = true;
                    vm.IsPlayerCheck = true;
                    vm.IsPlayerAllIn = true;
                    vm.IsPlayerRaise = true;
                    vm.IsCardDeal = true;
                    vm.IsChipMove = true;
                    vm.IsCardShuffle = true;
                }
                else if (SoundList.Count >= 0 && RB_MuteImage.Opacity != 1)
                {
                    // All flags are first cleared so that only the selected items end up true.
                    vm.IsMuteAll = false;
                    vm.IsTurnEnd = false;
                    vm.IsCardShuffle = false;
                    vm.IsYourTurn = false;
                    vm.IsPlayerFold = false;
                    vm.IsPlayerBet = false;
                    vm.IsPlayerCheck = false;
                    vm.IsPlayerAllIn = false;
                    vm.IsMuteAll = false;
                    vm.IsPlayerRaise = false;
                    vm.IsCardDeal = false;
                    vm.IsChipMove = false;
                    
                    // For example, with "BET" and "FOLD" selected, only IsPlayerBet and
                    // IsPlayerFold become true and IsMuteAll stays false. IDs not listed in the
                    // switch set nothing.
                    foreach (var sound in SoundList)
                    {
                        switch (sound)
                        {
                            case "ENDTURN":
                                vm.IsTurnEnd = true;
                                break;
                            case "CARDSHUFF":
                                vm.IsCardShuffle = true;
                                break;
                            case "YOURTURN":
                                vm.IsYourTurn = true;
                                break;
                            case "POT":
                                vm.IsChipMove = true;
                                break;
                            case "DEALCARD":
                                vm.IsCardDeal = true;
                                break;
                            case "CHECK":
                                vm.IsPlayerCheck = true;
                                break;
                            case "BET":
                                vm.IsPlayerBet = true;
                                break;
                            case "RAISE":
                                vm.IsPlayerRaise = true;
                                break;
                            case "FOLD":
                                vm.IsPlayerFold = true;
                                break;
                            case "ALLIN":
                                vm.IsPlayerAllIn = true;
                                break;
                        }
                    }
                }

                // Saves first, then shows the confirmation toast, then closes the popup.
                SaveSoundSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgSoundSettingSaved"));
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception ex) { ModCommon.TraceLog("Error Handle_TouchCompleted " + ex.Message.ToString()); }
        }

        public void OnReset(object sender, EventArgs args)
        {
            try
            {
                // Resets the volume to "1" and mute-all to true, then reloads the list.
                // ShowSoundList is not awaited before ItemsSource is assigned. The save then
                // writes whatever per-sound flags vm holds at that moment.
                vm.lblVolume = "1";
                vm.IsMuteAll = true;
                vm.ShowSoundList();
                SoundList.ItemsSource = vm.SoundList;
                SaveSoundSetting();
                CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgSoundSettingSet"));
            }
            catch (Exception e)
            {
                ModCommon.TraceLog("Error SoundSetting-OnReset " + e.Message.ToString());
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            IsPageOpen = false;

        }
        protected override bool OnBackButtonPressed()
        {
            // Returning false does not consume the press, so the default back-button handling
            // proceeds.
            return false;
        }
    }
}
