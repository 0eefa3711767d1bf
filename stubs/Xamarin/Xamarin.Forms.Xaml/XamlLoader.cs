// Stand-in for Xamarin.Forms.Xaml: builds the objects of one XAML document onto its root instance
// (elements, attributes, events, x:Name, {Binding}, property elements, content properties, DataTemplate).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Xamarin.Forms.Xaml
{
    internal sealed class XamlLoader
    {
        internal const string FormsNamespace = "http://xamarin.com/schemas/2014/forms";
        internal const string XamlNamespace2009 = "http://schemas.microsoft.com/winfx/2009/xaml";

        static readonly ConcurrentDictionary<string, Type> typeCache = new ConcurrentDictionary<string, Type>();

        readonly object root;
        readonly Type callingType;
        readonly string resourceName;

        XamlLoader(object root, Type callingType, string resourceName)
        {
            this.root = root;
            this.callingType = callingType;
            this.resourceName = resourceName;
        }

        internal static void Load(object root, Type callingType, string resourceName, string xaml)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(xaml, LoadOptions.SetLineInfo);
            }
            catch (XmlException exception)
            {
                throw new XamlParseException("XAML " + resourceName + " line " + exception.LineNumber + ", position " + exception.LinePosition
                    + ": not well-formed XML: " + exception.Message, null, exception);
            }

            var loader = new XamlLoader(root, callingType, resourceName);
            XElement rootElement = document.Root;
            Type rootType = loader.ResolveElementType(rootElement);
            if (!rootType.IsInstanceOfType(root))
            {
                throw loader.Error(rootElement, "the root element <" + rootElement.Name.LocalName + "> is a " + rootType.FullName + ", but x:Class "
                    + callingType.FullName + " is a " + root.GetType().BaseType.FullName + " (the root element must be the class's base type)");
            }

            var scope = new XamlNameScope();
            XamlNameScope.Attach(root, scope);
            loader.Populate(root, rootElement, scope);
        }

        // ---- building -------------------------------------------------------------------------

        // Sets the element's attributes, property elements and content on an existing instance.
        void Populate(object instance, XElement element, XamlNameScope scope)
        {
            XAttribute nameAttribute = GetXamlAttribute(element, "Name");
            if (nameAttribute != null)
            {
                RegisterName(instance, nameAttribute, scope);
            }

            foreach (XAttribute attribute in element.Attributes())
            {
                if (IsIgnoredAttribute(attribute))
                {
                    continue;
                }

                ApplyAttribute(instance, element, attribute);
            }

            var content = new List<object>();
            XElement firstContent = null;
            foreach (XNode node in element.Nodes())
            {
                if (node is XElement child)
                {
                    if (IsPropertyElement(child))
                    {
                        ApplyPropertyElement(instance, child, scope);
                    }
                    else
                    {
                        firstContent = firstContent ?? child;
                        content.Add(BuildValue(child, scope));
                    }
                }
                else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value))
                {
                    content.Add(text.Value.Trim());
                }
            }

            if (content.Count > 0)
            {
                ApplyContent(instance, element, firstContent ?? element, content);
            }
        }

        void RegisterName(object instance, XAttribute nameAttribute, XamlNameScope scope)
        {
            string name = nameAttribute.Value;
            if (!scope.TryRegister(name, instance))
            {
                throw Error(nameAttribute, "x:Name \"" + name + "\" is used twice in the same name scope");
            }

            PropertyInfo styleId = XamlReflection.FindClrProperty(instance.GetType(), "StyleId");
            if (styleId != null && styleId.PropertyType == typeof(string) && styleId.GetSetMethod() != null && string.IsNullOrEmpty(styleId.GetValue(instance) as string))
            {
                styleId.SetValue(instance, name);
            }
        }

        bool IsIgnoredAttribute(XAttribute attribute)
        {
            if (attribute.IsNamespaceDeclaration)
            {
                return true;
            }

            string ns = attribute.Name.NamespaceName;
            if (ns == XamlNamespace2009)
            {
                switch (attribute.Name.LocalName)
                {
                    case "Name":
                    case "Class":
                        return true;
                    default:
                        // Any other x: attribute, such as x:Key, x:DataType, x:TypeArguments,
                        // x:Arguments or x:FactoryMethod, throws here, though Xamarin.Forms
                        // accepts them.
                        throw Error(attribute, "x:" + attribute.Name.LocalName + " is not supported by the stand-in XAML loader");
                }
            }

            return false;
        }

        static XAttribute GetXamlAttribute(XElement element, string localName)
        {
            return element.Attribute(XName.Get(localName, XamlNamespace2009));
        }

        static bool IsPropertyElement(XElement element)
        {
            return element.Name.LocalName.Contains(".");
        }

        // Builds the object an element stands for (a new instance, a DataTemplate, or a converted value).
        object BuildValue(XElement element, XamlNameScope scope)
        {
            Type type = ResolveElementType(element);
            if (XamlReflection.IsOrDerivesFromCoreType(type, "DataTemplate"))
            {
                return BuildDataTemplate(element, type);
            }

            object instance = CreateInstance(type, element);
            Populate(instance, element, scope);
            return instance;
        }

        object CreateInstance(Type type, XElement element)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw Error(element, type.FullName + " is abstract and cannot be created from XAML");
            }

            if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null)
            {
                throw Error(element, type.FullName + " has no public parameterless constructor");
            }

            try
            {
                return Activator.CreateInstance(type);
            }
            catch (TargetInvocationException exception)
            {
                throw Rethrow(element, "creating a " + type.FullName + " failed", exception.InnerException);
            }
        }

        // <DataTemplate> holds its body unbuilt: each CreateContent() builds a new copy with a fresh name scope.
        object BuildDataTemplate(XElement element, Type templateType)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                if (!IsIgnoredAttribute(attribute))
                {
                    throw Error(attribute, "DataTemplate takes no attribute " + attribute.Name.LocalName + " in the stand-in XAML loader");
                }
            }

            List<XElement> bodies = element.Elements().ToList();
            if (bodies.Count != 1 || IsPropertyElement(bodies[0]) || element.Nodes().OfType<XText>().Any(t => !string.IsNullOrWhiteSpace(t.Value)))
            {
                throw Error(element, "a DataTemplate must hold exactly one element (e.g. a ViewCell), it holds " + bodies.Count);
            }

            XElement body = bodies[0];
            ValidateTemplateBody(body);
            Func<object> loadTemplate = () =>
            {
                var templateScope = new XamlNameScope();
                object content = BuildValue(body, templateScope);
                if (content != null)
                {
                    XamlNameScope.Attach(content, templateScope);
                }

                return content;
            };

            ConstructorInfo constructor = templateType.GetConstructor(new[] { typeof(Func<object>) });
            if (constructor == null)
            {
                throw Error(element, templateType.FullName + " has no constructor (Func<object> loadTemplate)");
            }

            return constructor.Invoke(new object[] { loadTemplate });
        }

        // Reports now, not when the first item appears, what a template body names that does not exist.
        void ValidateTemplateBody(XElement element)
        {
            Type type = ResolveElementType(element);
            if (XamlReflection.IsOrDerivesFromCoreType(type, "DataTemplate"))
            {
                return;
            }

            foreach (XAttribute attribute in element.Attributes())
            {
                if (IsIgnoredAttribute(attribute))
                {
                    continue;
                }

                string name = attribute.Name.LocalName;
                if (name.Contains("."))
                {
                    continue;
                }

                EventInfo eventInfo = XamlReflection.FindEvent(type, name);
                if (eventInfo != null)
                {
                    CreateHandler(eventInfo, attribute);
                }
                else if (XamlReflection.FindMember(type, name) == null)
                {
                    throw Error(attribute, type.FullName + " has no property, bindable property or event named " + name);
                }
            }

            foreach (XElement child in element.Elements())
            {
                if (IsPropertyElement(child))
                {
                    foreach (XElement grandChild in child.Elements())
                    {
                        ValidateTemplateBody(grandChild);
                    }
                }
                else
                {
                    ValidateTemplateBody(child);
                }
            }
        }

        // ---- attributes -----------------------------------------------------------------------

        void ApplyAttribute(object instance, XElement element, XAttribute attribute)
        {
            string name = attribute.Name.LocalName;
            int dot = name.LastIndexOf('.');
            if (dot > 0)
            {
                string ownerNamespace = attribute.Name.NamespaceName.Length > 0 ? attribute.Name.NamespaceName : element.GetDefaultNamespace().NamespaceName;
                Type ownerType = ResolveType(ownerNamespace, name.Substring(0, dot), attribute);
                ApplyQualifiedValue(instance, ownerType, name.Substring(dot + 1), attribute.Value, null, false, attribute);
                return;
            }

            if (attribute.Name.NamespaceName.Length > 0)
            {
                throw Error(attribute, "attribute " + attribute.Name + " is in an unknown namespace (only xmlns prefixes for types and x: are known)");
            }

            EventInfo eventInfo = XamlReflection.FindEvent(instance.GetType(), name);
            if (eventInfo != null)
            {
                Delegate handler = CreateHandler(eventInfo, attribute);
                Invoke(attribute, "wiring " + name, () => eventInfo.AddEventHandler(instance, handler));
                return;
            }

            XamlMember member = XamlReflection.FindMember(instance.GetType(), name);
            if (member == null)
            {
                throw Error(attribute, instance.GetType().FullName + " has no property, bindable property or event named " + name);
            }

            ApplyMemberValue(instance, member, attribute.Value, null, false, attribute);
        }

        // Owner.Property: an attached bindable property (Grid.Row), or a plain property named with its type.
        void ApplyQualifiedValue(object instance, Type ownerType, string propertyName, string text, object value, bool isObject, IXmlLineInfo where)
        {
            object bindableProperty = XamlReflection.FindBindableProperty(ownerType, propertyName);
            if (ownerType.IsInstanceOfType(instance))
            {
                XamlMember own = XamlReflection.FindMember(instance.GetType(), propertyName);
                if (own != null)
                {
                    ApplyMemberValue(instance, own, text, value, isObject, where);
                    return;
                }
            }

            if (bindableProperty == null)
            {
                throw Error(where, ownerType.FullName + " has no attached bindable property " + propertyName + " (static field " + propertyName + "Property)");
            }

            if (!XamlReflection.IsBindableObject(instance))
            {
                throw Error(where, "attached property " + ownerType.Name + "." + propertyName + " needs a BindableObject, not a " + instance.GetType().FullName);
            }

            var member = new XamlMember(ownerType.Name + "." + propertyName, XamlReflection.GetReturnType(bindableProperty), null, bindableProperty);
            ApplyMemberValue(instance, member, text, value, isObject, where);
        }

        // Sets a member from attribute text (markup extensions included) or from a built object.
        void ApplyMemberValue(object instance, XamlMember member, string text, object value, bool isObject, IXmlLineInfo where)
        {
            if (!isObject)
            {
                if (XamlMarkupExtension.IsMarkupExtension(text))
                {
                    value = EvaluateMarkup(text, where);
                    if (XamlReflection.IsOrDerivesFromCoreType(value == null ? null : value.GetType(), "BindingBase"))
                    {
                        if (member.BindableProperty == null || !XamlReflection.IsBindableObject(instance))
                        {
                            // A property that holds a binding itself (Picker.ItemDisplayBinding) takes the Binding as its value.
                            if (member.ValueType.IsInstanceOfType(value) && member.CanWrite)
                            {
                                Invoke(where, "setting " + member.Name, () => member.SetValue(instance, value));
                                return;
                            }

                            throw Error(where, instance.GetType().FullName + "." + member.Name + " is not a bindable property (no static field "
                                + member.Name + "Property), so it cannot take a {Binding}");
                        }

                        Invoke(where, "binding " + member.Name, () => XamlReflection.SetBinding(instance, member.BindableProperty, value));
                        return;
                    }
                }
                else
                {
                    if (!member.CanWrite)
                    {
                        throw Error(where, instance.GetType().FullName + "." + member.Name + " is read-only");
                    }

                    object converted = ConvertText(XamlMarkupExtension.Unescape(text), member.ValueType, instance.GetType(), where, member.Name);
                    Invoke(where, "setting " + member.Name, () => member.SetValue(instance, converted));
                    return;
                }
            }

            if (!member.CanWrite)
            {
                throw Error(where, instance.GetType().FullName + "." + member.Name + " is read-only");
            }

            object coerced = CoerceValue(value, member.ValueType, where, member.Name);
            Invoke(where, "setting " + member.Name, () => member.SetValue(instance, coerced));
        }

        Delegate CreateHandler(EventInfo eventInfo, XAttribute attribute)
        {
            string handlerName = attribute.Value.Trim();
            if (XamlMarkupExtension.IsMarkupExtension(handlerName))
            {
                throw Error(attribute, "event " + eventInfo.Name + " takes the name of a handler method of " + root.GetType().FullName + ", not " + handlerName);
            }

            var candidates = new List<MethodInfo>();
            for (Type current = root.GetType(); current != null; current = current.BaseType)
            {
                candidates.AddRange(current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == handlerName));
            }

            if (candidates.Count == 0)
            {
                throw Error(attribute, "handler " + handlerName + " for event " + eventInfo.DeclaringType.Name + "." + eventInfo.Name
                    + " is not a method of " + root.GetType().FullName);
            }

            foreach (MethodInfo candidate in candidates)
            {
                Delegate handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, root, candidate, false);
                if (handler != null)
                {
                    return handler;
                }
            }

            MethodInfo invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            throw Error(attribute, "handler " + root.GetType().FullName + "." + handlerName + "(" + ParameterList(candidates[0]) + ") does not match event "
                + eventInfo.DeclaringType.Name + "." + eventInfo.Name + " of type " + eventInfo.EventHandlerType.Name + "(" + ParameterList(invoke) + ")");
        }

        static string ParameterList(MethodInfo method)
        {
            return string.Join(", ", method.GetParameters().Select(p => p.ParameterType.Name));
        }

        // ---- markup extensions ----------------------------------------------------------------

        object EvaluateMarkup(string text, IXmlLineInfo where)
        {
            XamlMarkupExtension extension = XamlMarkupExtension.Parse(text);
            XElement context = ContextElement(where);
            switch (extension.Name)
            {
                case "Binding":
                    return CreateBinding(extension, where);
                case "DataTemplate":
                    {
                        string typeName = extension.Positional.FirstOrDefault() ?? extension.Get("TypeName");
                        if (typeName == null)
                        {
                            throw Error(where, "{DataTemplate} needs a type, e.g. {DataTemplate local:SomePage}");
                        }

                        Type templateType = XamlReflection.CoreType("DataTemplate");
                        Type contentType = ResolveQualifiedType(typeName, context, where);
                        ConstructorInfo constructor = templateType.GetConstructor(new[] { typeof(Type) });
                        if (constructor == null)
                        {
                            throw Error(where, "the core DataTemplate has no constructor (Type type)");
                        }

                        return constructor.Invoke(new object[] { contentType });
                    }
            }

            // Every other markup extension, such as {StaticResource}, {DynamicResource},
            // {x:Static}, {x:Reference}, {OnPlatform} or {TemplateBinding}, throws here, though
            // Xamarin.Forms evaluates them.
            throw Error(where, "markup extension {" + extension.Name + "} is not supported by the stand-in XAML loader (it knows {Binding ...}, "
                + "{DataTemplate prefix:Type}; keep the XAML plain)");
        }

        object CreateBinding(XamlMarkupExtension extension, IXmlLineInfo where)
        {
            Type bindingType = XamlReflection.CoreType("Binding");
            if (bindingType == null)
            {
                throw Error(where, "the core has no Xamarin.Forms.Binding");
            }

            string path = extension.Get("Path") ?? extension.Positional.FirstOrDefault();
            if (string.IsNullOrWhiteSpace(path))
            {
                path = ".";
            }

            var arguments = new Dictionary<string, object>(StringComparer.Ordinal) { { "path", path.Trim() } };
            foreach (KeyValuePair<string, string> pair in extension.Named)
            {
                switch (pair.Key)
                {
                    case "Path":
                        break;
                    case "Mode":
                        {
                            Type modeType = XamlReflection.CoreType("BindingMode");
                            try
                            {
                                arguments["mode"] = Enum.Parse(modeType, pair.Value.Trim(), true);
                            }
                            catch (ArgumentException)
                            {
                                throw Error(where, "Mode=" + pair.Value + " is not a BindingMode (" + string.Join(", ", Enum.GetNames(modeType)) + ")");
                            }

                            break;
                        }

                    case "StringFormat":
                        arguments["stringFormat"] = pair.Value;
                        break;
                    default:
                        // {Binding} arguments other than Path, Mode and StringFormat throw here;
                        // Xamarin.Forms also takes Converter, ConverterParameter, Source,
                        // FallbackValue and TargetNullValue.
                        throw Error(where, "{Binding} has no " + pair.Key + " in the stand-in XAML loader (Path, Mode, StringFormat)");
                }
            }

            ConstructorInfo constructor = bindingType.GetConstructors()
                .Where(c => c.GetParameters().Length > 0 && c.GetParameters()[0].Name == "path")
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (constructor == null)
            {
                throw Error(where, "the core Binding has no constructor (string path, ...)");
            }

            ParameterInfo[] parameters = constructor.GetParameters();
            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                object argument;
                if (arguments.TryGetValue(parameters[i].Name, out argument))
                {
                    values[i] = argument;
                    arguments.Remove(parameters[i].Name);
                }
                else
                {
                    values[i] = parameters[i].HasDefaultValue ? parameters[i].DefaultValue : (parameters[i].ParameterType.IsValueType ? Activator.CreateInstance(parameters[i].ParameterType) : null);
                }
            }

            object binding = Invoke(where, "creating a Binding", () => constructor.Invoke(values));
            foreach (KeyValuePair<string, object> left in arguments.Select(a => new KeyValuePair<string, object>(char.ToUpperInvariant(a.Key[0]) + a.Key.Substring(1), a.Value)))
            {
                PropertyInfo property = bindingType.GetProperty(left.Key);
                if (property == null || property.GetSetMethod() == null)
                {
                    throw Error(where, "the core Binding has no settable " + left.Key);
                }

                object value = CoerceValue(left.Value, property.PropertyType, where, "Binding." + left.Key);
                Invoke(where, "setting Binding." + left.Key, () => property.SetValue(binding, value));
            }

            return binding;
        }

        // ---- property elements and content ----------------------------------------------------

        void ApplyPropertyElement(object instance, XElement propertyElement, XamlNameScope scope)
        {
            string fullName = propertyElement.Name.LocalName;
            int dot = fullName.LastIndexOf('.');
            Type ownerType = ResolveType(propertyElement.Name.NamespaceName, fullName.Substring(0, dot), propertyElement);
            string propertyName = fullName.Substring(dot + 1);
            foreach (XAttribute attribute in propertyElement.Attributes())
            {
                if (!IsIgnoredAttribute(attribute))
                {
                    throw Error(attribute, "a property element <" + fullName + "> takes no attributes");
                }
            }

            List<object> values = BuildChildren(propertyElement, scope);
            XamlMember member = ownerType.IsInstanceOfType(instance) ? XamlReflection.FindMember(instance.GetType(), propertyName) : null;
            if (member == null)
            {
                object bindableProperty = XamlReflection.FindBindableProperty(ownerType, propertyName);
                if (bindableProperty == null || !XamlReflection.IsBindableObject(instance))
                {
                    throw Error(propertyElement, instance.GetType().FullName + " has no property " + propertyName
                        + (ownerType.IsInstanceOfType(instance) ? string.Empty : " (and " + ownerType.FullName + " has no attached " + propertyName + "Property)"));
                }

                member = new XamlMember(ownerType.Name + "." + propertyName, XamlReflection.GetReturnType(bindableProperty), null, bindableProperty);
            }

            ApplyValues(instance, member, values, propertyElement);
        }

        List<object> BuildChildren(XElement parent, XamlNameScope scope)
        {
            var values = new List<object>();
            foreach (XNode node in parent.Nodes())
            {
                if (node is XElement child)
                {
                    if (IsPropertyElement(child))
                    {
                        throw Error(child, "<" + child.Name.LocalName + "> cannot sit directly inside the property element <" + parent.Name.LocalName + ">");
                    }

                    values.Add(BuildValue(child, scope));
                }
                else if (node is XText text && !string.IsNullOrWhiteSpace(text.Value))
                {
                    values.Add(text.Value.Trim());
                }
            }

            return values;
        }

        void ApplyContent(object instance, XElement element, XElement where, List<object> content)
        {
            string contentPropertyName = XamlReflection.GetContentPropertyName(instance.GetType());
            if (contentPropertyName == null)
            {
                if (XamlReflection.IsCollection(instance))
                {
                    foreach (object item in content)
                    {
                        AddItem(instance, item, where, "<" + element.Name.LocalName + ">");
                    }

                    return;
                }

                throw Error(where, instance.GetType().FullName + " has no content property ([ContentProperty]), so <" + element.Name.LocalName
                    + "> cannot hold a child element or text directly; use a property element");
            }

            XamlMember member = XamlReflection.FindMember(instance.GetType(), contentPropertyName);
            if (member == null)
            {
                throw Error(where, instance.GetType().FullName + " names content property " + contentPropertyName + ", which it does not have");
            }

            ApplyValues(instance, member, content, where);
        }

        // One value is set; several (or any, when the property holds a collection already) are added to the collection.
        void ApplyValues(object instance, XamlMember member, List<object> values, IXmlLineInfo where)
        {
            if (values.Count == 0)
            {
                return;
            }

            object current = member.CanRead ? Invoke(where, "reading " + member.Name, () => member.GetValue(instance)) : null;
            bool replaceWholeCollection = values.Count == 1 && member.CanWrite && values[0] != null && !(values[0] is string)
                && member.ValueType.IsInstanceOfType(values[0]) && XamlReflection.IsCollection(values[0]);
            bool addToCollection = XamlReflection.IsCollection(current) && !replaceWholeCollection
                && (!member.CanWrite || !(values.Count == 1 && CanCoerce(values[0], member.ValueType)));
            if (addToCollection)
            {
                foreach (object item in values)
                {
                    AddItem(current, item, where, member.Name);
                }

                return;
            }

            if (values.Count > 1)
            {
                throw Error(where, instance.GetType().FullName + "." + member.Name + " takes a single value, but " + values.Count + " are given");
            }

            if (!member.CanWrite)
            {
                throw Error(where, instance.GetType().FullName + "." + member.Name + " is read-only" + (current == null ? " and null" : string.Empty));
            }

            object value = values[0] is string text ? ConvertText(text, member.ValueType, instance.GetType(), where, member.Name) : CoerceValue(values[0], member.ValueType, where, member.Name);
            Invoke(where, "setting " + member.Name, () => member.SetValue(instance, value));
        }

        void AddItem(object collection, object item, IXmlLineInfo where, string what)
        {
            string failure = null;
            Invoke(where, "adding to " + what, () => failure = XamlReflection.AddToCollection(collection, item));
            if (failure != null)
            {
                throw Error(where, what + ": " + failure);
            }
        }

        // ---- values ---------------------------------------------------------------------------

        object ConvertText(string text, Type targetType, Type ownerType, IXmlLineInfo where, string what)
        {
            try
            {
                return XamlValueConverter.ConvertFromString(text, targetType, ownerType);
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is ArgumentException || exception is InvalidCastException)
            {
                throw Error(where, "cannot convert \"" + text + "\" to " + targetType.FullName + " for " + what + ": " + exception.Message);
            }
            catch (TargetInvocationException exception)
            {
                throw Rethrow(where, "converting \"" + text + "\" to " + targetType.FullName + " for " + what + " failed", exception.InnerException);
            }
        }

        static bool CanCoerce(object value, Type targetType)
        {
            if (value == null)
            {
                return !targetType.IsValueType || Nullable.GetUnderlyingType(targetType) != null;
            }

            return targetType.IsInstanceOfType(value) || value is string || XamlReflection.FindImplicitConversion(value.GetType(), targetType) != null;
        }

        object CoerceValue(object value, Type targetType, IXmlLineInfo where, string what)
        {
            if (value == null)
            {
                if (targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null)
                {
                    throw Error(where, what + " is a " + targetType.FullName + " and cannot be null");
                }

                return null;
            }

            if (targetType.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is string text)
            {
                return ConvertText(text, targetType, null, where, what);
            }

            MethodInfo conversion = XamlReflection.FindImplicitConversion(value.GetType(), targetType);
            if (conversion != null)
            {
                return Invoke(where, "converting a " + value.GetType().Name + " to " + targetType.Name, () => conversion.Invoke(null, new[] { value }));
            }

            throw Error(where, "a " + value.GetType().FullName + " cannot be given to " + what + " of type " + targetType.FullName + " (no implicit operator converts it)");
        }

        // ---- types ----------------------------------------------------------------------------

        Type ResolveElementType(XElement element)
        {
            return ResolveType(element.Name.NamespaceName, element.Name.LocalName, element);
        }

        // "prefix:Name" (or "Name" in the default namespace) as written in an attribute value.
        Type ResolveQualifiedType(string qualifiedName, XElement context, IXmlLineInfo where)
        {
            if (string.IsNullOrWhiteSpace(qualifiedName))
            {
                throw Error(where, "a type name is missing");
            }

            string name = qualifiedName.Trim();
            int colon = name.IndexOf(':');
            XNamespace ns = colon > 0 ? context.GetNamespaceOfPrefix(name.Substring(0, colon)) : context.GetDefaultNamespace();
            if (ns == null)
            {
                throw Error(where, "the prefix of " + name + " is not declared (xmlns:" + name.Substring(0, colon) + "=...)");
            }

            return ResolveType(ns.NamespaceName, colon > 0 ? name.Substring(colon + 1) : name, where);
        }

        Type ResolveType(string namespaceUri, string localName, IXmlLineInfo where)
        {
            string key = callingType.Assembly.FullName + "|" + namespaceUri + "|" + localName;
            Type cached;
            if (typeCache.TryGetValue(key, out cached))
            {
                return cached;
            }

            Type found;
            if (namespaceUri == FormsNamespace)
            {
                found = XamlReflection.CoreType(localName);
                if (found == null)
                {
                    throw Error(where, "type " + localName + " not found in namespace Xamarin.Forms of " + XamlReflection.CoreAssembly.GetName().Name
                        + " (xmlns \"" + FormsNamespace + "\")");
                }
            }
            else
            {
                string clrNamespace = ParseClrNamespace(namespaceUri);
                if (clrNamespace == null)
                {
                    // Xamarin.Forms also resolves URIs mapped by [XmlnsDefinition] and the x:
                    // types such as x:String, x:Int32, x:Array or x:Arguments; here any element in
                    // such a namespace ends in this error.
                    throw Error(where, "xmlns \"" + namespaceUri + "\" (of " + localName + ") is not the Xamarin.Forms namespace nor clr-namespace:NS;assembly=X");
                }

                found = FindClrType(clrNamespace + "." + localName, namespaceUri);
                if (found == null)
                {
                    throw Error(where, "type " + clrNamespace + "." + localName + " not found in " + callingType.Assembly.GetName().Name + " nor in any loaded assembly");
                }
            }

            typeCache[key] = found;
            return found;
        }

        static string ParseClrNamespace(string namespaceUri)
        {
            string rest;
            if (namespaceUri.StartsWith("clr-namespace:", StringComparison.Ordinal))
            {
                rest = namespaceUri.Substring("clr-namespace:".Length);
            }
            else
            {
                return null;
            }

            int semicolon = rest.IndexOf(';');
            return (semicolon >= 0 ? rest.Substring(0, semicolon) : rest).Trim();
        }

        // The app's assembly first, then every loaded assembly, then the app's references and the named assembly.
        Type FindClrType(string fullName, string namespaceUri)
        {
            Type found = callingType.Assembly.GetType(fullName, false);
            if (found != null)
            {
                return found;
            }

            // Any loaded assembly that holds a type of this full name wins before the assembly
            // named by assembly=, which is only tried last; Xamarin.Forms looks in the named
            // assembly, or in the calling assembly when none is named.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }

                found = assembly.GetType(fullName, false);
                if (found != null)
                {
                    return found;
                }
            }

            var names = new List<AssemblyName>(callingType.Assembly.GetReferencedAssemblies());
            int assemblyIndex = namespaceUri.IndexOf("assembly=", StringComparison.Ordinal);
            if (assemblyIndex >= 0)
            {
                names.Add(new AssemblyName(namespaceUri.Substring(assemblyIndex + "assembly=".Length).Trim()));
            }

            foreach (AssemblyName name in names)
            {
                try
                {
                    found = Assembly.Load(name).GetType(fullName, false);
                }
                catch (Exception exception) when (exception is System.IO.FileNotFoundException || exception is System.IO.FileLoadException || exception is BadImageFormatException)
                {
                    found = null;
                }

                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        // ---- errors ---------------------------------------------------------------------------

        static XElement ContextElement(IXmlLineInfo where)
        {
            if (where is XElement element)
            {
                return element;
            }

            return (where as XAttribute)?.Parent;
        }

        XamlParseException Error(IXmlLineInfo where, string message, Exception innerException = null)
        {
            string location = "XAML " + resourceName + " (x:Class " + callingType.FullName + ")";
            if (where != null && where.HasLineInfo())
            {
                location += " line " + where.LineNumber + ", position " + where.LinePosition;
            }

            string subject = string.Empty;
            if (where is XAttribute attribute)
            {
                string prefix = attribute.Name.NamespaceName.Length == 0 ? null : attribute.Parent.GetPrefixOfNamespace(attribute.Name.Namespace);
                string attributeName = string.IsNullOrEmpty(prefix) ? attribute.Name.LocalName : prefix + ":" + attribute.Name.LocalName;
                subject = " <" + attribute.Parent.Name.LocalName + " " + attributeName + "=\"" + attribute.Value + "\">";
            }
            else if (where is XElement element)
            {
                subject = " <" + element.Name.LocalName + ">";
            }

            return new XamlParseException(location + subject + ": " + message, where, innerException);
        }

        // An inner XAML error (a nested view's own XAML) keeps its message and location, and says where it was used;
        // anything else is wrapped with the location here.
        Exception Rethrow(IXmlLineInfo where, string message, Exception inner)
        {
            if (inner is XamlParseException innerXaml)
            {
                XamlParseException outer = Error(where, message);
                return new XamlParseException(innerXaml.Message + " [used at " + outer.Message + "]", innerXaml.XmlInfo, innerXaml);
            }

            return Error(where, message + ": " + inner.GetType().Name + ": " + inner.Message, inner);
        }

        void Invoke(IXmlLineInfo where, string what, Action action)
        {
            Invoke<object>(where, what, () =>
            {
                action();
                return null;
            });
        }

        T Invoke<T>(IXmlLineInfo where, string what, Func<T> action)
        {
            try
            {
                return action();
            }
            catch (TargetInvocationException exception)
            {
                throw Rethrow(where, what + " failed", exception.InnerException ?? exception);
            }
            catch (XamlParseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                throw Rethrow(where, what + " failed", exception);
            }
        }
    }
}
