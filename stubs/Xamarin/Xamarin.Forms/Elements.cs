// Stand-in for Xamarin.Forms (nothing is drawn): the element tree (Parent, BindingContext inheritance), visual elements, gestures.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public abstract class Element : BindableObject
    {
        readonly List<Element> logicalChildren = new List<Element>();
        Element parent;

        public Element Parent
        {
            get => parent;
            set
            {
                if (parent == value) return;
                OnPropertyChanging();
                parent?.logicalChildren.Remove(this);
                parent = value;
                if (parent != null)
                {
                    parent.logicalChildren.Add(this);
                    SetInheritedBindingContext(this, parent.BindingContext);
                }
                else
                {
                    SetInheritedBindingContext(this, null);
                }
                OnParentSet();
                OnPropertyChanged();
            }
        }

        public string StyleId { get; set; }

        public ReadOnlyCollection<Element> LogicalChildren => logicalChildren.AsReadOnly();

        protected virtual void OnParentSet()
        {
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (Element child in logicalChildren.ToArray())
            {
                SetInheritedBindingContext(child, BindingContext);
            }
        }
    }

    // A child collection that makes its owner the Parent of every element added (so BindingContext flows down).
    class ElementCollection<T> : Collection<T>
    {
        readonly Element owner;

        internal ElementCollection(Element owner)
        {
            this.owner = owner;
        }

        internal event EventHandler Changed;

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Adopt(item);
        }

        protected override void SetItem(int index, T item)
        {
            Release(this[index]);
            base.SetItem(index, item);
            Adopt(item);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            Release(item);
        }

        protected override void ClearItems()
        {
            var items = new List<T>(this);
            base.ClearItems();
            foreach (T item in items) Release(item);
        }

        void Adopt(T item)
        {
            if (item is Element element) element.Parent = owner;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        void Release(T item)
        {
            if (item is Element element && element.Parent == owner) element.Parent = null;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NavigableElement : Element
    {
        INavigation navigation;

        // Resolved at each call against the element's current place in the tree (like XF's NavigationProxy),
        // so a page may keep its Navigation from its constructor and use it once it is on a stack.
        public INavigation Navigation => navigation ?? (navigation = new NavigationProxy(this));
    }

    public interface IAnimatable
    {
        void BatchBegin();
        void BatchCommit();
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public VisualElement VisualElement { get; }
        public bool IsFocused { get; }
    }

    public class VisualElement : NavigableElement, IAnimatable
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty AnchorYProperty = BindableProperty.Create(nameof(AnchorY), typeof(double), typeof(VisualElement), 0.5d);
        /// <summary>
        /// Here this is an ordinary property, so SetValue(IsFocusedProperty, ...) from any code
        /// changes IsFocused without raising Focused or Unfocused. In Xamarin.Forms it is
        /// read-only, and such a call throws.
        /// </summary>
        public static readonly BindableProperty IsFocusedProperty = BindableProperty.Create(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public double AnchorY { get => (double)GetValue(AnchorYProperty); set => SetValue(AnchorYProperty, value); }
        public bool IsFocused => (bool)GetValue(IsFocusedProperty);

        // The user tapping into (or away from) a control.
        public bool Focus()
        {
            // The element grants focus itself whenever it is enabled and visible, and Focused
            // fires at once. In Xamarin.Forms the request goes to the platform renderer, which
            // decides, and Focus returns false when there is no renderer.
            if (!IsEnabled || !IsVisible) return false;
            if (IsFocused) return true;
            SetValue(IsFocusedProperty, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused) return;
            SetValue(IsFocusedProperty, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>
        /// Both are empty here, so no batching takes place. Xamarin.Forms tracks the open batches
        /// between the two calls.
        /// </summary>
        public void BatchBegin()
        {
        }

        public void BatchCommit()
        {
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        readonly ElementCollection<IGestureRecognizer> gestureRecognizers;

        public View()
        {
            gestureRecognizers = new ElementCollection<IGestureRecognizer>(this);
        }

        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }
        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public IList<IGestureRecognizer> GestureRecognizers => gestureRecognizers;
    }

    public interface IGestureRecognizer
    {
    }

    public class GestureRecognizer : Element, IGestureRecognizer
    {
    }

    public class TappedEventArgs : EventArgs
    {
        public TappedEventArgs(object parameter)
        {
            Parameter = parameter;
        }

        public object Parameter { get; }
    }

    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer), null);

        public event EventHandler Tapped;

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        // A touch: the tap the user makes on `sender`, the view the recognizer is attached to.
        public void SendTapped(View sender)
        {
            ICommand command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
            Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
        }
    }

    public abstract class TriggerAction
    {
        internal TriggerAction(Type associatedType)
        {
            AssociatedType = associatedType;
        }

        protected Type AssociatedType { get; }

        protected abstract void Invoke(object sender);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : BindableObject
    {
        protected TriggerAction() : base(typeof(T))
        {
        }

        protected override void Invoke(object sender)
        {
            Invoke((T)sender);
        }

        protected abstract void Invoke(T sender);
    }
}
