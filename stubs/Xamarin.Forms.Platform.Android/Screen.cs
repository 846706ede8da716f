// Stand-in for the Android platform's screen (Xamarin.Forms' Platform class and its renderers): which pages
// are shown (popups, modal stack, main page), their Appearing/Disappearing, layout to the 360x640 screen,
// the app's renderers for the elements shown, and the dialogs of DisplayAlert/DisplayActionSheet/DisplayPromptAsync.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public static class Screen
    {
        static readonly object Subscriber = new object();
        static readonly List<object> OpenDialogs = new List<object>();
        // Each element shown and its renderer (None: no renderer is registered for it).
        static readonly ConditionalWeakTable<Element, object> Renderers = new ConditionalWeakTable<Element, object>();
        static readonly object None = new object();
        static List<Page> _shown = new List<Page>();
        static UiLoop _loop;
        static PropertyInfo _popupInstance, _popupStack;
        static bool _popupLooked;

        public static Application Application { get; internal set; }

        // Uris the app opened (Device.OpenUri / Launcher); the phone prints them.
        public static ConcurrentQueue<Uri> OpenedUris { get; } = new ConcurrentQueue<Uri>();

        // Open DisplayAlert (AlertArguments), DisplayActionSheet (ActionSheetArguments) and DisplayPromptAsync (PromptArguments) dialogs, top last.
        public static IReadOnlyList<object> Dialogs => OpenDialogs;

        // Rg.Plugins.Popup's PopupNavigation.Instance.PopupStack, read by reflection (empty without it).
        public static IReadOnlyList<Page> Popups =>
            (PopupNavigation() is object navigation ? _popupStack.GetValue(navigation) as IEnumerable : null)?.Cast<Page>().ToList() ?? new List<Page>();

        static object PopupNavigation()
        {
            if (!_popupLooked)
            {
                _popupLooked = true;
                _popupInstance = Type.GetType("Rg.Plugins.Popup.Services.PopupNavigation, Rg.Plugins.Popup", false)?.GetProperty("Instance");
                _popupStack = _popupInstance?.PropertyType.GetProperty("PopupStack");
            }
            return _popupStack == null ? null : _popupInstance.GetValue(null);
        }

        // Closes the top popup as Rg.Plugins.Popup's back handling does: PopupNavigation.Instance.PopAsync().
        public static void PopPopup()
        {
            var pop = _popupInstance.PropertyType.GetMethod("PopAsync");
            pop.Invoke(PopupNavigation(), pop.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : true).ToArray());
        }

        // The renderer made for the element (an IVisualElementRenderer or a CellRenderer), null if it has none.
        public static object RendererOf(Element element) => Renderers.TryGetValue(element, out var r) && r != None ? r : null;

        // The top modal page, else the MainPage.
        public static Page Root
        {
            get
            {
                var modals = Application?.NavigationProxy?.ModalStack;
                return modals != null && modals.Count > 0 ? modals[modals.Count - 1] : Application?.MainPage;
            }
        }

        // The top popup shown (one hidden by IsVisible shows nothing), else Root.
        public static Page Top => Popups.LastOrDefault(p => p.IsVisible) ?? Root;

        // The page a container shows: a NavigationPage's CurrentPage, a TabbedPage's tab, a FlyoutPage's Detail.
        public static Page Child(Page page) => page is FlyoutPage f ? (f.IsPresented ? f.Flyout : f.Detail) : (page as IPageContainer<Page>)?.CurrentPage;

        // Answers a dialog with the button pressed (null: dismissed with back); a prompt's OK gives the text in its field.
        public static void Answer(object dialog, string button, string text = null)
        {
            OpenDialogs.Remove(dialog);
            if (dialog is AlertArguments a) a.SetResult(button != null && button == a.Accept);
            else if (dialog is ActionSheetArguments s) s.SetResult(button ?? s.Cancel);
            else if (dialog is PromptArguments p) p.SetResult(button != null && button == p.Accept ? text ?? p.InitialValue : null);
        }

        internal static void Reset()
        {
            // The old app's popups go with it: every list the popup navigation keeps is emptied.
            var navigation = PopupNavigation();
            foreach (var field in navigation?.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) ?? new FieldInfo[0])
                (field.GetValue(navigation) as IList)?.Clear();
            Application = null;
            OpenDialogs.Clear();
            _shown = new List<Page>();
            _loop = null;
            while (OpenedUris.TryDequeue(out _)) { }
            while (global::Android.Widget.Toast.Shown.TryDequeue(out _)) { }
            while (global::Android.Media.MediaPlayer.Played.TryDequeue(out _)) { }
        }

        internal static void Attach(UiLoop loop)
        {
            if (_loop == loop) return;
            _loop = loop;
            loop.Idle += Update;
            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (p, a) => OpenDialogs.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (p, a) => OpenDialogs.Add(a));
            MessagingCenter.Subscribe<Page, PromptArguments>(Subscriber, Page.PromptSignalName, (p, a) => OpenDialogs.Add(a));
        }

        // One frame: enables and lays out the shown pages, then sends Disappearing/Appearing for what changed.
        static void Update()
        {
            if (Application == null) return;
            var roots = new[] { Root }.Concat(Popups).Where(p => p != null).ToList();
            var shown = new List<Page>();
            foreach (var root in roots)
            {
                Enable(root);
                Render(root);
                if (root.Width != 360 || root.Height != 640) root.Layout(new Rectangle(0, 0, 360, 640));
                for (var p = root; p != null; p = Child(p)) shown.Add(p);
            }
            var old = _shown;
            _shown = shown;
            foreach (var p in old) if (!shown.Contains(p)) p.SendDisappearing();
            foreach (var p in shown) if (!old.Contains(p)) p.SendAppearing();
        }

        static void Enable(Element e)
        {
            if (e is VisualElement v && !v.IsPlatformEnabled) v.IsPlatformEnabled = true;
            foreach (var child in ((IElementController)e).LogicalChildren) Enable(child);
        }

        // Makes the registered renderer of each element shown (a list's rows too) once, as the platform does.
        static void Render(Element e)
        {
            if (!Renderers.TryGetValue(e, out _))
            {
                var context = FormsAppCompatActivity.Current;
                var renderer = Registrar.Registered.GetHandlerTypeForObject(e) == null ? None : Registrar.Registered.GetHandlerForObject<IRegisterable>(e, context);
                Renderers.Add(e, renderer);
                if (renderer is IVisualElementRenderer view) view.SetElement((VisualElement)e);
                else if (renderer is CellRenderer cell) cell.GetCell((Cell)e, null, null, context);
            }
            foreach (var child in ((IElementController)e).LogicalChildren) Render(child);
            if (e is ListView list) foreach (var row in ((ITemplatedItemsView<Cell>)list).TemplatedItems) Render(row);
        }
    }
}
