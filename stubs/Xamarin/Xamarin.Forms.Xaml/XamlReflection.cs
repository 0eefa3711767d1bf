// Stand-in for Xamarin.Forms.Xaml: how the loader reaches properties, bindable properties, events,
// content properties and collections (by reflection, so it does not depend on the core's details).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms.Xaml
{
    // A property that XAML sets: a CLR property, a BindableProperty, or both.
    internal sealed class XamlMember
    {
        internal XamlMember(string name, Type valueType, PropertyInfo property, object bindableProperty)
        {
            Name = name;
            ValueType = valueType;
            Property = property;
            BindableProperty = bindableProperty;
        }

        internal string Name { get; }

        internal Type ValueType { get; }

        internal PropertyInfo Property { get; }

        internal object BindableProperty { get; }

        internal bool CanWrite
        {
            get
            {
                return (Property != null && Property.GetSetMethod() != null) || BindableProperty != null;
            }
        }

        internal bool CanRead
        {
            get
            {
                return (Property != null && Property.GetGetMethod() != null) || BindableProperty != null;
            }
        }

        internal object GetValue(object target)
        {
            if (Property != null && Property.GetGetMethod() != null)
            {
                return Property.GetValue(target);
            }

            return XamlReflection.GetBindableValue(target, BindableProperty);
        }

        internal void SetValue(object target, object value)
        {
            if (Property != null && Property.GetSetMethod() != null)
            {
                Property.SetValue(target, value);
                return;
            }

            XamlReflection.SetBindableValue(target, BindableProperty, value);
        }
    }

    internal static class XamlReflection
    {
        internal const string FormsClrNamespace = "Xamarin.Forms";

        internal static Assembly CoreAssembly
        {
            get { return typeof(Element).Assembly; }
        }

        internal static Type CoreType(string name)
        {
            return CoreAssembly.GetType(FormsClrNamespace + "." + name, false);
        }

        internal static bool IsCoreType(Type type, string name)
        {
            return type != null && type.FullName == FormsClrNamespace + "." + name;
        }

        internal static bool IsOrDerivesFromCoreType(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                if (IsCoreType(current, name))
                {
                    return true;
                }
            }

            return false;
        }

        // The property of that name on the type or its bases (the most derived declaration wins).
        internal static XamlMember FindMember(Type type, string name)
        {
            PropertyInfo property = FindClrProperty(type, name);
            object bindableProperty = FindBindableProperty(type, name);
            if (property == null && bindableProperty == null)
            {
                return null;
            }

            Type valueType = property != null ? property.PropertyType : GetReturnType(bindableProperty);
            return new XamlMember(name, valueType, property, bindableProperty);
        }

        internal static PropertyInfo FindClrProperty(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                foreach (PropertyInfo property in current.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (property.Name == name && property.GetIndexParameters().Length == 0)
                    {
                        return property;
                    }
                }
            }

            return null;
        }

        // The static field (or property) <name>Property holding a BindableProperty, on the type or its bases.
        internal static object FindBindableProperty(Type type, string name)
        {
            string memberName = name + "Property";
            for (Type current = type; current != null; current = current.BaseType)
            {
                FieldInfo field = current.GetField(memberName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null && IsOrDerivesFromCoreType(field.FieldType, "BindableProperty"))
                {
                    return field.GetValue(null);
                }

                PropertyInfo property = current.GetProperty(memberName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (property != null && IsOrDerivesFromCoreType(property.PropertyType, "BindableProperty") && property.GetIndexParameters().Length == 0)
                {
                    return property.GetValue(null);
                }
            }

            return null;
        }

        internal static Type GetReturnType(object bindableProperty)
        {
            return (Type)GetMemberValue(bindableProperty, "ReturnType") ?? typeof(object);
        }

        static object GetMemberValue(object instance, string name)
        {
            Type type = instance.GetType();
            PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
            {
                return property.GetValue(instance);
            }

            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return field != null ? field.GetValue(instance) : null;
        }

        internal static bool IsBindableObject(object target)
        {
            return target != null && IsOrDerivesFromCoreType(target.GetType(), "BindableObject");
        }

        internal static void SetBindableValue(object target, object bindableProperty, object value)
        {
            MethodInfo method = FindTwoArgumentMethod(target.GetType(), "SetValue", bindableProperty, value);
            if (method == null)
            {
                throw new InvalidOperationException(target.GetType().FullName + " has no SetValue(BindableProperty, object).");
            }

            method.Invoke(target, new[] { bindableProperty, value });
        }

        internal static object GetBindableValue(object target, object bindableProperty)
        {
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == "GetValue" && parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(bindableProperty))
                {
                    return method.Invoke(target, new[] { bindableProperty });
                }
            }

            throw new InvalidOperationException(target.GetType().FullName + " has no GetValue(BindableProperty).");
        }

        internal static void SetBinding(object target, object bindableProperty, object binding)
        {
            MethodInfo method = FindTwoArgumentMethod(target.GetType(), "SetBinding", bindableProperty, binding);
            if (method == null)
            {
                throw new InvalidOperationException(target.GetType().FullName + " has no SetBinding(BindableProperty, BindingBase).");
            }

            method.Invoke(target, new[] { bindableProperty, binding });
        }

        static MethodInfo FindTwoArgumentMethod(Type type, string name, object first, object second)
        {
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (method.Name != name || method.IsGenericMethodDefinition)
                {
                    continue;
                }

                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 2
                    && parameters[0].ParameterType.IsInstanceOfType(first)
                    && (second == null ? !parameters[1].ParameterType.IsValueType : parameters[1].ParameterType.IsInstanceOfType(second)))
                {
                    return method;
                }
            }

            return null;
        }

        internal static EventInfo FindEvent(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                EventInfo found = current.GetEvent(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        // Xamarin.Forms.ContentPropertyAttribute on the type or its bases (read by name, so any core shape works).
        internal static string GetContentPropertyName(Type type)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                foreach (object attribute in current.GetCustomAttributes(false))
                {
                    Type attributeType = attribute.GetType();
                    if (attributeType.Name == "ContentPropertyAttribute")
                    {
                        return GetMemberValue(attribute, "Name") as string;
                    }
                }
            }

            return null;
        }

        internal static bool IsCollection(object value)
        {
            if (value == null || value is string)
            {
                return false;
            }

            return value is IList || GetCollectionElementTypes(value.GetType()).Any();
        }

        internal static IEnumerable<Type> GetCollectionElementTypes(Type type)
        {
            var types = new List<Type>();
            IEnumerable<Type> interfaces = type.IsInterface ? new[] { type }.Concat(type.GetInterfaces()) : type.GetInterfaces();
            foreach (Type candidate in interfaces)
            {
                if (candidate.IsGenericType && candidate.GetGenericTypeDefinition() == typeof(ICollection<>))
                {
                    types.Add(candidate.GetGenericArguments()[0]);
                }
            }

            return types;
        }

        // Adds the item, converting it with an implicit operator when the element type needs that.
        // Returns null on success, else why it failed.
        internal static string AddToCollection(object collection, object item)
        {
            List<Type> elementTypes = GetCollectionElementTypes(collection.GetType()).ToList();
            foreach (Type elementType in elementTypes)
            {
                if (item == null ? !elementType.IsValueType : elementType.IsInstanceOfType(item))
                {
                    AddGeneric(collection, elementType, item);
                    return null;
                }
            }

            foreach (Type elementType in elementTypes)
            {
                MethodInfo conversion = item == null ? null : FindImplicitConversion(item.GetType(), elementType);
                if (conversion != null)
                {
                    AddGeneric(collection, elementType, conversion.Invoke(null, new[] { item }));
                    return null;
                }
            }

            if (elementTypes.Count == 0 && collection is IList list)
            {
                list.Add(item);
                return null;
            }

            string itemType = item == null ? "null" : "a " + item.GetType().FullName;
            string wanted = elementTypes.Count == 0 ? "?" : string.Join(" or ", elementTypes.Select(t => t.FullName));
            return itemType + " cannot be added to a " + collection.GetType().FullName + " (items of type " + wanted
                + ", and no implicit operator converts it)";
        }

        static void AddGeneric(object collection, Type elementType, object item)
        {
            MethodInfo add = typeof(ICollection<>).MakeGenericType(elementType).GetMethod("Add");
            add.Invoke(collection, new[] { item });
        }

        // A public static implicit operator, on either type, from a value of type `from` to `to`.
        internal static MethodInfo FindImplicitConversion(Type from, Type to)
        {
            foreach (Type owner in new[] { to, from })
            {
                for (Type current = owner; current != null; current = current.BaseType)
                {
                    foreach (MethodInfo method in current.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                    {
                        if (method.Name != "op_Implicit")
                        {
                            continue;
                        }

                        ParameterInfo[] parameters = method.GetParameters();
                        if (parameters.Length == 1 && parameters[0].ParameterType.IsAssignableFrom(from) && to.IsAssignableFrom(method.ReturnType))
                        {
                            return method;
                        }
                    }
                }
            }

            return null;
        }
    }
}
