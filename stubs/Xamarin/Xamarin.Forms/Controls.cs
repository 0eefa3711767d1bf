// Stand-in for Xamarin.Forms (nothing is drawn): the controls - text, buttons, images, input, pickers, check boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [ContentProperty(nameof(Text))]
    public class Label : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Label), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Label), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(Label), 14d);
        public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(Label), FontAttributes.None);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public FontAttributes FontAttributes { get => (FontAttributes)GetValue(FontAttributesProperty); set => SetValue(FontAttributesProperty, value); }
    }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(Button), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(Button), Color.Default);
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(Button), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Button), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(Button), null);

        public event EventHandler Clicked;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public ImageSource ImageSource { get => (ImageSource)GetValue(ImageSourceProperty); set => SetValue(ImageSourceProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        // A touch: a click (Command first, then Clicked, as XF does). A disabled button takes no touch.
        public void SendClicked()
        {
            if (!IsEnabled) return;
            ICommand command = Command;
            // Clicked is raised here even when CanExecute returns false, because IsEnabled is not
            // tied to the command and nothing listens to CanExecuteChanged. In Xamarin.Forms, a
            // button whose Command cannot execute is disabled, so the touch would raise neither
            // the command nor Clicked.
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ImageButton : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(ImageButton), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageButton), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ImageButton), null);

        public event EventHandler Clicked;

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        // A touch, as Button.SendClicked.
        public void SendClicked()
        {
            if (!IsEnabled) return;
            ICommand command = Command;
            // As in Button, Clicked still fires here when CanExecute is false. Xamarin.Forms
            // instead disables an image button whose Command cannot execute.
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(Image), null);
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(Image), Aspect.AspectFit);

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
    }

    public class InputView : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(InputView), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((InputView)bindable).TextChanged?.Invoke(bindable, new TextChangedEventArgs((string)oldValue, (string)newValue)));
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(InputView), Keyboard.Default);
        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(InputView), int.MaxValue);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(InputView), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(InputView), Color.Default);

        // Raised by every change of Text (typing, code, a binding), with the old and the new text.
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Keyboard Keyboard { get => (Keyboard)GetValue(KeyboardProperty); set => SetValue(KeyboardProperty, value); }
        public int MaxLength { get => (int)GetValue(MaxLengthProperty); set => SetValue(MaxLengthProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
    }

    public class Entry : InputView
    {
        public static new readonly BindableProperty TextProperty = InputView.TextProperty;
        public static new readonly BindableProperty PlaceholderProperty = InputView.PlaceholderProperty;
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(Entry), false);
        public static readonly BindableProperty ReturnTypeProperty = BindableProperty.Create(nameof(ReturnType), typeof(ReturnType), typeof(Entry), ReturnType.Default);
        public static readonly BindableProperty CursorPositionProperty = BindableProperty.Create(nameof(CursorPosition), typeof(int), typeof(Entry), 0);

        public bool IsPassword { get => (bool)GetValue(IsPasswordProperty); set => SetValue(IsPasswordProperty, value); }
        public ReturnType ReturnType { get => (ReturnType)GetValue(ReturnTypeProperty); set => SetValue(ReturnTypeProperty, value); }
        public int CursorPosition { get => (int)GetValue(CursorPositionProperty); set => SetValue(CursorPositionProperty, value); }
    }

    public class Editor : InputView
    {
        public static new readonly BindableProperty TextProperty = InputView.TextProperty;
        public static new readonly BindableProperty PlaceholderProperty = InputView.PlaceholderProperty;
    }

    public class SearchBar : InputView
    {
        public static new readonly BindableProperty TextProperty = InputView.TextProperty;
        public static new readonly BindableProperty PlaceholderProperty = InputView.PlaceholderProperty;
    }

    public class Picker : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Picker), null);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(Picker), null,
            propertyChanged: (bindable, oldValue, newValue) => ((Picker)bindable).OnItemsSourceChanged((IList)oldValue, (IList)newValue));
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(Picker), -1, BindingMode.TwoWay,
            coerceValue: (bindable, value) => Math.Max(-1, Math.Min((int)value, ((Picker)bindable).Items.Count - 1)),
            propertyChanged: (bindable, oldValue, newValue) => ((Picker)bindable).OnSelectedIndexChanged());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(Picker), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((Picker)bindable).OnSelectedItemChanged(newValue));

        readonly ObservableCollection<string> items = new ObservableCollection<string>();
        BindingBase itemDisplayBinding;
        bool resettingItems;

        public Picker()
        {
            items.CollectionChanged += (sender, e) =>
            {
                if (!resettingItems) ClampSelectedIndex();
            };
        }

        public event EventHandler SelectedIndexChanged;

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        // The texts shown: filled from ItemsSource when it is set, else by the caller (XAML <Picker.Items>).
        public IList<string> Items => items;

        public BindingBase ItemDisplayBinding
        {
            get => itemDisplayBinding;
            set
            {
                itemDisplayBinding = value;
                ResetItems();
            }
        }

        void OnItemsSourceChanged(IList oldValue, IList newValue)
        {
            if (oldValue is INotifyCollectionChanged oldCollection) oldCollection.CollectionChanged -= OnItemsSourceCollectionChanged;
            if (newValue is INotifyCollectionChanged newCollection) newCollection.CollectionChanged += OnItemsSourceCollectionChanged;
            ResetItems();
        }

        void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => ResetItems();

        // Rebuilds Items from ItemsSource; the selected item keeps its selection when it is still there.
        void ResetItems()
        {
            if (ItemsSource == null) return;
            object selected = SelectedItem;
            resettingItems = true;
            try
            {
                items.Clear();
                foreach (object item in ItemsSource) items.Add(DisplayText(item));
            }
            finally
            {
                resettingItems = false;
            }
            int index = selected != null ? ItemsSource.IndexOf(selected) : -1;
            if (index >= 0) SelectedIndex = index;
            else ClampSelectedIndex();
        }

        void ClampSelectedIndex()
        {
            int oldIndex = SelectedIndex;
            SelectedIndex = oldIndex;
            if (SelectedIndex == oldIndex) UpdateSelectedItem();
        }

        void OnSelectedIndexChanged()
        {
            UpdateSelectedItem();
            SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
        }

        void UpdateSelectedItem()
        {
            int index = SelectedIndex;
            if (index < 0) SelectedItem = null;
            else SelectedItem = ItemsSource != null ? ItemsSource[index] : items[index];
        }

        void OnSelectedItemChanged(object item)
        {
            SelectedIndex = ItemsSource != null ? ItemsSource.IndexOf(item) : items.IndexOf(item as string);
        }

        string DisplayText(object item)
        {
            if (item == null) return null;
            // Only the Path and StringFormat of a Binding are applied here, walked step by step
            // with PathPart. A Converter is ignored, and any other BindingBase falls back to
            // ToString. Xamarin.Forms applies the whole binding to each item, Converter included.
            if (!(itemDisplayBinding is Binding binding)) return item.ToString();
            object value = item;
            foreach (PathPart part in PathPart.Parse(binding.Path))
            {
                if (value == null || !part.TryGetValue(value, out value)) return null;
            }
            if (binding.StringFormat != null) return string.Format(CultureInfo.CurrentCulture, binding.StringFormat, value);
            return value?.ToString();
        }
    }

    public class DatePicker : View
    {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(DatePicker), default(DateTime), BindingMode.TwoWay,
            coerceValue: (bindable, value) => ((DatePicker)bindable).Clamp((DateTime)value),
            propertyChanged: (bindable, oldValue, newValue) => ((DatePicker)bindable).DateSelected?.Invoke(bindable, new DateChangedEventArgs((DateTime)oldValue, (DateTime)newValue)),
            defaultValueCreator: bindable => DateTime.Today);
        public static readonly BindableProperty MinimumDateProperty = BindableProperty.Create(nameof(MinimumDate), typeof(DateTime), typeof(DatePicker), new DateTime(1900, 1, 1),
            propertyChanged: (bindable, oldValue, newValue) => ((DatePicker)bindable).ClampDate());
        public static readonly BindableProperty MaximumDateProperty = BindableProperty.Create(nameof(MaximumDate), typeof(DateTime), typeof(DatePicker), new DateTime(2100, 12, 31),
            propertyChanged: (bindable, oldValue, newValue) => ((DatePicker)bindable).ClampDate());

        // Raised by every change of Date (the user's pick, code, a binding).
        public event EventHandler<DateChangedEventArgs> DateSelected;

        public DateTime Date { get => (DateTime)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        public DateTime MinimumDate { get => (DateTime)GetValue(MinimumDateProperty); set => SetValue(MinimumDateProperty, value); }
        public DateTime MaximumDate { get => (DateTime)GetValue(MaximumDateProperty); set => SetValue(MaximumDateProperty, value); }

        /// <summary>
        /// Maximum is checked before Minimum, so when MinimumDate is later than MaximumDate every
        /// Date ends as MinimumDate. For example, with a minimum one month after the maximum, any
        /// Date becomes that minimum. Xamarin.Forms refuses such a range because its MinimumDate
        /// and MaximumDate are validated against each other, which these properties are not.
        /// </summary>
        DateTime Clamp(DateTime value)
        {
            DateTime date = value.Date;
            if (date > MaximumDate) date = MaximumDate.Date;
            if (date < MinimumDate) date = MinimumDate.Date;
            return date;
        }

        void ClampDate()
        {
            Date = Date;
        }
    }

    public class CheckBox : View
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CheckBox)bindable).CheckedChanged?.Invoke(bindable, new CheckedChangedEventArgs((bool)newValue)));
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(CheckBox), Color.Default);

        // Raised by every change of IsChecked (a tap, code, a binding).
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        public bool IsChecked { get => (bool)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    public class Stepper : View
    {
        /// <summary>
        /// Changing Minimum or Maximum here does not re-clamp Value. Xamarin.Forms does re-clamp it
        /// into the new range. With Value at 80, setting Maximum to 50 leaves Value at 80 until
        /// Value is next set, and only then is it coerced to 50.
        /// </summary>
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(Stepper), 0d);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(Stepper), 100d);
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(Stepper), 0d, BindingMode.TwoWay,
            coerceValue: (bindable, value) => Math.Max(((Stepper)bindable).Minimum, Math.Min(((Stepper)bindable).Maximum, (double)value)),
            propertyChanged: (bindable, oldValue, newValue) => ((Stepper)bindable).ValueChanged?.Invoke(bindable, new ValueChangedEventArgs((double)oldValue, (double)newValue)));

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
    }

    public class BoxView : View
    {
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(BoxView), Color.Default);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
    }

    // Its Source shares its BindingContext (so <HtmlWebViewSource Html="{Binding ...}"/> binds, as in XF).
    public class WebView : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(WebViewSource), typeof(WebView), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if (newValue is WebViewSource source) SetInheritedBindingContext(source, ((WebView)bindable).BindingContext);
            });

        public WebViewSource Source { get => (WebViewSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (Source != null) SetInheritedBindingContext(Source, BindingContext);
        }
    }
}
