/*
 * Builds, in code, the visual tree for one tourney cell: a seven-row, four-column Grid holding a
 * dark bordered background, a header image, the tourney name, start-time and player rows, a
 * horizontal strip of badge icons and a status line. Most elements get their content or visibility
 * from bindings to properties of the binding context, several through value converters that
 * FindConverter looks up by key. It searches each entry of parentValues in order and then the
 * application resources. CreateBadge builds each fixed-size icon whose visibility follows one
 * bound property. LoadDataTemplate creates a new grid and all of its children on every call.
 */
using System;
using Xamarin.Forms;
using RoundedBox = RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView;

namespace BriteNo.Views.Lobby
{
	public partial class NewTourneyLobby : ContentPage, IDisposable
	{
		private sealed partial class TourneyCellTemplate
		{
			internal object LoadDataTemplate()
			{
				var grid = new Grid { Padding = new Thickness(0d), RowSpacing = 4d, ColumnSpacing = 0d };
				// Row 0 is a 6-unit top gap, and rows 1 to 6 hold the content, with 4 units of
				// spacing between rows.
				foreach (var height in new[] { 6d, 90d, 95d, 65d, 65d, 60d, 65d })
				{
					var row = new RowDefinition();
					row.SetValue(BiDi.RowHeightProperty, new GridLength(height));
					grid.RowDefinitions.Add(row);
				}
				// The two 3-unit outer columns are side gutters; all content sits in the two equal
				// star columns 1 and 2 between them.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50d, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50d, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3d) });

				// The background spans rows 1 to 6 and columns 1 to 2, which is everything except
				// the top gap and the gutters. It is added first so the children added later draw
				// over it.
				var background = new RoundedBox
				{
					BackgroundColor = Color.FromRgb(19, 19, 19),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				background.SetValue(RoundedBox.CornerRadiusProperty, 0d);
				background.SetValue(RoundedBox.BorderColorProperty, Color.FromRgb(24, 22, 23));
				background.SetValue(RoundedBox.BorderThicknessProperty, 1);
				Grid.SetRow(background, 1);
				Grid.SetRowSpan(background, 6);
				Grid.SetColumn(background, 1);
				Grid.SetColumnSpan(background, 2);
				grid.Children.Add(background);

				// Shares row 1 with the background, and Aspect.Fill stretches the picture to its
				// bounds without keeping its aspect ratio.
				var tourny_header = new Image
				{
					Aspect = Aspect.Fill,
					HeightRequest = 75d,
					WidthRequest = 245d,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				Grid.SetRow(tourny_header, 1);
				Grid.SetColumn(tourny_header, 1);
				Grid.SetColumnSpan(tourny_header, 2);
				tourny_header.SetBinding(Image.SourceProperty, new Binding("HeaderImageURL", converter: FindConverter("SetTourneyHeaderImage")));
				grid.Children.Add(tourny_header);

				var tourName = new Label
				{
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = App.DefaultFontSize25,
					Margin = new Thickness(7d, 0d, 0d, 0d)
				};
				Grid.SetRow(tourName, 2);
				Grid.SetColumn(tourName, 1);
				Grid.SetColumnSpan(tourName, 2);
				// The text colour is derived from ColorCode through a converter, while the text is
				// bound to TourName directly.
				tourName.SetBinding(Label.TextColorProperty, new Binding("ColorCode", converter: FindConverter("TourneyNameColor")));
				tourName.SetBinding(Label.TextProperty, "TourName");
				grid.Children.Add(tourName);

				var clock = new Image
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					Margin = new Thickness(5d, 0d, -5d, 0d)
				};
				// The clock and timeData share row 3. The label's 28-unit left margin places its
				// text to the right of this icon, which is 36 units wide with a 5-unit left
				// margin.
				Grid.SetRow(clock, 3);
				Grid.SetColumn(clock, 1);
				// The "." path with an explicit source binds to the image object itself, so this
				// icon does not depend on the binding context.
				clock.SetBinding(Image.SourceProperty, new Binding(".", source: UtilityClasses.AnimationCLS.Image_Clock));
				// The same IsSTT binding and converter are used on timeData, so the icon and the
				// time show or hide together.
				clock.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
				clock.SetValue(BiDi.WidthProperty, 36d);
				clock.SetValue(BiDi.HeightProperty, 36d);
				grid.Children.Add(clock);

				var timeData = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					Margin = new Thickness(28d, 0d, 0d, 0d),
					TextColor = Color.White,
					FontSize = App.DefaultFontSize12
				};
				Grid.SetRow(timeData, 3);
				Grid.SetColumn(timeData, 1);
				Grid.SetColumnSpan(timeData, 2);
				timeData.SetBinding(Label.TextProperty, new Binding("StartAndTime", converter: FindConverter("UTCTimeConverter")));
				timeData.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSTT", converter: FindConverter("StartTimeVisibility")));
				grid.Children.Add(timeData);

				var players = new Image
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					Margin = new Thickness(5d, 0d, -5d, 0d)
				};
				// Row 4 repeats the icon-plus-label layout of row 3, but it has no visibility
				// binding.
				Grid.SetRow(players, 4);
				Grid.SetColumn(players, 1);
				players.SetBinding(Image.SourceProperty, new Binding(".", source: UtilityClasses.AnimationCLS.Image_User1));
				players.SetValue(BiDi.WidthProperty, 36d);
				players.SetValue(BiDi.HeightProperty, 36d);
				grid.Children.Add(players);

