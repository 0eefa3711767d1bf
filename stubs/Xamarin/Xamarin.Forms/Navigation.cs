// Stand-in for Xamarin.Forms (nothing is drawn): INavigation - the element's proxy, the platform's modal stack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        IReadOnlyList<Page> NavigationStack { get; }
        void InsertPageBefore(Page page, Page before);
        Task<Page> PopAsync();
        Task<Page> PopAsync(bool animated);
        Task<Page> PopModalAsync();
        Task<Page> PopModalAsync(bool animated);
        Task PopToRootAsync();
        Task PopToRootAsync(bool animated);
        Task PushAsync(Page page);
        Task PushAsync(Page page, bool animated);
        Task PushModalAsync(Page page);
        Task PushModalAsync(Page page, bool animated);
        void RemovePage(Page page);
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page ?? throw new ArgumentNullException(nameof(page));
        }

        public Page Page { get; }
    }

    // What a page gets without a NavigationPage or Shell around it (XF's Android platform): modal pages only.
    // Modal operations of every INavigation end up here, on the one modal stack of the running application.
    internal class PlatformNavigation : INavigation
    {
        internal static readonly PlatformNavigation Instance = new PlatformNavigation();
        static readonly List<Page> modalPages = new List<Page>();

        public virtual IReadOnlyList<Page> NavigationStack => Array.Empty<Page>();

        public IReadOnlyList<Page> ModalStack
        {
            get
            {
                lock (modalPages) return modalPages.ToList().AsReadOnly();
            }
        }

        public virtual Task PushAsync(Page page) => throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        public virtual Task<Page> PopAsync() => throw new InvalidOperationException("PopAsync is not supported globally on Android, please use a NavigationPage.");
        public virtual Task PopToRootAsync() => throw new InvalidOperationException("PopToRootAsync is not supported globally on Android, please use a NavigationPage.");
        public virtual void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException("InsertPageBefore is not supported globally on Android, please use a NavigationPage.");
        public virtual void RemovePage(Page page) => throw new InvalidOperationException("RemovePage is not supported globally on Android, please use a NavigationPage.");

        public Task PushAsync(Page page, bool animated) => PushAsync(page);
        public Task<Page> PopAsync(bool animated) => PopAsync();
        public Task PopToRootAsync(bool animated) => PopToRootAsync();
        /// <summary>
        /// The animated flag is ignored because nothing is drawn; in Xamarin.Forms it chooses
        /// whether the platform plays the modal transition.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated) => PushModalAsync(page);
        public Task<Page> PopModalAsync(bool animated) => PopModalAsync();

        public Task PushModalAsync(Page page)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            Page covered = TopPage;
            lock (modalPages)
            {
                if (modalPages.Contains(page)) throw new InvalidOperationException("The page is already on the modal stack.");
                modalPages.Add(page);
            }
            covered?.SendDisappearing();
            page.Parent = Application.Current;
            page.SendAppearing();
            // The task is already complete when it is returned. In Xamarin.Forms it completes only
            // after the platform has presented the page, so code awaiting it here continues at
            // once.
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            Page page;
            lock (modalPages)
            {
                if (modalPages.Count == 0) throw new InvalidOperationException("PopModalAsync failed because modal stack is currently empty.");
                page = modalPages[modalPages.Count - 1];
                modalPages.RemoveAt(modalPages.Count - 1);
            }
            page.SendDisappearing();
            if (page.Parent == Application.Current) page.Parent = null;
            TopPage?.SendAppearing();
            return Task.FromResult(page);
        }

        // The page a user sees: the last modal page, else the application's MainPage.
        internal static Page TopPage
        {
            get
            {
                lock (modalPages)
                {
                    if (modalPages.Count > 0) return modalPages[modalPages.Count - 1];
                }
                return Application.Current?.MainPage;
            }
        }

        // A new MainPage replaces the whole page tree, modal pages included (as XF's Android platform does).
        internal static void ClearModalStack()
        {
            List<Page> pages;
            lock (modalPages)
            {
                pages = modalPages.ToList();
                modalPages.Clear();
            }
            pages.Reverse();
            foreach (Page page in pages)
            {
                page.SendDisappearing();
                if (page.Parent == Application.Current) page.Parent = null;
            }
        }
    }

    // NavigableElement.Navigation: forwards each call to the navigation of the nearest NavigationPage or Shell above the element.
    internal sealed class NavigationProxy : INavigation
    {
        readonly NavigableElement owner;

        internal NavigationProxy(NavigableElement owner)
        {
            this.owner = owner;
        }

        INavigation Inner
        {
            get
            {
                for (Element element = owner; element != null; element = element.Parent)
                {
                    if (element is NavigationPage navigationPage) return navigationPage.StackNavigation;
                    if (element is ShellSection section) return section.StackNavigation;
                    if (element is Shell shell) return shell.StackNavigation;
                }
                return PlatformNavigation.Instance;
            }
        }

        public IReadOnlyList<Page> ModalStack => Inner.ModalStack;
        public IReadOnlyList<Page> NavigationStack => Inner.NavigationStack;
        public void InsertPageBefore(Page page, Page before) => Inner.InsertPageBefore(page, before);
        public Task<Page> PopAsync() => Inner.PopAsync();
        public Task<Page> PopAsync(bool animated) => Inner.PopAsync(animated);
        public Task<Page> PopModalAsync() => Inner.PopModalAsync();
        public Task<Page> PopModalAsync(bool animated) => Inner.PopModalAsync(animated);
        public Task PopToRootAsync() => Inner.PopToRootAsync();
        public Task PopToRootAsync(bool animated) => Inner.PopToRootAsync(animated);
        public Task PushAsync(Page page) => Inner.PushAsync(page);
        public Task PushAsync(Page page, bool animated) => Inner.PushAsync(page, animated);
        public Task PushModalAsync(Page page) => Inner.PushModalAsync(page);
        public Task PushModalAsync(Page page, bool animated) => Inner.PushModalAsync(page, animated);
        public void RemovePage(Page page) => Inner.RemovePage(page);
    }

    // A stack of pages with a root (NavigationPage's stack, a Shell section's stack); the owner shows the top page.
    internal class PageStackNavigation : PlatformNavigation
    {
        readonly Element owner;
        readonly Func<bool> isShown;
        readonly List<Page> pages = new List<Page>();

        internal PageStackNavigation(Element owner, Func<bool> isShown)
        {
            this.owner = owner;
            this.isShown = isShown;
        }

        internal event EventHandler<NavigationEventArgs> Pushed;
        internal event EventHandler<NavigationEventArgs> Popped;

        internal Page Top => pages.LastOrDefault();
        internal Page Root => pages.FirstOrDefault();
        internal int Count => pages.Count;

        public override IReadOnlyList<Page> NavigationStack => pages.ToList().AsReadOnly();

        // A new root replaces the whole stack; `adopt` makes the owner the root's Parent (a Shell section's root stays in its ShellContent).
        internal void SetRoot(Page root, bool adopt = true)
        {
            pages.Clear();
            pages.Add(root);
            if (adopt) root.Parent = owner;
        }

        public override Task PushAsync(Page page)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            // Xamarin.Forms' NavigationPage throws this when the page has any parent at all. This
            // stub rejects only a page already in this stack, so a page owned elsewhere is taken
            // over and its Parent is reassigned.
            if (pages.Contains(page)) throw new InvalidOperationException("Page must not already have a parent.");
            Page covered = Top;
            pages.Add(page);
            page.Parent = owner;
            if (isShown())
            {
                covered?.SendDisappearing();
                page.SendAppearing();
            }
            Pushed?.Invoke(owner, new NavigationEventArgs(page));
            return Task.CompletedTask;
        }

        public override Task<Page> PopAsync()
        {
            if (pages.Count <= 1) return Task.FromResult<Page>(null);
            Page page = Top;
            pages.RemoveAt(pages.Count - 1);
            if (isShown())
            {
                page.SendDisappearing();
                Top.SendAppearing();
            }
            if (page.Parent == owner) page.Parent = null;
            Popped?.Invoke(owner, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public override async Task PopToRootAsync()
        {
            while (pages.Count > 1)
            {
                Page page = pages[pages.Count - 1];
                if (pages.Count == 2)
                {
                    await PopAsync();
                    continue;
                }
                pages.RemoveAt(pages.Count - 1);
                if (isShown()) page.SendDisappearing();
                if (page.Parent == owner) page.Parent = null;
                Popped?.Invoke(owner, new NavigationEventArgs(page));
            }
        }

        public override void InsertPageBefore(Page page, Page before)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            int index = pages.IndexOf(before);
            if (index < 0) throw new ArgumentException("before must be a child of the NavigationPage", nameof(before));
            if (pages.Contains(page)) throw new ArgumentException("Cannot insert page which is already in the navigation stack");
            pages.Insert(index, page);
            page.Parent = owner;
        }

        public override void RemovePage(Page page)
        {
            if (page == null) throw new ArgumentNullException(nameof(page));
            if (page == Top && page == Root) throw new InvalidOperationException("Cannot remove root page when it is also the currently displayed page.");
            if (page == Top)
            {
                PopAsync();
                return;
            }
            if (!pages.Remove(page)) throw new ArgumentException("Page to remove must be contained on this Navigation Page");
            if (page.Parent == owner) page.Parent = null;
        }
    }
}
