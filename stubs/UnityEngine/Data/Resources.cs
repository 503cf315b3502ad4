// Stand-in for UnityEngine.Resources and TextAsset (Unity can't be had here): assets are data
// files in a folder "Resources" beside the running assembly. "path.txt", "path.json" or
// "path.bytes" loads as a TextAsset, and "path.json" also as a ScriptableObject of the type asked
// for, filled by JsonUtility. In such a data file a reference {"asset":"path"} loads that asset as
// the field's type (or as the subclass of it that "type" names, as an asset file names its
// script), and one to art that can't be had (Sprite, Texture2D, Font, AudioClip) is a blank
// placeholder of that name. Loaded assets and placeholders are kept, so that a path gives the same
// object, until UnloadAsset or Engine.Reset.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes" };

        private static readonly object Gate = new object();

        /// <summary>The loaded assets by path; a path may hold a TextAsset and a ScriptableObject.</summary>
        private static readonly Dictionary<string, List<Object>> Loaded = new Dictionary<string, List<Object>>();

        /// <summary>The blank placeholders by type and name.</summary>
        private static readonly Dictionary<string, Object> Placeholders = new Dictionary<string, Object>();

        static Resources()
        {
            Engine.Resetting += () =>
            {
                lock (Gate)
                {
                    Loaded.Clear();
                    Placeholders.Clear();
                }
            };
        }

        /// <summary>The asset at the path (a TextAsset when there is a text file), or null.</summary>
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>The asset of type T at the path, or null when there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>Forgets the asset, so that the next Load reads its file again.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            lock (Gate)
            {
                foreach (List<Object> assets in Loaded.Values)
                {
                    assets.RemoveAll(asset => ReferenceEquals(asset, assetToUnload));
                }
            }
        }

        /// <summary>The folder that the asset files are read from.</summary>
        internal static string Folder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>
        /// A blank Sprite, Texture2D, Font or AudioClip of that name, for the art that can't be
        /// had; the start's scenes take theirs here too.
        /// </summary>
        internal static Object Placeholder(string name, Type type)
        {
            lock (Gate)
            {
                Object art;
                string key = type.Name + "/" + name;
                if (!Placeholders.TryGetValue(key, out art) || !art)
                {
                    if (type == typeof(Font))
                    {
                        art = new Font(name);
                    }
                    else if (type == typeof(AudioClip))
                    {
                        art = new AudioClip(name, 1f);
                    }
                    else
                    {
                        Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                        art = type == typeof(Sprite) ? Sprite.Create(texture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f)) : texture;
                    }

                    art.name = name;
                    Placeholders[key] = art;
                }

                return art;
            }
        }

        private static Object LoadReference(string path, string typeName, Type type)
        {
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Font) || type == typeof(AudioClip))
            {
                return Placeholder(path, type);
            }

            if (typeName != null)
            {
                // Only a subclass of the field's own type: a test may load the game several times.
                type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == typeName && type.IsAssignableFrom(t));
            }

            return Load(path, type);
        }

        private static Object Load(string path, Type type)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            lock (Gate)
            {
                List<Object> assets;
                if (!Loaded.TryGetValue(path, out assets))
                {
                    assets = new List<Object>();
                    Loaded[path] = assets;
                }

                assets.RemoveAll(asset => !asset);

                foreach (Object asset in assets)
                {
                    if (type.IsInstanceOfType(asset) && asset)
                    {
                        return asset;
                    }
                }

                Object loaded = Read(path, type);
                if (loaded != null)
                {
                    assets.Add(loaded);
                }

                return loaded;
            }
        }

        private static Object Read(string path, Type type)
        {
            string name = Path.GetFileName(path);
            string file = Path.Combine(Folder, path);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in TextExtensions)
                {
                    if (File.Exists(file + extension))
                    {
                        return new TextAsset(name, File.ReadAllText(file + extension));
                    }
                }

                return null;
            }

            if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract && File.Exists(file + ".json"))
            {
                ScriptableObject asset = ScriptableObject.CreateInstance(type);
                asset.name = name;
                Func<string, string, Type, Object> outer = JsonUtility.AssetLoader;
                JsonUtility.AssetLoader = LoadReference;
                try
                {
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
                }
                finally
                {
                    JsonUtility.AssetLoader = outer;
                }

                return asset;
            }

            return null;
        }
    }

    /// <summary>The text of a text file asset.</summary>
    public class TextAsset : Object
    {
        private readonly string content;

        internal TextAsset(string name, string text)
        {
            this.name = name;
            this.content = text ?? string.Empty;
        }

        public string text
        {
            get { return this.content; }
        }

        public override string ToString()
        {
            return this.content;
        }
    }
}
