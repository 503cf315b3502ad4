// Stand-in for UnityEngine.PlayerPrefs (Unity can't be had here): int and string preferences kept
// in a JSON file under Application.persistentDataPath, read when first needed and again after each
// Engine.Reset (the folder may have moved).
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text.Encodings.Web;
    using System.Text.Json;

    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";

        private static readonly object Gate = new object();

        /// <summary>Key to int or string; null until read from the file.</summary>
        private static Dictionary<string, object> values;

        static PlayerPrefs()
        {
            Engine.Resetting += () =>
            {
                lock (Gate)
                {
                    values = null;
                }
            };
        }

        public static bool HasKey(string key)
        {
            lock (Gate)
            {
                return Values.ContainsKey(key);
            }
        }

        /// <summary>The int under the key; 0 when there is none or it holds a string.</summary>
        public static int GetInt(string key)
        {
            lock (Gate)
            {
                object value;
                return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
            }
        }

        /// <summary>The string under the key; "" when there is none or it holds an int.</summary>
        public static string GetString(string key)
        {
            lock (Gate)
            {
                object value;
                return Values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
            }
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static void DeleteKey(string key)
        {
            lock (Gate)
            {
                if (Values.Remove(key))
                {
                    Write();
                }
            }
        }

        public static void DeleteAll()
        {
            lock (Gate)
            {
                Values.Clear();
                Write();
            }
        }

        public static void Save()
        {
            lock (Gate)
            {
                Write();
            }
        }

        private static Dictionary<string, object> Values
        {
            get { return values ?? (values = Read()); }
        }

        /// <summary>
        /// Unity writes preferences only on Save and on quitting; here every change is written at
        /// once, so a process that is killed keeps them too.
        /// </summary>
        private static void Set(string key, object value)
        {
            lock (Gate)
            {
                Values[key] = value;
                Write();
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static Dictionary<string, object> Read()
        {
            Dictionary<string, object> read = new Dictionary<string, object>();
            string path = FilePath;
            if (!File.Exists(path))
            {
                return read;
            }

            try
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty property in document.RootElement.EnumerateObject())
                    {
                        if (property.Value.ValueKind == JsonValueKind.Number && property.Value.TryGetInt32(out int number))
                        {
                            read[property.Name] = number;
                        }
                        else if (property.Value.ValueKind == JsonValueKind.String)
                        {
                            read[property.Name] = property.Value.GetString();
                        }
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: ignoring the unreadable file " + path + ": " + e.Message);
            }

            return read;
        }

        /// <summary>Writes all preferences to a side file, then moves it over the old one.</summary>
        private static void Write()
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temporary = path + ".tmp";
            using (FileStream stream = File.Create(temporary))
            using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> pair in Values)
                {
                    if (pair.Value is int)
                    {
                        writer.WriteNumber(pair.Key, (int)pair.Value);
                    }
                    else
                    {
                        writer.WriteString(pair.Key, (string)pair.Value);
                    }
                }

                writer.WriteEndObject();
            }

            File.Move(temporary, path, true);
        }
    }
}
