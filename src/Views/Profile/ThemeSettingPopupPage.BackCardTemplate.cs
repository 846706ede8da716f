/*
 * Declares bindable properties for a back-card's image, name and selection state, and builds a
 * reusable grid that shows a card image, a selection overlay and a name caption. The template's
 * bindings use string paths named after these properties, so they resolve against whatever binding
 * context the created view receives. Renaming a property without updating its path breaks the
 * binding silently rather than at compile time.
 */
using DLToolkit.Forms.Controls;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BriteNo.Views.Profile
{
    public partial class ThemeSettingPopupPage : PopupPage
    {
        #region Bindable Properties
        public ImageSource BackCardImage
        {
            get { return (ImageSource)GetValue(BackCardImageProperty); }
            set { SetValue(BackCardImageProperty, value); }
        }

        /// <summary>
        /// Defaults to null, so the card image stays empty until a source is assigned.
        /// </summary>
        public static readonly BindableProperty BackCardImageProperty =
            BindableProperty.Create(nameof(BackCardImage), typeof(ImageSource), typeof(ThemeSettingPopupPage), default(ImageSource));

        public string BackCardDisplayName
        {
            get { return (string)GetValue(BackCardDisplayNameProperty); }
            set { SetValue(BackCardDisplayNameProperty, value); }
        }

        public static readonly BindableProperty BackCardDisplayNameProperty =
            BindableProperty.Create(nameof(BackCardDisplayName), typeof(string), typeof(ThemeSettingPopupPage), default(string));

        public double ImageOpacity
        {
            get { return (double)GetValue(ImageOpacityProperty); }
            set { SetValue(ImageOpacityProperty, value); }
        }

        /// <summary>
        /// Defaults to 0.2 when no value has been set.
        /// </summary>
        public static readonly BindableProperty ImageOpacityProperty =
            BindableProperty.Create(nameof(ImageOpacity), typeof(double), typeof(ThemeSettingPopupPage), 0.2d);

        /// <summary>
        /// Despite the name, this is a bool, and the template binds it to visibility rather than
        /// opacity.
        /// </summary>
        public bool ImageOpacity2
        {
            get { return (bool)GetValue(ImageOpacity2Property); }
            set { SetValue(ImageOpacity2Property, value); }
        }

        public static readonly BindableProperty ImageOpacity2Property =
            BindableProperty.Create(nameof(ImageOpacity2), typeof(bool), typeof(ThemeSettingPopupPage), false);
        #endregion

        #region Templates
        /// <summary>
        /// Static and stateless, so each call returns a fresh, independent view tree that takes its
        /// data only through bindings.
        /// </summary>
        private static View CreateBackcardItemView()
        {
            // Rows total 4+40+145+65+4 = 258 units. Star columns split 2.5:50:20:2.5 of 75, so
            // columns 1 and 2 together take 70/75 (about 93%) of the width, with thin side
            // gutters.
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(4) },
                    new RowDefinition { Height = new GridLength(40) },
                    new RowDefinition { Height = new GridLength(145) },
                    new RowDefinition { Height = new GridLength(65) },
                    new RowDefinition { Height = new GridLength(4) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(20, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) }
                }
            };

            // The 65-unit height request sits centered inside the 145-unit row, leaving space
            // around the card image.
            var backImage = new Image
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                HeightRequest = 65d
            };
            backImage.SetBinding(Image.SourceProperty, "BackCardImage");
            Grid.SetRow(backImage, 2);
            Grid.SetColumn(backImage, 1);
            Grid.SetColumnSpan(backImage, 2);
            grid.Children.Add(backImage);

            // Shares row 2 and the same column span as the card image, and is added after it, so
            // it draws on top as a full-row-height overlay.
            var selectedImage = new Image
            {
                Source = "SelectedBackcard",
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 145d,
                HorizontalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(0d, 0d, 0d, 0d)
            };
            // The overlay shows only while the bound flag is true; the default of false keeps it
            // hidden.
            selectedImage.SetBinding(VisualElement.IsVisibleProperty, "ImageOpacity2");
            Grid.SetRow(selectedImage, 2);
            Grid.SetColumn(selectedImage, 1);
            Grid.SetColumnSpan(selectedImage, 2);
            grid.Children.Add(selectedImage);

            // Sits in the 65-unit row under the images and is pinned to the top of that row.
            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Start,
                TextColor = Color.FromHex("#F7C639"),
                FontAttributes = FontAttributes.Bold,
                FontSize = App.DefaultFontSize13
            };
            nameLabel.SetBinding(Label.TextProperty, "BackCardDisplayName");
            Grid.SetRow(nameLabel, 3);
            Grid.SetColumn(nameLabel, 1);
            Grid.SetColumnSpan(nameLabel, 2);
            grid.Children.Add(nameLabel);

            // The caller is responsible for attaching the returned grid and giving it a binding
            // context.
            return grid;
        }
        #endregion
    }
}
