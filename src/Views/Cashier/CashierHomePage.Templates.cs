/*
 * Builds in code a ViewCell that shows one transaction as a single 130-unit grid row: a date drawn
 * over a background image, then amount, type and reference, each bound by property name to the
 * cell's binding context. LoadDataTemplate creates the grid, and FindConverter supplies the
 * converters for date and amount by key, searching the owning page's resources first and then the
 * application's. Set root to the page before loading, or only application resources are searched.
 */
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace BriteNo.Views.Cashier {
    public partial class CashierHomePage : global::Xamarin.Forms.ContentPage {
        
        private sealed class TransactionCellTemplate {
            
            /// <summary>
            /// Page whose Resources FindConverter searches first; when null, that step is skipped.
            /// </summary>
            internal CashierHomePage root;

            internal object LoadDataTemplate() {
                var grid = new Grid {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    Padding = new Thickness(0)
                };
                // Star weights total 1+20+32+15+31+1 = 100, so each column gets its weight as a
                // percentage of the width; for example, the amount column takes 32%. Columns 0 and
                // 5 hold no children and act as side margins.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(32, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(31, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(130) });

                // The image is added before the date label in the same cell, so the label is drawn
                // on top of it.
                var dateBackground = new Image {
                    Source = ImageSource.FromFile("date_bg"),
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    WidthRequest = 500,
                    HeightRequest = 90
                };
                Grid.SetRow(dateBackground, 0);
                Grid.SetColumn(dateBackground, 1);
                grid.Children.Add(dateBackground);

                var dateLabel = new Label {
                    TextColor = Color.White,
                    FontSize = App.DefaultFontSize10,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 1);
                // If FindConverter finds nothing, the converter is null and the binding applies no
                // conversion.
                dateLabel.SetBinding(Label.TextProperty, new Binding("DATE", converter: FindConverter("dateTimeToDateConverter")));
                grid.Children.Add(dateLabel);

                var amountLabel = new Label {
                    FontSize = App.DefaultFontSize12,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 2);
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", converter: FindConverter("CurrencyConverter")));
                grid.Children.Add(amountLabel);

                var typeLabel = new Label {
                    FontSize = App.DefaultFontSize12,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(typeLabel, 0);
                Grid.SetColumn(typeLabel, 3);
                typeLabel.SetBinding(Label.TextProperty, new Binding("TYPE"));
                grid.Children.Add(typeLabel);

                var referenceLabel = new Label {
                    FontSize = App.DefaultFontSize12,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(referenceLabel, 0);
                Grid.SetColumn(referenceLabel, 4);
                referenceLabel.SetBinding(Label.TextProperty, new Binding("REFERENCE"));
                grid.Children.Add(referenceLabel);

                return new ViewCell { View = grid };
            }

            /// <summary>
            /// Page resources take precedence over application resources for the same key.
            /// </summary>
            private IValueConverter FindConverter(string key) {
                object value;
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value)) {
                    // A value found under the key that is not an IValueConverter yields null here,
                    // and the application resources are not searched.
                    return value as IValueConverter;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value)) {
                    return value as IValueConverter;
                }
                // The key is absent from both dictionaries, or no page or application resources
                // are available.
                return null;
            }
        }
    }
}
