/*
 * Styles NativeEditor on Android. After the base creates the native text control, it moves the
 * caret to the end if the control is focused, then sets padding, a monospace typeface and a
 * background chosen by IsShowBGChat.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using BriteNo.Droid.CustomRenderer;
using BriteNo.NativeControls;
using BriteNo.UtilityClasses;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ContextCompat = Android.Support.V4.Content.ContextCompat;

[assembly: ExportRenderer(typeof(NativeEditor), typeof(NativeEditorRenderer))]
namespace BriteNo.Droid.CustomRenderer
{
    class NativeEditorRenderer : EditorRenderer
    {
        public NativeEditorRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            // When the control already has focus, the caret is placed after the last character,
            // e.g. index 5 for the text hello.
            if (Control.IsFocused)
            {
                Control.SetSelection(Control.Text.Length);
            }

            if (Control != null)
            {
                UpdateValues();
            }
        }
        void UpdateValues()
        {
            try
            {
                NativeEditor objMyEditor = Element as NativeEditor;
                // Both branches set the same padding (20, 10, 25, 10 pixels) and typeface; only
                // the background differs: transparent for chat style, the chatTextbox drawable
                // otherwise. Any exception is swallowed, leaving the base look.
                if (objMyEditor.IsShowBGChat)
                {
                    Control.SetPadding(20, 10, 25, 10);
                    Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
                    Control.Typeface = Typeface.Monospace;
                }
                else
                {
                    Control.SetPadding(20, 10, 25, 10);
                    Control.Background = ContextCompat.GetDrawable(Context, Resource.Drawable.chatTextbox);
                    Control.Typeface = Typeface.Monospace;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
