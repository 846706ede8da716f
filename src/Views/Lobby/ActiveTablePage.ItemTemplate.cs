/*
 * Builds, in code, one tile of the active-table list: a two-row, two-column grid whose children
 * get all their content from bindings on the item set as its binding context. Three groups of
 * views share the same cells. Cash-table views show when IsTable is true, tournament views when
 * IsTourney is true, and the close button when IsWatcher is true. The flags, not the layout, keep
 * the groups from overlapping on screen. Converters come through FindResource, and a tap on the
 * close area goes to OnCloseTable.
 */
using System;
using BriteNo.LanguageHelpers;
using RoundedBoxView.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace BriteNo.Views.Lobby
{
	public partial class ActiveTablePage : ContentPage, IDisposable
	{
		/// <summary>
		/// Checks the page's own resource dictionary first and falls back to the application-wide
		/// one. The fallback uses the indexer, which throws KeyNotFoundException when the key is in
		/// neither dictionary.
		/// </summary>
		private object FindResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}

		/// <summary>
		/// Each call returns a new, independent view tree with its own tap subscription. Nothing
		/// here sets BindingContext, so every binding stays empty until the caller assigns the
		/// item.
		/// </summary>
		private View LoadActiveTableItem()
		{
			// Fetched once and shared by every size binding below. The parameter "W" goes with
			// width values and "H" with height values, so the converter can tell the two apart.
			var sizeConverter = (IValueConverter)FindResource("DSFValueConvert");

			var grid = new Grid { RowSpacing = 0 };

			var firstRow = new RowDefinition();
			// Both rows bind the same source property, so they always get equal heights. With the
			// two 50-star columns, the grid splits into four equal cells.
			firstRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLTViewRHeight", converter: sizeConverter, converterParameter: "H"));
			grid.RowDefinitions.Add(firstRow);
			var secondRow = new RowDefinition();
			secondRow.SetBinding(RowDefinition.HeightProperty, new Binding("GLTViewRHeight", converter: sizeConverter, converterParameter: "H"));
			grid.RowDefinitions.Add(secondRow);
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });

			// Background image of the tile
			var tableImage = new Image();
			// Spanning both rows and columns makes the image fill the whole tile. It is added
			// first, so every later child is drawn on top of it.
			Grid.SetRow(tableImage, 0);
			Grid.SetRowSpan(tableImage, 2);
			Grid.SetColumn(tableImage, 0);
			Grid.SetColumnSpan(tableImage, 2);
			tableImage.SetBinding(Image.SourceProperty, "ImageUrl");
			tableImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("LTViewImgWidth", converter: sizeConverter, converterParameter: "W"));
			tableImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("LTViewImgHeight", converter: sizeConverter, converterParameter: "H"));
			grid.Children.Add(tableImage);

			// Cash table
			var tableNameLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.White,
				FontSize = App.DefaultFontSize13,
				Margin = new Thickness(0, 20, 0, 0)
			};
			Grid.SetRow(tableNameLabel, 0);
			Grid.SetColumn(tableNameLabel, 0);
			Grid.SetColumnSpan(tableNameLabel, 2);
			tableNameLabel.SetBinding(Label.TextProperty, "DisplayTableName");
			// Visibility alone separates this label from tournamentNameLabel, which sits in the
			// same cells. Both show if the item sets IsTable and IsTourney together.
			tableNameLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTable");
			grid.Children.Add(tableNameLabel);

			var blindsLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.End,
				Margin = new Thickness(0, 4, 0, -4),
				TextColor = Color.White,
				FontSize = App.DefaultFontSize10
			};
			Grid.SetRow(blindsLabel, 0);
			Grid.SetColumn(blindsLabel, 0);
			Grid.SetColumnSpan(blindsLabel, 2);
			blindsLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTable");
			var blindsText = new FormattedString();
			var blindsCaption = new Span
			{
				Text = (string)new TranslateExtension { Text = "lblbtnBlinds" }.ProvideValue(null)
			};
			blindsText.Spans.Add(blindsCaption);
			var blindsValue = new Span();
			// The converter runs before stringFormat. A converted value X becomes " : X", so the
			// label reads as the caption followed by " : X".
			blindsValue.SetBinding(Span.TextProperty, new Binding("Blinds", converter: (IValueConverter)FindResource("BigNumberToKMBConverter"), stringFormat: " : {0}"));
			blindsText.Spans.Add(blindsValue);
			blindsLabel.FormattedText = blindsText;
			grid.Children.Add(blindsLabel);

			var playersIcon = new Image
			{
				Source = ImageSource.FromFile("IconUser"),
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start,
				Margin = new Thickness(0, 5, 0, -5)
			};
			// The icon sits at the right edge of column 0 and playersLabel at the left edge of
			// column 1, so the two meet at the tile's centre line. The label's -5 left margin
			// pulls it toward the icon.
			Grid.SetRow(playersIcon, 1);
			Grid.SetColumn(playersIcon, 0);
			playersIcon.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTInfoImgWidth", converter: sizeConverter, converterParameter: "W"));
			playersIcon.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTInfoImgHeight", converter: sizeConverter, converterParameter: "H"));
			playersIcon.SetBinding(VisualElement.IsVisibleProperty, "IsTable");
			grid.Children.Add(playersIcon);

			var playersLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.White,
				FontSize = App.DefaultFontSize10,
				Margin = new Thickness(-5, 5, 5, -5)
			};
			Grid.SetRow(playersLabel, 1);
			Grid.SetColumn(playersLabel, 1);
			playersLabel.SetBinding(Label.TextProperty, "TotalPlayers");
			playersLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTable");
			grid.Children.Add(playersLabel);

			var tableGameTypeImage = new Image
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 3, 0, -3.5)
			};
			// Spans both columns and is centred, so it shares row 1 with the players icon and
			// label and appears between them.
			Grid.SetRow(tableGameTypeImage, 1);
			Grid.SetColumn(tableGameTypeImage, 0);
			Grid.SetColumnSpan(tableGameTypeImage, 2);
			tableGameTypeImage.SetBinding(Image.SourceProperty, "ShowGameType");
			tableGameTypeImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTypeImgWidth", converter: sizeConverter, converterParameter: "W"));
			tableGameTypeImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTypeImgHeight", converter: sizeConverter, converterParameter: "H"));
			tableGameTypeImage.SetBinding(VisualElement.IsVisibleProperty, "IsTable");
			grid.Children.Add(tableGameTypeImage);

			// Tournament
			var tournamentNameLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.White,
				FontSize = App.DefaultFontSize13,
				Margin = new Thickness(0, 18, 0, 0)
			};
			Grid.SetRow(tournamentNameLabel, 0);
			Grid.SetColumn(tournamentNameLabel, 0);
			Grid.SetColumnSpan(tournamentNameLabel, 2);
			tournamentNameLabel.SetBinding(Label.TextProperty, "DisplayTournamentName");
			tournamentNameLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTourney");
			grid.Children.Add(tournamentNameLabel);

			// Added before clockIcon and levelTimeLabel, so it is drawn behind them. At 0.3
			// opacity it acts as a translucent strip behind the level info.
			var levelBackground = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.StartAndExpand,
				BackgroundColor = Color.FromHex("#1D1D1D"),
				Opacity = 0.3,
				HeightRequest = 15,
				WidthRequest = 100,
				Margin = new Thickness(30, 5, 30, -5),
				CornerRadius = 10
			};
			Grid.SetRow(levelBackground, 1);
			Grid.SetColumn(levelBackground, 0);
			Grid.SetColumnSpan(levelBackground, 2);
			levelBackground.SetBinding(VisualElement.IsVisibleProperty, "IsTourney");
			grid.Children.Add(levelBackground);

			var clockIcon = new Image
			{
				Source = ImageSource.FromFile("IconClock"),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = 14,
				WidthRequest = 14,
				Margin = new Thickness(0, 5, 0, -5)
			};
			// Placed only in column 0 and centred there, so it sits in the middle of the left
			// half. The time label spans both columns, and its uneven margins move it off centre.
			Grid.SetRow(clockIcon, 1);
			Grid.SetColumn(clockIcon, 0);
			clockIcon.SetBinding(VisualElement.IsVisibleProperty, "IsTourney");
			grid.Children.Add(clockIcon);

			var levelTimeLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
				TextColor = Color.White,
				FontSize = App.DefaultFontSize10,
				Margin = new Thickness(10, 5, 15, -5)
			};
			Grid.SetRow(levelTimeLabel, 1);
			Grid.SetColumn(levelTimeLabel, 0);
			Grid.SetColumnSpan(levelTimeLabel, 2);
			// For example, a LevelTime of 15 is shown as "15 min".
			levelTimeLabel.SetBinding(Label.TextProperty, new Binding("LevelTime", stringFormat: "{0} min"));
			levelTimeLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTourney");
			grid.Children.Add(levelTimeLabel);

			// Same bindings as tableGameTypeImage except for the visibility flag, so the game type
			// stays in the same spot for both item kinds.
			var tourneyGameTypeImage = new Image
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 3, 0, -3.5)
			};
			Grid.SetRow(tourneyGameTypeImage, 1);
			Grid.SetColumn(tourneyGameTypeImage, 0);
			Grid.SetColumnSpan(tourneyGameTypeImage, 2);
			tourneyGameTypeImage.SetBinding(Image.SourceProperty, "ShowGameType");
			tourneyGameTypeImage.SetBinding(VisualElement.WidthRequestProperty, new Binding("GTypeImgWidth", converter: sizeConverter, converterParameter: "W"));
			tourneyGameTypeImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("GTypeImgHeight", converter: sizeConverter, converterParameter: "H"));
			tourneyGameTypeImage.SetBinding(VisualElement.IsVisibleProperty, "IsTourney");
			grid.Children.Add(tourneyGameTypeImage);

			var startTimeLabel = new Label
			{
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.End,
				TextColor = Color.White,
				FontSize = App.DefaultFontSize10,
				Margin = new Thickness(0, 4, 0, -4)
			};
			Grid.SetRow(startTimeLabel, 0);
			Grid.SetColumn(startTimeLabel, 0);
			Grid.SetColumnSpan(startTimeLabel, 2);
			// The output of LocalDateTimeConverter is inserted right after "Start time:" with no
			// space between them.
			startTimeLabel.SetBinding(Label.TextProperty, new Binding("ShowStartDateTime", converter: (IValueConverter)FindResource("LocalDateTimeConverter"), stringFormat: "Start time:{0}"));
			startTimeLabel.SetBinding(VisualElement.IsVisibleProperty, "IsTourney");
			grid.Children.Add(startTimeLabel);

			// Close button for watched tables
			var closeImage = new Image
			{
				Source = ImageSource.FromFile("Close_watcher"),
				WidthRequest = 20,
				HeightRequest = 20,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(-5, 0, 5, 0)
			};
			Grid.SetRow(closeImage, 0);
			Grid.SetColumn(closeImage, 0);
			Grid.SetColumnSpan(closeImage, 2);
			closeImage.SetBinding(VisualElement.IsVisibleProperty, "IsWatcher");
			grid.Children.Add(closeImage);

			// A 50x40 transparent box with the same alignment and margins as the 20x20 close
			// image. It widens the touch target around the image. Because it is added after the
			// image, it sits on top and receives the tap.
			var closeArea = new BoxView
			{
				WidthRequest = 50,
				HeightRequest = 40,
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(-5, 0, 5, 0)
			};
			Grid.SetRow(closeArea, 0);
			Grid.SetColumn(closeArea, 0);
			Grid.SetColumnSpan(closeArea, 2);
			closeArea.SetBinding(VisualElement.IsVisibleProperty, "IsWatcher");
			var closeTap = new TapGestureRecognizer();
			// Subscribed once for each built tile. The handler has to work out which item to close
			// from the tapped view's binding context, because nothing item-specific is captured
			// here.
			closeTap.Tapped += OnCloseTable;
			closeArea.GestureRecognizers.Add(closeTap);
			grid.Children.Add(closeArea);

			// The caller must assign the grid's BindingContext before any of the bindings above
			// produce text, images or visibility.
			return grid;
		}
	}
}
