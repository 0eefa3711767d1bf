// Stand-in for Rg.Plugins.Popup: PopupNavigation.Instance, the popup stack (real stack, Appearing/Disappearing sent).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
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
    }

    internal class PopupStackNavigation : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();
        readonly HashSet<PopupPage> parentedHere = new HashSet<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get
            {
                lock (stack)
                {
                    return stack.ToList();
                }
            }
        }

        /// <summary>
        /// The animate flag is ignored and nothing is shown on screen. The page only joins the
        /// stack, gets Application.Current as its parent if it had none, and receives Appearing.
        /// All of this happens synchronously, before the completed task is returned.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            lock (stack)
            {
                if (stack.Contains(page))
                {
                    throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                }
                stack.Add(page);
            }
            if (page.Parent == null && Application.Current != null)
            {
                page.Parent = Application.Current;
                lock (stack)
                {
                    parentedHere.Add(page);
                }
            }
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (stack)
            {
                if (stack.Count == 0)
                {
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                }
                top = stack[stack.Count - 1];
            }
            return RemovePageAsync(top, animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            List<PopupPage> pages;
            lock (stack)
            {
                if (stack.Count == 0)
                {
                    throw new IndexOutOfRangeException("No Page in PopupStack");
                }
                pages = stack.ToList();
            }
            pages.Reverse();
            foreach (PopupPage page in pages)
            {
                await RemovePageAsync(page, animate);
            }
        }

        /// <summary>
        /// Removal is also synchronous and has no animation. The parent is cleared only for pages
        /// that PushAsync parented, so a parent the caller set stays.
        /// </summary>
        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }
            bool unparent;
            lock (stack)
            {
                if (!stack.Remove(page))
                {
                    throw new InvalidOperationException("The page has not been pushed yet or has been removed already");
                }
                unparent = parentedHere.Remove(page);
            }
            page.SendDisappearing();
            if (unparent)
            {
                page.Parent = null;
            }
            return Task.CompletedTask;
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        // The phone's back key: true when a popup is open (its own OnBackButtonPressed is asked first);
        // closing it is left to the caller, as this app's pages pop it themselves.
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            IReadOnlyList<PopupPage> popups = Services.PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                popups[popups.Count - 1].SendBackButtonPressed();
                return true;
            }
            if (backPressedHandler != null)
            {
                backPressedHandler();
            }
            return false;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    // Imported only; the INavigation extension methods are not called by the app.
    public static class NavigationExtension
    {
    }
}
