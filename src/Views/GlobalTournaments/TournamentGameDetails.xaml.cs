/*
 * Builds in code the cell for one player row on the tournament game details page. The cell is a
 * dark grid holding a layered avatar and small labels. Each label pairs a translated caption with
 * a value bound to the row's data item. The bindings set no source, so they resolve against the
 * cell's binding context, which is the item being shown.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BriteNo.LanguageHelpers;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;

namespace BriteNo.Views.GlobalTournaments
{
    public partial class TournamentGameDetails : ContentPage, IDisposable
    {
        /// <summary>
        /// Each call builds a new grid and new labels, so no view is shared between rows. The cell
        /// is returned typed as object.
        /// </summary>
        private object LoadPlayerDataTemplate()
        {
            Color grayTextColor = Color.FromHex("#ADAFAE");

            Grid? grid = new Grid() { ColumnSpacing = 0, RowSpacing = 0, BackgroundColor = Color.FromHex("#212121"), Margin = new Thickness(0,4), Padding = new Thickness(0) };

            // The star weights 2, 15, 38, 44 and 1 add up to 100. The columns therefore take 2%,
            // 15%, 38%, 44% and 1% of the row width, and the two outer columns act as thin
            // gutters.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("2*") });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("15*") });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("38*") });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("44*") });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1*") });

            // The rows use fixed heights of 70, 45, 45 and 12, which gives 172 units per row. Both
            // avatar layers span all four rows.
            grid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("70") });
            grid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("45") });
            grid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("45") });
            grid.RowDefinitions.Add(new RowDefinition { Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("12") });

            // This is a static background that sits in the same cell as the native profile image.
            // Because it is added first, it is drawn underneath the native image.
            Image? imgProfile = new Image { Source = "AvatarBg", HorizontalOptions = LayoutOptions.CenterAndExpand, VerticalOptions = LayoutOptions.CenterAndExpand, StyleId = "BG_PlayerAvatar" };
            Grid.SetRow(imgProfile, 0);
            Grid.SetRowSpan(imgProfile, 4);
            Grid.SetColumn(imgProfile, 1);

            NativeProfileImage? imgProfileNative = new NativeProfileImage();
            Grid.SetRow(imgProfileNative, 0);
            Grid.SetRowSpan(imgProfileNative, 4);
            Grid.SetColumn(imgProfileNative, 1);
            // The image source is the item's ProfileImageURL, passed through the SetProfileImage
            // converter from the application resources.
            imgProfileNative.SetBinding(Image.SourceProperty, new Binding() { Converter = App.Current.Resources["SetProfileImage"] as IValueConverter, Path = "ProfileImageURL" });

            // The name spans both text columns. NoWrap keeps it on one line, so a long name is cut
            // off rather than wrapped.
            Label? lblPlayerName = new Label
            {
                FontSize = App.DefaultFontSize15,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.End,
                Margin = new Thickness(5, 0, 0, 0),
                LineBreakMode = LineBreakMode.NoWrap
            };
            Grid.SetRow(lblPlayerName, 0);
            Grid.SetColumn(lblPlayerName, 2);
            Grid.SetColumnSpan(lblPlayerName, 2);

            lblPlayerName.SetBinding(Label.TextProperty, "Players");
            // The name colour comes from the Chips value through the WinnerTextColor converter, so
            // it follows the chip count rather than the name.
            lblPlayerName.SetBinding(Label.TextColorProperty, "Chips", converter: App.Current.Resources["WinnerTextColor"] as IValueConverter);

            Span payoutValue = new Span();
            // The value is formatted as " : {0}". For example, a TicketPayout of 50 shows the
            // caption followed by " : 50".
            payoutValue.SetBinding(Span.TextProperty, "TicketPayout", stringFormat: " : {0}");
            Label? lblPayoutTitle = new Label { FormattedText = new FormattedString() { Spans = { new Span { Text = Translate("lblPayout") }, payoutValue } }, TextColor = grayTextColor, FontSize = App.DefaultFontSize11, VerticalTextAlignment = TextAlignment.End, Margin = new Thickness(5, 0, 0, 0), HorizontalTextAlignment = TextAlignment.Start };
            Grid.SetRow(lblPayoutTitle, 0);
            Grid.SetColumn(lblPayoutTitle, 3);

            Label? lblRank = new Label { TextColor = grayTextColor, FontSize = App.DefaultFontSize11, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(5, 0, 0, 0) };
            Grid.SetRow(lblRank, 1);
            Grid.SetColumn(lblRank, 2);
            // This caption is a fixed English string, not a translated one. For example, an Sr of
            // 3 shows "Ranking: 3".
            lblRank.SetBinding(Label.TextProperty, "Sr", stringFormat: "Ranking: {0}");

            Span tableIdValue = new Span();
            tableIdValue.SetBinding(Span.TextProperty, "ShowTableId", stringFormat: " {0}");
            Label? lblpayoutTitle = new Label { TextColor = grayTextColor, FontSize = App.DefaultFontSize11, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(5, 0, 0, 0), FormattedText = new FormattedString() { Spans = { new Span { Text = Translate("lblTableId") }, tableIdValue } } };
            Grid.SetRow(lblpayoutTitle, 1);
            Grid.SetColumn(lblpayoutTitle, 3);

            Span chipsValue = new Span();
            // Chips first goes through CurrencyConverter with the parameter "WithoutSymbol". The
            // converted text is then formatted as ": {0}".
            chipsValue.SetBinding(Span.TextProperty, new Binding("Chips", converter: App.Current.Resources["CurrencyConverter"] as IValueConverter, converterParameter: "WithoutSymbol", stringFormat: ": {0}"));
            Label? lblPChipsTitle = new Label { TextColor = grayTextColor, FontSize = App.DefaultFontSize11, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(5, 0, 0, 0), FormattedText = new FormattedString() { Spans = { new Span { Text = Translate("RunningTourPChips") }, chipsValue } } };
            Grid.SetRow(lblPChipsTitle, 2);
            Grid.SetColumn(lblPChipsTitle, 2);

            Span bountyValue = new Span();
            bountyValue.SetBinding(Span.TextProperty, "Bounty", stringFormat: " {0}");
            Label? lblBountyTitle = new Label { TextColor = grayTextColor, FontSize = App.DefaultFontSize11, HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(5, 0, 0, 0), FormattedText = new FormattedString() { Spans = { new Span { Text = Translate("IsBounty") }, bountyValue } } };
            Grid.SetRow(lblBountyTitle, 2);
            Grid.SetColumn(lblBountyTitle, 3);
            // The whole bounty label, caption included, is hidden whenever IsBounty is false.
            lblBountyTitle.SetBinding(VisualElement.IsVisibleProperty, "IsBounty");

            // Children added later are drawn on top. Adding the background avatar before the
            // native image keeps the native image visible above it.
            grid.Children.Add(imgProfile);
            grid.Children.Add(imgProfileNative);
            grid.Children.Add(lblPlayerName);
            grid.Children.Add(lblPayoutTitle);
            grid.Children.Add(lblRank);
            grid.Children.Add(lblpayoutTitle);
            grid.Children.Add(lblPChipsTitle);
            grid.Children.Add(lblBountyTitle);
            // The grid becomes the View of a NativeViewCell, and that cell is what the method
            // returns.
            return new NativeViewCell { View = grid };
        }

        /// <summary>
        /// Creates a TranslateExtension for the key and calls ProvideValue with a null service
        /// provider. The result is a plain string fixed when the cell is built, not a binding that
        /// would update later.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
