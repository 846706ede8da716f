/*
 * Makes a tappable bet-bar button: a fixed background image with a bold white label drawn over it.
 * Its text, font size, visibility, enabled state and opacity all follow the control's own bindable
 * properties. A tap raises OnButtonClickClicked with the current ButtonType and ButtonValue, so
 * callers set those and subscribe before the button can be tapped. Disposal releases a
 * SafeFileHandle wrapping IntPtr.Zero and sets a flag so this happens once.
 */
using System;
using System.Runtime.InteropServices;

using Xamarin.Forms;

using BriteNo.UtilityClasses;

namespace BriteNo.Views.GameTables.SubViews
{
    /// <summary>
    /// Custom GridView Control
    /// </summary>
    public class CSTButtonBetBar : Grid, IDisposable
    {
        public static readonly BindableProperty ImageSourceProperty =
       BindableProperty.Create(propertyName: "ImageSource",
                         returnType: typeof(string),
                         declaringType: typeof(CSTButtonBetBar),
                         defaultValue: BriteNo.Models.GameTableCard.BLANKIMAGE,
                         defaultBindingMode: BindingMode.OneWay,
                         propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        /// <summary>
        /// Sent as the first argument of OnButtonClickClicked; it stays empty until a caller sets
        /// it.
        /// </summary>
        public static readonly BindableProperty ButtonTypeProperty =
                     BindableProperty.Create(propertyName: "ButtonType",
                     returnType: typeof(string),
                     declaringType: typeof(CSTButtonBetBar),
                     defaultValue: "",
                     defaultBindingMode: BindingMode.OneWay,
                     propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public string ButtonType
        {
            get { return (string)GetValue(ButtonTypeProperty); }
            set { SetValue(ButtonTypeProperty, value); }
        }

        /// <summary>
        /// Sent as the second argument of OnButtonClickClicked; it starts at 0.0, so a tap before
        /// it is set reports zero.
        /// </summary>
        public static readonly BindableProperty ButtonValueProperty = BindableProperty.Create(propertyName: "ButtonValue",
         returnType: typeof(double),
         declaringType: typeof(CSTButtonBetBar),
         defaultValue: 0.0,
         defaultBindingMode: BindingMode.OneWay
         );
        public double ButtonValue
        {
            get { return (double)GetValue(ButtonValueProperty); }
            set
            {
                SetValue(ButtonValueProperty, value);
            }
        }

        public static readonly BindableProperty ButtonTextProperty =
                BindableProperty.Create(propertyName: "ButtonText",
                returnType: typeof(string),
                declaringType: typeof(CSTButtonBetBar),
                defaultValue: "",
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public string ButtonText
        {
            get { return (string)GetValue(ButtonTextProperty); }
            set { SetValue(ButtonTextProperty, value); }
        }

        /// <summary>
        /// Drives IsVisible through the constructor's binding; because it defaults to true, the
        /// button shows unless a caller hides it.
        /// </summary>
        public static readonly BindableProperty VisibilityBTNProperty =
                     BindableProperty.Create(propertyName: "VisibilityBTN",
                     returnType: typeof(bool),
                     declaringType: typeof(CSTButtonBetBar),
                     defaultValue: true,
                     defaultBindingMode: BindingMode.OneWay,
                     propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public bool VisibilityBTN
        {
            get { return (bool)GetValue(VisibilityBTNProperty); }
            set { SetValue(VisibilityBTNProperty, value); }
        }

        /// <summary>
        /// Drives IsEnabled and, through ActionButtonOpacityConverter, Opacity, so one flag
        /// controls both the state and the look.
        /// </summary>
        public static readonly BindableProperty EnableBTNProperty =
                         BindableProperty.Create(propertyName: "EnableBTN",
                         returnType: typeof(bool),
                         declaringType: typeof(CSTButtonBetBar),
                         defaultValue: true,
                         defaultBindingMode: BindingMode.OneWay,
                         propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public bool EnableBTN
        {
            get { return (bool)GetValue(EnableBTNProperty); }
            set { SetValue(EnableBTNProperty, value); }
        }

        /// <summary>
        /// Bound to the label's FontSize. Its default matches the size AddControl sets, so the text
        /// size changes only when this property does.
        /// </summary>
        public static readonly BindableProperty ActionFontSizeProperty =
         BindableProperty.Create(propertyName: "ActionFontSize",
         returnType: typeof(double),
         declaringType: typeof(CSTButtonBetBar),
         defaultValue: App.DefaultFontSize14,
         defaultBindingMode: BindingMode.OneWay,
         propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));
        public double ActionFontSize
        {
            get { return (double)GetValue(ActionFontSizeProperty); }
            set { SetValue(ActionFontSizeProperty, value); }
        }

        Image btnImage;
        Label btnText;
        bool disposed;
        public event ButtonClickDelegate OnButtonClickClicked;

        /// <summary>
        /// Each instance gets its own recognizer, which is attached to the grid itself rather than
        /// to the image or the label.
        /// </summary>
        TapGestureRecognizer OnButtonClickRecognizer = new TapGestureRecognizer();
        private ActionButtonOpacityConverter ObjConverter = new ActionButtonOpacityConverter();
        /// <summary>
        /// AddControl runs before BindingContext is set; the label bindings made there pick up
        /// their values once the context becomes this control.
        /// </summary>
        public CSTButtonBetBar()
        {
            AddControl();
            this.BindingContext = this;
            this.Padding = 0;
            this.SetBinding(IsVisibleProperty, new Binding("VisibilityBTN"));
            this.SetBinding(IsEnabledProperty, new Binding("EnableBTN"));
            this.SetBinding(OpacityProperty, new Binding() { Path = "EnableBTN", Converter = ObjConverter });

            OnButtonClickRecognizer.Tapped += (sender, e) =>
              {
                  OnButtonClick();
              };
            this.GestureRecognizers.Add(OnButtonClickRecognizer);
        }
        /// <summary>
        /// One star row and one star column give a single cell. The label is added after the image
        /// so that it draws on top.
        /// </summary>
        public void AddControl()
        {
            this.RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(100, GridUnitType.Star) });
            this.ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(100, GridUnitType.Star) });

            // Size is given in pixels (191.25 by 76.5) and converted to device-independent units
            // through the App helpers.
            btnImage = new Image()
            {
                Source = "commonbgdown.png",
                Aspect = Aspect.Fill,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = App.ConvertWidthPixelsToDp(191.25f),
                HeightRequest = App.ConvertHeightPixelsToDp(76.5f),

            };
            Grid.SetRow(btnImage, 0);
            Grid.SetColumn(btnImage, 0);
            this.Children.Add(btnImage);

            btnText = new Label()
            {
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = App.DefaultFontSize14,
            };
            btnText.SetBinding(Label.TextProperty, new Binding("ButtonText"));
            btnText.SetBinding(Label.FontSizeProperty, new Binding("ActionFontSize"));
            Grid.SetRow(btnText, 0);
            Grid.SetColumn(btnText, 0);
            this.Children.Add(btnText);
        }


        /// <summary>
        /// Invoke is called directly, so a subscriber must exist before any tap or the tap throws.
        /// </summary>
        private void OnButtonClick()
        {
            OnButtonClickClicked.Invoke(this.ButtonType, this.ButtonValue);
        }
        #region Dispose member variables

        /// <summary>
        /// The finalizer calls the public Dispose, which runs Dispose(true); the disposed flag
        /// makes later calls no-ops.
        /// </summary>
        ~CSTButtonBetBar()
        {
            Dispose();
        }

        // Other managed resources this class uses.
        SafeHandle handle = new Microsoft.Win32.SafeHandles.SafeFileHandle(IntPtr.Zero, false);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call releases handle; later calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Free any other managed objects here.
                handle.Dispose();
            }
            disposed = true;
        }

        #endregion

    }
}
