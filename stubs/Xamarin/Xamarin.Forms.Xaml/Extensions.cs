// Stand-in for Xamarin.Forms.Xaml: builds a page from its embedded XAML at run time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace Xamarin.Forms.Xaml
{
    public static class Extensions
    {
        static readonly Dictionary<Assembly, Dictionary<string, List<XamlResource>>> resourcesByAssembly =
            new Dictionary<Assembly, Dictionary<string, List<XamlResource>>>();

        static readonly Dictionary<Assembly, List<string>> malformedByAssembly = new Dictionary<Assembly, List<string>>();

        // Finds the embedded XAML whose root x:Class is callingType and builds it onto view.
        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            if (view == null)
            {
                throw new ArgumentNullException(nameof(view));
            }

            if (callingType == null)
            {
                throw new ArgumentNullException(nameof(callingType));
            }

            string className = callingType.FullName.Replace('+', '.');
            // This stub finds the XAML only by reading the root x:Class of each .xaml resource,
            // and it never reads the XamlResourceIdAttribute entries that Xamarin.Forms consults
            // first.
            Dictionary<string, List<XamlResource>> resources = GetResources(callingType.Assembly);
            List<XamlResource> found;
            if (!resources.TryGetValue(className, out found))
            {
                string malformed = string.Empty;
                lock (resourcesByAssembly)
                {
                    List<string> broken;
                    if (malformedByAssembly.TryGetValue(callingType.Assembly, out broken) && broken.Count > 0)
                    {
                        malformed = " Resources that are not well-formed XML: " + string.Join("; ", broken) + ".";
                    }
                }

                throw new XamlParseException("No embedded XAML resource of assembly " + callingType.Assembly.GetName().Name
                    + " has x:Class=\"" + className + "\" (the .xaml must be an EmbeddedResource whose root element has that x:Class)."
                    + malformed, null);
            }

            if (found.Count > 1)
            {
                var names = new List<string>();
                foreach (XamlResource resource in found)
                {
                    names.Add(resource.ResourceName);
                }

                throw new XamlParseException("Several embedded XAML resources have x:Class=\"" + className + "\": "
                    + string.Join(", ", names) + ".", null);
            }

            XamlLoader.Load(view, callingType, found[0].ResourceName, found[0].Text);
            return view;
        }

        static Dictionary<string, List<XamlResource>> GetResources(Assembly assembly)
        {
            lock (resourcesByAssembly)
            {
                Dictionary<string, List<XamlResource>> resources;
                if (resourcesByAssembly.TryGetValue(assembly, out resources))
                {
                    return resources;
                }

                resources = new Dictionary<string, List<XamlResource>>(StringComparer.Ordinal);
                var malformed = new List<string>();
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    if (!resourceName.EndsWith(".xaml", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    string text;
                    using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                    using (var reader = new StreamReader(stream))
                    {
                        text = reader.ReadToEnd();
                    }

                    string className;
                    try
                    {
                        className = ReadClassName(text);
                    }
                    catch (XmlException exception)
                    {
                        malformed.Add(resourceName + " (" + exception.Message + ")");
                        continue;
                    }

                    if (className == null)
                    {
                        continue;
                    }

                    List<XamlResource> list;
                    if (!resources.TryGetValue(className, out list))
                    {
                        list = new List<XamlResource>();
                        resources.Add(className, list);
                    }

                    list.Add(new XamlResource(resourceName, text));
                }

                resourcesByAssembly.Add(assembly, resources);
                malformedByAssembly.Add(assembly, malformed);
                return resources;
            }
        }

        static string ReadClassName(string text)
        {
            using (var stringReader = new StringReader(text))
            using (XmlReader reader = XmlReader.Create(stringReader))
            {
                reader.MoveToContent();
                return reader.GetAttribute("Class", XamlLoader.XamlNamespace2009);
            }
        }

        sealed class XamlResource
        {
            internal XamlResource(string resourceName, string text)
            {
                ResourceName = resourceName;
                Text = text;
            }

            internal string ResourceName { get; }

            internal string Text { get; }
        }
    }
}
