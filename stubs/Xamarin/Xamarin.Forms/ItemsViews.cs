// Stand-in for Xamarin.Forms (nothing is drawn): templates, cells, ListView, CollectionView and CarouselView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    /// <summary>
    /// Items views that build a visual for each item of ItemsSource through one TemplatedItems
    /// helper, and run taps, selection, refresh and carousel position only as property changes and
    /// events. Unlike XF, they never virtualize or recycle cells and never group items.
    /// </summary>
    public class ElementTemplate
    {
        internal ElementTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate;
        }

        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (LoadTemplate == null) throw new InvalidOperationException("LoadTemplate should not be null");
            return LoadTemplate();
        }
    }

    // A XAML template: its body (the loader gives it as a factory, LoadTemplate) or a type to instantiate.
    [ContentProperty(nameof(LoadTemplate))]
    public class DataTemplate : ElementTemplate
    {
        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }

        public DataTemplate(Type type) : base(() => Activator.CreateInstance(type))
        {
        }
    }

    public abstract class Cell : Element
    {
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);

        public event EventHandler Tapped;

        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }

        protected internal virtual void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        View view;

        public View View
        {
            get => view;
            set
            {
                if (view == value) return;
                OnPropertyChanging();
                ContentView.Reparent(this, view, value);
                view = value;
                OnPropertyChanged();
            }
        }
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TextCell), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected internal override void OnTapped()
        {
            base.OnTapped();
            ICommand command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
        }
    }

    // The visuals made from ItemTemplate for the items of ItemsSource (all of them, as if all were on screen), each with its
    // item as BindingContext and the items view as Parent; kept per item while the item stays, remade for a new template.
    sealed class TemplatedItems<TVisual> where TVisual : BindableObject
    {
        readonly Element owner;
        readonly Func<object, TVisual> createDefault;
        readonly List<KeyValuePair<object, TVisual>> realized = new List<KeyValuePair<object, TVisual>>();
        IEnumerable source;
        DataTemplate template;

        internal TemplatedItems(Element owner, Func<object, TVisual> createDefault)
        {
            this.owner = owner;
            this.createDefault = createDefault;
        }

        internal IReadOnlyList<TVisual> Visuals => realized.Select(pair => pair.Value).ToList().AsReadOnly();

        internal void SetSource(IEnumerable value)
        {
            if (source is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= OnCollectionChanged;
            source = value;
            if (source is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += OnCollectionChanged;
            Update();
        }

        internal void SetTemplate(DataTemplate value)
        {
            template = value;
            Release(realized);
            realized.Clear();
            Update();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Update();

        void Update()
        {
            var previous = realized.ToList();
            realized.Clear();
            foreach (object item in source?.Cast<object>().ToList() ?? new List<object>())
            {
                int reuse = previous.FindIndex(pair => Equals(pair.Key, item));
                TVisual visual;
                if (reuse >= 0)
                {
                    visual = previous[reuse].Value;
                    previous.RemoveAt(reuse);
                }
                else
                {
                    visual = template == null ? createDefault(item) : (TVisual)template.CreateContent();
                    visual.BindingContext = item;
                    if (visual is Element element) element.Parent = owner;
                }
                realized.Add(new KeyValuePair<object, TVisual>(item, visual));
            }
            Release(previous);
        }

        void Release(IEnumerable<KeyValuePair<object, TVisual>> pairs)
        {
            foreach (var pair in pairs)
            {
                if (pair.Value is Element element && element.Parent == owner) element.Parent = null;
            }
        }
    }

    public abstract class ItemsView<TVisual> : View where TVisual : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView<TVisual>), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ItemsView<TVisual>)bindable).templatedItems.SetSource((IEnumerable)newValue));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView<TVisual>), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ItemsView<TVisual>)bindable).templatedItems.SetTemplate((DataTemplate)newValue));

        readonly TemplatedItems<TVisual> templatedItems;

        internal ItemsView()
        {
            templatedItems = new TemplatedItems<TVisual>(this, CreateDefault);
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        // The cells of the current items (what would be on screen, all of them).
        public IReadOnlyList<TVisual> TemplatedItems => templatedItems.Visuals;

        protected abstract TVisual CreateDefault(object item);

        internal static int IndexOf(IEnumerable source, object item)
        {
            int index = 0;
            foreach (object candidate in source ?? new object[0])
            {
                if (Equals(candidate, item)) return index;
                index++;
            }
            return -1;
        }
    }

    public enum ListViewCachingStrategy
    {
        RetainElement,
        RecycleElement,
    }

    public class ListView : ItemsView<Cell>
    {
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.OneWayToSource,
            propertyChanged: (bindable, oldValue, newValue) => ((ListView)bindable).OnSelectedItemChanged(newValue));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(ListView), false, BindingMode.TwoWay);
        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(ListView), null);
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(ListView), null);

        public ListView()
        {
        }

        /// <summary>
        /// The strategy is only stored: each item keeps its own cell either way, whereas XF's
        /// RecycleElement reuses cells by changing their BindingContext.
        /// </summary>
        public ListView(ListViewCachingStrategy cachingStrategy)
        {
            CachingStrategy = cachingStrategy;
        }

        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler Refreshing;

        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public ICommand RefreshCommand { get => (ICommand)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }

        // Settable here so that XAML may write CachingStrategy="RecycleElement" (XF's loader treats it as the constructor argument).
        public ListViewCachingStrategy CachingStrategy { get; set; }

        // A touch on the row of `item`: selects it (ItemSelected, unless SelectionMode is None), then ItemTapped.
        public void NotifyItemTapped(object item)
        {
            int index = IndexOf(ItemsSource, item);
            Cell cell = index >= 0 ? TemplatedItems[index] : null;
            if (cell != null && !cell.IsEnabled) return;
            cell?.OnTapped();
            if (SelectionMode != ListViewSelectionMode.None) SelectedItem = item;
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(null, item, index));
        }

        // The user pulling the list down (when IsPullToRefreshEnabled): IsRefreshing, Refreshing, RefreshCommand.
        public void BeginRefresh()
        {
            if (!IsPullToRefreshEnabled || !IsEnabled) return;
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
            ICommand command = RefreshCommand;
            if (command != null && command.CanExecute(null)) command.Execute(null);
        }

        protected override Cell CreateDefault(object item) => new TextCell { Text = item?.ToString() };

        void OnSelectedItemChanged(object item)
        {
            ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(item, item == null ? -1 : IndexOf(ItemsSource, item)));
        }
    }

    public abstract class ItemsView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ItemsView)bindable).OnItemsSourceChanged((IEnumerable)newValue));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ItemsView)bindable).templatedItems.SetTemplate((DataTemplate)newValue));

        readonly TemplatedItems<View> templatedItems;

        internal ItemsView()
        {
            templatedItems = new TemplatedItems<View>(this, item => new Label { Text = item?.ToString() });
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        // The views made from ItemTemplate for the current items (what would be on screen, all of them).
        public IReadOnlyList<View> TemplatedItems => templatedItems.Visuals;

        internal virtual void OnItemsSourceChanged(IEnumerable newValue)
        {
            templatedItems.SetSource(newValue);
        }
    }

    public class StructuredItemsView : ItemsView
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(StructuredItemsView), null);

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
    }

    public class SelectableItemsView : StructuredItemsView
    {
        /// <summary>
        /// This stub has no SelectedItems, which XF uses for SelectionMode Multiple, so only the
        /// single SelectedItem is tracked here.
        /// </summary>
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SelectableItemsView), SelectionMode.None);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SelectableItemsView), null, BindingMode.TwoWay,
            coerceValue: (bindable, value) => ((SelectableItemsView)bindable).SelectionMode == SelectionMode.None ? null : value,
            propertyChanged: (bindable, oldValue, newValue) => ((SelectableItemsView)bindable).OnSelectedItemChanged(oldValue, newValue));
        public static readonly BindableProperty SelectionChangedCommandProperty = BindableProperty.Create(nameof(SelectionChangedCommand), typeof(ICommand), typeof(SelectableItemsView), null);
        public static readonly BindableProperty SelectionChangedCommandParameterProperty = BindableProperty.Create(nameof(SelectionChangedCommandParameter), typeof(object), typeof(SelectableItemsView), null);

        // Raised by every change of SelectedItem (a tap, code, a binding); as in XF, SelectionMode None keeps SelectedItem null.
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ICommand SelectionChangedCommand { get => (ICommand)GetValue(SelectionChangedCommandProperty); set => SetValue(SelectionChangedCommandProperty, value); }
        public object SelectionChangedCommandParameter { get => GetValue(SelectionChangedCommandParameterProperty); set => SetValue(SelectionChangedCommandParameterProperty, value); }

        void OnSelectedItemChanged(object oldValue, object newValue)
        {
            ICommand command = SelectionChangedCommand;
            if (command != null && command.CanExecute(SelectionChangedCommandParameter)) command.Execute(SelectionChangedCommandParameter);
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(
                oldValue == null ? new object[0] : new[] { oldValue },
                newValue == null ? new object[0] : new[] { newValue }));
        }
    }

    /// <summary>
    /// Empty in this stub: XF's IsGrouped and group header and footer templates are absent, so a
    /// CollectionView here never groups its items.
    /// </summary>
    public class GroupableItemsView : SelectableItemsView
    {
    }

    public class CollectionView : GroupableItemsView
    {
    }

    public class CurrentItemChangedEventArgs : EventArgs
    {
        internal CurrentItemChangedEventArgs(object previousItem, object currentItem)
        {
            PreviousItem = previousItem;
            CurrentItem = currentItem;
        }

        public object PreviousItem { get; }
        public object CurrentItem { get; }
    }

    public class PositionChangedEventArgs : EventArgs
    {
        internal PositionChangedEventArgs(int previousPosition, int currentPosition)
        {
            PreviousPosition = previousPosition;
            CurrentPosition = currentPosition;
        }

        public int PreviousPosition { get; }
        public int CurrentPosition { get; }
    }

    // Position and CurrentItem follow each other and the items (a swipe is setting Position).
    public class CarouselView : ItemsView
    {
        /// <summary>
        /// XF's CarouselView also runs PositionChangedCommand and CurrentItemChangedCommand and has
        /// Loop and IsSwipeEnabled; this stub has none of them.
        /// </summary>
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselView)bindable).OnPositionChanged((int)oldValue, (int)newValue));
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(CarouselView), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselView)bindable).OnCurrentItemChanged(oldValue, newValue));

        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanged;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }

        internal override void OnItemsSourceChanged(IEnumerable newValue)
        {
            base.OnItemsSourceChanged(newValue);
            CurrentItem = ItemAt(Position);
        }

        void OnPositionChanged(int oldValue, int newValue)
        {
            CurrentItem = ItemAt(newValue);
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(oldValue, newValue));
        }

        void OnCurrentItemChanged(object oldValue, object newValue)
        {
            int index = ItemsView<Cell>.IndexOf(ItemsSource, newValue);
            if (index >= 0) Position = index;
            CurrentItemChanged?.Invoke(this, new CurrentItemChangedEventArgs(oldValue, newValue));
        }

        object ItemAt(int position)
        {
            return ItemsSource?.Cast<object>().Skip(position).FirstOrDefault();
        }
    }
}
