/*
 * A touchable button view whose content is a one-cell Grid holding a stretched image with a label
 * on top. Its three bindable properties copy each new value straight into that image or label from
 * their propertyChanged callbacks.
 */
using System;
using System.Globalization;
using TouchEffect;
using Xamarin.Forms;

namespace BriteNo.Views.ActionButton
{
    /// <summary>
    /// The app's button: an image with a text over it, which shrinks while pressed (TouchView) and
    /// raises Completed when the touch ends on it.
    /// </summary>
    public class SubmitImage : TouchView
    {
        /// <summary>
        /// The callback runs only when the value changes, so with the null default the image has no
        /// source until one is assigned.
        /// </summary>
        public static readonly BindableProperty RegularSourceProperty = BindableProperty.Create(nameof(RegularSource), typeof(ImageSource), typeof(SubmitImage), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SubmitImage)bindable).ObjImage.Source = (ImageSource)newValue);

        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(SubmitImage), "",
            propertyChanged: (bindable, oldValue, newValue) => ((SubmitImage)bindable).ObjLabel.Text = (string)newValue);

        /// <summary>The text's size, given as a number in text ("15").</summary>
        public static readonly BindableProperty LabelFontSizeProperty = BindableProperty.Create(nameof(LabelFontSize), typeof(string), typeof(SubmitImage), "17",
            propertyChanged: (bindable, oldValue, newValue) => ((SubmitImage)bindable).ObjLabel.FontSize = Convert.ToDouble(newValue, CultureInfo.InvariantCulture));

        readonly Image ObjImage = new Image { Aspect = Aspect.Fill };
        /// <summary>
        /// FontSize 17 matches the LabelFontSize default, because a default value never fires its
        /// callback; this locally set value also overrides a font size in the style.
        /// </summary>
        readonly Label ObjLabel = new Label { HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center, FontSize = 17 };

        public SubmitImage()
        {
            ObjLabel.SetDynamicResource(StyleProperty, "SubmitButtonStyle");
            // The label is added after the image, so it draws over the image in the shared cell.
            Content = new Grid { Children = { ObjImage, ObjLabel } };
        }

        public ImageSource RegularSource
        {
            get { return (ImageSource)GetValue(RegularSourceProperty); }
            set { SetValue(RegularSourceProperty, value); }
        }

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }

        public string LabelFontSize
        {
            get { return (string)GetValue(LabelFontSizeProperty); }
            set { SetValue(LabelFontSizeProperty, value); }
        }
    }
}
