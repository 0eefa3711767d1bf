// Stand-in for Xamarin.Forms (nothing is drawn): {Binding} - paths, modes, StringFormat, converters and source tracking.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; }
        public string StringFormat { get; set; }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding(string path, BindingMode mode = BindingMode.Default,
            string stringFormat = null, object source = null)
        {
            // A null, empty or blank path is accepted here and read as the source itself, where
            // the Xamarin.Forms Binding constructor throws ArgumentNullException for null and
            // ArgumentException for a blank path.
            Path = path;
            Mode = mode;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }
        public object Source { get; set; }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path)
        {
            self.SetBinding(targetProperty, new Binding(path));
        }
    }

    // One applied binding: reads the path from the source (re-reading on INotifyPropertyChanged / INotifyCollectionChanged
    // of every object along it) and, for TwoWay / OneWayToSource, writes the target's value back to the source.
    sealed class BindingExpression
    {
        readonly BindableObject target;
        readonly BindableProperty property;
        readonly Binding binding;
        readonly List<PathPart> parts;
        readonly List<Action> unsubscribe = new List<Action>();
        bool updatingSource;

        internal BindingExpression(BindableObject target, BindableProperty property, Binding binding)
        {
            this.target = target;
            this.property = property;
            this.binding = binding;
            parts = PathPart.Parse(binding.Path);
        }

        BindingMode Mode => binding.Mode == BindingMode.Default ? property.DefaultBindingMode : binding.Mode;

        // A binding on BindingContext itself reads from the parent's BindingContext (as in XF).
        object Source
        {
            get
            {
                if (binding.Source != null) return binding.Source;
                if (property == BindableObject.BindingContextProperty) return (target as Element)?.Parent?.BindingContext;
                return target.BindingContext;
            }
        }

        internal void Apply()
        {
            Unapply();
            BindingMode mode = Mode;
            bool track = mode == BindingMode.OneWay || mode == BindingMode.TwoWay;
            bool resolved = TryResolve(parts.Count, track, out object value);
            if (mode == BindingMode.OneWayToSource)
            {
                UpdateSource();
                return;
            }
            if (!resolved) value = property.DefaultValue;
            else value = ToTarget(value);
            target.SetValueCore(property, value, SetValueFlags.FromBinding);
        }

        internal void Unapply()
        {
            foreach (Action action in unsubscribe) action();
            unsubscribe.Clear();
        }

        internal void UpdateSource()
        {
            BindingMode mode = Mode;
            if (updatingSource || (mode != BindingMode.TwoWay && mode != BindingMode.OneWayToSource) || parts.Count == 0) return;
            if (!TryResolve(parts.Count - 1, false, out object owner) || owner == null) return;
            PathPart leaf = parts[parts.Count - 1];
            object value = target.GetValue(property);
            Type sourceType = leaf.GetValueType(owner);
            if (sourceType == null) return;
            if (!ValueConversion.TryConvert(ref value, sourceType)) return;
            updatingSource = true;
            try
            {
                leaf.SetValue(owner, value);
            }
            finally
            {
                updatingSource = false;
            }
        }

        object ToTarget(object value)
        {
            if (binding.StringFormat != null && value != null) value = string.Format(CultureInfo.CurrentCulture, binding.StringFormat, value);
            return value;
        }

        // Walks the first `count` parts from the source; subscribes to change notifications when asked.
        bool TryResolve(int count, bool track, out object value)
        {
            value = Source;
            for (int i = 0; i < count; i++)
            {
                if (value == null) return false;
                PathPart part = parts[i];
                if (track) Subscribe(value, part);
                if (!part.TryGetValue(value, out value)) return false;
            }
            return true;
        }

        void Subscribe(object owner, PathPart part)
        {
            if (owner is INotifyPropertyChanged notifier)
            {
                PropertyChangedEventHandler handler = (sender, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || part.Matches(e.PropertyName)) Apply();
                };
                // The handler is held strongly, so the source keeps this expression and its target
                // alive until Unapply runs; Xamarin.Forms subscribes through weak proxies, so a
                // binding there does not keep its target alive.
                notifier.PropertyChanged += handler;
                unsubscribe.Add(() => notifier.PropertyChanged -= handler);
            }
            if (part.Index != null && owner is INotifyCollectionChanged collection)
            {
                NotifyCollectionChangedEventHandler handler = (sender, e) => Apply();
                collection.CollectionChanged += handler;
                unsubscribe.Add(() => collection.CollectionChanged -= handler);
            }
        }
    }

    // One step of a binding path: "Name", "Name[index]", "[index]" or "." (the object itself).
    sealed class PathPart
    {
        PathPart(string name, string index)
        {
            Name = name;
            Index = index;
        }

        internal string Name { get; }
        internal string Index { get; }

        internal static List<PathPart> Parse(string path)
        {
            var parts = new List<PathPart>();
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == Binding.SelfPath) return parts;
            foreach (string segment in path.Trim().Split('.'))
            {
                string text = segment.Trim();
                if (text.Length == 0) continue;
                int bracket = text.IndexOf('[');
                if (bracket < 0)
                {
                    parts.Add(new PathPart(text, null));
                    continue;
                }
                if (bracket > 0) parts.Add(new PathPart(text.Substring(0, bracket), null));
                while (bracket >= 0)
                {
                    int close = text.IndexOf(']', bracket);
                    parts.Add(new PathPart(null, text.Substring(bracket + 1, close - bracket - 1).Trim()));
                    bracket = text.IndexOf('[', close);
                }
            }
            return parts;
        }

        internal bool Matches(string propertyName)
        {
            if (Index != null) return propertyName == "Item" || propertyName == "Item[]" || propertyName == "Item[" + Index + "]";
            return propertyName == Name;
        }

        internal bool TryGetValue(object owner, out object value)
        {
            value = null;
            if (Index == null)
            {
                PropertyInfo info = FindProperty(owner.GetType(), Name);
                if (info == null || !info.CanRead) return false;
                value = info.GetValue(owner);
                return true;
            }
            if (owner is IList list && int.TryParse(Index, NumberStyles.Integer, CultureInfo.InvariantCulture, out int position))
            {
                if (position < 0 || position >= list.Count) return false;
                value = list[position];
                return true;
            }
            PropertyInfo indexer = FindIndexer(owner.GetType(), out object key);
            if (indexer == null) return false;
            try
            {
                value = indexer.GetValue(owner, new[] { key });
                return true;
            }
            catch (TargetInvocationException)
            {
                return false;
            }
        }

        internal Type GetValueType(object owner)
        {
            if (Index == null) return FindProperty(owner.GetType(), Name)?.PropertyType;
            if (owner is IList && !(owner is IDictionary))
            {
                Type element = owner.GetType().GetInterfaces().Concat(new[] { owner.GetType() })
                    .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0];
                return element ?? typeof(object);
            }
            return FindIndexer(owner.GetType(), out _)?.PropertyType;
        }

        internal void SetValue(object owner, object value)
        {
            if (Index == null)
            {
                PropertyInfo info = FindProperty(owner.GetType(), Name);
                if (info != null && info.CanWrite && info.SetMethod.IsPublic) info.SetValue(owner, value);
                return;
            }
            if (owner is IList list && int.TryParse(Index, NumberStyles.Integer, CultureInfo.InvariantCulture, out int position))
            {
                if (position >= 0 && position < list.Count) list[position] = value;
                return;
            }
            PropertyInfo indexer = FindIndexer(owner.GetType(), out object key);
            if (indexer != null && indexer.CanWrite) indexer.SetValue(owner, value, new[] { key });
        }

        static PropertyInfo FindProperty(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                PropertyInfo info = current.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null && info.GetIndexParameters().Length == 0) return info;
            }
            return null;
        }

        PropertyInfo FindIndexer(Type type, out object key)
        {
            key = null;
            foreach (PropertyInfo info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = info.GetIndexParameters();
                if (parameters.Length != 1) continue;
                object candidate = Index;
                if (ValueConversion.TryConvert(ref candidate, parameters[0].ParameterType))
                {
                    key = candidate;
                    return info;
                }
            }
            return null;
        }
    }
}
