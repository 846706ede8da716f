/*
 * Draws a check box as an image and a label side by side, driven by bindable properties. A change
 * to IsChecked or to either image source reruns ShowState, so the image keeps matching the state.
 * Text and colour go straight to the label. A tap anywhere on the view flips IsChecked and then
 * reports the id and the new state through OnCheckedChanged.
 */
using System;
using BriteNo.UtilityClasses;
using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// A check box drawn as an image (checked / unchecked source) followed by its text. A tap flips
    /// IsChecked and raises OnCheckedChanged with the box's CheckID and the new state.
    /// </summary>
    public class CSTCheckBox : ContentView
    {
        /// <summary>
        /// Defaults to empty and is read only when a tap raises OnCheckedChanged.
        /// </summary>
        public static readonly BindableProperty CheckIDProperty = BindableProperty.Create(nameof(CheckID), typeof(string), typeof(CSTCheckBox), "");
        public static readonly BindableProperty CheckTextProperty = BindableProperty.Create(nameof(CheckText), typeof(string), typeof(CSTCheckBox), "",
            propertyChanged: (b, o, n) => ((CSTCheckBox)b).label.Text = (string)n);
        /// <summary>
        /// Kept as a hex string and turned into a Color on every change.
        /// </summary>
        public static readonly BindableProperty CheckTextColorProperty = BindableProperty.Create(nameof(CheckTextColor), typeof(string), typeof(CSTCheckBox), "#FFFFFF",
            propertyChanged: (b, o, n) => ((CSTCheckBox)b).label.TextColor = Color.FromHex((string)n));
        /// <summary>
        /// Only the tap handler raises OnCheckedChanged, so changing IsChecked from code or a
        /// binding just redraws the image.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CSTCheckBox), false,
            propertyChanged: (b, o, n) => ((CSTCheckBox)b).ShowState());
        // Unless its user sets others, a box shows the images of the lobby's boxes (NewGameLobby.xaml).
        public static readonly BindableProperty ChackedImageSourceProperty = BindableProperty.Create(nameof(ChackedImageSource), typeof(ImageSource), typeof(CSTCheckBox), null,
            propertyChanged: (b, o, n) => ((CSTCheckBox)b).ShowState(), defaultValueCreator: b => (ImageSource)"CheckLobbyFilter2");
        /// <summary>
        /// defaultValueCreator builds the default from an image name for each box, so ShowState has
        /// a source even when none is set.
        /// </summary>
        public static readonly BindableProperty UnCheckedImageSourceProperty = BindableProperty.Create(nameof(UnCheckedImageSource), typeof(ImageSource), typeof(CSTCheckBox), null,
            propertyChanged: (b, o, n) => ((CSTCheckBox)b).ShowState(), defaultValueCreator: b => (ImageSource)"CheckLobbyFilter1");

        public string CheckID { get => (string)GetValue(CheckIDProperty); set => SetValue(CheckIDProperty, value); }
        public string CheckText { get => (string)GetValue(CheckTextProperty); set => SetValue(CheckTextProperty, value); }
        public string CheckTextColor { get => (string)GetValue(CheckTextColorProperty); set => SetValue(CheckTextColorProperty, value); }
        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public ImageSource ChackedImageSource { get => (ImageSource)GetValue(ChackedImageSourceProperty); set => SetValue(ChackedImageSourceProperty, value); }
        public ImageSource UnCheckedImageSource { get => (ImageSource)GetValue(UnCheckedImageSourceProperty); set => SetValue(UnCheckedImageSourceProperty, value); }

        /// <summary>The box's CheckID and its new state, after a tap.</summary>
        public event Action<string, bool> OnCheckedChanged;

        /// <summary>
        /// Both states' images share this fixed 24 by 24 size, so the label doesn't shift when the
        /// box is ticked.
        /// </summary>
        readonly Image image = new Image { WidthRequest = 24, HeightRequest = 24, VerticalOptions = LayoutOptions.Center };
        readonly Label label = new Label { TextColor = Color.White, VerticalOptions = LayoutOptions.Center };

        public CSTCheckBox()
        {
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5, Children = { image, label } };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) =>
            {
                try
                {
                    // Setting IsChecked redraws the image through its propertyChanged before the
                    // event fires, so handlers see the new state already shown.
                    IsChecked = !IsChecked;
                    OnCheckedChanged?.Invoke(CheckID, IsChecked);
                }
                catch (Exception ex)
                {
                    ModCommon.TraceLog("Error CSTCheckBox-Tapped " + ex.Message);
                }
            };
            GestureRecognizers.Add(tap);
            // Needed because the default IsChecked of false never triggers propertyChanged, which
            // would leave the image without a source.
            ShowState();
        }

        void ShowState() => image.Source = IsChecked ? ChackedImageSource : UnCheckedImageSource;
    }
}
