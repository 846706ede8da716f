/*
 * Drives a career statistics page: it switches between its Data and Report panels, shows and hides
 * a game-type menu, and loads statistics for a chosen period and game type. SetReoprtTab and
 * OnClubTap write date ranges and filter strings into the view model vm, then await
 * vm.GetCareerTabData. Each then binds the returned game list, animates six progress bars and
 * their percentage labels up from zero, and passes the graph list to ChartData.GetGraphData.
 * OnClubTap reuses the ReportType, StartDay and EndDay left behind by the last SetReoprtTab call.
 * OnDisappearing puts the bars and labels back to zero.
 */
#pragma warning disable 1591
#nullable disable annotations

using System;
using System.Globalization;
using Xamarin.Forms;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.Career {
	public partial class Career : global::Xamarin.Forms.ContentPage {
		/// <summary>
		/// Recognised tab names are "DAY", "MONTH" and "LAST 7 DAYS". Any other value leaves the
		/// tabs, dates and ReportType unchanged but still reloads with vm's previous settings.
		/// Because the method is async void, callers cannot await it. The try block catches
		/// failures both before and after the await.
		/// </summary>
		async private void SetReoprtTab(string v)
		{
			try
			{
				if (v == "DAY")
				{
					// Only the selected tab gets an opaque background, the highlight text color
					// and a visible frame. The other two are faded, set to white and hidden.
					ImgDayTabBG.Opacity = 1;
					ImgMonthTabBG.Opacity = 0;
					ImgweekTabBG.Opacity = 0;
					lblDay.TextColor = Color.FromHex("#A71D22");
					lblMonth.TextColor = Color.White;
					lblWeek.TextColor = Color.White;
					FrmDayTab.IsVisible = true;
					FrmMonthTab.IsVisible = false;
					FrmWeekTab.IsVisible = false;

					// ReportType is read later in several places: GetGraphData, the chart choice
					// below, and OnClubTap's range formula.
					vm.ReportType = "D";
					// The invariant culture keeps the "/" separators literal, so the strings sent
					// to the view model stay MM/dd/yyyy whatever the device culture.
					vm.RptStartDate = StartDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
					vm.RptEndDate = EndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

					// The DAY graph covers about a month back from StartDate, so it is wider than
					// the report range. For StartDate 03/15, StartDay is 02/15 and EndDay is
					// 03/16. The graph range is then 02/16 to 03/16, so StartDay sits one day
					// before the graph start. AddMonths clamps to month end, so 03/31 gives 02/28
					// or 02/29.
					StartDay = StartDate.AddMonths(-1);
					EndDay = StartDate.AddDays(1);
					vm.RptGraphStartDate = StartDay.AddDays(1).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
					vm.RptGraphEndDate = EndDay.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
				}
				else if (v == "MONTH")
				{
					ImgDayTabBG.Opacity = 0;
					ImgMonthTabBG.Opacity = 1;
					ImgweekTabBG.Opacity = 0;
					lblMonth.TextColor = Color.FromHex("#A71D22");
					lblDay.TextColor = Color.White;
					lblWeek.TextColor = Color.White;
					FrmDayTab.IsVisible = false;
					FrmMonthTab.IsVisible = true;
					FrmWeekTab.IsVisible = false;

					vm.ReportType = "M";
					// The month report starts on the first day of StartDate's month. For example,
					// 03/15 gives 03/01 through EndDate.
					DateTime psd = new DateTime(StartDate.Year, StartDate.Month, 1);
					vm.RptStartDate = psd.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
					vm.RptEndDate = EndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
					// Here the graph range matches the report range. StartDay and EndDay are not
					// assigned in this branch, so GetGraphData receives the values from the last
					// DAY or LAST 7 DAYS selection.
					vm.RptGraphStartDate = vm.RptStartDate;
					vm.RptGraphEndDate = vm.RptEndDate;
				}
				else if (v == "LAST 7 DAYS")
				{
					ImgDayTabBG.Opacity = 0;
					ImgMonthTabBG.Opacity = 0;
					ImgweekTabBG.Opacity = 1;
					lblWeek.TextColor = Color.FromHex("#A71D22");
					lblDay.TextColor = Color.White;
					lblMonth.TextColor = Color.White;
					FrmDayTab.IsVisible = false;
					FrmMonthTab.IsVisible = false;
					FrmWeekTab.IsVisible = true;

					vm.ReportType = "L";
					// Going back six days makes the range inclusive. StartDate 03/15 gives 03/09
					// to 03/15, which is seven days.
					DateTime psd = StartDate.AddDays(-6);
					vm.RptStartDate = psd.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
					vm.RptEndDate = EndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);


					// StartDay and EndDay sit one day outside each end of the week. With StartDate
					// 03/15 they are 03/08 and 03/16.
					StartDay = psd.AddDays(-1);
					EndDay = StartDate.AddDays(1);

					vm.RptGraphStartDate = vm.RptStartDate;
					vm.RptGraphEndDate = vm.RptEndDate;
				}

				// The call uses the report dates and the ReportType and filter fields already set
				// on vm. UI updates below run when the await resumes.
				ObjCarrerTabData = await vm.GetCareerTabData();

				if (ObjCarrerTabData != null)
				{
					LobbyGameHandList.ItemsSource = ObjCarrerTabData.CareerClubGameList;

					// Each bar animates from 0 to vm's progress value over 1000 ms. Its label
					// counts from 0 to the matching raw value, formatted with no decimals plus
					// "%", so 42.6 ends as "43%". Each animation has its own name, so the twelve
					// run side by side.
					ProgressBar.Animate("ProgressBarAnimation", new Animation(v2 => ProgressBar.ProgressValue = v2, 0, vm.Career_ProgressVPIP, Easing.CubicInOut), length: 1000);
					zero_count.Animate("VIPIAnimation", new Animation(v2 => zero_count.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_VIPI), Easing.CubicInOut), length: 1000);

					ProgressBar1.Animate("ProgressBa1rAnimation", new Animation(v2 => ProgressBar1.ProgressValue = v2, 0, vm.Career_ProgressPFR, Easing.CubicInOut), length: 1000);
					zero_count_one.Animate("PFRAnimation", new Animation(v2 => zero_count_one.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_PFR), Easing.CubicInOut), length: 1000);

					ProgressBar2.Animate("ProgressBar2Animation", new Animation(v2 => ProgressBar2.ProgressValue = v2, 0, vm.Career_ProgressWTSD, Easing.CubicInOut), length: 1000);
					zero.Animate("WTSDAnimation", new Animation(v2 => zero.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_WTSD), Easing.CubicInOut), length: 1000);

					ProgressBar3.Animate("ProgressBar3Animation", new Animation(v2 => ProgressBar3.ProgressValue = v2, 0, vm.Career_ProgressWSSD, Easing.CubicInOut), length: 1000);
					text3.Animate("WSSDAnimation", new Animation(v2 => text3.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_WSSD), Easing.CubicInOut), length: 1000);

					ProgressBar4.Animate("ProgressBar4Animation", new Animation(v2 => ProgressBar4.ProgressValue = v2, 0, vm.Career_ProgressBET3, Easing.CubicInOut), length: 1000);
					text4.Animate("Bet3Animation", new Animation(v2 => text4.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_BET3), Easing.CubicInOut), length: 1000);

					ProgressBar5.Animate("ProgressBar5Animation", new Animation(v2 => ProgressBar5.ProgressValue = v2, 0, vm.Career_ProgressCBET, Easing.CubicInOut), length: 1000);
					text6.Animate("CBETAnimation", new Animation(v2 => text6.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_CBET), Easing.CubicInOut), length: 1000);

					// Only the first element of the returned list is used. It goes to the chart
					// view that matches ReportType, and the other two chart views keep their old
					// charts. A null result leaves every chart untouched.
					var Chart_data = ViewModels.MicochartModel.ChartData.GetGraphData(ObjCarrerTabData.CareerGraphDataList, vm.ReportType, StartDay, EndDay);

					if (Chart_data != null)
					{
						if (vm.ReportType == "D")
							DayView.Chart = Chart_data[0];
						else if (vm.ReportType == "M")
							MonthView.Chart = Chart_data[0];
						else if (vm.ReportType == "L")
							WeekView.Chart = Chart_data[0];
					}
				}
				else
				{
					// A null result clears the game list. The bars, labels and charts keep their
					// previous values.
					LobbyGameHandList.ItemsSource = null;
				}
			}
			catch (Exception ex)
			{

				// Only the exception message is logged, and the page stays as far as it got before
				// the failure.
				ModCommon.TraceLog("Error Career-SetReoprtTab " + ex.Message.ToString());
			}
		}

		/// <summary>
		/// Accepts "Data" or "Report", and any other header leaves the panels as they are. Both
		/// branches hide UserNameLable and UrlLable. Exceptions are swallowed.
		/// </summary>
		public void SetTab(string Header)
		{
			try
			{
				if (Header == "Data")
				{
					ImgDataTabBG.Opacity = 1;
					ImgReportTabBG.Opacity = 0;
					DataGrid.IsVisible = true;
					ReportGrid.IsVisible = false;

					UserNameLable.IsVisible = false;
					UrlLable.IsVisible = false;
				}
				else if (Header == "Report")
				{
					ImgReportTabBG.Opacity = 1;
					ImgDataTabBG.Opacity = 0;
					DataGrid.IsVisible = false;
					ReportGrid.IsVisible = true;

					UserNameLable.IsVisible = false;
					UrlLable.IsVisible = false;
				}
			}
			catch (Exception ex)
			{ }
		}

		/// <summary>
		/// Toggles the game-type menu. OnClubTap and OnGridTap also close it.
		/// </summary>
		public void OnCarrerMenuTap(object sender, EventArgs args)
		{
			try
			{
				if (CareerMenu.IsVisible == false)
				{
					CareerMenu.IsVisible = true;
				}
				else
				{
					CareerMenu.IsVisible = false;
				}
			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// A null selection is ignored. Any other string is forwarded as the menu key to OnClubTap.
		/// </summary>
		public void OnClubItemClicked(string SomeData)
		{
			try
			{
				if (SomeData == null)
					return;
				OnClubTap(SomeData);


			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Maps a menu key to a header, a main filter type ("G" or "T"), a sub type and a
		/// TournamentType. It also sets column captions that match the key, then reloads the data.
		/// </summary>
		async public void OnClubTap(string strMenuName)
		{
			try
			{
				// Every cash-game key sets FilterMainType "G" and an empty TournamentType. They
				// hide the tournament ID and show the daily label, with captions Games, Winner and
				// Hands. They differ only in header and FilterSubType.
				switch (strMenuName)
				{
					case "CashGameTexas":
						vm.HeaderText = "Texas Holdem";
						vm.FilterMainType = "G";
						vm.FilterSubType = "Texas";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmaha":
						vm.HeaderText = "Omaha";
						vm.FilterMainType = "G";
						vm.FilterSubType = "Omaha";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmahaHilo":
						vm.HeaderText = "Omaha HiLo";
						vm.FilterMainType = "G";
						vm.FilterSubType = "OmahaHilo";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmahaHilo5":
						vm.HeaderText = "Big-O";
						vm.FilterMainType = "G";
						vm.FilterSubType = "BIGO";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameTexasRTI":
						vm.HeaderText = "Texas RIT";
						vm.FilterMainType = "G";
						vm.FilterSubType = "TexasRIT";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmahaRTI":
						vm.HeaderText = "Omaha RIT";
						vm.FilterMainType = "G";
						vm.FilterSubType = "OmahaRIT";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmaha5Card":
						vm.HeaderText = "PLO5";
						vm.FilterMainType = "G";
						vm.FilterSubType = "Omaha5Card";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmahaRIT5Card":
						vm.HeaderText = "PLO5 RIT";
						vm.FilterMainType = "G";
						vm.FilterSubType = "OmahaRIT5Card";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmaha6Card":
						vm.HeaderText = "PLO6";
						vm.FilterMainType = "G";
						vm.FilterSubType = "Omaha6Card";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmahaRIT6Card":
						vm.HeaderText = "PLO6 RIT";
						vm.FilterMainType = "G";
						vm.FilterSubType = "OmahaRIT6Card";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmaha7Card":
						vm.HeaderText = "PLO7";
						vm.FilterMainType = "G";
						vm.FilterSubType = "Omaha7Card";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					case "CashGameOmahaRIT7Card":
						vm.HeaderText = "PLO7 RIT";
						vm.FilterMainType = "G";
						vm.FilterSubType = "OmahaRIT7Card";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
					// Both tournament keys set FilterMainType "T" and show the tournament ID. They
					// hide the daily label and change the captions to Registered, Won and "-". SNG
					// uses TournamentType "S" and MTT uses "M".
					case "GlobalSNG":
						vm.HeaderText = "Global Tournament SNG";
						vm.FilterMainType = "T";
						vm.FilterSubType = "SNG";
						vm.TournamentType = "S";
						LblTournamentID.IsVisible = true;
						lblDaily.IsVisible = false;
						lblTotalGames.Text = "Registered";
						lblWinner.Text = "Won";
						lblNoHands.Text = "-";
						break;
					case "GlobalMTT":
						vm.HeaderText = "Global Tournament MTT";
						vm.FilterMainType = "T";
						vm.FilterSubType = "MTT";
						vm.TournamentType = "M";
						LblTournamentID.IsVisible = true;
						lblDaily.IsVisible = false;
						lblTotalGames.Text = "Registered";
						lblWinner.Text = "Won";
						lblNoHands.Text = "-";
						break;
					// An unknown key falls back to the same settings as "CashGameTexas".
					default:
						vm.HeaderText = "Texas Holdem";
						vm.FilterMainType = "G";
						vm.FilterSubType = "Texas";
						vm.TournamentType = "";
						LblTournamentID.IsVisible = false;
						lblDaily.IsVisible = true;
						lblTotalGames.Text = "Games";
						lblWinner.Text = "Winner";
						lblNoHands.Text = "Hands";
						break;
				}

				// The menu closes as soon as a choice is made, before the data request starts.
				CareerMenu.IsVisible = false;

				// Only the report range is reset here, from StartDate and EndDate for the current
				// ReportType. ReportType, the graph dates, StartDay and EndDay keep the values set
				// by the last report tab.
				vm.RptStartDate = (vm.ReportType == "M" ? new DateTime(StartDate.Year, StartDate.Month, 1) : vm.ReportType == "L" ? StartDate.AddDays(-6) : StartDate).ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
				vm.RptEndDate = EndDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

				// The rendering below matches SetReoprtTab's. A null result here leaves the
				// current game list in place rather than clearing it.
				ObjCarrerTabData = await vm.GetCareerTabData();

				if (ObjCarrerTabData != null)
				{
					LobbyGameHandList.ItemsSource = ObjCarrerTabData.CareerClubGameList;

					ProgressBar.Animate("ProgressBarAnimation", new Animation(v2 => ProgressBar.ProgressValue = v2, 0, vm.Career_ProgressVPIP, Easing.CubicInOut), length: 1000);
					zero_count.Animate("VIPIAnimation", new Animation(v2 => zero_count.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_VIPI), Easing.CubicInOut), length: 1000);

					ProgressBar1.Animate("ProgressBa1rAnimation", new Animation(v2 => ProgressBar1.ProgressValue = v2, 0, vm.Career_ProgressPFR, Easing.CubicInOut), length: 1000);
					zero_count_one.Animate("PFRAnimation", new Animation(v2 => zero_count_one.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_PFR), Easing.CubicInOut), length: 1000);

					ProgressBar2.Animate("ProgressBar2Animation", new Animation(v2 => ProgressBar2.ProgressValue = v2, 0, vm.Career_ProgressWTSD, Easing.CubicInOut), length: 1000);
					zero.Animate("WTSDAnimation", new Animation(v2 => zero.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_WTSD), Easing.CubicInOut), length: 1000);

					ProgressBar3.Animate("ProgressBar3Animation", new Animation(v2 => ProgressBar3.ProgressValue = v2, 0, vm.Career_ProgressWSSD, Easing.CubicInOut), length: 1000);
					text3.Animate("WSSDAnimation", new Animation(v2 => text3.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_WSSD), Easing.CubicInOut), length: 1000);

					ProgressBar4.Animate("ProgressBar4Animation", new Animation(v2 => ProgressBar4.ProgressValue = v2, 0, vm.Career_ProgressBET3, Easing.CubicInOut), length: 1000);
					text4.Animate("Bet3Animation", new Animation(v2 => text4.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_BET3), Easing.CubicInOut), length: 1000);

					ProgressBar5.Animate("ProgressBar5Animation", new Animation(v2 => ProgressBar5.ProgressValue = v2, 0, vm.Career_ProgressCBET, Easing.CubicInOut), length: 1000);
					text6.Animate("CBETAnimation", new Animation(v2 => text6.Text = v2.ToString("0") + "%", 0, Convert.ToDouble(vm.Career_CBET), Easing.CubicInOut), length: 1000);

					// StartDay and EndDay come from the last report-tab selection, so the chart
					// window follows that tab, not the range just reset above.
					var Chart_data = ViewModels.MicochartModel.ChartData.GetGraphData(ObjCarrerTabData.CareerGraphDataList, vm.ReportType, StartDay, EndDay);

					if (Chart_data != null)
					{
						if (vm.ReportType == "D")
							DayView.Chart = Chart_data[0];
						else if (vm.ReportType == "M")
							MonthView.Chart = Chart_data[0];
						else if (vm.ReportType == "L")
							WeekView.Chart = Chart_data[0];
					}
				}
			}
			catch (Exception ex)
			{
				// The message is read and discarded, so failures here leave no log entry.
				ex.Message.ToString();
			}
		}

		/// <summary>
		/// Tapping the grid only closes the game-type menu.
		/// </summary>
		void OnGridTap(object sender, EventArgs args)
		{
			CareerMenu.IsVisible = false;
		}

		/// <summary>
		/// Null items are ignored. Each tapped row's item is passed to OnReportListTap, and any
		/// exception from it is swallowed.
		/// </summary>
		public void HandleClubGameList_ItemTapped(Object sender, ItemTappedEventArgs e)
		{
			try
			{
				if (e.Item == null)
				{
					return;
				}

				OnReportListTap(e.Item);
			}
			catch (Exception ex)
			{

			}

		}

		/// <summary>
		/// Resets all six bars and their labels to zero after the base handler runs. The labels
		/// become "0" without the "%" suffix until the next load animates them.
		/// </summary>
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			ProgressBar.ProgressValue = 0;
			ProgressBar1.ProgressValue = 0;
			ProgressBar2.ProgressValue = 0;
			ProgressBar3.ProgressValue = 0;
			ProgressBar4.ProgressValue = 0;
			ProgressBar5.ProgressValue = 0;

			zero_count.Text = "0";
			zero_count_one.Text = "0";
			zero.Text = "0";
			text3.Text = "0";
			text4.Text = "0";
			text6.Text = "0";
		}
	}
}
