// Stand-in for the Rg.Plugins.Popup package: the popup stack (PopupNavigation, IPopupNavigation, INavigation extensions).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        /// <summary>The popups shown, bottom first; the last one is on top.</summary>
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        /// <summary>The older static form of Instance.PushAsync.</summary>
        public static Task PushAsync(PopupPage page, bool animate = true) => Instance.PushAsync(page, animate);
    }

    /// <summary>
    /// Keeps the stack. Every change runs on the UI thread (Device.BeginInvokeOnMainThread), and a
    /// failure ends up in the returned task, as it would in an async method.
    /// </summary>
    sealed class PopupStackNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();
        readonly object gate = new object();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (gate) return stack.ToArray(); }
        }

        public Task PushAsync(PopupPage page, bool animate = true) => OnUiThread(() =>
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            lock (gate)
            {
                if (stack.Contains(page))
                    throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before pushing it again.");
                stack.Add(page);
            }
            // The main page is the popup's parent: the app's resources and styles reach it, and its Navigation is the app's.
            page.Parent = Application.Current.MainPage ?? (Element)Application.Current;
            page.SendAppearing();
        });

        public Task PopAsync(bool animate = true) => OnUiThread(() => Remove(Top() ?? throw new InvalidOperationException("No page in PopupStack.")));

        public Task PopAllAsync(bool animate = true) => OnUiThread(() =>
        {
            for (var page = Top(); page != null; page = Top())
                Remove(page);
        });

        public Task RemovePageAsync(PopupPage page, bool animate = true) => OnUiThread(() =>
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            Remove(page);
        });

        PopupPage Top()
        {
            lock (gate) return stack.Count == 0 ? null : stack[stack.Count - 1];
        }

        void Remove(PopupPage page)
        {
            lock (gate)
            {
                if (!stack.Remove(page))
                    throw new InvalidOperationException("The page has not been pushed yet or has been removed already.");
            }
            page.SendDisappearing();
            // The popup lets go of its parent once its closing has run, after the work it queued as it closed.
            Device.BeginInvokeOnMainThread(() => { lock (gate) if (!stack.Contains(page)) page.Parent = null; });
        }

        static Task OnUiThread(Action action)
        {
            if (Device.IsInvokeRequired)
                return Device.InvokeOnMainThreadAsync(action);
            try
            {
                action();
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true) =>
            PopupNavigation.Instance.PushAsync(page, animate);

        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true) =>
            PopupNavigation.Instance.PopAllAsync(animate);
    }
}
