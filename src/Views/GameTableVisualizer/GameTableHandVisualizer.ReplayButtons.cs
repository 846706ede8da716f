/*
 * Builds the replay controls over the hand visualizer page and sends taps on them to a view model
 * that runs playback. AddActionButtons places a menu icon and a close icon, each with a
 * transparent 60x60 BoxView that shares its tap recognizer, and adds a nested grid with a
 * background image and seven playback images wired to the handlers below. The speed handlers step
 * VisualizerSpeed by 2 within -4 to 4, and play/pause toggles IsRunning and swaps the
 * PlayImageBackground name that BtnPlay binds to. VisualizerDetails loads one hand, creating the
 * view model and subscribing its events only the first time, and next/previous reload it from
 * neighbouring entries of ModCommon.ObjHandVisualizerList.
 */
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.UtilityClasses;
using BriteNo.Views.GameTables;
using BriteNo.Models;
using Rg.Plugins.Popup.Services;
using BriteNo.ViewModels.GameTableVisualizer;
using Rg.Plugins.Popup.Extensions;

namespace BriteNo.Views.GameTableVisualizer
{
    public partial class GameTableHandVisualizer : ContentPage, IDisposable
    {
        #region 'constructor'

        /// <summary>
        /// Run this once per page instance: every call subscribes the tap handlers again with +=,
        /// so a second call would make each tap run its handler twice.
        /// </summary>
        public void AddActionButtons()
        {
            MenuIconRecognizer.Tapped += OnOpenVisualizerFilter;

            // A transparent 60x60 hit area. It shares MenuIconRecognizer with the icon, so a tap
            // on either one opens the filter. It is added after the icon, so it sits above it in
            // the grid.
            BoxView boxMenuButton = new BoxView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                TranslationX = 0,
                TranslationY = 0,
                HeightRequest = 60,
                WidthRequest = 60
            };

            // The offsets scale with the display and are rounded to one decimal, e.g.
            // DisplayScaleX 1.5 gives TranslationX 15.0 and DisplayScaleY 1.5 gives 12.0. Sizes
            // are given in pixels and turned into device-independent units.
            IconMenu = new Image
            {
                Source = "icon_menu.png",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                TranslationX = Math.Round(App.DisplayScaleX * 10f, 1),
                TranslationY = Math.Round(App.DisplayScaleY * 8f, 1),
                HeightRequest = App.ConvertHeightPixelsToDp(54),
                WidthRequest = App.ConvertWidthPixelsToDp(56)
            };
            IconMenu.GestureRecognizers.Add(this.MenuIconRecognizer);
            // Row 0 with a span of 2, column 0. Start/Start alignment pins the icon to the
            // top-left corner of that area.
            Grid.SetRow(IconMenu, 0);
            Grid.SetRowSpan(IconMenu, 2);
            Grid.SetColumn(IconMenu, 0);
            MainGridLayout.Children.Add(IconMenu);

            boxMenuButton.GestureRecognizers.Add(this.MenuIconRecognizer);
            Grid.SetRow(boxMenuButton, 0);
            Grid.SetRowSpan(boxMenuButton, 2);
            Grid.SetColumn(boxMenuButton, 0);
            MainGridLayout.Children.Add(boxMenuButton);




            // Same pattern as the menu button: an icon plus a transparent hit box, both on
            // CloseIconRecognizer.
            CloseIconRecognizer.Tapped += OnCloseVisualizer;
            BoxView closeButton = new BoxView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                TranslationX = 0,
                TranslationY = 0,
                HeightRequest = 60,
                WidthRequest = 60
            };

            // HorizontalOptions End puts it at the right edge of its cell, and the negative
            // TranslationX moves it inward, e.g. DisplayScaleX 2 gives -20.
            IconClose = new Image
            {
                Source = "IconCross_TableTab.png",
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                TranslationX = Math.Round(App.DisplayScaleX * -10, 1),
                TranslationY = Math.Round(App.DisplayScaleY * 6, 1),
                HeightRequest = App.ConvertHeightPixelsToDp(88),
                WidthRequest = App.ConvertWidthPixelsToDp(88)
            };

            IconClose.GestureRecognizers.Add(this.CloseIconRecognizer);
            // It uses the same cell as the menu icon; only its End alignment keeps the two apart.
            Grid.SetRow(IconClose, 0);
            Grid.SetRowSpan(IconClose, 2);
            Grid.SetColumn(IconClose, 0);
            MainGridLayout.Children.Add(IconClose);

