/*
 * Turns a picked option string into a stored pre-flop or post-flop setting on vm, showing the
 * amount slider and its label only for the option taking a custom amount and hiding them on
 * Disable. Each handler ends by hiding a second slide view and logs any exception rather than
 * rethrowing.
 */
#pragma warning disable 1591

namespace BriteNo.Views.Profile {
	
	
	public partial class GameSettingPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage {

		private void PrePostCommand4(dynamic ObjParameter)
		{
			try
			{
				// Min leaves slider visibility as it was; an unmatched value changes nothing here
				// but still reaches the hide call below.
				if (ObjParameter == "Disable")
				{
					vm.PreFlop4 = "Disable";
					if (BigBlind4Slider.IsVisible)
					{
						BigBlind4Slider.IsVisible = false;
						lbelBigBlind4.IsVisible = false;
					}

				}
				else if (ObjParameter == "Min")
				{
					vm.PreFlop4 = "Min";
				}
				else if (ObjParameter == "BigBlind")
				{
					// The stored text gains a space: the option BigBlind is saved as Big Blind.
					vm.PreFlop4 = "Big Blind";
					if (BigBlind4Slider.IsVisible == false)
					{
						BigBlind4Slider.IsVisible = true;
						lbelBigBlind4.IsVisible = true;
					}
				}
				HideRakeSlide4();
			}
			catch (global::System.Exception ex)
			{
				global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-PrePostCommand4 " + ex.Message.ToString());
			}
		}

		private void HideRakeSlide4()
		{
			PreFSlide4.IsVisible = false;
		}

		private void PostCommand1(dynamic ObjParameter)
		{
			try
			{

				if (ObjParameter == "Disable")
				{
					vm.PostFlopS1 = "Disable";
					if (PostFlop1Slider.IsVisible)
					{
						PostFlop1Slider.IsVisible = false;
						lbelPostFlop1.IsVisible = false;
					}

				}
				else if (ObjParameter == "Min")
				{
					vm.PostFlopS1 = "Min";
				}
				else if (ObjParameter == "1/2 Pot")
				{
					vm.PostFlopS1 = "1/2 Pot";
				}
				else if (ObjParameter == "2/3 Pot")
				{
					vm.PostFlopS1 = "2/3 Pot";
				}
				else if (ObjParameter == "3/4 Pot")
				{
					vm.PostFlopS1 = "3/4 Pot";
				}
				else if (ObjParameter == "% of Pot")
				{
					vm.PostFlopS1 = "% of Pot";
					if (PostFlop1Slider.IsVisible == false)
					{
						PostFlop1Slider.IsVisible = true;
						lbelPostFlop1.IsVisible = true;
					}
				}
				// Runs after every branch, including an unmatched option, so PostFSlide1 is hidden
				// whenever this handler completes.
				HideRakeSlide5();

			}
			catch (global::System.Exception ex)
			{
				global::BriteNo.UtilityClasses.ModCommon.TraceLog("Error Gamesetting-PostCommand1 " + ex.Message.ToString());
			}
		}

		private void HideRakeSlide5()
		{
			PostFSlide1.IsVisible = false;
		}
	}
}
#pragma warning restore 1591
