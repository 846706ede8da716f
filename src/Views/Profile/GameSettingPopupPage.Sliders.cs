/*
 * Code-behind for the game settings popup, covering bet-size choices, slider handlers, sit-credit
 * tabs and the save, reset and close actions. Slider handlers and button commands write display
 * strings into the page's view model `vm`. SaveGameSettings copies those view-model values into
 * `UtilityClasses.SettingsImplementationChanges`, and reset and save both run through it. Each
 * toggle button is drawn as a pair of overlapping elements, where opacity 1 on the "1" variant
 * marks it as selected. Most handlers catch exceptions and write them to the trace log instead of
 * rethrowing.
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class GameSettingPopupPage : PopupPage
	{
		/// <summary>
		/// Applies the fourth post-flop bet choice. "Disable" hides the custom slider and its
		/// label, and "% of Pot" shows them again. The other listed presets only store the string.
		/// A value not in the list leaves `vm.PostFlopS4` unchanged, but the slide panel is still
		/// hidden.
		/// </summary>
		private void PostCommand4(dynamic ObjParameter)
		{
			try
			{
				if (ObjParameter == "Disable")
				{
					vm.PostFlopS4 = ObjParameter as String;
					if (PostFlop4Slider.IsVisible==true)
					{
						PostFlop4Slider.IsVisible = false;
						lbelPostFlop4.IsVisible = false;
					}
				}
				else if (ObjParameter == "Min")
				{
					vm.PostFlopS4 = ObjParameter as String;
				}
				else if (ObjParameter == "1/2 Pot")
				{
					vm.PostFlopS4 = ObjParameter as String;
				}
				else if (ObjParameter == "2/3 Pot")
				{
					vm.PostFlopS4 =ObjParameter as String;
				}
				else if (ObjParameter == "3/4 Pot")
				{
					vm.PostFlopS4 = ObjParameter as String;
				}
				else if (ObjParameter == "% of Pot")
				{
					vm.PostFlopS4 = ObjParameter as String;
					if (PostFlop4Slider.IsVisible==false)
					{
						PostFlop4Slider.IsVisible = true;
						lbelPostFlop4.IsVisible = true;
					}
				}
				// Runs after every branch and also for unmatched values, so the choice panel
				// closes once a pick is made.
				HideRakeSlide8();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error Gamesetting-PostCommand4 " + ex.Message.ToString());
			}
		}
		private void HideRakeSlide8()
		{
			PostFSlide4.IsVisible = false;
		}
		/// <summary>
		/// Selects one of three sit-credit tabs by swapping opacity within each button pair.
		/// Exactly one pair shows its "1" variant. A name other than the three constants changes
		/// neither the buttons nor `vm.DefaultCreditForSit`.
		/// </summary>
		private void SetTabs(string StrName)
		{
			try
			{
				if (StrName=="CUSTOMCREDIT")
				{
					CustomCreditBtn.Opacity = 0;
					CustomCreditBtn1.Opacity = 1;

					SWMLBtn.Opacity = 1;
					SWMLBtn1.Opacity = 0;
					SWMaxLBtn.Opacity = 1;
					SWMaxLBtn1.Opacity = 0;
					vm.DefaultCreditForSit= StrName;
				}
				else if(StrName=="SITMINILIMIT")
				{
					CustomCreditBtn.Opacity = 1;
					CustomCreditBtn1.Opacity = 0;

					SWMLBtn.Opacity = 0;
					SWMLBtn1.Opacity = 1;
					SWMaxLBtn.Opacity = 1;
					SWMaxLBtn1.Opacity = 0;
					vm.DefaultCreditForSit = StrName;
				}
				else if (StrName=="SITMAXLIMIT")
				{
					CustomCreditBtn.Opacity = 1;
					CustomCreditBtn1.Opacity = 0;

					SWMLBtn.Opacity = 1;
					SWMLBtn1.Opacity = 0;
					SWMaxLBtn.Opacity = 0;
					SWMaxLBtn1.Opacity = 1;
					vm.DefaultCreditForSit = StrName;
				}
			}
			catch(Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error BigBlind-SetTabs " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// Convert.ToInt32 on the slider's double rounds to the nearest integer and sends ties to
		/// even. So 4.6 gives "5", 2.5 gives "2" and 3.5 gives "4".
		/// </summary>
		private void PostFlop4SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				int SliderPosition = Convert.ToInt32(args.NewValue);
				vm.lblPostFlop4 = SliderPosition.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error PostFlop4SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		private void PostFlop3SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				int SliderPosition = Convert.ToInt32(args.NewValue);
				vm.lblPostFlop3 = SliderPosition.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error PostFlop3SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		private void PostFlop2SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				int SliderPosition = Convert.ToInt32(args.NewValue);
				vm.lblPostFlop2 = SliderPosition.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error PostFlop2SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		private void PostFlop1SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args)
		{
			try
			{
				int SliderPosition = Convert.ToInt32(args.NewValue);
				vm.lblPostFlop1 = SliderPosition.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error PostFlop1SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// Same rounding as the post-flop handlers, stored as the fourth pre-flop big-blind amount.
		/// </summary>
		private void BigBlind4SliderOnUpperValueChanged(object Sender4, ValueChangedEventArgs args4)
		{
			try
			{
				int Sliderv4 = Convert.ToInt32(args4.NewValue);
                vm.lblBigBlind4 = Sliderv4.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error BigBlind4SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		private void BigBlind3SliderValueChanged(object Sender3, ValueChangedEventArgs args3)
		{
			try
			{
				// Keeps the rounded value in the `BigBlind3Slider` field before converting it to
				// the label string.
				BigBlind3Slider = Convert.ToInt32(args3.NewValue);
				vm.lblBigBlind3 = BigBlind3Slider.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error BigBlind3SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		private void BigBlind2SliderValueChanged(object Sender2, ValueChangedEventArgs args2)
		{
			try
			{
				// Same as the handler above, with the rounded value kept in `BigBlindSlider2`.
				BigBlindSlider2 = Convert.ToInt32(args2.NewValue);
				vm.lblBigBlind2 = BigBlindSlider2.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error BigBlind2SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		private void BigBlind1SliderOnUpperValueChanged(object sender, ValueChangedEventArgs args1)
		{
			try
			{
				int SliderPosition = Convert.ToInt32(args1.NewValue);
				vm.lblBigBlind1 = SliderPosition.ToString();
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error BigBlind1SliderOnUpperValueChanged " + ex.Message.ToString());
			}
		}
		/// <summary>
		/// Expects "min/max". For example, "10/20" sets MinVolume to 10 and MaxV to 20, parsed with
		/// the current culture.
		/// </summary>
		public void SetMinMaxBlinds(string MaxVolume)
		{
			try
			{
				// Without a '/', MinVolume is still set from the whole string before indexing [1]
				// throws. The exception is logged and MaxV keeps its old value. A null argument
				// throws here and is also logged.
				var minvbj = MaxVolume.Split('/');
				vm.MinVolume = Convert.ToDouble(minvbj[0].ToString());
				vm.MaxV = Convert.ToDouble(minvbj[1].ToString());
			}
			catch(Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error NewTable-SetMinMaxBlinds " + ex.Message.ToString());
			}
		}
		private void OnBtnClosePopup(object sender, EventArgs args)
		{
			// The stack count is checked first so that nothing is popped when no popup is open.
			// PopAsync is started but not awaited.
			if (PopupNavigation.Instance.PopupStack.Count > 0)
			{
				PopupNavigation.Instance.PopAsync();
			}
		}
		/// <summary>
		/// Closes the popup without saving. Any exception is swallowed silently, with no trace
		/// entry.
		/// </summary>
		private void CancelHandle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				if (PopupNavigation.Instance.PopupStack.Count > 0)
				{
					PopupNavigation.Instance.PopAsync();
				}
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// Hides all eight pre-flop and post-flop choice panels.
		/// </summary>
		private void HideAllSlides(object sender, EventArgs args)
		{
			try
			{
				PreFSlide1.IsVisible = false;
				PreFSlide2.IsVisible = false;
				PreFSlide3.IsVisible = false;
				PreFSlide4.IsVisible = false;
				PostFSlide1.IsVisible = false;
				PostFSlide2.IsVisible = false;
				PostFSlide3.IsVisible = false;
				PostFSlide4.IsVisible = false;

			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error Gamesetting-HideAllSlides " + ex.Message.ToString());
			}
		}
		/// <summary>
		/// Saves first, then shows the translated confirmation toast, then closes. The save
		/// completes before the page is removed.
		/// </summary>
		private void Handle_TouchCompleted(Xamarin.Forms.VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
		{
			try
			{
				SaveGameSettings();
				UtilityClasses.CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgGameSettingSave"));
				if (PopupNavigation.Instance.PopupStack.Count > 0)
				{
					PopupNavigation.Instance.PopAsync();
				}
			}
			catch (Exception ex) {
				UtilityClasses.ModCommon.TraceLog("Error Gamesetting-Handle_TouchCompleted " + ex.Message.ToString());
			}
		}
		/// <summary>
		/// Copies the view model's current values into the persisted settings. Slider labels become
		/// the PreRange and PostRange entries as strings. An exception partway through leaves
		/// earlier assignments in place and skips the rest.
		/// </summary>
		public void SaveGameSettings()
		{
			try
			{
				UtilityClasses.SettingsImplementationChanges.APPLOGINSTATUS = vm.LoginStatus;
				UtilityClasses.SettingsImplementationChanges.DefaultCreditSit = vm.DefaultCreditForSit;
				UtilityClasses.SettingsImplementationChanges.IsAutopPostBlind = vm.MuckPostBlindS;
				UtilityClasses.SettingsImplementationChanges.AUTOMUCK = vm.MuckBlindS;

				UtilityClasses.SettingsImplementationChanges.PreFlopBtn1 = vm.PreFlop1;
				UtilityClasses.SettingsImplementationChanges.PreFlopBtn2 = vm.PreFlop2;
				UtilityClasses.SettingsImplementationChanges.PreFlopBtn3 = vm.PreFlop3;
				UtilityClasses.SettingsImplementationChanges.PreFlopBtn4 = vm.PreFlop4;


				UtilityClasses.SettingsImplementationChanges.PostFlopBtn1 = vm.PostFlopS1;
				UtilityClasses.SettingsImplementationChanges.PostFlopBtn2 =vm.PostFlopS2;
				UtilityClasses.SettingsImplementationChanges.PostFlopBtn3 = vm.PostFlopS3;
				UtilityClasses.SettingsImplementationChanges.PostFlopBtn4 = vm.PostFlopS4;


				UtilityClasses.SettingsImplementationChanges.PreRange1 = vm.lblBigBlind1;
				UtilityClasses.SettingsImplementationChanges.PreRange2 = vm.lblBigBlind2;
				UtilityClasses.SettingsImplementationChanges.PreRange3 = vm.lblBigBlind3;
				UtilityClasses.SettingsImplementationChanges.PreRange4 = vm.lblBigBlind4;

				UtilityClasses.SettingsImplementationChanges.PostRange1 = vm.lblPostFlop1;
				UtilityClasses.SettingsImplementationChanges.PostRange2 = vm.lblPostFlop2;
				UtilityClasses.SettingsImplementationChanges.PostRange3 = vm.lblPostFlop3;
				UtilityClasses.SettingsImplementationChanges.PostRange4 = vm.lblPostFlop4;

				UtilityClasses.SettingsImplementationChanges.IsAllIn =vm.IsAllIn;
			}

			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error Gamesetting-SaveGameSettings " + ex.Message.ToString());
			}
		}
		/// <summary>
		/// Restores the defaults, updates the controls to match, then saves and shows the reset
		/// toast. Defaults are: custom credit tab, "Big Blind" for all pre-flop choices, "% of Pot"
		/// for all post-flop choices, big-blind amounts 2/4/6/10 and pot percentages 10/30/60/100.
		/// </summary>
		public void OnResetClick(object sender, EventArgs args)
		{
			try
			{
				SetTabs("CUSTOMCREDIT");
				vm.PreFlop1 = "Big Blind";
				vm.PreFlop2 = "Big Blind";
				vm.PreFlop3 = "Big Blind";
				vm.PreFlop4 = "Big Blind";

				vm.PostFlopS1 = "% of Pot";
				vm.PostFlopS2 = "% of Pot";
				vm.PostFlopS3 = "% of Pot";
				vm.PostFlopS4 = "% of Pot";

				vm.lblBigBlind1 = "2";
				// Each label is set before its slider. The ValueChanged handler then writes back
				// the same string, so the label and slider agree.
				BigBlind1Slider.Value = Convert.ToInt32(vm.lblBigBlind1);
				vm.lblBigBlind2 = "4";
				BigBlind2Slider.Value = Convert.ToInt32(vm.lblBigBlind2);
				vm.lblBigBlind3 = "6";
				BigBlindSlider3.Value = Convert.ToInt32(vm.lblBigBlind3);
				vm.lblBigBlind4 = "10";
				BigBlind4Slider.Value = Convert.ToInt32(vm.lblBigBlind4);

				vm.lblPostFlop1 = "10";
				PostFlop1Slider.Value = Convert.ToInt32(vm.lblPostFlop1);
				vm.lblPostFlop2 = "30";
				PostFlop2Slider.Value = Convert.ToInt32(vm.lblPostFlop2);
				vm.lblPostFlop3 = "60";
				PostFlop3Slider.Value= Convert.ToInt32(vm.lblPostFlop3);
				vm.lblPostFlop4 = "100";
				PostFlop4Slider.Value = Convert.ToInt32(vm.lblPostFlop4);
				// The all-in toggle is switched back only when it is currently selected, and the
				// same holds for auto-post below. This avoids flipping a toggle that is already
				// off.
				if (AllInBtn1.Opacity == 1)
				{
					AllInBtn1.Opacity = 0;
					AllInBtn.Opacity = 1;
					vm.IsAllIn = false;
				}
				if(AutoPostBtn1.Opacity == 1)
				{
					AutoPostBtn.Opacity = 1;
					AutoPostBtn1.Opacity = 0;
					vm.MuckPostBlindS= false;
				}
				// Runs after all view-model values are reset, so the stored settings receive the
				// defaults.
				SaveGameSettings();
				UtilityClasses.CustomToast.ShortMessage(App.translateExtension.TranslateTextValue("TMsgGameSettingReset"));
			}
			catch (Exception ex)
			{
				UtilityClasses.ModCommon.TraceLog("Error GameSetting-OnResetClick " + ex.Message.ToString());
			}
		}
	}
}
