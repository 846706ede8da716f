/*
 * Builds one list cell in code and returns it: a RippleViewCell whose view is a single Grid with
 * ten proportional columns and two fixed-height rows. The grid holds table, profile, chip and
 * arrow images, plus labels for a table id, a count, a chip total and a current level. Five
 * elements take their values from bindings (IsPlayerSeated, TableID, Cnt, TTChips, CurrentLevel),
 * which resolve against whatever BindingContext the cell is later given. Each created object is
 * registered with VisualDiagnostics along with a source location, so tooling can map live elements
 * back to their markup. The grid is attached to the cell only after every child has been added.
 */
namespace BriteNo.Views.GlobalTournaments {
    using System;
    using Xamarin.Forms;
    
    
    public partial class TournamentGameDetails : global::Xamarin.Forms.ContentPage, global::System.IDisposable {
        
        private sealed partial class DetailsTemplateLoader {
            
            /// <summary>
            /// Builds and returns a fresh cell on every call, so no element is shared between two
            /// rows. The result is typed as object, and callers see a cell only through the
            /// template mechanism that invokes this loader. Nothing here reads the BindingContext;
            /// the bindings stay unresolved until the cell receives one.
            /// </summary>
            internal object LoadDataTemplate() {
                // The variable starts as default and is assigned inside the RegisterSourceInfo
                // argument. The same instance is therefore both registered for diagnostics and
                // kept for the rest of the method. Every element below follows this same
                // assign-inside-the-call pattern.
                global::BriteNo.NativeControls.RippleViewCell __ngTemplateLoadingObject = default(global::BriteNo.NativeControls.RippleViewCell);
                global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateLoadingObject = new global::BriteNo.NativeControls.RippleViewCell(), new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 543, 34);
                // Each cell gets its own NameScope. Any element names used inside one row
                // therefore cannot clash with the names in another row built by a later call.
                global::Xamarin.Forms.Internals.NameScope __ngTemplateLoadingObjectNameScope = new global::Xamarin.Forms.Internals.NameScope();
                // The scope is attached to the cell itself, the root of this tree, before any
                // children exist. Lookups from anywhere inside the row resolve through this one
                // scope.
                global::Xamarin.Forms.Internals.NameScope.SetNameScope(__ngTemplateLoadingObject, __ngTemplateLoadingObjectNameScope);
                {
                    global::Xamarin.Forms.Grid __ngTemplateObject = default(global::Xamarin.Forms.Grid);
                    // ColumnSpacing and RowSpacing are zero, so the star-sized columns below share
                    // the full width with no gaps between them. The background is the colour with
                    // red, green and blue all at 33 and alpha 255, which is fully opaque. Padding
                    // is zero, so the children reach the grid's edges.
                    global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject = new global::Xamarin.Forms.Grid {ColumnSpacing = 0, RowSpacing = 0, BackgroundColor = global::Xamarin.Forms.Color.FromRgba(33, 33, 33, 255), Padding = new global::Xamarin.Forms.Thickness(0D)}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 545, 42);
                    // The outer margin of 4 above and 4 below is set through BiDi.MarginProperty
                    // rather than the Margin property. It frames the two 70-high rows, giving 148
                    // units of vertical space in all.
                    __ngTemplateObject.SetValue(global::BriteNo.BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(0, 4, 0, 4));
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // The ten column weights are 2, 25, 5, 8, 8, 5, 25, 20, 5 and 2, which sum
                        // to 105. Each column receives its weight divided by 105 of the available
                        // width. For example, at a width of 420 this 2* column is 8 units wide and
                        // column 1 is 100. No child is placed in this column 0, so it acts as a
                        // left gutter.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("2*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 547, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Column 1, weight 25, is the widest column on the left. It holds three
                        // overlapping children: the table image, the seated badge and the table id
                        // label.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 548, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Column 2, weight 5, holds only the profile image.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 549, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Columns 3 and 4 each weigh 8 and are used together. The Cnt label spans
                        // both of them, giving it 16 of the 105 parts.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("8*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 550, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("8*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 551, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Column 5, weight 5, holds the chip image in row 0. The level label in
                        // row 1 starts in this same column.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 552, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Columns 6 and 7 (25 and 20) carry the chip total in row 0 across 45
                        // parts. In row 1, the level label extends over them from column 5,
                        // covering 50 parts in total.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("25*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 553, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("20*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 554, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Column 8, weight 5, holds only the right arrow, which spans both rows.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("5*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 555, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.ColumnDefinition __ngTemplateObject0 = default(global::Xamarin.Forms.ColumnDefinition);
                        // Column 9 mirrors column 0 with weight 2 and holds no child, leaving a
                        // right gutter. Children address columns by index, so inserting or
                        // removing a definition shifts every SetColumn below.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject0 = new global::Xamarin.Forms.ColumnDefinition {Width = (global::Xamarin.Forms.GridLength)new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("2*")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 556, 50);
                        __ngTemplateObject.ColumnDefinitions.Add(__ngTemplateObject0);
                    }
                    {
                        global::Xamarin.Forms.RowDefinition __ngTemplateObject1 = default(global::Xamarin.Forms.RowDefinition);
                        // Rows are addressed by index in the order they are added here: this first
                        // one is row 0, and the next is row 1.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject1 = new global::Xamarin.Forms.RowDefinition(), new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 559, 50);
                        // The string "70" converts to an absolute GridLength of 70. It is stored
                        // through BiDi.RowHeightProperty rather than RowDefinition.Height. Both
                        // rows receive this same value.
                        __ngTemplateObject1.SetValue(global::BriteNo.BiDi.RowHeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("70"));
                        __ngTemplateObject.RowDefinitions.Add(__ngTemplateObject1);
                    }
                    {
                        global::Xamarin.Forms.RowDefinition __ngTemplateObject1 = default(global::Xamarin.Forms.RowDefinition);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject1 = new global::Xamarin.Forms.RowDefinition(), new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 560, 50);
                        // Row 1 matches row 0. Children that span two rows therefore sit over 140
                        // units, with their centring measured against that full height.
                        __ngTemplateObject1.SetValue(global::BriteNo.BiDi.RowHeightProperty, new global::Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("70"));
                        __ngTemplateObject.RowDefinitions.Add(__ngTemplateObject1);
                    }
                    {
                        global::Xamarin.Forms.Image __ngTemplateObject2 = default(global::Xamarin.Forms.Image);
                        // The table image is the first child added. Children added later to the
                        // same cell draw over it, so it works as the backdrop of column 1.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Image {Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("Tournamenttable")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 565, 46);
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        // Row 0 with a row span of 2 places the image across both rows of column
                        // 1. CenterAndExpand on both axes then centres it in that area.
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetRowSpan(__ngTemplateObject2, 2);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 1);
                        __ngTemplateObject2.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                        __ngTemplateObject2.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                    }
                    {
                        global::Xamarin.Forms.Image __ngTemplateObject2 = default(global::Xamarin.Forms.Image);
                        // This badge shares column 1 and both rows with the table image. Because
                        // it is added afterwards, it draws on top.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Image {Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("RunningTurney")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 566, 46);
                        global::Xamarin.Forms.Xaml.BindingExtension __ngTemplateBinding = default(global::Xamarin.Forms.Xaml.BindingExtension);
                        // The path IsPlayerSeated is looked up on the cell's BindingContext. No
                        // source is given, so the binding follows whatever item is assigned to the
                        // cell.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateBinding = new global::Xamarin.Forms.Xaml.BindingExtension {Path = "IsPlayerSeated"}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 566, 169);
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetRowSpan(__ngTemplateObject2, 2);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 1);
                        // ProvideValue is called with a null service provider, which is enough for
                        // a plain path binding to yield its Binding object. Binding IsVisible
                        // makes the badge appear or disappear as IsPlayerSeated changes on the
                        // bound item.
                        __ngTemplateObject2.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__ngTemplateBinding).ProvideValue(null));
                        // With End and Start alignment, the 38 by 38 badge sits in the top
                        // trailing corner of column 1. This keeps it away from the centred table
                        // image and table id.
                        __ngTemplateObject2.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
                        __ngTemplateObject2.VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start;
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.HeightProperty, 38d);
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.WidthProperty, 38d);
                    }
                    {
                        global::Xamarin.Forms.Label __ngTemplateObject2 = default(global::Xamarin.Forms.Label);
                        // The table id label also covers column 1 across both rows and is added
                        // after both images, so its text draws above them. Its font size comes
                        // from App.DefaultFontSize10, and its text is centred both ways within the
                        // area.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Label {FontSize = App.DefaultFontSize10, TextColor = global::Xamarin.Forms.Color.White, VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"), HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 567, 46);
                        global::Xamarin.Forms.Xaml.BindingExtension __ngTemplateBinding = default(global::Xamarin.Forms.Xaml.BindingExtension);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateBinding = new global::Xamarin.Forms.Xaml.BindingExtension {Path = "TableID"}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 567, 149);
                        // The Thickness here is left 3, top 0, right 0, bottom 5, nudging the
                        // centred text off the exact middle of the table image.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(3, 0, 0, 5));
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetRowSpan(__ngTemplateObject2, 2);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 1);
                        // Label.Text is bound to TableID on the item. The bound value is shown as
                        // the label's text.
                        __ngTemplateObject2.SetBinding(global::Xamarin.Forms.Label.TextProperty, ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__ngTemplateBinding).ProvideValue(null));
                    }
                    {
                        global::Xamarin.Forms.Image __ngTemplateObject2 = default(global::Xamarin.Forms.Image);
                        // The profile image is alone in column 2 and spans both rows.
                        // StartAndExpand aligns it to the leading side, and CenterAndExpand
                        // centres it vertically.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Image {Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("ProfileTourney")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 569, 46);
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetRowSpan(__ngTemplateObject2, 2);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 2);
                        __ngTemplateObject2.HorizontalOptions = global::Xamarin.Forms.LayoutOptions.StartAndExpand;
                        __ngTemplateObject2.VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand;
                        // The fixed size is 47 high and 45 wide. Because column 2 is proportional,
                        // how much horizontal room it has depends on the total width.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.HeightProperty, 47d);
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.WidthProperty, 45d);
                    }
                    {
                        global::Xamarin.Forms.Label __ngTemplateObject2 = default(global::Xamarin.Forms.Label);
                        // The count label uses App.DefaultFontSize14 and starts at the leading
                        // edge. It is centred vertically over both rows.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Label {FontSize = App.DefaultFontSize14, TextColor = global::Xamarin.Forms.Color.White, VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"), HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start")}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 570, 46);
                        global::Xamarin.Forms.Xaml.BindingExtension __ngTemplateBinding = default(global::Xamarin.Forms.Xaml.BindingExtension);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateBinding = new global::Xamarin.Forms.Xaml.BindingExtension {Path = "Cnt"}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 570, 169);
                        // A left margin of 4 separates the text from the profile image in the
                        // column before it.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(4, 0, 0, 0));
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetRowSpan(__ngTemplateObject2, 2);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 3);
                        // A column span of 2 covers columns 3 and 4. Combined with a row span of
                        // 2, this gives the label a block of 16 width parts by 140 height.
                        global::Xamarin.Forms.Grid.SetColumnSpan(__ngTemplateObject2, 2);
                        // Label.Text is bound to Cnt on the bound item.
                        __ngTemplateObject2.SetBinding(global::Xamarin.Forms.Label.TextProperty, ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__ngTemplateBinding).ProvideValue(null));
                    }
                    {
                        global::Xamarin.Forms.Image __ngTemplateObject2 = default(global::Xamarin.Forms.Image);
                        // The chip image sits only in row 0 of column 5, above the start of the
                        // level label. It is set to a fixed 55 by 55.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Image {Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("chip"), HorizontalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand, VerticalOptions = global::Xamarin.Forms.LayoutOptions.CenterAndExpand}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 572, 46);
                        // The Thickness is left 0, top 2, right 0, bottom -2. The chip label
                        // beside it uses the same top and bottom values, so the icon and text stay
                        // level with each other.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(0, 2, 0, -2));
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 5);
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.HeightProperty, 55d);
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.WidthProperty, 55d);
                    }
                    {
                        global::Xamarin.Forms.Label __ngTemplateObject2 = default(global::Xamarin.Forms.Label);
                        // The chip total label uses NoWrap, so its text stays on a single line
                        // within its 45-part span. It never grows into a second line.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Label {FontSize = App.DefaultFontSize14, TextColor = global::Xamarin.Forms.Color.White, VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"), HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"), LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 573, 46);
                        global::Xamarin.Forms.Xaml.BindingExtension __ngTemplateBinding = default(global::Xamarin.Forms.Xaml.BindingExtension);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateBinding = new global::Xamarin.Forms.Xaml.BindingExtension {Path = "TTChips"}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 573, 152);
                        // Left 4 gives a gap after the chip image. Top 2 and bottom -2 match the
                        // chip image so the two sit on the same baseline band.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(4, 2, 0, -2));
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        // Row 0 and column 6 with a column span of 2 place the label across
                        // columns 6 and 7, directly to the right of the chip image.
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 6);
                        global::Xamarin.Forms.Grid.SetColumnSpan(__ngTemplateObject2, 2);
                        // Label.Text is bound to TTChips on the bound item.
                        __ngTemplateObject2.SetBinding(global::Xamarin.Forms.Label.TextProperty, ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__ngTemplateBinding).ProvideValue(null));
                    }
                    {
                        global::Xamarin.Forms.Label __ngTemplateObject2 = default(global::Xamarin.Forms.Label);
                        // The level label sits alone on row 1 and also uses NoWrap with
                        // App.DefaultFontSize14. It is the only child confined to the second row.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Label {FontSize = App.DefaultFontSize14, TextColor = global::Xamarin.Forms.Color.White, VerticalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"), HorizontalTextAlignment = (global::Xamarin.Forms.TextAlignment)new global::Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"), LineBreakMode = global::Xamarin.Forms.LineBreakMode.NoWrap}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 574, 46);
                        global::Xamarin.Forms.Xaml.BindingExtension __ngTemplateBinding = default(global::Xamarin.Forms.Xaml.BindingExtension);
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateBinding = new global::Xamarin.Forms.Xaml.BindingExtension {Path = "CurrentLevel"}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 574, 152);
                        // The Thickness is left 4, top -2, right 0, bottom 2. These are the
                        // reverse of the top and bottom values used by the two row-0 elements
                        // above it.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.MarginProperty, new global::Xamarin.Forms.Thickness(4, -2, 0, 2));
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        // Row 1, column 5 with a span of 3 covers columns 5, 6 and 7, which is 50
                        // of 105 parts. The line therefore runs under both the chip image and the
                        // chip total.
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 1);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 5);
                        global::Xamarin.Forms.Grid.SetColumnSpan(__ngTemplateObject2, 3);
                        // Label.Text is bound to CurrentLevel on the bound item.
                        __ngTemplateObject2.SetBinding(global::Xamarin.Forms.Label.TextProperty, ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.BindingBase>)__ngTemplateBinding).ProvideValue(null));
                    }
                    {
                        global::Xamarin.Forms.Image __ngTemplateObject2 = default(global::Xamarin.Forms.Image);
                        // The arrow image is centred on both axes. It is the last child added, so
                        // nothing else is layered above it.
                        global::Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__ngTemplateObject2 = new global::Xamarin.Forms.Image {Source = (global::Xamarin.Forms.ImageSource)new global::Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString("IconrightArrow"), VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center, HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center}, new global::System.Uri("D:\\Xamarin\\BRITENO\\POKEROOM\\BriteNo\\BriteNo\\Views\\GlobalTournaments\\TournamentGameDetails.xaml;assembly=BriteNo.Android", global::System.UriKind.RelativeOrAbsolute), 575, 46);
                        __ngTemplateObject.Children.Add(__ngTemplateObject2);
                        global::Xamarin.Forms.Grid.SetRow(__ngTemplateObject2, 0);
                        // A row span of 2 in column 8 centres the arrow vertically across the full
                        // 140-unit height of the row.
                        global::Xamarin.Forms.Grid.SetRowSpan(__ngTemplateObject2, 2);
                        global::Xamarin.Forms.Grid.SetColumn(__ngTemplateObject2, 8);
                        // The fixed size is 60 high and 40 wide. This is set through
                        // BiDi.HeightProperty and BiDi.WidthProperty, like the other fixed-size
                        // images.
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.HeightProperty, 60d);
                        __ngTemplateObject2.SetValue(global::BriteNo.BiDi.WidthProperty, 40d);
                    }
                    // The grid becomes the cell's View only after all definitions and children are
                    // in place. The cell therefore never holds a partly built grid.
                    __ngTemplateLoadingObject.View = __ngTemplateObject;
                }
                // The caller receives the finished cell, which owns the grid and every child
                // created above. None of these objects is referenced again by this loader.
                return __ngTemplateLoadingObject;
            }
        }
    }
}
