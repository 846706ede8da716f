/*
 * Styles NativeEntry on Android from the element's boolean flags when it is attached. It first
 * applies defaults: no suggestions, the inputBorder background, vertical centering and a monospace
 * typeface. It then checks the flags in a fixed order, and each true flag overwrites the input
 * type, background, padding or alignment. When several flags touch the same property, the later
 * check wins. Flags are read only once per element.
 */
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using ContextCompat = Android.Support.V4.Content.ContextCompat;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(NativeEntry), typeof(NativeEntryRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeEntryRenderer : EntryRenderer
    {
        public NativeEntryRenderer(Context context) : base(context)
        {
            AutoPackage = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.InputType = InputTypes.TextFlagNoSuggestions;
                Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.inputBorder);
                Control.Gravity = GravityFlags.CenterVertical;
                Control.Typeface = Typeface.Monospace;
                NativeEntry objGE = Element as NativeEntry;

                // Input-type flags replace rather than combine. With IsAllLetersCap and
                // IsOnlyNumbers both true, the entry ends as ClassNumber because the later
                // assignment overwrites the earlier one.
                if (objGE.IsAllLetersCap)
                {
                    Control.InputType = InputTypes.ClassText | InputTypes.TextFlagCapCharacters;
                }
                if (objGE.IsOnlyNumbers)
                {
                    Control.InputType = InputTypes.ClassNumber;
                }
                if (objGE.IsMobileNumbers)
                {
                    Control.InputType = InputTypes.ClassPhone;
                }
                if (objGE.IsCustomtPassword)
                {
                    Control.InputType = InputTypes.ClassText | InputTypes.TextVariationPassword;
                }

                if (objGE.IsTxtSearchMember)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.txt_search_member);
                    Control.SetPadding(80, 10, 25, 10);
                }
                // IsOnlyDecimal selects the phone input class, not a decimal number class.
                if (objGE.IsOnlyDecimal)
                {
                    Control.InputType = InputTypes.ClassPhone;
                }
                if (objGE.IsDecimal && Control != null)
                {
                    // The allowed keys are the ten digits plus the nl-NL currency decimal
                    // separator, a comma. The key listener rejects every other character, so a
                    // period typed on a device using periods is refused.
                    var digits = $"1234567890{CultureInfo.CreateSpecificCulture("nl-NL").NumberFormat.CurrencyDecimalSeparator}";
                    Control.InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
                    Control.KeyListener = DigitsKeyListener.GetInstance(digits);
                }
                

                // Background flags follow. Each one replaces the background and padding set by
                // earlier ones: IsShowBG after IsHideBG restores a visible border with padding 20,
                // 10, 25, 10.
                if (objGE.IsHideBG)
                {
                    Control.SetPadding(20, 0, 25, 0);
                    Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
                }
                if (objGE.IsShowBG)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.inputBorderGrayBG);
                    Control.SetPadding(20, 10, 25, 10);
                }
                if (objGE.IsLoginUserNameBG)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.login_username_bg);
                    Control.SetPadding(50, 0, 0, 0);
                }
                if (objGE.IsBorderless)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.InputModelBorderless);
                    Control.SetPadding(50, 0, 0, 0);
                }
                // The password background's left inset depends on IsMobileNumbers: 70 pixels with
                // start alignment for phone input, 150 pixels otherwise.
                if (objGE.IsLoginPassBG)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.login_password_bg);
                    if (objGE.IsMobileNumbers)
                    {
                        Control.TextAlignment = Android.Views.TextAlignment.TextStart;
                        Control.SetPadding(70, 0, 0, 0);
                    }
                    else
                    {
                        Control.SetPadding(150, 0, 0, 0);
                    }
                }
                if (objGE.IsPlaneTextBG)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.plane_text_bg);
                    Control.SetPadding(50, 0, 0, 0);
                }
                if (objGE.IsDropDownBG)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.dropdown_bg);
                    Control.SetPadding(20, 10, 25, 10);
                }
                if (objGE.IsRegDropDownBG)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.dropdown_bg);
                    Control.SetPadding(150, 10, 25, 10);
                }
                if (objGE.IsShowBGC)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.box_message_left);
                    Control.SetPadding(20, 10, 25, 10);
                }
                if (objGE.IsPlayerEntry)
                {
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.search_bg);
                    Control.SetPadding(50, 0, 0, 0);
                }
                // Alignment flags run last, so they override the left padding from any background
                // flag above. IsISDT, checked after IsTextAlignFromStart, wins with 100 pixels
                // when both are set.
                if (objGE.IsTextAlignFromStart)
                {
                    Control.TextAlignment = Android.Views.TextAlignment.TextStart;
                    Control.SetPadding(40, 0, 0, 0);
                }
                if (objGE.IsISDT)
                {
                    Control.TextAlignment = Android.Views.TextAlignment.TextStart;
                    Control.SetPadding(100, 0, 0, 0);
                }
            }
        }
    }
}
