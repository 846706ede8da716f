/*
 * Builds, for one of ten seats, the Xamarin.Forms animation that flies a dealt card from the
 * table's deck image to that seat and then reveals the card in the seat's view.
 * GetAnimationObjectNew picks the DealCardsN image and PlayerN view by seat number and records the
 * seat position on the view. It returns a composed Animation without starting it, so the caller
 * sets when and how long it runs. The flight starts from the image's translation as read at build
 * time, and the reveal step snaps the image back to the origin and hides it for the next card.
 * Unknown seats and errors yield null.
 */
using Newtonsoft.Json;
using BriteNo.Models;
using BriteNo.UtilityClasses;
using BriteNo.Views.Profile;
using System;
using System.Diagnostics;
using System.Net.Http;
using TouchEffect;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.GameTables
{
	public partial class GameTable : ContentPage, IDisposable
	{
		/// <summary>
		/// Returns an Animation that the caller must commit. It is null when PlayerId is outside 1
		/// to 10 or when building throws, so callers need a null check. cardPos is used in the
		/// animation handle names and passed to ShowPlayerCard; CardNo is only passed to
		/// ShowPlayerCard.
		/// </summary>
		public Animation GetAnimationObjectNew(int delayCount, int PlayerId, int cardPos, int CardNo)
		{
			try
			{
				// Each case from 1 to 10 repeats the same steps with its own DealCardsN image and
				// PlayerN view. A change to timing, easing or reset must be made in all ten cases,
				// or seats will deal differently.
				switch (PlayerId)
				{
					case 1:
						// When the local user sits in this seat, the chained assignment first sets
						// PlayerSeatPosition to 1 and then copies that value into the player
						// model's MySeatNo. Other seats only get PlayerSeatPosition.
						if (objGameTablesViewModel.MySeatNo == 1) {
							Player1.OBJPlayerModel.MySeatNo = Player1.PlayerSeatPosition = 1;
						} else {
							Player1.PlayerSeatPosition = 1;
						}
						// Child animations are placed on the parent's 0-to-1 timeline. With a 1000
						// ms commit, the fade-in covers the first 10 ms, the flight the remaining
						// 990 ms, and the reveal starts at 900 ms.
						var ass1 = new Animation();
						// The callback ignores its value and sets Opacity to 1 on any frame in the
						// first hundredth, so the deck image is visible before it moves.
						ass1.Add(0, 0.01, new Animation(v => DealCards1.Opacity = 1, 0, 1));
						// Spins the card half a turn counterclockwise at constant speed during the
						// flight.
						ass1.Add(0.01, 1, new Animation(v => DealCards1.Rotation = v, 0, -180, Easing.Linear));
						// The start values are read here, when the animation is built, not when it
						// runs. If the previous card reset the image to 0, the flight goes from
						// the deck origin to the seat's translation, for example from (0, 0) to a
						// seat at (-120, 240). SinOut makes the card slow down as it lands.
						ass1.Add(0.01, 1, new Animation(v => DealCards1.TranslationX = v, DealCards1.TranslationX, Player1.TranslationX, Easing.SinOut));
						ass1.Add(0.01, 1, new Animation(v => DealCards1.TranslationY = v, DealCards1.TranslationY, Player1.TranslationY, Easing.SinOut));
						// This concurrent child is driven by the parent's progress from 0.9 to 1,
						// so the reveal overlaps the last tenth of the flight; its value argument
						// is unused. Because an async lambda is passed as a plain action, the
						// animation does not wait for ShowPlayerCard to finish.
						ass1.WithConcurrent(async (obj) =>
						{
							// Each Animate call lasts 1 ms and sets a constant, so it hides the
							// image at once. The handle names combine the seat and cardPos.
							// Starting an animation under a name already running on this image,
							// such as a second deal for the same card position, aborts the earlier
							// one instead of running both.
							DealCards1.Animate("DEALOPACITY1" + cardPos.ToString(), new Animation(vo => DealCards1.Opacity = 0, 0, 1), 1, 1,null, null, null);
							// Resetting TranslationX and TranslationY to 0 lets the next card
							// built for this seat start its flight from the deck origin again.
							DealCards1.Animate("DEAL1X" + cardPos.ToString(), new Animation(v1 => DealCards1.TranslationX = 0, 0, 1),1,1, null, null, null);
							DealCards1.Animate("DEAL1Y" + cardPos.ToString(), new Animation(v1 => DealCards1.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							// Reveals the card in the seat's view. An exception thrown here arises
							// inside the async lambda after this method has returned, so the catch
							// below does not log it.
							await Player1.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						// The animation is returned uncommitted; nothing moves until the caller
						// runs it on a view.
						return ass1;
					// Seat 2 repeats seat 1 with DealCards2 and Player2. Its handle names differ
					// only in the seat digit, for example "DEAL2X3" for cardPos 3.
					case 2:
						if (objGameTablesViewModel.MySeatNo == 2) {
							Player2.OBJPlayerModel.MySeatNo = Player2.PlayerSeatPosition = 2;
						} else {
							Player2.PlayerSeatPosition = 2;
						}
						var ass2 = new Animation();
						ass2.Add(0, 0.01, new Animation(v => DealCards2.Opacity = 1, 0, 1));
						ass2.Add(0.01, 1, new Animation(v => DealCards2.Rotation = v, 0, -180, Easing.Linear));
						ass2.Add(0.01, 1, new Animation(v => DealCards2.TranslationX = v, DealCards2.TranslationX, Player2.TranslationX, Easing.SinOut));
						ass2.Add(0.01, 1, new Animation(v => DealCards2.TranslationY = v, DealCards2.TranslationY, Player2.TranslationY, Easing.SinOut));
						ass2.WithConcurrent(async (obj) =>
						{
							DealCards2.Animate("DEALOPACITY2" + cardPos.ToString(), new Animation(vo => DealCards2.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards2.Animate("DEAL2X" + cardPos.ToString(), new Animation(v1 => DealCards2.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards2.Animate("DEAL2Y" + cardPos.ToString(), new Animation(v1 => DealCards2.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player2.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass2;
					case 3:
						if (objGameTablesViewModel.MySeatNo == 3) {
							Player3.OBJPlayerModel.MySeatNo = Player3.PlayerSeatPosition = 3;
						} else {
							Player3.PlayerSeatPosition = 3;
						}
						var ass3 = new Animation();
						ass3.Add(0, 0.01, new Animation(v => DealCards3.Opacity = 1, 0, 1));
						ass3.Add(0.01, 1, new Animation(v => DealCards3.Rotation = v, 0, -180, Easing.Linear));
						ass3.Add(0.01, 1, new Animation(v => DealCards3.TranslationX = v, DealCards3.TranslationX, Player3.TranslationX, Easing.SinOut));
						ass3.Add(0.01, 1, new Animation(v => DealCards3.TranslationY = v, DealCards3.TranslationY, Player3.TranslationY, Easing.SinOut));
						ass3.WithConcurrent(async (obj) =>
						{
							DealCards3.Animate("DEALOPACITY3" + cardPos.ToString(), new Animation(vo => DealCards3.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards3.Animate("DEAL3X" + cardPos.ToString(), new Animation(v1 => DealCards3.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards3.Animate("DEAL3Y" + cardPos.ToString(), new Animation(v1 => DealCards3.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player3.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass3;
					case 4:
						if (objGameTablesViewModel.MySeatNo == 4) {
							Player4.OBJPlayerModel.MySeatNo = Player4.PlayerSeatPosition = 4;
						} else {
							Player4.PlayerSeatPosition = 4;
						}
						var ass4 = new Animation();
						ass4.Add(0, 0.01, new Animation(v => DealCards4.Opacity = 1, 0, 1));
						ass4.Add(0.01, 1, new Animation(v => DealCards4.Rotation = v, 0, -180, Easing.Linear));
						ass4.Add(0.01, 1, new Animation(v => DealCards4.TranslationX = v, DealCards4.TranslationX, Player4.TranslationX, Easing.SinOut));
						ass4.Add(0.01, 1, new Animation(v => DealCards4.TranslationY = v, DealCards4.TranslationY, Player4.TranslationY, Easing.SinOut));
						ass4.WithConcurrent(async (obj) =>
						{
							DealCards4.Animate("DEALOPACITY4" + cardPos.ToString(), new Animation(vo => DealCards4.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards4.Animate("DEAL4X" + cardPos.ToString(), new Animation(v1 => DealCards4.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards4.Animate("DEAL4Y" + cardPos.ToString(), new Animation(v1 => DealCards4.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player4.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass4;
					case 5:
						if (objGameTablesViewModel.MySeatNo == 5) {
							Player5.OBJPlayerModel.MySeatNo = Player5.PlayerSeatPosition = 5;
						} else {
							Player5.PlayerSeatPosition = 5;
						}
						var ass5 = new Animation();
						ass5.Add(0, 0.01, new Animation(v => DealCards5.Opacity = 1, 0, 1));
						ass5.Add(0.01, 1, new Animation(v => DealCards5.Rotation = v, 0, -180, Easing.Linear));
						ass5.Add(0.01, 1, new Animation(v => DealCards5.TranslationX = v, DealCards5.TranslationX, Player5.TranslationX, Easing.SinOut));
						ass5.Add(0.01, 1, new Animation(v => DealCards5.TranslationY = v, DealCards5.TranslationY, Player5.TranslationY, Easing.SinOut));
						ass5.WithConcurrent(async (obj) =>
						{
							DealCards5.Animate("DEALOPACITY5" + cardPos.ToString(), new Animation(vo => DealCards5.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards5.Animate("DEAL5X" + cardPos.ToString(), new Animation(v1 => DealCards5.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards5.Animate("DEAL5Y" + cardPos.ToString(), new Animation(v1 => DealCards5.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player5.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass5;
					case 6:
						if (objGameTablesViewModel.MySeatNo == 6) {
							Player6.OBJPlayerModel.MySeatNo = Player6.PlayerSeatPosition = 6;
						} else {
							Player6.PlayerSeatPosition = 6;
						}
						var ass6 = new Animation();
						ass6.Add(0, 0.01, new Animation(v => DealCards6.Opacity = 1, 0, 1));
						ass6.Add(0.01, 1, new Animation(v => DealCards6.Rotation = v, 0, -180, Easing.Linear));
						ass6.Add(0.01, 1, new Animation(v => DealCards6.TranslationX = v, DealCards6.TranslationX, Player6.TranslationX, Easing.SinOut));
						ass6.Add(0.01, 1, new Animation(v => DealCards6.TranslationY = v, DealCards6.TranslationY, Player6.TranslationY, Easing.SinOut));
						ass6.WithConcurrent(async (obj) =>
						{
							DealCards6.Animate("DEALOPACITY6" + cardPos.ToString(), new Animation(vo => DealCards6.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards6.Animate("DEAL6X" + cardPos.ToString(), new Animation(v1 => DealCards6.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards6.Animate("DEAL6Y" + cardPos.ToString(), new Animation(v1 => DealCards6.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player6.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass6;
					case 7:
						if (objGameTablesViewModel.MySeatNo == 7) {
							Player7.OBJPlayerModel.MySeatNo = Player7.PlayerSeatPosition = 7;
						} else {
							Player7.PlayerSeatPosition = 7;
						}
						var ass7 = new Animation();
						ass7.Add(0, 0.01, new Animation(v => DealCards7.Opacity = 1, 0, 1));
						ass7.Add(0.01, 1, new Animation(v => DealCards7.Rotation = v, 0, -180, Easing.Linear));
						ass7.Add(0.01, 1, new Animation(v => DealCards7.TranslationX = v, DealCards7.TranslationX, Player7.TranslationX, Easing.SinOut));
						ass7.Add(0.01, 1, new Animation(v => DealCards7.TranslationY = v, DealCards7.TranslationY, Player7.TranslationY, Easing.SinOut));
						ass7.WithConcurrent(async (obj) =>
						{
							DealCards7.Animate("DEALOPACITY7" + cardPos.ToString(), new Animation(vo => DealCards7.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards7.Animate("DEAL7X" + cardPos.ToString(), new Animation(v1 => DealCards7.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards7.Animate("DEAL7Y" + cardPos.ToString(), new Animation(v1 => DealCards7.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player7.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass7;
					case 8:
						if (objGameTablesViewModel.MySeatNo == 8) {
							Player8.OBJPlayerModel.MySeatNo = Player8.PlayerSeatPosition = 8;
						} else {
							Player8.PlayerSeatPosition = 8;
						}
						var ass8 = new Animation();
						ass8.Add(0, 0.01, new Animation(v => DealCards8.Opacity = 1, 0, 1));
						ass8.Add(0.01, 1, new Animation(v => DealCards8.Rotation = v, 0, -180, Easing.Linear));
						ass8.Add(0.01, 1, new Animation(v => DealCards8.TranslationX = v, DealCards8.TranslationX, Player8.TranslationX, Easing.SinOut));
						ass8.Add(0.01, 1, new Animation(v => DealCards8.TranslationY = v, DealCards8.TranslationY, Player8.TranslationY, Easing.SinOut));
						ass8.WithConcurrent(async (obj) =>
						{
							DealCards8.Animate("DEALOPACITY8" + cardPos.ToString(), new Animation(vo => DealCards8.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards8.Animate("DEAL8X" + cardPos.ToString(), new Animation(v1 => DealCards8.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards8.Animate("DEAL8Y" + cardPos.ToString(), new Animation(v1 => DealCards8.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player8.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass8;
					case 9:
						if (objGameTablesViewModel.MySeatNo == 9) {
							Player9.OBJPlayerModel.MySeatNo = Player9.PlayerSeatPosition = 9;
						} else {
							Player9.PlayerSeatPosition = 9;
						}
						var ass9 = new Animation();
						ass9.Add(0, 0.01, new Animation(v => DealCards9.Opacity = 1, 0, 1));
						ass9.Add(0.01, 1, new Animation(v => DealCards9.Rotation = v, 0, -180, Easing.Linear));
						ass9.Add(0.01, 1, new Animation(v => DealCards9.TranslationX = v, DealCards9.TranslationX, Player9.TranslationX, Easing.SinOut));
						ass9.Add(0.01, 1, new Animation(v => DealCards9.TranslationY = v, DealCards9.TranslationY, Player9.TranslationY, Easing.SinOut));
						ass9.WithConcurrent(async (obj) =>
						{
							DealCards9.Animate("DEALOPACITY9" + cardPos.ToString(), new Animation(vo => DealCards9.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards9.Animate("DEAL9X" + cardPos.ToString(), new Animation(v1 => DealCards9.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards9.Animate("DEAL9Y" + cardPos.ToString(), new Animation(v1 => DealCards9.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player9.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass9;
					// Seat 10 follows the same pattern. Its handle names use "10", for example
					// "DEAL10Y" followed by cardPos.
					case 10:
						if (objGameTablesViewModel.MySeatNo == 10) {
							Player10.OBJPlayerModel.MySeatNo = Player10.PlayerSeatPosition = 10;
						} else {
							Player10.PlayerSeatPosition = 10;
						}
						var ass10 = new Animation();
						ass10.Add(0, 0.01, new Animation(v => DealCards10.Opacity = 1, 0, 1));
						ass10.Add(0.01, 1, new Animation(v => DealCards10.Rotation = v, 0, -180, Easing.Linear));
						ass10.Add(0.01, 1, new Animation(v => DealCards10.TranslationX = v, DealCards10.TranslationX, Player10.TranslationX, Easing.SinOut));
						ass10.Add(0.01, 1, new Animation(v => DealCards10.TranslationY = v, DealCards10.TranslationY, Player10.TranslationY, Easing.SinOut));
						ass10.WithConcurrent(async (obj) =>
						{
							DealCards10.Animate("DEALOPACITY10" + cardPos.ToString(), new Animation(vo => DealCards10.Opacity = 0, 0, 1), 1, 1, null, null, null);
							DealCards10.Animate("DEAL10X" + cardPos.ToString(), new Animation(v1 => DealCards10.TranslationX = 0, 0, 1), 1, 1, null, null, null);
							DealCards10.Animate("DEAL10Y" + cardPos.ToString(), new Animation(v1 => DealCards10.TranslationY = 0, 0, 1), 1, 1, null, null, null);
							await Player10.ShowPlayerCard(cardPos, CardNo);
						}, 0, 1, null, 0.9, 1);
						return ass10;
					// Any other PlayerId, including 0 or a negative number, gets no animation.
					default:
						return null;
				}
			}
			catch (Exception ex)
			{
				// Errors while building are written to the trace log with message and stack trace,
				// and null is returned, the same as for an unknown seat.
				ModCommon.TraceLog("Error GameTable - GetAnimationObjectNew " + ex.Message.ToString()+ex.StackTrace);
				return null;
			}
		}
	}
}
