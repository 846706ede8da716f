/*
 * Handles what a game table page does at the end of play: it animates emojis that players send
 * each other, sends a seated player's straddle or tournament rebuy, add-on and deal choices to the
 * server, and closes the table after a tournament ends. When the current user has won, it first
 * shows a winner card, captures it as an image and offers it for sharing. The teardown path
 * unhooks the view model, the messaging subscription and each popup, then calls Dispose, which
 * frees the handle only once by way of the disposed flag. The view model, slideUp, the emoji
 * movers and the popups are page state that other parts of GameTable also reach.
 */
namespace BriteNo.Views.GameTables
{
	using System;
	using BriteNo.Droid;
	using System.Timers;
	using Xamarin.Forms;

	using BriteNo.ViewModels;
	using Xamarin.Essentials;
	using System.Threading.Tasks;
	using System.IO;
	using TouchEffect;
	using BriteNo.UtilityClasses;
	using BriteNo.Views.GameTables.SubViews;
	using BriteNo.Views.CocossharpGameTable.POPUPPAGES;
	using Rg.Plugins.Popup.Pages;
	using BriteNo.Models;

	public partial class GameTable : ContentPage, IDisposable
	{
		#region OTHER

		/// <summary>
		/// Plays the other player emoji.
		/// </summary>
		/// <returns>The other player emoji.</returns>
		/// <param name="cmdArray">Cmd array.</param>
		public Task PlayOtherPlayerEmoji(string[] cmdArray)
		{
			try { 
				// The command fields are read by position: index 4 is the sender's seat, index 2
				// the receiving seat and index 3 the emoji key. A short array or a failed
				// conversion throws, and the empty catch below swallows it, so nothing plays.
				var SenderLocation = this.GetPlayerLocation(Convert.ToInt32(cmdArray[4]));

				var objPlayersLocation = this.GetPlayerLocation(Convert.ToInt32(cmdArray[2]));

				// The sender's seat picks which of the ten movers flies. Each mover has its own
				// view model source and its own animation names, so emojis from different seats
				// can be in flight at once. A seat outside "1" to "10" matches no case and does
				// nothing.
				switch(cmdArray[4].ToString().Trim())
				{
					case "1":

						// Setting the view model source is what makes the mover show the chosen
						// sprite. It is cleared again in the delayed callback below.
						this.objGameTablesViewModel.EmojiMoverSrc1 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						// The scale runs from 0 to 1, so the emoji grows in at the sender's spot
						// as the move starts.
						this.EmojiMover1.Animate("EMOJIMOVERANIM1", new Animation(v => this.EmojiMover1.Scale = v, 0, 1));


						// X and Y run as two separate animations from the mover's current
						// translation to the receiver's location. Each lasts 1000 ms with a 16 ms
						// frame rate and SpringIn easing, so both land together.
						this.EmojiMover1.Animate("EMOJIMOVERTRANLATERX1", new Animation(v => this.EmojiMover1.TranslationX = v, this.EmojiMover1.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover1.Animate("EMOJIMOVERTRANLATERY1", new Animation(v => this.EmojiMover1.TranslationY = v, this.EmojiMover1.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						// The 1200 ms wait outlasts the 1000 ms flight. The reset then runs on the
						// main thread, because the continuation runs off it and view properties
						// must be set on the UI thread. The mover goes back to the sender's seat
						// and its source is cleared, which hides it and readies it for the next
						// emoji from that seat.
						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover1.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover1.TranslationY = Convert.ToInt32(SenderLocation.Y);

								this.objGameTablesViewModel.EmojiMoverSrc1 = null;
							});
						});

						break;

					case "2":
						
						this.objGameTablesViewModel.EmojiMoverSrc2 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover2.Animate("EMOJIMOVERANIM2", new Animation(v => this.EmojiMover2.Scale = v, 0, 1));

						this.EmojiMover2.Animate("EMOJIMOVERTRANLATERX2", new Animation(v => this.EmojiMover2.TranslationX = v, this.EmojiMover2.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover2.Animate("EMOJIMOVERTRANLATERY2", new Animation(v => this.EmojiMover2.TranslationY = v, this.EmojiMover2.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover2.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover2.TranslationY = Convert.ToInt32(SenderLocation.Y);

								this.objGameTablesViewModel.EmojiMoverSrc2 = null;
							});
						});

						break;

					case "3":

						this.objGameTablesViewModel.EmojiMoverSrc3 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover3.Animate("EMOJIMOVERANIM3", new Animation(v => this.EmojiMover3.Scale = v, 0, 1));

						this.EmojiMover3.Animate("EMOJIMOVERTRANLATERX3", new Animation(v => this.EmojiMover3.TranslationX = v, this.EmojiMover3.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover3.Animate("EMOJIMOVERTRANLATERY3", new Animation(v => this.EmojiMover3.TranslationY = v, this.EmojiMover3.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover3.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover3.TranslationY = Convert.ToInt32(SenderLocation.Y);

								this.objGameTablesViewModel.EmojiMoverSrc3 = null;
							});
						});

						break;

					case "4":

						this.objGameTablesViewModel.EmojiMoverSrc4 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover4.Animate("EMOJIMOVERANIM4", new Animation(v => this.EmojiMover4.Scale = v, 0, 1));

						this.EmojiMover4.Animate("EMOJIMOVERTRANLATERX4", new Animation(v => this.EmojiMover4.TranslationX = v, this.EmojiMover4.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover4.Animate("EMOJIMOVERTRANLATERY4", new Animation(v => this.EmojiMover4.TranslationY = v, this.EmojiMover4.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover4.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover4.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc4 = null;
							});
						});

						break;

					case "5":

						this.objGameTablesViewModel.EmojiMoverSrc5 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover5.Animate("EMOJIMOVERANIM5", new Animation(v => this.EmojiMover5.Scale = v, 0, 1));

						this.EmojiMover5.Animate("EMOJIMOVERTRANLATERX5", new Animation(v => this.EmojiMover5.TranslationX = v, this.EmojiMover5.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover5.Animate("EMOJIMOVERTRANLATERY5", new Animation(v => this.EmojiMover5.TranslationY = v, this.EmojiMover5.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover5.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover5.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc5 = null;
							});
						});

						break;

					case "6":

						this.objGameTablesViewModel.EmojiMoverSrc6 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover6.Animate("EMOJIMOVERANIM6", new Animation(v => this.EmojiMover6.Scale = v, 0, 1));

						this.EmojiMover6.Animate("EMOJIMOVERTRANLATERX6", new Animation(v => this.EmojiMover6.TranslationX = v, this.EmojiMover6.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover6.Animate("EMOJIMOVERTRANLATERY6", new Animation(v => this.EmojiMover6.TranslationY = v, this.EmojiMover6.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover6.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover6.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc6 = null;
							});
						});

						break;

					case "7":

						this.objGameTablesViewModel.EmojiMoverSrc7 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover7.Animate("EMOJIMOVERANIM7", new Animation(v => this.EmojiMover7.Scale = v, 0, 1));

						this.EmojiMover7.Animate("EMOJIMOVERTRANLATERX7", new Animation(v => this.EmojiMover7.TranslationX = v, this.EmojiMover7.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover7.Animate("EMOJIMOVERTRANLATERY7", new Animation(v => this.EmojiMover7.TranslationY = v, this.EmojiMover7.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover7.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover7.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc7 = null;
							});

						});

						break;

					case "8":

						this.objGameTablesViewModel.EmojiMoverSrc8 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover8.Animate("EMOJIMOVERANIM8", new Animation(v => this.EmojiMover8.Scale = v, 0, 1));

						this.EmojiMover8.Animate("EMOJIMOVERTRANLATERX8", new Animation(v => this.EmojiMover8.TranslationX = v, this.EmojiMover8.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover8.Animate("EMOJIMOVERTRANLATERY8", new Animation(v => this.EmojiMover8.TranslationY = v, this.EmojiMover8.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover8.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover8.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc8 = null;
							});
						});

						break;

					case "9":

						this.objGameTablesViewModel.EmojiMoverSrc9 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover9.Animate("EMOJIMOVERANIM9", new Animation(v => this.EmojiMover9.Scale = v, 0, 1));

						this.EmojiMover9.Animate("EMOJIMOVERTRANLATERX9", new Animation(v => this.EmojiMover9.TranslationX = v, this.EmojiMover9.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover9.Animate("EMOJIMOVERTRANLATERY9", new Animation(v => this.EmojiMover9.TranslationY = v, this.EmojiMover9.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover9.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover9.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc9 = null;
							});
						});

						break;

					case "10":

						this.objGameTablesViewModel.EmojiMoverSrc10 = AnimationCLS.objEmojiSpriteBtn[cmdArray[3]];
						this.EmojiMover10.Animate("EMOJIMOVERANIM10", new Animation(v => this.EmojiMover10.Scale = v, 0, 1));

						this.EmojiMover10.Animate("EMOJIMOVERTRANLATERX10", new Animation(v => this.EmojiMover10.TranslationX = v, this.EmojiMover10.TranslationX, objPlayersLocation.X), 16, 1000, Easing.SpringIn);
						this.EmojiMover10.Animate("EMOJIMOVERTRANLATERY10", new Animation(v => this.EmojiMover10.TranslationY = v, this.EmojiMover10.TranslationY, objPlayersLocation.Y), 16, 1000, Easing.SpringIn);

						Task.Delay(1200).ContinueWith(a => {
							Device.BeginInvokeOnMainThread(() =>
							{

								this.EmojiMover10.TranslationX = Convert.ToInt32(SenderLocation.X);
								this.EmojiMover10.TranslationY = Convert.ToInt32(SenderLocation.Y);
								this.objGameTablesViewModel.EmojiMoverSrc10 = null;
							});
						});

						break;
				}
				

					
			}
			catch (Exception ex) { }

			// The result is always an already-completed task. Callers that await it resume at once
			// while the animations and the delayed reset are still running.
			return Task.CompletedTask;

		}





