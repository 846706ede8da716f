// Stand-in for the phone's display: reads what the top of the Forms screen shows as lines of text, and the
// elements a touch can reach (dialog buttons and a prompt's field, tabs, toolbar items, named or texted elements, list rows).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace BriteNo.Phone
{
    // One thing on the screen. Target: an Element, a ToolbarItem, a tab's Page or a dialog (with Text its button).
    sealed class ScreenItem
    {
        public object Target;
        public string Name, Text, Alt, Line;
        public int Depth;
    }

    static class ScreenText
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> ItemViews = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        static readonly FieldInfo NameScopeValues = typeof(NameScope).GetField("_values", BindingFlags.Instance | BindingFlags.NonPublic);

        // The title line: the dialog kind, or the page chain from the top page down, e.g. "modal NavigationPage > LoginPage".
        public static string Title()
        {
            var dialog = Screen.Dialogs.LastOrDefault();
            if (dialog != null) return dialog is AlertArguments ? "Alert" : dialog is PromptArguments ? "Prompt" : "ActionSheet";
            var top = Screen.Top;
            if (top == null) return "(no page)";
            var names = new List<string>();
            for (var p = top; p != null; p = Screen.Child(p)) names.Add(p.GetType().Name);
            string kind = Screen.Popups.Contains(top) ? "popup " : top != Screen.Application?.MainPage ? "modal " : "";
            return kind + string.Join(" > ", names);
        }

        public static List<ScreenItem> Scan()
        {
            var items = new List<ScreenItem>();
            var dialog = Screen.Dialogs.LastOrDefault();
            if (dialog is AlertArguments a)
            {
                Add(items, null, a.Title, "Title");
                Add(items, null, a.Message, "Message");
                foreach (var b in new[] { a.Accept, a.Cancel }.Where(b => b != null)) Add(items, dialog, b, "Button");
                return items;
            }
            if (dialog is PromptArguments pr)
            {
                // Its field is named Prompt: type into it to answer OK with the text.
                Add(items, null, pr.Title, "Title");
                Add(items, null, pr.Message, "Message");
                items.Add(new ScreenItem { Target = dialog, Name = "Prompt", Line = "Entry Prompt " + Q(pr.InitialValue) + (pr.Placeholder != null ? " placeholder " + Q(pr.Placeholder) : "") });
                foreach (var b in new[] { pr.Accept, pr.Cancel }.Where(b => b != null)) Add(items, dialog, b, "Button");
                return items;
            }
            if (dialog is ActionSheetArguments s)
            {
                Add(items, null, s.Title, "Title");
                foreach (var b in s.Buttons.Append(s.Destruction).Append(s.Cancel).Where(b => b != null)) Add(items, dialog, b, "Button");
                return items;
            }
            Page leaf = null;
            for (var p = Screen.Top; p != null; p = Screen.Child(p))
            {
                leaf = p;
                if (p is TabbedPage tabs)
                {
                    // A tab shows its title, else its icon's name.
                    static string TabText(Page t) => string.IsNullOrEmpty(t.Title) ? Source(t.IconImageSource) : t.Title;
                    var line = "Tabs: " + string.Join(" | ", tabs.Children.Select(t => t == tabs.CurrentPage ? "[" + TabText(t) + "]" : TabText(t)));
                    items.Add(new ScreenItem { Line = line });
                    foreach (var t in tabs.Children) items.Add(new ScreenItem { Target = t, Text = TabText(t) });
                }
                foreach (var t in p.ToolbarItems) Add(items, t, t.Text, "ToolbarItem");
            }
            if (leaf != null) Walk(leaf, 0, items);
            return items;
        }

        static void Add(List<ScreenItem> items, object target, string text, string kind) =>
            items.Add(new ScreenItem { Target = target, Text = text, Line = kind + (text != null ? " " + Q(text) : "") });

        static void Walk(Element e, int depth, List<ScreenItem> items)
        {
            if (e is VisualElement v && (!v.IsVisible || v.Opacity <= 0)) return;
            if (Describe(e, depth) is ScreenItem item) { items.Add(item); depth++; }
            if (e is ListView lv)
            {
                if (lv.HeaderElement != null) Walk(lv.HeaderElement, depth, items);
                var cells = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
                for (int i = 0; i < cells.Count; i++)
                {
                    var cell = cells[i];
                    var row = new ScreenItem { Target = cell, Depth = depth, Line = "row " + i + ":" };
                    if (cell is TextCell tc) { row.Text = tc.Text; row.Alt = tc.Detail; row.Line += " " + Q(tc.Text) + (tc.Detail != null ? " " + Q(tc.Detail) : ""); }
                    items.Add(row);
                    if (cell is ViewCell vc && vc.View != null) Walk(vc.View, depth + 1, items);
                }
                if (lv.FooterElement != null) Walk(lv.FooterElement, depth, items);
            }
            else if (e is ItemsView iv)
            {
                int i = 0;
                foreach (var x in iv.ItemsSource ?? new object[0])
                {
                    var view = ItemView(iv, x);
                    items.Add(new ScreenItem { Target = view, Depth = depth, Line = "row " + i++ + ":" });
                    Walk(view, depth + 1, items);
                }
            }
            else foreach (var child in ((IElementController)e).LogicalChildren) Walk(child, depth, items);
        }

        // A CollectionView/CarouselView row: its template's content, made once per item.
        public static View ItemView(ItemsView list, object item)
        {
            var views = ItemViews.GetOrCreateValue(list);
            if (item != null && views.TryGetValue(item, out var view)) return view;
            var template = list.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, list) : list.ItemTemplate;
            view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            view.Parent = list;
            if (item != null) views[item] = view;
            return view;
        }

        public static IList ItemsOf(ItemsView list) => (list.ItemsSource ?? new object[0]).Cast<object>().ToList();

        static ScreenItem Describe(Element e, int depth)
        {
            string name = NameOf(e), text = null, alt = null, extra = null;
            switch (e)
            {
                case Label l: text = l.FormattedText?.ToString() ?? l.Text; break;
                case Button b: text = b.Text; extra = b.IsEnabled ? null : "(disabled)"; break;
                case InputView i:
                    text = i.Text;
                    alt = (i as Entry)?.Placeholder ?? (i as Editor)?.Placeholder ?? (i as SearchBar)?.Placeholder;
                    // A password Entry that has text always shows three dots here, whatever the
                    // text's length, unlike Android's password field, which shows one dot for each
                    // character; an empty password shows as empty quotes.
                    string shown = i is Entry en && en.IsPassword && !string.IsNullOrEmpty(text) ? "•••" : text ?? "";
                    extra = Q(shown) + (alt != null ? " placeholder " + Q(alt) : "");
                    break;
                case Image im: extra = Source(im.Source); break;
                case ImageButton ib: extra = Source(ib.Source); break;
                case Picker p:
                    text = p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : null;
                    extra = "selected " + p.SelectedIndex + " [" + string.Join(", ", p.Items.Select(Q)) + "]";
                    break;
                case Switch sw: extra = sw.IsToggled ? "on" : "off"; break;
                case CheckBox cb: extra = cb.IsChecked ? "checked" : "unchecked"; break;
                case WebView w: extra = (w.Source as UrlWebViewSource)?.Url; break;
            }
            if (name == null && text == null && extra == null) return null;
            if (e is Label || e is Button) extra = Q(text) + (extra != null ? " " + extra : "");
            return new ScreenItem
            {
                Target = e, Name = name, Text = text, Alt = alt, Depth = depth,
                Line = e.GetType().Name + (name != null ? " " + name : "") + (extra != null ? " " + extra : "") + Native(e),
            };
        }

        // The native view of the element's renderer (its control, if it has one), null without a renderer.
        public static Android.Views.View NativeView(Element e) =>
            Screen.RendererOf(e) is IVisualElementRenderer r ? (r.View as Android.Views.ViewGroup)?.GetChildAt(0) ?? r.View : null;

        // What the renderer set on the native view, where a new view differs: " [input …, background …, padding …]".
        static string Native(Element e)
        {
            var view = NativeView(e);
            if (view == null) return "";
            var set = new List<string>();
            if (view is Android.Widget.TextView t && t.InputType != 0) set.Add("input " + t.InputType);
            if (view is Xamarin.RangeSlider.RangeSliderControl slider)
                set.Add("active " + slider.ActiveColor + ", default " + slider.DefaultColor + ", thumb " + slider.Thumb + "/" + slider.ThumbPressed);
            if (view.Background != null) set.Add("background " + view.Background);
            if (view.PaddingLeft != 0 || view.PaddingTop != 0 || view.PaddingRight != 0 || view.PaddingBottom != 0)
                set.Add("padding " + view.PaddingLeft + "," + view.PaddingTop + "," + view.PaddingRight + "," + view.PaddingBottom);
            return set.Count == 0 ? "" : " [" + string.Join(", ", set) + "]";
        }

        // x:Name: XamlC's StyleId, else the name the element has in its XAML name scope.
        public static string NameOf(Element e)
        {
            if (!string.IsNullOrEmpty(e.StyleId)) return e.StyleId;
            for (Element p = e; p != null; p = p.Parent)
                if (NameScope.GetNameScope(p) is NameScope scope && NameScopeValues.GetValue(scope) is Dictionary<object, string> names)
                    return names.TryGetValue(e, out var name) ? name : null;
            return null;
        }

        public static string Describe(object target) => target switch
        {
            ToolbarItem t => "ToolbarItem " + Q(t.Text),
            Element e => e.GetType().Name + (NameOf(e) is string n ? " " + n : ""),
            _ => target?.ToString(),
        };

        public static string Source(ImageSource s) => s switch
        {
            FileImageSource f => f.File,
            UriImageSource u => u.Uri?.ToString(),
            FontImageSource f => "glyph " + Q(f.Glyph),
            null => null,
            _ => "(" + s.GetType().Name + ")",
        };

        static string Q(string s) => s == null ? "\"\"" : "\"" + s.Replace("\n", "\\n") + "\"";
    }
}
