// Stand-in for Xamarin.Forms.Xaml: the conversions of XAML attribute strings to property types
// (the type converters of real Xamarin.Forms that the app's XAML needs).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms.Xaml
{
    internal static class XamlValueConverter
    {
        // Android sizes of real Xamarin.Forms' named font sizes (used when the core has no Device.GetNamedSize).
        static readonly Dictionary<string, double> NamedFontSizes = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase)
        {
            { "Default", 14 },
            { "Micro", 10 },
            { "Small", 14 },
            { "Medium", 17 },
            { "Large", 22 },
            { "Body", 16 },
            { "Header", 96 },
            { "Title", 24 },
            { "Subtitle", 16 },
            { "Caption", 12 },
        };

        // Converts the text to the target type; throws FormatException (with the reason) when it cannot.
        internal static object ConvertFromString(string text, Type targetType, Type ownerType)
        {
            if (targetType == typeof(string) || targetType == typeof(object))
            {
                return text;
            }

            Type underlying = Nullable.GetUnderlyingType(targetType);
            if (underlying != null)
            {
                return string.IsNullOrWhiteSpace(text) ? null : ConvertFromString(text, underlying, ownerType);
            }

            string trimmed = text.Trim();
            if (targetType.IsEnum)
            {
                return ConvertEnum(trimmed, targetType);
            }

            if (targetType == typeof(bool))
            {
                return bool.Parse(trimmed);
            }

            if (targetType == typeof(double) || targetType == typeof(float))
            {
                double number;
                if (double.TryParse(trimmed, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number))
                {
                    return targetType == typeof(float) ? (object)(float)number : number;
                }

                double named;
                if (TryNamedFontSize(trimmed, ownerType, out named))
                {
                    return targetType == typeof(float) ? (object)(float)named : named;
                }

                throw new FormatException("'" + text + "' is neither a number nor a named font size (" + string.Join(", ", NamedFontSizes.Keys) + ")");
            }

            if (targetType.IsPrimitive || targetType == typeof(decimal))
            {
                return Convert.ChangeType(trimmed, targetType, CultureInfo.InvariantCulture);
            }

            if (XamlReflection.IsCoreType(targetType, "Color"))
            {
                return ConvertColor(trimmed, targetType);
            }

            if (XamlReflection.IsCoreType(targetType, "Thickness"))
            {
                return ConvertThickness(trimmed, targetType);
            }

            if (XamlReflection.IsCoreType(targetType, "GridLength"))
            {
                return ConvertGridLength(trimmed, targetType);
            }

            if (XamlReflection.IsCoreType(targetType, "RowDefinitionCollection") || XamlReflection.IsCoreType(targetType, "ColumnDefinitionCollection"))
            {
                return ConvertDefinitions(trimmed, targetType);
            }

            if (XamlReflection.IsOrDerivesFromCoreType(targetType, "ImageSource"))
            {
                return ConvertImageSource(trimmed, targetType);
            }

            object converted;
            if (TryGeneric(text, targetType, out converted))
            {
                return converted;
            }

            throw new FormatException("no conversion from a string to " + targetType.FullName + " (no implicit operator from string, no static member '" + trimmed + "')");
        }

        static object ConvertEnum(string text, Type enumType)
        {
            string prefix = enumType.Name + ".";
            var parts = new List<string>();
            foreach (string part in text.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = part.Trim();
                if (name.StartsWith(prefix, StringComparison.Ordinal))
                {
                    name = name.Substring(prefix.Length);
                }

                parts.Add(name);
            }

            try
            {
                return Enum.Parse(enumType, string.Join(",", parts), true);
            }
            catch (ArgumentException)
            {
                throw new FormatException("'" + text + "' is not a value of " + enumType.FullName + " (" + string.Join(", ", Enum.GetNames(enumType)) + ")");
            }
        }

        static bool TryNamedFontSize(string text, Type ownerType, out double size)
        {
            Type namedSizeType = XamlReflection.CoreType("NamedSize");
            Type deviceType = XamlReflection.CoreType("Device");
            if (namedSizeType != null && deviceType != null && Enum.GetNames(namedSizeType).Contains(text, StringComparer.OrdinalIgnoreCase))
            {
                MethodInfo getNamedSize = deviceType.GetMethod("GetNamedSize", BindingFlags.Public | BindingFlags.Static, null, new[] { namedSizeType, typeof(Type) }, null);
                if (getNamedSize != null)
                {
                    object named = Enum.Parse(namedSizeType, text, true);
                    size = Convert.ToDouble(getNamedSize.Invoke(null, new[] { named, ownerType ?? typeof(object) }), CultureInfo.InvariantCulture);
                    return true;
                }
            }

            return NamedFontSizes.TryGetValue(text, out size);
        }

        static object ConvertColor(string text, Type colorType)
        {
            if (text.StartsWith("#", StringComparison.Ordinal))
            {
                MethodInfo fromHex = colorType.GetMethod("FromHex", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                return fromHex.Invoke(null, new object[] { text });
            }

            string name = text.StartsWith("Color.", StringComparison.Ordinal) ? text.Substring("Color.".Length) : text;
            object named;
            if (TryStaticMember(colorType, name, colorType, true, out named))
            {
                return named;
            }

            throw new FormatException("'" + text + "' is neither a color name of " + colorType.FullName + " nor #RGB/#ARGB/#RRGGBB/#AARRGGBB");
        }

        static object ConvertThickness(string text, Type thicknessType)
        {
            double[] values = ParseNumbers(text, new[] { ',', ' ' });
            if (values.Length != 1 && values.Length != 2 && values.Length != 4)
            {
                throw new FormatException("'" + text + "' is not a Thickness (\"a\", \"horizontal,vertical\" or \"left,top,right,bottom\")");
            }

            Type[] parameterTypes = values.Select(v => typeof(double)).ToArray();
            ConstructorInfo constructor = thicknessType.GetConstructor(parameterTypes);
            if (constructor == null)
            {
                throw new FormatException(thicknessType.FullName + " has no constructor with " + values.Length + " double(s)");
            }

            return constructor.Invoke(values.Cast<object>().ToArray());
        }

        static double[] ParseNumbers(string text, char[] separators)
        {
            string[] parts = text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            var values = new double[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    throw new FormatException("'" + parts[i] + "' is not a number");
                }
            }

            return values;
        }

        static object ConvertGridLength(string text, Type gridLengthType)
        {
            if (string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase))
            {
                object auto;
                if (TryStaticMember(gridLengthType, "Auto", gridLengthType, false, out auto))
                {
                    return auto;
                }
            }

            if (string.Equals(text, "Star", StringComparison.OrdinalIgnoreCase))
            {
                text = "*";
            }

            ConstructorInfo withUnit = gridLengthType.GetConstructors()
                .FirstOrDefault(c => c.GetParameters().Length == 2 && c.GetParameters()[0].ParameterType == typeof(double) && c.GetParameters()[1].ParameterType.IsEnum);
            if (withUnit == null)
            {
                throw new FormatException(gridLengthType.FullName + " has no (double value, GridUnitType type) constructor");
            }

            Type unitType = withUnit.GetParameters()[1].ParameterType;
            if (string.Equals(text, "Auto", StringComparison.OrdinalIgnoreCase))
            {
                return withUnit.Invoke(new[] { 1.0, Enum.Parse(unitType, "Auto") });
            }

            if (text.EndsWith("*", StringComparison.Ordinal))
            {
                string factor = text.Substring(0, text.Length - 1).Trim();
                double value = factor.Length == 0 ? 1.0 : double.Parse(factor, NumberStyles.Float, CultureInfo.InvariantCulture);
                return withUnit.Invoke(new[] { value, Enum.Parse(unitType, "Star") });
            }

            double absolute;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out absolute))
            {
                return withUnit.Invoke(new[] { absolute, Enum.Parse(unitType, "Absolute") });
            }

            throw new FormatException("'" + text + "' is not a GridLength (\"Auto\", \"*\", \"2*\" or a number)");
        }

        static object ConvertDefinitions(string text, Type collectionType)
        {
            bool rows = collectionType.Name.StartsWith("Row", StringComparison.Ordinal);
            Type definitionType = XamlReflection.CoreType(rows ? "RowDefinition" : "ColumnDefinition");
            Type gridLengthType = XamlReflection.CoreType("GridLength");
            if (definitionType == null || gridLengthType == null)
            {
                throw new FormatException("the core has no " + (rows ? "RowDefinition" : "ColumnDefinition") + " or GridLength");
            }

            PropertyInfo lengthProperty = definitionType.GetProperty(rows ? "Height" : "Width");
            if (lengthProperty == null || lengthProperty.GetSetMethod() == null)
            {
                throw new FormatException(definitionType.FullName + " has no settable " + (rows ? "Height" : "Width"));
            }

            object collection = Activator.CreateInstance(collectionType);
            foreach (string part in text.Split(','))
            {
                object definition = Activator.CreateInstance(definitionType);
                lengthProperty.SetValue(definition, ConvertGridLength(part.Trim(), gridLengthType));
                string failure = XamlReflection.AddToCollection(collection, definition);
                if (failure != null)
                {
                    throw new FormatException(failure);
                }
            }

            return collection;
        }

        static object ConvertImageSource(string text, Type targetType)
        {
            Type imageSourceType = XamlReflection.CoreType("ImageSource");
            MethodInfo fromFile = imageSourceType.GetMethod("FromFile", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (fromFile != null)
            {
                // Every text goes through ImageSource.FromFile here, including an absolute http or
                // https address. Real Xamarin.Forms' ImageSourceConverter turns an absolute
                // non-file URI into a UriImageSource through ImageSource.FromUri, and uses
                // FromFile only for other text.
                object source = fromFile.Invoke(null, new object[] { text });
                if (targetType.IsInstanceOfType(source))
                {
                    return source;
                }
            }

            object converted;
            if (TryGeneric(text, targetType, out converted))
            {
                return converted;
            }

            throw new FormatException("no ImageSource.FromFile(string) or implicit operator gives a " + targetType.FullName + " from a string");
        }

        // Implicit operator from string; a public static member of that name; a System.ComponentModel converter.
        static bool TryGeneric(string text, Type targetType, out object converted)
        {
            MethodInfo implicitOperator = XamlReflection.FindImplicitConversion(typeof(string), targetType);
            if (implicitOperator != null)
            {
                converted = implicitOperator.Invoke(null, new object[] { text });
                return true;
            }

            string name = text.Trim();
            string prefix = targetType.Name + ".";
            if (name.StartsWith(prefix, StringComparison.Ordinal))
            {
                name = name.Substring(prefix.Length);
            }

            if (TryStaticMember(targetType, name, targetType, false, out converted) || TryStaticMember(targetType, name, targetType, true, out converted))
            {
                return true;
            }

            TypeConverter converter = TypeDescriptor.GetConverter(targetType);
            if (converter != null && converter.GetType() != typeof(TypeConverter) && converter.CanConvertFrom(typeof(string)))
            {
                converted = converter.ConvertFromInvariantString(text);
                return true;
            }

            converted = null;
            return false;
        }

        static bool TryStaticMember(Type owner, string name, Type valueType, bool ignoreCase, out object value)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            if (ignoreCase)
            {
                flags |= BindingFlags.IgnoreCase;
            }

            FieldInfo field = owner.GetFields(flags).FirstOrDefault(f => string.Equals(f.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) && valueType.IsAssignableFrom(f.FieldType));
            if (field != null)
            {
                value = field.GetValue(null);
                return true;
            }

            PropertyInfo property = owner.GetProperties(flags).FirstOrDefault(p => string.Equals(p.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)
                && valueType.IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null);
            if (property != null)
            {
                value = property.GetValue(null);
                return true;
            }

            value = null;
            return false;
        }
    }
}
