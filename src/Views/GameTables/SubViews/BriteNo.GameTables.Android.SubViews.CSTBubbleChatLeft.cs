/*
 * Draws a left-side chat bubble 180 units wide: a grey frame holding a label bound to
 * LeftPlayerChatText, above a tail image. The constructor makes the control its own binding
 * context so the label follows the property, and it builds the two-row grid once. Disposal
 * releases a SafeFileHandle wrapping IntPtr.Zero that the control does not own, and sets a flag so
 * the release happens once.
 */
using System;
using System.Runtime.InteropServices;

using Xamarin.Forms;

namespace BriteNo.Views.GameTables.SubViews
{
    public class CSTBubbleChatLeft : Grid, IDisposable
    {
        #region Declartions
        public static readonly BindableProperty LeftPlayerChatTextProperty =
            BindableProperty.Create(propertyName: "LeftPlayerChatText",
                              returnType: typeof(string),
                              declaringType: typeof(CSTBubbleChatLeft),
                              defaultValue: "",
                              defaultBindingMode: BindingMode.OneWay,
                              propertyChanged: default(BindableProperty.BindingPropertyChangedDelegate));

        public string LeftPlayerChatText
        {
            get { return (string)GetValue(LeftPlayerChatTextProperty); }
            set
            {
                SetValue(LeftPlayerChatTextProperty, value);
            }
        }
        private Frame frmChatMsg1;
        Label lblChatMsg1;
        Image ChatIcon1;
        #endregion
        public CSTBubbleChatLeft()
        {
            // Makes the label's LeftPlayerChatText binding read this control's own property.
            this.BindingContext = this;
            AddControl();
            this.RowSpacing = 0;
            this.ColumnSpacing = 0;
            this.Padding = 0;
            this.WidthRequest = 180;

        }
        /// <summary>
        /// Inserts at indexes 0 and 1 into an empty grid and runs from the constructor; calling it
        /// again would add extra definitions and a second frame and tail.
        /// </summary>
        public void AddControl()
        {
            this.RowDefinitions.Insert(0, new RowDefinition() { Height = new GridLength(55, GridUnitType.Absolute) });
            this.RowDefinitions.Insert(1, new RowDefinition() { Height = new GridLength(15, GridUnitType.Absolute) });

            // Star widths of 10 and 90 would split the 180 width into about 18 and 162, though
            // both children span both columns.
            this.ColumnDefinitions.Insert(0, new ColumnDefinition() { Width = new GridLength(10, GridUnitType.Star) });
            this.ColumnDefinitions.Insert(1, new ColumnDefinition() { Width = new GridLength(90, GridUnitType.Star) });

            // Margins of 1 on top and -1 below shift the frame one unit down toward the tail row,
            // so bubble and tail meet.
            frmChatMsg1 = new Frame
            {
                Margin = new Thickness(0, 1, 0, -1),
                HasShadow = false,
                Padding = 5,
                BackgroundColor = Color.FromHex("#e6e6e6"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.End,

            };
            lblChatMsg1 = new Label
            {
                FontSize = 11,
                TextColor = Color.FromHex("#010202"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            lblChatMsg1.SetBinding(Label.TextProperty, new Binding("LeftPlayerChatText"));
            frmChatMsg1.Content = lblChatMsg1;
            Grid.SetRow(frmChatMsg1, 0);
            Grid.SetColumn(frmChatMsg1, 0);
            Grid.SetColumnSpan(frmChatMsg1, 2);
            this.Children.Add(frmChatMsg1);

            // The tail sits in the 15-high second row. A left margin of 6 nudges it right, and a
            // right margin of -6 offsets that.
            ChatIcon1 = new Image
            {
                Source = "callout_tail_left.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(6, 0, -6, 3),

            };
            Grid.SetRow(ChatIcon1, 1);
            Grid.SetColumn(ChatIcon1, 0);
            Grid.SetColumnSpan(ChatIcon1, 2);
            this.Children.Add(ChatIcon1);

        }

        #region Dispose member variables

        /// <summary>
        /// The finalizer calls the public Dispose, which runs Dispose(true); the disposed flag
        /// turns any later call into a no-op.
        /// </summary>
        ~CSTBubbleChatLeft()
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
        bool disposed;
        /// <summary>
        /// Only the first call releases handle; every later call returns at once.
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
