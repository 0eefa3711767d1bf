// Stand-in for Xamarin.Forms.Xaml: reads the markup extensions of attribute values,
// e.g. {Binding Name, Mode=TwoWay, StringFormat='{0:d}'} or {DataTemplate local:SomePage}.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.Xaml
{
    internal sealed class XamlMarkupExtension
    {
        XamlMarkupExtension(string name)
        {
            Name = name;
            Positional = new List<string>();
            Named = new List<KeyValuePair<string, string>>();
        }

        // As written, e.g. "Binding", "DataTemplate".
        internal string Name { get; }

        internal List<string> Positional { get; }

        internal List<KeyValuePair<string, string>> Named { get; }

        // True for "{Name ...}"; "{}" escapes a literal that starts with a brace.
        internal static bool IsMarkupExtension(string value)
        {
            if (value == null)
            {
                return false;
            }

            string trimmed = value.Trim();
            return trimmed.Length > 1 && trimmed[0] == '{' && trimmed[trimmed.Length - 1] == '}' && !trimmed.StartsWith("{}", StringComparison.Ordinal)
                && (char.IsLetter(trimmed[1]) || trimmed[1] == '_');
        }

        internal static string Unescape(string value)
        {
            return value != null && value.StartsWith("{}", StringComparison.Ordinal) ? value.Substring(2) : value;
        }

        internal static XamlMarkupExtension Parse(string value)
        {
            string text = value.Trim();
            string inner = text.Substring(1, text.Length - 2).Trim();
            int nameEnd = 0;
            while (nameEnd < inner.Length && !char.IsWhiteSpace(inner[nameEnd]) && inner[nameEnd] != ',')
            {
                nameEnd++;
            }

            var extension = new XamlMarkupExtension(inner.Substring(0, nameEnd));
            foreach (string argument in SplitTopLevel(inner.Substring(nameEnd), ','))
            {
                string trimmed = argument.Trim();
                if (trimmed.Length == 0)
                {
                    continue;
                }

                int equals = IndexOfTopLevel(trimmed, '=');
                if (equals > 0)
                {
                    string key = trimmed.Substring(0, equals).Trim();
                    extension.Named.Add(new KeyValuePair<string, string>(key, Unquote(trimmed.Substring(equals + 1).Trim())));
                }
                else
                {
                    extension.Positional.Add(Unquote(trimmed));
                }
            }

            return extension;
        }

        internal string Get(string key)
        {
            foreach (KeyValuePair<string, string> pair in Named)
            {
                if (string.Equals(pair.Key, key, StringComparison.Ordinal))
                {
                    return pair.Value;
                }
            }

            return null;
        }

        static string Unquote(string value)
        {
            if (value.Length >= 2 && (value[0] == '\'' || value[0] == '"') && value[value.Length - 1] == value[0])
            {
                return value.Substring(1, value.Length - 2).Replace("\\" + value[0], value[0].ToString());
            }

            return value;
        }

        static IEnumerable<string> SplitTopLevel(string text, char separator)
        {
            var parts = new List<string>();
            int at;
            while ((at = IndexOfTopLevel(text, separator)) >= 0)
            {
                parts.Add(text.Substring(0, at));
                text = text.Substring(at + 1);
            }

            parts.Add(text);
            return parts;
        }

        static int IndexOfTopLevel(string text, char wanted)
        {
            int depth = 0;
            char quote = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quote != '\0')
                {
                    if (c == quote)
                    {
                        quote = '\0';
                    }
                }
                else if (c == '\'' || c == '"')
                {
                    quote = c;
                }
                else if (c == '{')
                {
                    depth++;
                }
                else if (c == '}')
                {
                    depth--;
                }
                else if (c == wanted && depth == 0)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
