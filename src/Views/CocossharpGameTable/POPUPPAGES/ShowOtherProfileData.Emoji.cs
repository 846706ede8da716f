/*
 * Loads the saved note for the player this popup shows, by user id from the shared ObjPlayerNote
 * dictionary, and copies its color, tag and mute flag into the view model and the mute checkbox.
 * When there is no note, it resets those values to empty defaults. The file also builds the item
 * template that displays one emoji image per bound item.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BriteNo.NativeControls;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables.SubViews;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml.Diagnostics;


namespace BriteNo.Views.CocossharpGameTable.POPUPPAGES
{
    public partial class ShowOtherProfileData : PopupPage, IDisposable
    {
        public async Task GetPlayerCodeData()
        {
            try
            {
                // IsExists records whether a note is stored for this user id.
                if(SettingsImplementationChanges.ObjPlayerNote.ContainsKey(vm.lblUserId))
                {
                    IsExists = true;
                    PlayerNoteDetails objPlayerNoteDetails = SettingsImplementationChanges.ObjPlayerNote[vm.lblUserId];
                    vm.NoteColorCode = objPlayerNoteDetails.PlayerColorCode;
                    // An empty code means no color, so Transparent is used and FromHex is never
                    // called with it.
                    if(vm.NoteColorCode != "")
                    {
                        vm.PlayerCodeColor = Color.FromHex(vm.NoteColorCode);
                    }
                    else
                    {
                        vm.PlayerCodeColor = Color.Transparent;
                    }
                    // The chained assignment sets the checkbox and the view model from the same
                    // stored flag.
                    vm.IsPlayerMute = chkMutePlayer.IsChecked = objPlayerNoteDetails.IsMutePlayer;
                    // A null tag is not equal to "", so it is copied as null; only an exact empty
                    // string takes the else branch.
                    if(objPlayerNoteDetails.PlayerTagText != "")
                    {
                        vm.TagText = objPlayerNoteDetails.PlayerTagText;
                    }
                    else
                    {
                        vm.TagText = "";
                    }
                }
                else
                {
                    // Resetting every field keeps values from an earlier lookup from remaining on
                    // screen.
                    IsExists = false;
                    vm.NoteColorCode = "";
                    vm.PlayerCodeColor = Color.Transparent;
                    vm.TagText = "";
                    vm.IsPlayerMute = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the view model can be left partly updated.
                ModCommon.TraceLog("Error ShowOtherProfileData GetPlayerCodeData " + ex.Message + ex.StackTrace);
            }
        }

        private DataTemplate CreateEmojiItemTemplate()
        {
            // The factory runs once per item, giving each item its own grid and image.
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(135) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

                var emojiImage = new Image
                {
                    Margin = new Thickness(5),
                    HeightRequest = 128,
                    Aspect = Aspect.AspectFit
                };
                // Items need a property named Value that holds the image source.
                emojiImage.SetBinding(Image.SourceProperty, "Value");
                Grid.SetRow(emojiImage, 0);
                Grid.SetColumn(emojiImage, 0);

                grid.Children.Add(emojiImage);
                return grid;
            });
        }
    }
}