		#endregion

		#region PUBLIC METHODS




		/// <summary>
		/// Sends the settings panel's choices to the server through the view model's socket client.
		/// It does this only when slideUp exists, the user holds a seat (MySeatNo above 0) and the
		/// panel is visible. Errors are logged, not thrown.
		/// </summary>
		public void SendTourenySettingsCommand()
		{
			try
			{
				if (slideUp != null && this.objGameTablesViewModel.MySeatNo > 0 && slideUp.IsVisible)
				{

					if (!IsTourney)
					{
						// At a non-tournament table the only setting sent is the straddle flag, as
						// the text "true" or "false".
						if (this.objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
							this.objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(string.Format("STRADDLE\t{0}\n", slideUp.IsStraddle == true ? "true" : "false"));
					}
					else
					{

						// Tournament settings are gathered into one string of newline-terminated,
						// tab-separated commands, so a single Execute call sends them all.
						string tempcommand = "";

						// Two-level rebuy wins over one-level rebuy. When both flags are set, only
						// the level-2 RELOADCHK is sent.
						if (this.slideUp.IsRebuy2)
						{
							//send 2 level rebuy command
							tempcommand += string.Format("RELOADCHK\t{0}\t{1}\t2\n", App.objMainUserViewModel.UserEmail, this.objGameTablesViewModel.tableid);
						}
						else if (this.slideUp.IsRebuy1)
						{
							//send 1 level rebuy command
							tempcommand += string.Format("RELOADCHK\t{0}\t{1}\t1\n", App.objMainUserViewModel.UserEmail, this.objGameTablesViewModel.tableid);
						}
						// RELOADCHKFALSE goes out only when rebuy is offered and neither level is
						// chosen. If rebuy is not enabled, nothing is sent about it.
						if(!this.slideUp.IsRebuy2 && !this.slideUp.IsRebuy1 && this.slideUp.IsRebuyEnable)
						{
							//both false
							tempcommand += string.Format("RELOADCHKFALSE\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, this.objGameTablesViewModel.tableid);
						}

						if (this.slideUp.IsAddOnEnable)
						{
							if (this.slideUp.IsAutoAddOn)
							{
								/*Send auto chip add on true command*/
								tempcommand += string.Format("CHKADDON\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, this.objGameTablesViewModel.tableid);
							}
							else
							{
								/*Send auto chip add on false command*/
								tempcommand += string.Format("CHKADDOFF\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, this.objGameTablesViewModel.tableid);
							}
						}

						if (this.slideUp.IsDealEnable)
						{
							// ICM is sent only when the deal option is offered and
							// DealPropertyChanged is set, so an unchanged deal choice sends
							// nothing.
							if(this.slideUp.DealPropertyChanged)
							{
								if (this.slideUp.IsReadyToDeal)
								{
									tempcommand += string.Format("ICM\ttrue\n");

								}
								else
								{
									tempcommand += string.Format("ICM\tfalse\n");
								}
							}

							
						}

						// For example, with IsRebuy1 set, add-on enabled with auto add-on off and
						// deal disabled, the string becomes
						// "RELOADCHK\t{email}\t{tableid}\t1\nCHKADDOFF\t{email}\t{tableid}\n". If
						// no option applies, the string stays empty and nothing is sent.
						if (tempcommand != "" && this.objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
						{
							this.objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(tempcommand);
						}

					}
				}
			}
			catch(Exception ex)
			{
				ModCommon.TraceLog("Error GameTable - SendTourenySettingsCommand" + ex.Message + ex.StackTrace);
			}
		}

		public async Task CloseTableAfterTourneyFinishAsync()
		{
			try
			{
				// The table stays open for 10 seconds after the tournament ends; the share and the
				// exit then run on the main thread, and this await ends before the table closes.
				await Task.Delay(10000);
				Device.BeginInvokeOnMainThread(async () =>
				{
					try
					{
						// The winner is found by matching the trimmed winner name against the
						// user's email, and the match is case-sensitive. If TourenyWinnerName is
						// null, this throws into the inner catch. The table still exits, because
						// OnExitTable sits outside that try.
						if (this.objGameTablesViewModel.TourenyWinnerName.Trim() == App.objMainUserViewModel.UserEmail)
						{
							// The share method is async void and returns at its first await, so it
							// cannot be awaited. The 5-second wait here matches its own first
							// delay, so its later file copy and share run after OnExitTable has
							// been called.
							TourneyWinnerShareScreenShot();
							await Task.Delay(5000);
						}

					}
					catch (Exception ex)
					{
						ModCommon.TraceLog("Error GameTable - CloseTableAfterTourneyFinish[INNER]" + ex.Message + ex.StackTrace);
					}

					// The exit is passed true and runs for winners and non-winners alike, once the
					// optional share step has started.
					this.OnExitTable(true);

				});
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog("Error GameTable - CloseTableAfterTourneyFinish" + ex.Message + ex.StackTrace);

			}
		}
		

		/// <summary>
		/// Plays the tourney winner animation.
		/// </summary>
		public Task PlayTourneyWinnerAnimation(bool IsShow)
		{
			return Task.CompletedTask;
		}



		/// <summary>
		/// Shows a winner card in PublisherPopup, captures PublisherCanvasView as an image file,
		/// copies it to external storage and opens the share sheet with it. Being async void, it
		/// must handle its own errors: the inner catches log copy and share failures, and the outer
		/// one logs popup or capture failures.
		/// </summary>
		public async void TourneyWinnerShareScreenShot()
		{
			try
			{


                // The ticket price is turned into a label, so a price of 50 reads "50 Tournament".
                string tourneyTickets = string.Format("{0} Tournament", objGameTablesViewModel.TourenyTicketPrice);

                string Profile = App.objMainUserViewModel.PlayerProfilePic;

                PublisherPopup.AssignProperties("", objGameTablesViewModel.TourenyWinAmt, objGameTablesViewModel.TourenyName, tourneyTickets, App.objMainUserViewModel.UserName, Profile);
				ShowPopupPage(PublisherPopup, true);
				

				// The 5-second wait gives the popup time to lay out and draw before the canvas is
				// captured. Capturing earlier could grab an empty or half-drawn view.
				await Task.Delay(5000);
				var view = PublisherCanvasView;
				var screenShot = Xamarin.Forms.DependencyService.Get<IScreenShotManager>().CaptureAsFile(view);
			
				
				// The popup is hidden right after capture. The saved image does not depend on it
				// staying on screen.
				PublisherPopup.IsVisible = false;
				
				try
				{
					await Task.Delay(1000);
					// The file name embeds DateTime.Now in digits only, so each win gets a distinct
					// name whatever the device locale (a locale's date separator '/' is no file name).
					string targetPath = Path.Combine(
				   DroidDependencyService.ExternalLocation,
				   $"TourneyWinner{DateTime.Now:yyyyMMddHHmmss}.png"
				   );

					// The captured file is opened for reading and copied into the target path.
					// Both streams are closed by the using blocks before the path is logged and
					// shared.
					using (Stream inputStream = await screenShot.OpenReadAsync())
					using (Stream outputStream = File.OpenWrite(targetPath))
					{
						await inputStream.CopyToAsync(outputStream);
					}

					ModCommon.LogEvents("Screenshot saved to: " + targetPath, "I");

					// The modal page is pushed before the share sheet opens, so the share opens on
					// top of it; on the app's navigation, as the table has closed by now.
					await Application.Current.MainPage.Navigation.PushModalAsync(new Views.Cashgames.OpponentsProfile());
					Plugin.Share.CrossShare.Current.ShareLocalFile(targetPath);
					
				}
				catch (OperationCanceledException oce)
				{
					System.Diagnostics.Debug.WriteLine(oce.Message);
					// A cancelled read, copy or push is logged as Step1, and any other failure in
					// this block as Step2. Neither one skips the outer method's normal end.
					ModCommon.TraceLog("Error GameTable - TourneyWinnerShareScreenShot Step1" + oce.Message);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(ex.Message);
					ModCommon.TraceLog("Error GameTable - TourneyWinnerShareScreenShot Step2" + ex.Message);
				}
				
			}
			catch(Exception ex)
			{
				ModCommon.TraceLog("Error GameTable - TourneyWinnerShareScreenShot" + ex.Message + ex.StackTrace);

			}
		}

		#endregion

		#region MEMORY RELEASE

		/// <summary>
		/// Tears the page down. It sets the release flag, ends the view model's and the messaging
		/// subscriptions, then detaches, disposes and nulls each popup that exists, and finally
		/// calls Dispose. If any step throws, the error is logged and the rest, Dispose included,
		/// is skipped.
		/// </summary>
		public void ReleaseGameTableMemory()
		{
			try
			{

		
				// The flag is set before anything is released, so other code that checks
				// IsReleaseMemory can see that teardown has begun.
				this.IsReleaseMemory = true;



				// The table subscription and the "SetPlayerNoteColor" message are dropped first,
				// so no incoming update reaches a page whose popups are being disposed.
				this.objGameTablesViewModel.UnsubscribeTable();
				MessagingCenter.Unsubscribe<App, string[]>(this, "SetPlayerNoteColor");

				if (this.SwipeUpGeasture != null)
				{
					this.SwipeUpGeasture.Swiped -= SwipeGestureRecognizer_Swiped;
					this.SwipeUpGeasture = null;
				}

				// Each popup follows the same order: detach the page's handler, dispose it, then
				// null the field. Because of the null check, a second call skips popups that are
				// already released.
				if (ObjTableSettingPopup != null)
				{
					ObjTableSettingPopup.OnButtonClickEvent -= ObjTableSettingPopup_OnButtonClickEvent;
					ObjTableSettingPopup.Dispose();
					ObjTableSettingPopup = null;
				}

				if (ObjChatBox != null)
				{
					ObjChatBox.ChatCommand -= SendChatToServer;
					ObjChatBox.Dispose();
					ObjChatBox = null;
				}

				if (ObjPlayerHandHistory != null)
				{
					ObjPlayerHandHistory.Dispose();
					ObjPlayerHandHistory = null;
				}

				if (ObjShowOwnProfileData != null)
				{
					ObjShowOwnProfileData.PopupCommand -= obj => All_PopupCommand(obj);
					ObjShowOwnProfileData.Dispose();
					ObjShowOwnProfileData = null;
				}

				if (ObjShowOtherProfileData != null)
				{
					ObjShowOtherProfileData.PopupCommand -= obj => All_PopupCommand(obj);
					ObjShowOtherProfileData.Dispose();
					ObjShowOtherProfileData = null;
				}

				if (ObjTourneyInfo != null)
				{
					ObjTourneyInfo.Dispose();
					ObjTourneyInfo = null;
				}

				if (ObjgameTableInfoPopup != null) { ObjgameTableInfoPopup.Dispose(); ObjgameTableInfoPopup = null; }


				if (ObjplayerRealtimeResult != null)
				{
					ObjplayerRealtimeResult.Dispose();
					ObjplayerRealtimeResult = null;
				}

				if (ObjrunningTourneyInfo != null)
				{
					ObjrunningTourneyInfo.Dispose();
					ObjrunningTourneyInfo = null;
				}


				if (ObjTableExitPopup != null)
				{
					ObjTableExitPopup.PopupCommand -= obj => All_PopupCommand(obj);
					ObjTableExitPopup.Dispose();
			        ObjTableExitPopup = null;
				}

				if (ObjTableCreditForm != null)
                {
					ObjTableCreditForm.PopupCommand -= obj => All_PopupCommand(obj);
					ObjTableCreditForm.Dispose();
					ObjTableCreditForm = null;

				}

                if (ObjFoldCheckPopup != null)
                {
                    ObjFoldCheckPopup.PopupCommand -= obj => All_PopupCommand(obj);
                    ObjFoldCheckPopup.Dispose();
                    ObjFoldCheckPopup = null;

                }
               


                // Dispose comes last, after all popups have been released.
                Dispose();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("GameTable ReleaseGameTableMemory" + ex.Message);
			}
		}



		#endregion

		~GameTable()
		{
			Dispose();
		}
		public void Dispose()
		{
			Dispose(true);
			// SuppressFinalize keeps the finalizer from running again for a page that has already
			// been disposed.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing)
				{
					// The handle is disposed only on the disposing path. The disposed flag set
					// below makes any later call a no-op, so the handle is never disposed twice.
					handle.Dispose();

				}

				disposed = true;
			}
		}

    }
}
