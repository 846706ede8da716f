/*
 * Copies the table's game-type, tourney and anonymity flags onto each of ten player seat controls,
 * creates the popup pages the table uses and wires their events, and turns the settings popup's
 * choices into one command sent over the table's socket client. AddPopups must run before the
 * settings handler can fire, since that is where the handler is subscribed and where
 * ObjTableSettingPopup is created. Each method catches any exception and only writes its message
 * and stack trace to ModCommon.TraceLog, so a failure part way through leaves the earlier steps in
 * effect.
 */
using System;
using BriteNo.UtilityClasses;
using BriteNo.ViewModels.GameTables;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTables
{
	public partial class GameTable : ContentPage, IDisposable
	{
		#region SetGameTypeToPlayerControl
		/// <summary>
		/// SetGameTypeToPlayerControl
		/// </summary>
		public void SetGameTypeToPlayerControl()
		{
			// An exception on any seat stops every later assignment, so later seats and later
			// flags keep their previous values; the catch only logs it.
			try
			{
				// Each flag is written to all ten seats in the same order, so a new per-seat flag
				// needs ten matching lines.
				Player1.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player2.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player3.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player4.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player5.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player6.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player7.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player8.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player9.OBJPlayerModel.IsOmaha = IsOmahaTable;
				Player10.OBJPlayerModel.IsOmaha = IsOmahaTable;

				Player1.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player2.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player3.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player4.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player5.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player6.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player7.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player8.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player9.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;
				Player10.OBJPlayerModel.IsOmaha5Card = IsOmahaTable5;

				Player1.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player2.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player3.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player4.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player5.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player6.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player7.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player8.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player9.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;
				Player10.OBJPlayerModel.IsOmaha6Card = IsOmahaTable6;

				Player1.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player2.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player3.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player4.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player5.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player6.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player7.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player8.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player9.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;
				Player10.OBJPlayerModel.IsOmaha7Card = IsOmahaTable7;

				Player1.OBJPlayerModel.IsTourney = IsTourney;
				Player2.OBJPlayerModel.IsTourney = IsTourney;
				Player3.OBJPlayerModel.IsTourney = IsTourney;
				Player4.OBJPlayerModel.IsTourney = IsTourney;
				Player5.OBJPlayerModel.IsTourney = IsTourney;
				Player6.OBJPlayerModel.IsTourney = IsTourney;
				Player7.OBJPlayerModel.IsTourney = IsTourney;
				Player8.OBJPlayerModel.IsTourney = IsTourney;
				Player9.OBJPlayerModel.IsTourney = IsTourney;
				Player10.OBJPlayerModel.IsTourney = IsTourney;

				Player1.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player2.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player3.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player4.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player5.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player6.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player7.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player8.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player9.OBJPlayerModel.IsAnonymousTable = IsAnonymous;
				Player10.OBJPlayerModel.IsAnonymousTable = IsAnonymous;

				// This runs after the IsOmahaTable assignments, so an Omaha tourney forces IsOmaha
				// to true on every seat even if IsOmahaTable is false. When IsOmahaTourney is
				// false, the IsOmahaTable value stays.
				if (IsOmahaTourney)
				{
					Player1.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player2.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player3.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player4.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player5.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player6.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player7.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player8.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player9.OBJPlayerModel.IsOmaha = IsOmahaTourney;
					Player10.OBJPlayerModel.IsOmaha = IsOmahaTourney;
				}
			}
			catch (Exception ex)
			{
				// The failure is logged with the method name and not rethrown, so the caller
				// cannot tell that some seats were not updated.
				ModCommon.TraceLog(string.Format("GameTable - SetGameTypeToPlayerControl() {0} {1}", ex.Message, ex.StackTrace));
			}
		}
		#endregion
		#region Show Popups
		/// <summary>
		/// Each call builds new popup instances and replaces the stored references, and the event
		/// subscriptions are attached to the new objects.
		/// </summary>
		public void AddPopups()
		{
			try
			{
				ObjTableSettingPopup = new GameTableSettingPopup(IsRITTable, IsTourney);
				ObjTableSettingPopup.OnButtonClickEvent += ObjTableSettingPopup_OnButtonClickEvent;
				ObjChatBox = new Chat.ChatBox();
				ObjChatBox.ChatCommand += SendChatToServer;
				ObjPlayerHandHistory = new CocossharpGameTable.POPUPPAGES.PlayerHandHistory();
				ObjShowOwnProfileData = new CocossharpGameTable.POPUPPAGES.ShowOwnProfileData();
				// Each lambda forwards to All_PopupCommand and returns its result, so the profile,
				// fold-check and exit popups share one command handler.
				ObjShowOwnProfileData.PopupCommand += (obj) => { return All_PopupCommand(obj); };
				ObjShowOtherProfileData = new CocossharpGameTable.POPUPPAGES.ShowOtherProfileData();
				ObjShowOtherProfileData.PopupCommand += (obj) => { return All_PopupCommand(obj); };
				ObjFoldCheckPopup = new SubViews.FoldCheckPopup();
				ObjFoldCheckPopup.PopupCommand += (obj) => { return All_PopupCommand(obj); };
				// Only one of ObjTourneyInfo or ObjgameTableInfoPopup is created on a call, chosen
				// by IsTourney, and the other keeps whatever value it already had.
				if (IsTourney)
				{
					ObjTourneyInfo = new CocossharpGameTable.POPUPPAGES.TourneyInfo();
				}
				else
				{
					ObjgameTableInfoPopup = new CocossharpGameTable.POPUPPAGES.GameTableInfoPopup();
				}
				ObjplayerRealtimeResult = new CocossharpGameTable.POPUPPAGES.PlayerRealtimeResult();
				ObjrunningTourneyInfo = new GlobalTournaments.RunningTourneyInfo();
				ObjTableExitPopup = new CocossharpGameTable.POPUPPAGES.TableExitPopup();
				ObjTableExitPopup.PopupCommand += (obj) => { return All_PopupCommand(obj); };
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog(string.Format("GameTable - AddPopups() {0} {1}", ex.Message, ex.StackTrace));
			}
		}
		/// <summary>
		/// ActionType and ActionValue are not read, so every button click resends the full settings
		/// message.
		/// </summary>
		private void ObjTableSettingPopup_OnButtonClickEvent(string ActionType, double ActionValue)
		{
			try
			{
				string strActionTag = string.Empty;
				// The message has one line per setting, with tab-separated fields. With straddle
				// off, auto post blind off and auto reload off it reads
				// "STRADDLE\tfalse\nAUTOMUCK\t<email>\t<AUTOMUCK>\nAUTOPOSTBLINDOFF\t<email>\nRELOADCHKFALSE\n".
				// The straddle value comes from slideUp, not from the popup.
				strActionTag = string.Format("STRADDLE\t{0}\n", slideUp.IsStraddle ? "true" : "false");
				strActionTag += string.Format("AUTOMUCK\t{0}\t{1}\n", App.objMainUserViewModel.UserEmail, ObjTableSettingPopup.AUTOMUCK);
				if (ObjTableSettingPopup.IsAutopPostBlind)
					strActionTag += string.Format("AUTOPOSTBLINDON\t{0}\n", App.objMainUserViewModel.UserEmail);
				else
					strActionTag += string.Format("AUTOPOSTBLINDOFF\t{0}\n", App.objMainUserViewModel.UserEmail);
				if (ObjTableSettingPopup.IsAutoReloadCredit)
					strActionTag += string.Format("RELOADCHK\n");
				else
					strActionTag += string.Format("RELOADCHKFALSE\n");
				// If SendCommand is null, the message is dropped without being logged, but the
				// sound setting below is still applied.
				if (objGameTablesViewModel.objAsyncSocketClient.SendCommand != null)
					objGameTablesViewModel.objAsyncSocketClient.SendCommand.Execute(strActionTag);
				// The vibration choice is applied locally to the action buttons and is not part of
				// the message sent to the server.
				PlayerActionButton.SetSoundSettings(ObjTableSettingPopup.IsVibrationOnturn);
			}
			catch (Exception ex)
			{
				ModCommon.TraceLog(string.Format("GameTable - ObjTableSettingPopup_OnButtonClickEvent {0} {1}", ex.Message, ex.StackTrace));
			}
		}
		#endregion
	}
}
