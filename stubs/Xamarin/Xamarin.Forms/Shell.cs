// Stand-in for Xamarin.Forms (nothing is drawn): a minimal Shell - items, current item, flyout flag, per-section page stacks, routes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public enum FlyoutBehavior
    {
        Disabled,
        Flyout,
    }

    public static class Routing
    {
        /// <summary>
        /// Routes are only stored here: this stub has no GoToAsync or other lookup that reads them,
        /// unlike Xamarin.Forms, whose Shell navigates by registered routes.
        /// </summary>
        static readonly Dictionary<string, Type> routes = new Dictionary<string, Type>();

        public static void RegisterRoute(string route, Type type)
        {
            if (string.IsNullOrWhiteSpace(route)) throw new ArgumentNullException(nameof(route));
            lock (routes) routes[route] = type ?? throw new ArgumentNullException(nameof(type));
        }
    }

    public class BaseShellItem : NavigableElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(BaseShellItem), null);
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(BaseShellItem), null);
        public static readonly BindableProperty FlyoutIconProperty = BindableProperty.Create(nameof(FlyoutIcon), typeof(ImageSource), typeof(BaseShellItem), null);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(BaseShellItem), true);
        public static readonly BindableProperty RouteProperty = BindableProperty.Create(nameof(Route), typeof(string), typeof(BaseShellItem), null);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public ImageSource FlyoutIcon { get => (ImageSource)GetValue(FlyoutIconProperty); set => SetValue(FlyoutIconProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public string Route { get => (string)GetValue(RouteProperty); set => SetValue(RouteProperty, value); }

        internal Shell FindShell()
        {
            for (Element element = this; element != null; element = element.Parent)
            {
                if (element is Shell shell) return shell;
            }
            return null;
        }

        // Follows another item's title and icons (what XF does for the items it wraps implicitly).
        internal void Follow(BaseShellItem source)
        {
            SetBinding(TitleProperty, new Binding(nameof(Title), BindingMode.OneWay, source: source));
            SetBinding(IconProperty, new Binding(nameof(Icon), BindingMode.OneWay, source: source));
            SetBinding(FlyoutIconProperty, new Binding(nameof(FlyoutIcon), BindingMode.OneWay, source: source));
        }
    }

    /// <summary>
    /// Empty in this stub; Xamarin.Forms' ShellGroupItem also carries a FlyoutDisplayOptions
    /// property, which is not available here.
    /// </summary>
    public class ShellGroupItem : BaseShellItem
    {
    }

    [ContentProperty(nameof(Content))]
    public class ShellContent : BaseShellItem
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(object), typeof(ShellContent), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ShellContent)bindable).OnContentChanged(oldValue, newValue));
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(ShellContent), null);

        Page page;
        readonly object pageLock = new object();

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }

        // The page shown for this content: Content when it is a page, else made once from ContentTemplate.
        // (locked: a test's thread and the app's may ask at once; on a phone only the UI thread does)
        internal Page GetOrCreatePage()
        {
            lock (pageLock)
            {
                if (page == null && ContentTemplate != null)
                {
                    page = (Page)ContentTemplate.CreateContent();
                    page.Parent = this;
                }
                return page;
            }
        }

        void OnContentChanged(object oldValue, object newValue)
        {
            if (oldValue is Page oldPage && oldPage.Parent == this) oldPage.Parent = null;
            page = newValue as Page;
            if (page != null) page.Parent = this;
        }

        public static implicit operator ShellContent(TemplatedPage page)
        {
            var content = new ShellContent { Content = page };
            content.SetBinding(TitleProperty, new Binding(nameof(Page.Title), BindingMode.OneWay, source: page));
            content.SetBinding(IconProperty, new Binding(nameof(Page.IconImageSource), BindingMode.OneWay, source: page));
            return content;
        }
    }

    [ContentProperty(nameof(Items))]
    public class ShellSection : ShellGroupItem
    {
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(ShellContent), typeof(ShellSection), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((ShellSection)bindable).OnCurrentItemChanged((ShellContent)oldValue, (ShellContent)newValue));

        readonly ElementCollection<ShellContent> items;
        readonly PageStackNavigation stack;

        public ShellSection()
        {
            items = new ElementCollection<ShellContent>(this);
            items.Changed += (sender, e) =>
            {
                if (CurrentItem == null || !items.Contains(CurrentItem)) CurrentItem = items.FirstOrDefault();
            };
            stack = new PageStackNavigation(this, () => IsShown);
        }

        public IList<ShellContent> Items => items;
        public ShellContent CurrentItem { get => (ShellContent)GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }

        // Pages pushed in this section sit above the current content's page; each section keeps its own stack.
        internal PageStackNavigation StackNavigation
        {
            get
            {
                Page root = CurrentItem?.GetOrCreatePage();
                lock (stack)
                    if (root != null && stack.Root != root) stack.SetRoot(root, false);
                return stack;
            }
        }

        internal Page VisiblePage => StackNavigation.Top;

        bool IsShown
        {
            get
            {
                Shell shell = FindShell();
                return shell != null && shell.HasAppeared && shell.CurrentItem?.CurrentItem == this;
            }
        }

        void OnCurrentItemChanged(ShellContent oldValue, ShellContent newValue)
        {
            if (!IsShown) return;
            Page oldPage = stack.Top;
            Page newPage = VisiblePage;
            if (oldPage == newPage) return;
            oldPage?.SendDisappearing();
            newPage?.SendAppearing();
        }

        public static implicit operator ShellSection(ShellContent content)
        {
            var section = new ShellSection();
            section.Items.Add(content);
            section.Follow(content);
            return section;
        }

        public static implicit operator ShellSection(TemplatedPage page) => (ShellContent)page;
    }

    [ContentProperty(nameof(Items))]
    public class ShellItem : ShellGroupItem
    {
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(ShellSection), typeof(ShellItem), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((ShellItem)bindable).OnCurrentItemChanged((ShellSection)oldValue, (ShellSection)newValue));

        readonly ElementCollection<ShellSection> items;

        public ShellItem()
        {
            items = new ElementCollection<ShellSection>(this);
            items.Changed += (sender, e) =>
            {
                if (CurrentItem == null || !items.Contains(CurrentItem)) CurrentItem = items.FirstOrDefault();
            };
        }

        public IList<ShellSection> Items => items;
        public ShellSection CurrentItem { get => (ShellSection)GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }

        internal Page VisiblePage => CurrentItem?.VisiblePage;

        void OnCurrentItemChanged(ShellSection oldValue, ShellSection newValue)
        {
            Shell shell = FindShell();
            if (shell == null || !shell.HasAppeared || shell.CurrentItem != this) return;
            Page oldPage = oldValue?.VisiblePage;
            Page newPage = newValue?.VisiblePage;
            if (oldPage == newPage) return;
            oldPage?.SendDisappearing();
            newPage?.SendAppearing();
        }

        public static implicit operator ShellItem(ShellSection section)
        {
            var item = new ShellItem();
            item.Items.Add(section);
            item.Follow(section);
            return item;
        }

        public static implicit operator ShellItem(ShellContent content) => (ShellSection)content;
        public static implicit operator ShellItem(TemplatedPage page) => (ShellSection)(ShellContent)page;
        public static implicit operator ShellItem(MenuItem menuItem) => new MenuShellItem(menuItem);
    }

    public class FlyoutItem : ShellItem
    {
    }

    // A MenuItem placed among a Shell's items: selecting it activates the menu item (as XF's MenuShellItem).
    internal sealed class MenuShellItem : ShellItem
    {
        internal MenuShellItem(MenuItem menuItem)
        {
            MenuItem = menuItem;
            menuItem.Parent = this;
            SetBinding(TitleProperty, new Binding(nameof(MenuItem.Text), BindingMode.OneWay, source: menuItem));
            SetBinding(IconProperty, new Binding(nameof(MenuItem.IconImageSource), BindingMode.OneWay, source: menuItem));
        }

        internal MenuItem MenuItem { get; }
    }

    [ContentProperty(nameof(Items))]
    public class Shell : Page
    {
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(ShellItem), typeof(Shell), null, BindingMode.TwoWay,
            coerceValue: (bindable, value) => ((Shell)bindable).CoerceCurrentItem((ShellItem)value),
            propertyChanged: (bindable, oldValue, newValue) => ((Shell)bindable).OnCurrentItemChanged((ShellItem)oldValue, (ShellItem)newValue));
        public static readonly BindableProperty FlyoutIsPresentedProperty = BindableProperty.Create(nameof(FlyoutIsPresented), typeof(bool), typeof(Shell), false, BindingMode.TwoWay);
        public static readonly BindableProperty FlyoutHeaderProperty = BindableProperty.Create(nameof(FlyoutHeader), typeof(object), typeof(Shell), null,
            propertyChanged: (bindable, oldValue, newValue) => ContentView.Reparent((Element)bindable, oldValue as Element, newValue as Element));
        public static readonly BindableProperty FlyoutIconProperty = BindableProperty.Create(nameof(FlyoutIcon), typeof(ImageSource), typeof(Shell), null);
        public static readonly BindableProperty FlyoutBehaviorProperty = BindableProperty.CreateAttached("FlyoutBehavior", typeof(FlyoutBehavior), typeof(Shell), FlyoutBehavior.Flyout);
        public static readonly BindableProperty NavBarIsVisibleProperty = BindableProperty.CreateAttached("NavBarIsVisible", typeof(bool), typeof(Shell), true);

        readonly ElementCollection<ShellItem> items;

        public Shell()
        {
            items = new ElementCollection<ShellItem>(this);
            items.Changed += (sender, e) =>
            {
                if (CurrentItem == null || !items.Contains(CurrentItem)) CurrentItem = items.FirstOrDefault(item => !(item is MenuShellItem));
            };
        }

        // The Shell on screen: the application's MainPage when it is a Shell.
        public static Shell Current => Application.Current?.MainPage as Shell;

        public IList<ShellItem> Items => items;
        public ShellItem CurrentItem { get => (ShellItem)GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public bool FlyoutIsPresented { get => (bool)GetValue(FlyoutIsPresentedProperty); set => SetValue(FlyoutIsPresentedProperty, value); }
        public object FlyoutHeader { get => GetValue(FlyoutHeaderProperty); set => SetValue(FlyoutHeaderProperty, value); }
        public ImageSource FlyoutIcon { get => (ImageSource)GetValue(FlyoutIconProperty); set => SetValue(FlyoutIconProperty, value); }
        public FlyoutBehavior FlyoutBehavior { get => (FlyoutBehavior)GetValue(FlyoutBehaviorProperty); set => SetValue(FlyoutBehaviorProperty, value); }

        // The page on screen: the top of the current section's stack.
        public Page CurrentPage => CurrentItem?.VisiblePage;

        internal override Page ShownChild => CurrentPage;

        internal INavigation StackNavigation => (INavigation)CurrentItem?.CurrentItem?.StackNavigation ?? PlatformNavigation.Instance;

        // A touch on an entry of the flyout: a MenuItem is activated, an item (section, content) becomes current; the flyout closes.
        public void OnFlyoutItemSelected(Element element)
        {
            if (element is MenuShellItem menuShellItem) element = menuShellItem.MenuItem;
            if (element is MenuItem menuItem) menuItem.Activate();
            else if (element is BaseShellItem shellElement) Select(shellElement);
            else throw new ArgumentException("not an item of the flyout: " + element, nameof(element));
            if (FlyoutBehavior == FlyoutBehavior.Flyout) FlyoutIsPresented = false;
        }

        // As in XF: the page on screen first; then a stack deeper than its root pops; else the app would close.
        protected override bool OnBackButtonPressed()
        {
            Page page = CurrentPage;
            if (page != null && page.SendBackButtonPressed()) return true;
            if (StackNavigation.NavigationStack.Count > 1)
            {
                StackNavigation.PopAsync();
                return true;
            }
            return false;
        }

        ShellItem CoerceCurrentItem(ShellItem value)
        {
            if (value is MenuShellItem menu)
            {
                menu.MenuItem.Activate();
                return CurrentItem;
            }
            return value;
        }

        void OnCurrentItemChanged(ShellItem oldValue, ShellItem newValue)
        {
            if (!HasAppeared) return;
            Page oldPage = oldValue?.VisiblePage;
            Page newPage = newValue?.VisiblePage;
            if (oldPage == newPage) return;
            oldPage?.SendDisappearing();
            newPage?.SendAppearing();
        }

        // Makes the item, section or content current, its section back at its root page.
        void Select(BaseShellItem element)
        {
            ShellContent content = element as ShellContent;
            ShellSection section = element as ShellSection ?? content?.Parent as ShellSection ?? (element as ShellItem)?.CurrentItem;
            ShellItem item = element as ShellItem ?? section?.Parent as ShellItem;
            section?.StackNavigation.PopToRootAsync();
            if (content != null) section.CurrentItem = content;
            if (section != null && item != null) item.CurrentItem = section;
            if (item != null) CurrentItem = item;
        }
    }
}
