// Stand-in for Xamarin.Forms (nothing is drawn): bindable properties and the per-object value store.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
    public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
    public delegate object CoerceValueDelegate(BindableObject bindable, object value);
    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    public sealed class BindableProperty
    {
        BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator, bool isAttached)
        {
            if (propertyName == null) throw new ArgumentNullException(nameof(propertyName));
            if (returnType == null) throw new ArgumentNullException(nameof(returnType));
            if (defaultBindingMode == BindingMode.Default) defaultBindingMode = BindingMode.OneWay;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            PropertyName = propertyName;
            ReturnType = returnType;
            DeclaringType = declaringType;
            DefaultValue = defaultValue;
            DefaultBindingMode = defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
            IsAttached = isAttached;
        }

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }

        internal bool IsAttached { get; }
        internal ValidateValueDelegate ValidateValue { get; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; }
        internal BindingPropertyChangingDelegate PropertyChanging { get; }
        internal CoerceValueDelegate CoerceValue { get; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode,
                validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false);
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode,
                validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true);
        }

        internal bool TryConvert(ref object value)
        {
            return ValueConversion.TryConvert(ref value, ReturnType);
        }

        public override string ToString() => (DeclaringType?.Name ?? "?") + "." + PropertyName;
    }

    // The conversions XF itself applies to a value before storing it (assignable, numeric, enum, implicit operators).
    static class ValueConversion
    {
        /// <summary>
        /// Values convert more freely here than in Xamarin.Forms: here any value becomes text for a
        /// string property, an enum can be parsed from a string or number, and any IConvertible
        /// goes through Convert.ChangeType, so SetValue of an int on a string property succeeds;
        /// Xamarin.Forms' SetValue accepts only assignable values, numeric widening, its known type
        /// converters and implicit operators, and throws ArgumentException for anything else.
        /// </summary>
        internal static bool TryConvert(ref object value, Type type)
        {
            if (value == null)
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null) return false;
                return true;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value)) return true;
            if (target == typeof(string))
            {
                value = Convert.ToString(value, CultureInfo.CurrentCulture);
                return true;
            }
            MethodInfo op = FindImplicitOperator(value.GetType(), target) ?? FindImplicitOperator(target, target, value.GetType());
            if (op != null)
            {
                value = op.Invoke(null, new[] { value });
                return true;
            }
            try
            {
                if (target.IsEnum)
                {
                    if (value is string text) value = Enum.Parse(target, text, true);
                    else value = Enum.ToObject(target, value);
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    value = Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
                    return true;
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is InvalidCastException || exception is OverflowException || exception is ArgumentException)
            {
            }
            return false;
        }

        static MethodInfo FindImplicitOperator(Type declaring, Type target, Type source = null)
        {
            return declaring.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m =>
                m.Name == "op_Implicit" && target.IsAssignableFrom(m.ReturnType) && m.GetParameters().Length == 1
                && (source == null ? m.GetParameters()[0].ParameterType.IsAssignableFrom(declaring) : m.GetParameters()[0].ParameterType.IsAssignableFrom(source)));
        }
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
            propertyChanged: (bindable, oldValue, newValue) => bindable.BindingContextPropertyChanged());

        readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        readonly Dictionary<BindableProperty, BindingExpression> bindings = new Dictionary<BindableProperty, BindingExpression>();
        bool bindingContextSetLocally;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (values.TryGetValue(property, out object value)) return value;
            if (property.DefaultValueCreator != null)
            {
                value = property.DefaultValueCreator(this);
                values[property] = value;
                return value;
            }
            return property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            // This keeps any binding on the property, so the next Apply of that binding overwrites
            // the local value; Xamarin.Forms' public SetValue first removes a one-way or one-time
            // binding on that property and keeps only two-way and to-source ones.
            SetValueCore(property, value, SetValueFlags.None);
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null) throw new ArgumentNullException(nameof(targetProperty));
            if (binding == null) throw new ArgumentNullException(nameof(binding));
            RemoveBinding(targetProperty);
            // Any BindingBase other than Binding fails this cast with InvalidCastException,
            // whereas Xamarin.Forms' SetBinding also takes other BindingBase kinds such as
            // TemplateBinding.
            var expression = new BindingExpression(this, targetProperty, (Binding)binding);
            bindings[targetProperty] = expression;
            expression.Apply();
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (bindings.TryGetValue(property, out BindingExpression expression))
            {
                expression.Unapply();
                bindings.Remove(property);
            }
        }

        // The BindingContext a parent passes down: ignored when the child set its own; a child whose
        // BindingContext is bound re-reads its binding (its source is the parent's BindingContext).
        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            if (bindable.bindings.TryGetValue(BindingContextProperty, out BindingExpression expression))
            {
                expression.Apply();
                return;
            }
            if (bindable.bindingContextSetLocally) return;
            bindable.SetValueCore(BindingContextProperty, value, SetValueFlags.Inherited);
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        internal void SetValueCore(BindableProperty property, object value, SetValueFlags flags)
        {
            if (property == null) throw new ArgumentNullException(nameof(property));
            if (!property.TryConvert(ref value))
            {
                if ((flags & SetValueFlags.FromBinding) != 0) return;
                throw new ArgumentException($"Value of type {value?.GetType().Name ?? "null"} is not assignable to {property} ({property.ReturnType.Name}).", nameof(value));
            }
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            }
            if (property.CoerceValue != null) value = property.CoerceValue(this, value);
            if (property == BindingContextProperty) bindingContextSetLocally = (flags & SetValueFlags.Inherited) == 0;

            object oldValue = GetValue(property);
            bool same = Equals(oldValue, value);
            if (!same)
            {
                property.PropertyChanging?.Invoke(this, oldValue, value);
                OnPropertyChanging(property.PropertyName);
            }
            values[property] = value;
            if (same) return;
            // as XF: a two-way binding pushes the value to its source before the change callbacks run
            if ((flags & SetValueFlags.FromBinding) == 0 && bindings.TryGetValue(property, out BindingExpression expression))
            {
                expression.UpdateSource();
            }
            RaiseChanged(property, oldValue, value);
        }

        void RaiseChanged(BindableProperty property, object oldValue, object newValue)
        {
            property.PropertyChanged?.Invoke(this, oldValue, newValue);
            OnPropertyChanged(property.PropertyName);
        }

        void BindingContextPropertyChanged()
        {
            foreach (KeyValuePair<BindableProperty, BindingExpression> pair in bindings.ToList())
            {
                if (pair.Key != BindingContextProperty) pair.Value.Apply();
            }
            OnBindingContextChanged();
        }
    }

    [Flags]
    enum SetValueFlags
    {
        None = 0,
        FromBinding = 1,
        Inherited = 2,
    }
}