				var TxtPlayers = new Label
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					TextColor = Color.White,
					FontSize = App.DefaultFontSize12,
					Margin = new Thickness(28d, 2d, 0d, 0d)
				};
				Grid.SetRow(TxtPlayers, 4);
				Grid.SetColumn(TxtPlayers, 1);
				TxtPlayers.SetBinding(Label.TextProperty, "Players");
				grid.Children.Add(TxtPlayers);

				var badges = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Margin = new Thickness(5d, 0d, 0d, 2d),
					Spacing = 3d,
					HorizontalOptions = LayoutOptions.Start
				};
				// Unlike most rows, the badge strip has no column span, so it stays in column 1.
				Grid.SetRow(badges, 5);
				Grid.SetColumn(badges, 1);

				var sngIcon = new Image { VerticalOptions = LayoutOptions.Center };
				sngIcon.SetBinding(Image.SourceProperty, new Binding(".", source: UtilityClasses.AnimationCLS.Image_SNG));
				sngIcon.SetValue(BiDi.WidthProperty, 130d);
				sngIcon.SetValue(BiDi.HeightProperty, 43d);
				// Bound to IsSTT with no converter, whereas the clock row passes the same property
				// through StartTimeVisibility.
				sngIcon.SetBinding(VisualElement.IsVisibleProperty, "IsSTT");
				badges.Children.Add(sngIcon);

				var ironsng = new Image
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Start
				};
				// Takes its image from ShowGameType on the binding context rather than from a
				// shared icon, and it has no visibility binding.
				ironsng.SetBinding(Image.SourceProperty, "ShowGameType");
				ironsng.SetValue(BiDi.WidthProperty, 130d);
				ironsng.SetValue(BiDi.HeightProperty, 43d);
				badges.Children.Add(ironsng);

				// ReBuys and AddOns reach IsVisible through the AssignRImage converter; the later
				// badges bind their property with no converter. The order in which badges are
				// added sets their left-to-right order.
				var rety = CreateBadge(UtilityClasses.AnimationCLS.Image_TourneyR, "ReBuys", FindConverter("AssignRImage"));
				badges.Children.Add(rety);
				var tourneyr = CreateBadge(UtilityClasses.AnimationCLS.Image_TourneyA, "AddOns", FindConverter("AssignRImage"));
				badges.Children.Add(tourneyr);
				var fast = CreateBadge(UtilityClasses.AnimationCLS.Image_Fast, "IsFast");
				badges.Children.Add(fast);
				var turbo = CreateBadge(UtilityClasses.AnimationCLS.Image_Turbo, "IsTourbo");
				badges.Children.Add(turbo);
				var priv = CreateBadge(UtilityClasses.AnimationCLS.Image_Private, "IsPassword");
				badges.Children.Add(priv);
				var reent = CreateBadge(UtilityClasses.AnimationCLS.Image_Reentry, "IsReEntry");
				badges.Children.Add(reent);
				var latereg = CreateBadge(UtilityClasses.AnimationCLS.Image_LateReg, "IsLateReg");
				badges.Children.Add(latereg);
				var bounty = CreateBadge(UtilityClasses.AnimationCLS.Image_Bounty, "IsBounty");
				badges.Children.Add(bounty);
				var doubleUp = CreateBadge(UtilityClasses.AnimationCLS.Image_DoubleUp, "IsDoubleUp");
				badges.Children.Add(doubleUp);
				grid.Children.Add(badges);

				var txtstatus = new Label
				{
					TextColor = Color.White,
					HorizontalTextAlignment = TextAlignment.Start,
					VerticalTextAlignment = TextAlignment.Start,
					FontSize = App.DefaultFontSize14,
					Margin = new Thickness(7d, -5d, 0d, 5d)
				};
				// The -5 top margin pulls the status text up toward the badge row.
				Grid.SetRow(txtstatus, 6);
				Grid.SetColumn(txtstatus, 1);
				Grid.SetColumnSpan(txtstatus, 2);
				// The Status text is shown through the ObjSpanishTextConverter converter.
				txtstatus.SetBinding(Label.TextProperty, new Binding("Status", converter: FindConverter("ObjSpanishTextConverter")));
				grid.Children.Add(txtstatus);

				return grid;
			}

			/// <summary>
			/// Each badge shows the given icon through a "." binding to the icon itself, and its
			/// visibility comes from visiblePath on the binding context. It is a plain binding when
			/// converter is null. The 36 by 36 size matches the clock and player icons.
			/// </summary>
			static Image CreateBadge(ImageSource icon, string visiblePath, IValueConverter converter = null)
			{
				var badge = new Image
				{
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center
				};
				badge.SetBinding(Image.SourceProperty, new Binding(".", source: icon));
				badge.SetBinding(VisualElement.IsVisibleProperty, new Binding(visiblePath, converter: converter));
				badge.SetValue(BiDi.WidthProperty, 36d);
				badge.SetValue(BiDi.HeightProperty, 36d);
				return badge;
			}

			/// <summary>
			/// Looks up a converter by resource key, checking parents in order before falling back
			/// to the application resources. The first entry of parentValues that is a
			/// VisualElement with non-null Resources containing the key wins. Entries that are not
			/// VisualElements are skipped.
			/// </summary>
			IValueConverter FindConverter(string key)
			{
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
						return (IValueConverter)value;
				}
				// If none of the parents holds the key, the application resources are used. The
				// cast throws InvalidCastException when the stored value is not an
				// IValueConverter.
				return (IValueConverter)Application.Current.Resources[key];
			}
		}
	}
}