            closeButton.GestureRecognizers.Add(this.CloseIconRecognizer);
            Grid.SetRow(closeButton, 0);
            Grid.SetRowSpan(closeButton, 2);
            Grid.SetColumn(closeButton, 0);
            MainGridLayout.Children.Add(closeButton);

            // Nested layout for the playback strip. The rows are 10 fixed, star, 88 fixed and
            // star, so the two star rows centre the 88-unit button row vertically.
            Grid visualizerButton = new Grid();
            visualizerButton.RowDefinitions.Insert(0, new RowDefinition { Height = new GridLength(10, GridUnitType.Absolute) });
            visualizerButton.RowDefinitions.Insert(1, new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            visualizerButton.RowDefinitions.Insert(2, new RowDefinition { Height = new GridLength(88, GridUnitType.Absolute) });
            visualizerButton.RowDefinitions.Insert(3, new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // The column star weights add up to 100 (5.4+1+11+11+11+21+11+11+11+1+5.6), so each
            // one reads as a percentage of the width. Column 5 gets 21 for the wider play button,
            // and columns 2 to 8 hold the buttons.
            visualizerButton.ColumnDefinitions.Insert(0, new ColumnDefinition { Width = new GridLength(5.4, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(1, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(2, new ColumnDefinition { Width = new GridLength(11, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(3, new ColumnDefinition { Width = new GridLength(11, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(4, new ColumnDefinition { Width = new GridLength(11, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(5, new ColumnDefinition { Width = new GridLength(21, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(6, new ColumnDefinition { Width = new GridLength(11, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(7, new ColumnDefinition { Width = new GridLength(11, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(8, new ColumnDefinition { Width = new GridLength(11, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(9, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            visualizerButton.ColumnDefinitions.Insert(10, new ColumnDefinition { Width = new GridLength(5.6, GridUnitType.Star) });
            visualizerButton.ColumnSpacing = 0;
            visualizerButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            visualizerButton.VerticalOptions = LayoutOptions.FillAndExpand;
            visualizerButton.Padding = 0;

            // Shows the speed as a number followed by "x", e.g. "2x". The forward and backward
            // handlers update its text.
            lblVisualizerSpeed = new Label
            {
                TextColor = Color.Green,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Red,
                Text = "0x"
            };

            Image bgVisualizer = new Image
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Source = "Visualizer_Background.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(125),
                WidthRequest = App.ConvertWidthPixelsToDp(880)
            };
            // Children.Add(view, left, top) puts the background in column 1, row 1. With the spans
            // below it covers columns 1 to 9 and rows 1 to 3. It is added first, so the buttons
            // draw on top of it.
            visualizerButton.Children.Add(bgVisualizer, 1, 1);
            Grid.SetColumnSpan(bgVisualizer, 9);
            Grid.SetRowSpan(bgVisualizer, 3);

            //2. Previous btn-------------------------------
            PreviousRecognizer.Tapped += BtnPrevious_Clicked;
            BtnPrevious = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Visualizer_Previous.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(99)
            };
            BtnPrevious.GestureRecognizers.Add(this.PreviousRecognizer);
            // Column 2, row 2: the first button cell in the 88-unit row.
            visualizerButton.Children.Add(BtnPrevious, 2, 2);

            //3. btnBackward -------------------------------
            BackwardRecognizer.Tapped += BtnBackward_Clicked;
            BtnBackward = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Visualizer_Slow.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(99)
            };
            BtnBackward.GestureRecognizers.Add(this.BackwardRecognizer);
            // The buttons after it take one column each, left to right, all in row 2.
            visualizerButton.Children.Add(BtnBackward, 3, 2);

            //4. btnStop -------------------------------
            StopRecognizer.Tapped += BtnStop_Clicked;
            BtnStop = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Visualizer_Stop.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(99)
            };
            BtnStop.GestureRecognizers.Add(this.StopRecognizer);
            visualizerButton.Children.Add(BtnStop, 4, 2);

            //5.Play
            PlayRecognizer.Tapped += BtnPlay_Clicked;
            BtnPlay = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(250)
            };
            // The image source comes from the PlayImageBackground binding rather than a fixed
            // file. It resolves against the page's BindingContext, which VisualizerDetails sets to
            // the view model, so the play/pause image swaps whenever the handlers change that
            // property.
            BtnPlay.SetBinding(Image.SourceProperty, new Binding("PlayImageBackground"));
            BtnPlay.GestureRecognizers.Add(this.PlayRecognizer);
            // Column 5 is the 21-weight column, which fits this 250-pixel-wide image.
            visualizerButton.Children.Add(BtnPlay, 5, 2);

            //6. btnReplay-------------------------------
            ReplayRecognizer.Tapped += BtnReplay_Clicked;
            BtnReplay = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Visualizer_Replay.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(99)
            };
            BtnReplay.GestureRecognizers.Add(this.ReplayRecognizer);
            visualizerButton.Children.Add(BtnReplay, 6, 2);

            //7. Fast Forword -------------------------------
            ForwardRecognizer.Tapped += BtnForward_Clicked;
            BtnForward = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Visualizer_Fast.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(99)
            };
            BtnForward.GestureRecognizers.Add(this.ForwardRecognizer);
            visualizerButton.Children.Add(BtnForward, 7, 2);

            //8. btnNext -------------------------------
            NextRecognizer.Tapped += BtnNext_Clicked;
            BtnNext = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "Visualizer_Next.png",
                Aspect = Aspect.Fill,
                HeightRequest = App.ConvertHeightPixelsToDp(99),
                WidthRequest = App.ConvertWidthPixelsToDp(99)
            };
            BtnNext.GestureRecognizers.Add(this.NextRecognizer);
            visualizerButton.Children.Add(BtnNext, 8, 2);

            // The whole strip goes in row 1 of the page grid, column 0.
            Grid.SetRow(visualizerButton, 1);
            Grid.SetColumn(visualizerButton, 0);
            MainGridLayout.Children.Add(visualizerButton);
        }

        /// <summary>
        /// "Next" moves to the entry before the current one in the shared list; see
        /// GetNextHandNumber.
        /// </summary>
        private void BtnNext_Clicked(object sender, EventArgs e)
        {
            GetNextHandNumber();
        }

        private void BtnPrevious_Clicked(object sender, EventArgs e)
        {
            GetPreviousHandNumber();
        }

        /// <summary>
        /// Raises the speed by 2 while it is below 4, e.g. 0 → 2 → 4. At 4 further taps do nothing.
        /// </summary>
        private void BtnForward_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (objGameTablesViewModel.VisualizerSpeed < 4)
                {
                    objGameTablesViewModel.VisualizerSpeed = objGameTablesViewModel.VisualizerSpeed + 2;
                    // When the new speed is 0, the label text is not rewritten.
                    if (objGameTablesViewModel.VisualizerSpeed != 0)
                    {
                        lblVisualizerSpeed.Text = objGameTablesViewModel.VisualizerSpeed.ToString() + "x";
                    }
                    // Reaching 4 dims forward to show the limit. Any step that stays below 4
                    // restores backward to full opacity, which undoes the dimming from reaching
                    // -4.
                    if (objGameTablesViewModel.VisualizerSpeed >= 4)
                    {
                        BtnForward.Opacity = 0.5;
                    }
                    else
                    {
                        BtnBackward.Opacity = 1;
                    }
                }
            }
            catch (Exception) { }

        }

        /// <summary>
        /// Mirror of BtnForward_Clicked: lowers the speed by 2 while it is above -4, e.g. 0 → -2 →
        /// -4, and at -4 dims backward and ignores further taps.
        /// </summary>
        private void BtnBackward_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (objGameTablesViewModel.VisualizerSpeed > -4)
                {
                    objGameTablesViewModel.VisualizerSpeed = objGameTablesViewModel.VisualizerSpeed - 2;
                    if (objGameTablesViewModel.VisualizerSpeed != 0)
                    {
                        lblVisualizerSpeed.Text = objGameTablesViewModel.VisualizerSpeed.ToString() + "x";
                    }
                    if (objGameTablesViewModel.VisualizerSpeed <= -4)
                    {
                        BtnBackward.Opacity = 0.5;
                    }
                    else
                    {
                        BtnForward.Opacity = 1;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stops playback through the view model, then marks it not running and binds the play
        /// image again, so the next play tap starts rather than pauses.
        /// </summary>
        private void BtnStop_Clicked(object sender, EventArgs e)
        {
            try
            {
                objGameTablesViewModel.StopVisualizer();
                objGameTablesViewModel.IsRunning = false;
                objGameTablesViewModel.PlayImageBackground = "Visualizer_Play.png";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Restarts through ReplayVisualizer and shows the pause image, but leaves IsRunning false,
        /// so the next play tap takes the start branch (CallCommandAsync) instead of pausing.
        /// </summary>
        private void BtnReplay_Clicked(object sender, EventArgs e)
        {
            try
            {
                objGameTablesViewModel.ReplayVisualizer();
                objGameTablesViewModel.IsRunning = false;
                objGameTablesViewModel.PlayImageBackground = "Visualizer_Pause.png";
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Toggles on IsRunning. When stopped it clears the pause flag, starts, and shows pause;
        /// when running it pauses and shows play.
        /// </summary>
        private void BtnPlay_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The button is disabled for the length of the toggle. An exception jumps to the
                // empty catch and skips the re-enable line, so the button would stay disabled.
                BtnPlay.IsEnabled = false;

                if (!objGameTablesViewModel.IsRunning)
                {
                    // The pause flag is cleared before CallCommandAsync so the run it starts is
                    // not treated as paused.
                    objGameTablesViewModel.IsHandPaused = false;
                    objGameTablesViewModel.CallCommandAsync();
                    objGameTablesViewModel.IsRunning = true;
                    objGameTablesViewModel.PlayImageBackground = "Visualizer_Pause.png";
                }
                else
                {
                    objGameTablesViewModel.PauseVisualizer();
                    objGameTablesViewModel.IsRunning = false;
                    objGameTablesViewModel.PlayImageBackground = "Visualizer_Play.png";
                }
                BtnPlay.IsEnabled = true;

            }
            catch (Exception) { }

        }
        /// <summary>
        /// The null-conditional does nothing while objBaseGameTable is unset; VisualizerDetails
        /// creates it before it calls this method.
        /// </summary>
        public void ClearSeatControls()
        {
            try
            {
                // This method and objBaseGamePlayerAll command is intented to clear SeatControl of initial next & previous seat controls
                objBaseGameTable?.NotifyPlayerControl(0, "CLEARDETAILS", new string[] { "CLEARDETAILS" });
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Tells message subscribers to open the filter. The only difference between the two
        /// branches is the string argument, "0" or "2", chosen by VisualizerOpenFromTable.
        /// </summary>
        public void OnOpenVisualizerFilter(object sender, EventArgs e)
        {
            try
            {
                if (!VisualizerOpenFromTable)
                {
                    MessagingCenter.Send(
                                App.Current as App,
                                "OPENVISUALIZERFILTER", // Type of command
                                new string[] { "0" }
                            );
                }
                else
                {
                    MessagingCenter.Send(
                                App.Current as App,
                                "OPENVISUALIZERFILTER", // Type of command
                                new string[] { "2" }
                            );
                }

            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer-OnOpenVisualizerFilter " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// The order matters: view model defaults are loaded, then the shared hand list is cleared,
        /// then the modal page is closed. If LoadDefaults throws, the list is not cleared, the page
        /// stays open, and the error is only traced.
        /// </summary>
        public void OnCloseVisualizer(object sender, EventArgs e)
        {
            try
            {
                objGameTablesViewModel.LoadDefaults();

                // With the shared list empty, next/previous find no entries until it is filled
                // again.
                ModCommon.ObjHandVisualizerList.Clear();
                // Close modal page without animation
                Navigation.PopModalAsync(false);
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer-OnCloseVisualizer " + ex.Message.ToString());
            }
        }

        #endregion 'constructor'

        #region 'visualizer functions'

        /// <summary>
        /// Loads one hand into the page; the next/previous handlers call it again to switch hands.
        /// It is async void, so callers return before the load finishes, and any exception ends it
        /// silently. In that case BindingContext may not be assigned.
        /// </summary>
        public async void VisualizerDetails(HandVisualizerDataList TableData)
        {
            try
            {
                // objTable is assigned first because the table objects below and LoadViewModel are
                // all built from it.
                objTable = TableData;
                SetGameType();
                SetGameTypeToPlayerControl();
                // Three separate BaseGameTable instances are made from the same table id and name,
                // one per notification path, and they are created again on every call.
                objBaseGameTable = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(objTable.TableName));
                objBaseGameTableAllCommandAction = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(objTable.TableName));
                objBaseGamePlayerAllCommandAction = new BaseGameTable(Convert.ToInt32(objTable.tableid), Convert.ToString(objTable.TableName));

                // The view model and its four event subscriptions are created only on the first
                // call. Later calls reuse them, so handlers do not pile up when moving between
                // hands.
                if (objGameTablesViewModel == null)
                {
                    IsExist = false;
                    objGameTablesViewModel = new GameTableVisualizerViewModel(objTable);
                    // Each event is forwarded to an awaited page handler inside an async delegate.
                    objGameTablesViewModel.UpdateGameTable += async delegate (CmdEventArgs obj)
                    {
                        await ObjGameTablesViewModel_UpdateGameTable(obj);
                    };
                    objGameTablesViewModel.UpdateGameTableMove += async delegate (CmdEventArgs obj)
                    {
                        await ObjGameTablesViewModel_UpdateGameTableMove(obj);
                    };
                    objGameTablesViewModel.UpdateGameTableAllCommands += async delegate (CmdEventArgs obj)
                    {
                        await ObjBaseGameTableAllCommandAction_UpdatePlayerControl(obj);
                    };
                    objGameTablesViewModel.UpdateGameTablePlayerCommands += async delegate (CmdEventArgs obj)
                    {
                        await ObjBaseGamePlayerAllCommandAction_UpdatePlayerControl(obj);
                    };
                }
                else
                {
                    IsExist = true;
                }

                objGameTablesViewModel.IsRunning = false;
                SetTableTheme();
                PlayersServerActions();
                // A reused view model still shows the previous hand. So the table is cleared
                // without animation, the seats are cleared, and the new hand is loaded into the
                // same view model. A newly created view model already got objTable in its
                // constructor.
                if (IsExist)
                {
                    objGameTablesViewModel.IsClearTableWithAnimation = false;
                    ClearSeatControls();
                    OnSetClearTableAction();
                    await objGameTablesViewModel.LoadViewModel(objTable);
                }
                objGameTablesViewModel.SetAnimationDuration(false);

                // Tournament tables get an extra notification on seat 0 after the table is set up.
                if (IsTourney)
                {
                    objBaseGameTable?.NotifyPlayerControl(0, "TOURNAMENTSTRINGFORMAT", new string[] { "TOURNAMENTSTRINGFORMAT" });
                }
                // Assigned last, which lets the play image binding resolve against the view model.
                BindingContext = objGameTablesViewModel;
            }
            catch (Exception)
            {
                return;
            }
        }

        //To get Next Hand number
        public void GetNextHandNumber()
        {
            // Moves to the entry one index lower than the current hand. If objTable is not in the
            // list, IndexOf gives -1, which becomes -2 and fails the bounds check.
            try
            {
                var NextItem = false;
                if (ModCommon.ObjHandVisualizerList.Count > 0)
                {
                    var CurIndex = ModCommon.ObjHandVisualizerList.IndexOf(objTable);
                    CurIndex--;
                    // Example: with 3 entries and the current hand at index 0, the new index is
                    // -1, so a toast is shown; at index 2 it loads index 1.
                    if ((CurIndex >= 0) && (ModCommon.ObjHandVisualizerList.Count > CurIndex))
                    {
                        NextItem = true;
                        HandVisualizerDataList HandData = ModCommon.ObjHandVisualizerList[CurIndex];
                        VisualizerDetails(HandData);
                    }
                }
                if (!NextItem)
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgNoHandFound"));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer GetNextHandNumber" + ex.Message);
            }
        }

        //To get previous Hand Number
        public void GetPreviousHandNumber()
        {
            // Moves to the entry one index higher. If objTable is not in the list, -1 becomes 0,
            // so the first entry loads.
            try
            {
                var NextItem = false;
                if (ModCommon.ObjHandVisualizerList.Count > 0)
                {
                    var CurIndex = ModCommon.ObjHandVisualizerList.IndexOf(objTable);
                    CurIndex++;
                    // Example: with 3 entries and the current hand at index 2, the new index is 3,
                    // which is not less than Count, so a toast is shown instead of loading.
                    if ((CurIndex >= 0) && (ModCommon.ObjHandVisualizerList.Count > CurIndex))
                    {
                        NextItem = true;
                        HandVisualizerDataList HandData = ModCommon.ObjHandVisualizerList[CurIndex];
                        VisualizerDetails(HandData);
                    }
                }
                if (!NextItem)
                {
                    CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgNoHandFound"));
                }
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error GameTableHandVisualizer GetNextHandNumber" + ex.Message);
            }
        }

        #endregion 'visualizer functions'

        /// <summary>
        /// The body is empty, so any pan updates routed here have no effect.
        /// </summary>
        private void Gesture_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
        }
    }
}
