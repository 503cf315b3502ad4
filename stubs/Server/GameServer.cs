// Stand-in for the game's server (its realtime database for cloud saves and leaderboards, and its
// remote config), which can't be had here: a JSON tree kept in a file under
// Application.persistentDataPath, read and written by path. The database URL names the store
// (a setting points it at this machine); answers arrive at the next frame, as over a network.
namespace GameServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.Json;
    using System.Text.Json.Nodes;
    using UnityEngine;

    public sealed class Database
    {
        private readonly string fileName;

        private Database(string fileName)
        {
            this.fileName = fileName;
        }

        /// <summary>For tests: every request fails as without a network.</summary>
        internal static bool Offline { get; set; }

        /// <summary>
        /// The store that the URL names: its host (or the whole URL without its scheme) is the
        /// name of the file under persistentDataPath/server.
        /// </summary>
        public static Database Connect(string url)
        {
            Uri uri;
            string name = Uri.TryCreate(url, UriKind.Absolute, out uri) && !string.IsNullOrEmpty(uri.Host) ? uri.Host : url;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }

            return new Database(name + ".json");
        }

        private string FilePath
        {
            get
            {
                string folder = Path.Combine(Application.persistentDataPath, "server");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, this.fileName);
            }
        }

        /// <summary>The JSON at the path, or null when nothing is there.</summary>
        public void Get(string path, Action<string> onValue, Action<string> onError)
        {
            this.Answer(onError, () =>
            {
                JsonNode node = Find(this.Load(), path);
                onValue(node == null ? null : node.ToJsonString());
            });
        }

        /// <summary>Writes the JSON at the path, making the nodes above it.</summary>
        public void Set(string path, string json, Action onDone, Action<string> onError)
        {
            this.Answer(onError, () =>
            {
                JsonObject root = this.Load();
                string[] keys = Keys(path);
                JsonObject parent = root;
                for (int i = 0; i < keys.Length - 1; i++)
                {
                    JsonObject child = parent[keys[i]] as JsonObject;
                    if (child == null)
                    {
                        child = new JsonObject();
                        parent[keys[i]] = child;
                    }

                    parent = child;
                }

                if (json == null)
                {
                    parent.Remove(keys[keys.Length - 1]);
                }
                else
                {
                    parent[keys[keys.Length - 1]] = JsonNode.Parse(json);
                }

                this.Store(root);
                if (onDone != null)
                {
                    onDone();
                }
            });
        }

        /// <summary>
        /// The children of the path ordered by the numeric value of their child field, the last
        /// `limit` of them (the highest), starting at `startAt` when given: key and JSON of each.
        /// </summary>
        public void Query(string path, string orderByChild, long? startAt, int limit, Action<List<KeyValuePair<string, string>>> onValues, Action<string> onError)
        {
            this.Answer(onError, () =>
            {
                JsonObject node = Find(this.Load(), path) as JsonObject;
                List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
                if (node != null)
                {
                    IEnumerable<KeyValuePair<string, JsonNode>> ordered = node
                        .Where(x => x.Value is JsonObject)
                        .OrderBy(x => Number(x.Value[orderByChild]))
                        .Where(x => !startAt.HasValue || Number(x.Value[orderByChild]) >= startAt.Value);
                    List<KeyValuePair<string, JsonNode>> all = ordered.ToList();
                    foreach (KeyValuePair<string, JsonNode> child in all.Skip(Math.Max(0, all.Count - limit)))
                    {
                        result.Add(new KeyValuePair<string, string>(child.Key, child.Value.ToJsonString()));
                    }
                }

                onValues(result);
            });
        }

        private static double Number(JsonNode node)
        {
            JsonValue value = node as JsonValue;
            double number;
            return value != null && value.TryGetValue(out number) ? number : double.MinValue;
        }

        private void Answer(Action<string> onError, Action answer)
        {
            bool offline = Offline;
            Engine.Post(() =>
            {
                if (offline)
                {
                    if (onError != null)
                    {
                        onError("Network error: the server can't be reached.");
                    }

                    return;
                }

                answer();
            });
        }

        private static string[] Keys(string path)
        {
            return path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static JsonNode Find(JsonNode root, string path)
        {
            JsonNode node = root;
            foreach (string key in Keys(path))
            {
                JsonObject parent = node as JsonObject;
                node = parent == null ? null : parent[key];
            }

            return node;
        }

        private JsonObject Load()
        {
            string path = this.FilePath;
            if (!File.Exists(path))
            {
                return new JsonObject();
            }

            try
            {
                return JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject();
            }
            catch (JsonException e)
            {
                Debug.LogWarning("Server store unreadable, starting empty: " + e.Message);
                return new JsonObject();
            }
        }

        private void Store(JsonObject root)
        {
            File.WriteAllText(this.FilePath, root.ToJsonString());
        }
    }

    /// <summary>
    /// The remote config that the server hands out: a file remote_config.json under
    /// persistentDataPath whose keys are config ids and whose values are the configs' JSON. A file
    /// that is not valid JSON fails the fetch, as a server's error would.
    /// </summary>
    public static class RemoteConfigServer
    {
        public static void Fetch(Action<Dictionary<string, string>> onFetched, Action<string> onError)
        {
            bool offline = Database.Offline;
            Engine.Post(() =>
            {
                if (offline)
                {
                    onError("Network error: the server can't be reached.");
                    return;
                }

                Dictionary<string, string> values = new Dictionary<string, string>();
                string path = Path.Combine(Application.persistentDataPath, "remote_config.json");
                if (File.Exists(path))
                {
                    JsonObject root;
                    try
                    {
                        root = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
                    }
                    catch (JsonException e)
                    {
                        onError("Remote config unreadable: " + e.Message);
                        return;
                    }

                    foreach (KeyValuePair<string, JsonNode> entry in root ?? new JsonObject())
                    {
                        values[entry.Key] = entry.Value == null ? null : entry.Value.ToJsonString();
                    }
                }

                onFetched(values);
            });
        }
    }
}
