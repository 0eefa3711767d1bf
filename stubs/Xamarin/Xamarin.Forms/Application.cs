// Stand-in for Xamarin.Forms (nothing is drawn): the Application - Current, MainPage, lifecycle, Properties kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class Application : Element
    {
        static readonly object propertiesGate = new object();
        static string propertiesPath;

        readonly Dictionary<string, object> properties;
        Page mainPage;

        public Application()
        {
            Current = this;
            properties = LoadProperties();
        }

        public static Application Current { get; set; }

        // The file Properties are loaded from (in the constructor) and saved to (SavePropertiesAsync):
        // env XAMARIN_PROPERTIES_FILE, else <temp>/DranoLia.properties.json; settable (before the App is created).
        public static string PropertiesPath
        {
            get => propertiesPath
                ?? Environment.GetEnvironmentVariable("XAMARIN_PROPERTIES_FILE")
                ?? Path.Combine(Path.GetTempPath(), "DranoLia.properties.json");
            set => propertiesPath = value;
        }

        public IDictionary<string, object> Properties => properties;

        // Setting it replaces what is on screen: modal pages and the old page disappear, the new page appears.
        public Page MainPage
        {
            get => mainPage;
            set
            {
                if (value == null) throw new ArgumentNullException(nameof(value));
                if (mainPage == value) return;
                OnPropertyChanging();
                PlatformNavigation.ClearModalStack();
                Page previous = mainPage;
                if (previous != null)
                {
                    previous.SendDisappearing();
                    if (previous.Parent == this) previous.Parent = null;
                }
                mainPage = value;
                value.Parent = this;
                OnPropertyChanged();
                value.SendAppearing();
            }
        }

        public Task SavePropertiesAsync()
        {
            lock (propertiesGate)
            {
                string path = PropertiesPath;
                string directory = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(directory)) Directory.CreateDirectory(directory);
                File.WriteAllText(path, JsonSerializer.Serialize(properties, new JsonSerializerOptions { WriteIndented = true }));
            }
            return Task.CompletedTask;
        }

        // The platform starting the app (what XF's Android activity does in OnStart).
        public void SendStart() => OnStart();

        protected virtual void OnStart()
        {
        }

        static Dictionary<string, object> LoadProperties()
        {
            var result = new Dictionary<string, object>();
            lock (propertiesGate)
            {
                string path = PropertiesPath;
                if (!File.Exists(path)) return result;
                try
                {
                    using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                    {
                        foreach (JsonProperty property in document.RootElement.EnumerateObject())
                        {
                            result[property.Name] = ToValue(property.Value);
                        }
                    }
                }
                catch (JsonException)
                {
                    // A damaged file is dropped, as XF drops an unreadable properties file.
                }
            }
            return result;
        }

        static object ToValue(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Number:
                    return element.TryGetInt64(out long number) ? (object)number : element.GetDouble();
                case JsonValueKind.Null:
                    return null;
                default:
                    return element.GetRawText();
            }
        }
    }
}
