// Stand-in for Xamarin.Forms (nothing is drawn): layouts and content holders (StackLayout, Grid, ContentView, Frame, ScrollView).
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : Layout where T : View
    {
        readonly ElementCollection<T> children;

        protected Layout()
        {
            children = CreateChildren();
        }

        public IList<T> Children => children;

        internal virtual ElementCollection<T> CreateChildren() => new ElementCollection<T>(this);
    }

    [ContentProperty(nameof(Children))]
    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);

        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }

    public interface IGridList<T> : IList<T> where T : View
    {
        void Add(View view, int left, int top);
        void Add(View view, int left, int right, int top, int bottom);
        void AddHorizontal(View view);
        void AddVertical(View view);
    }

    [ContentProperty(nameof(Children))]
    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1);
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: bindable => new RowDefinitionCollection());
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid), null,
            defaultValueCreator: bindable => new ColumnDefinitionCollection());

        public new IGridList<View> Children => (IGridList<View>)base.Children;

        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty); set => SetValue(RowDefinitionsProperty, value); }
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); set => SetValue(ColumnDefinitionsProperty, value); }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);
        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);
        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);
        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);
        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        internal override ElementCollection<View> CreateChildren() => new GridChildren(this);

        sealed class GridChildren : ElementCollection<View>, IGridList<View>
        {
            internal GridChildren(Grid owner) : base(owner)
            {
            }

            public void Add(View view, int left, int top) => Add(view, left, left + 1, top, top + 1);

            /// <summary>
            /// Bounds that are negative or out of order are accepted here: each span is raised to
            /// at least 1 and negative cells are kept. So Add(view, 3, 2, 0, 1) places the view at
            /// column 3 with a column span of 1. Xamarin.Forms throws ArgumentOutOfRangeException
            /// when left or top is negative, or when right or bottom does not lie past its start.
            /// </summary>
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetColumn(view, left);
                SetRow(view, top);
                SetColumnSpan(view, Math.Max(1, right - left));
                SetRowSpan(view, Math.Max(1, bottom - top));
                Add(view);
            }

            public void AddHorizontal(View view)
            {
                int column = 0;
                foreach (View child in this) column = Math.Max(column, GetColumn(child) + GetColumnSpan(child));
                Add(view, column, 0);
            }

            public void AddVertical(View view)
            {
                int row = 0;
                foreach (View child in this) row = Math.Max(row, GetRow(child) + GetRowSpan(child));
                Add(view, 0, row);
            }
        }
    }

    public class TemplatedView : Layout
    {
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (bindable, oldValue, newValue) => Reparent((Element)bindable, (Element)oldValue, (Element)newValue));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        internal static void Reparent(Element owner, Element oldChild, Element newChild)
        {
            if (oldChild != null && oldChild.Parent == owner) oldChild.Parent = null;
            if (newChild != null) newChild.Parent = owner;
        }
    }

    [ContentProperty(nameof(Content))]
    public class Frame : ContentView
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), Color.Default);

        public Frame()
        {
            Padding = new Thickness(20);
        }

        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
    }

    [ContentProperty(nameof(Content))]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (bindable, oldValue, newValue) => ContentView.Reparent((Element)bindable, (Element)oldValue, (Element)newValue));
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
    }
}
