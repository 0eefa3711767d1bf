// Stand-in for Xamarin.Forms.Xaml: the XAML name scopes (x:Name) and FindByName.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms.Xaml;

namespace Xamarin.Forms
{
    public static class NameScopeExtensions
    {
        // Looks the name up in the scope of the element, then in the scopes of its parents.
        public static T FindByName<T>(this Element element, string name)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }

            // Xamarin.Forms searches only the nearest name scope and throws
            // InvalidOperationException when there is none; this stub also tries outer scopes and
            // returns default(T) when no scope has the name.
            for (Element current = element; current != null; current = current.Parent)
            {
                XamlNameScope scope = XamlNameScope.GetScope(current);
                object value;
                if (scope != null && scope.TryFind(name, out value))
                {
                    if (value == null)
                    {
                        return default(T);
                    }

                    if (value is T)
                    {
                        return (T)value;
                    }

                    throw new InvalidCastException("x:Name '" + name + "' is a " + value.GetType().FullName
                        + ", not a " + typeof(T).FullName + ".");
                }
            }

            return default(T);
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    // The names registered by x:Name while one XAML tree (a page, or one DataTemplate copy) is built.
    internal sealed class XamlNameScope
    {
        static readonly ConditionalWeakTable<object, XamlNameScope> scopes = new ConditionalWeakTable<object, XamlNameScope>();

        readonly Dictionary<string, object> names = new Dictionary<string, object>(StringComparer.Ordinal);

        internal static void Attach(object owner, XamlNameScope scope)
        {
            scopes.AddOrUpdate(owner, scope);
        }

        internal static XamlNameScope GetScope(object owner)
        {
            XamlNameScope scope;
            return scopes.TryGetValue(owner, out scope) ? scope : null;
        }

        internal bool TryRegister(string name, object value)
        {
            lock (names)
            {
                if (names.ContainsKey(name))
                {
                    return false;
                }

                names.Add(name, value);
                return true;
            }
        }

        internal bool TryFind(string name, out object value)
        {
            lock (names)
            {
                return names.TryGetValue(name, out value);
            }
        }
    }
}
