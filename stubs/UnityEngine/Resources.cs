// Stand-in for UnityEngine.Resources and TextAsset: text tables are read from <AppContext.BaseDirectory>/Resources
// (the first of .csv, .txt, .json, .bytes); every other asset is missing art, a blank placeholder named after the path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        string m_Text;

        public TextAsset() : this("") { }
        public TextAsset(string text)
        {
            m_Text = text ?? "";
            m_Bytes = Encoding.UTF8.GetBytes(m_Text);
        }
        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text => m_Text ??= DecodeText(m_Bytes);
        public byte[] bytes => m_Bytes;

        static string DecodeText(byte[] data)
        {
            using (var reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                return reader.ReadToEnd();
        }

        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly string[] TextExtensions = { ".csv", ".txt", ".json", ".bytes" };
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        // A file under Resources for the path with the first of the extensions that exists; names match
        // without regard to case, as the engine's asset paths do.
        internal static string FindFile(string path, params string[] extensions)
        {
            string dir = Root;
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                dir = FindEntry(dir, parts[i], true);
                if (dir == null) return null;
            }
            foreach (string ext in extensions)
            {
                string file = FindEntry(dir, parts[parts.Length - 1] + ext, false);
                if (file != null) return file;
            }
            return null;
        }

        static string FindEntry(string dir, string name, bool directory)
        {
            string exact = Path.Combine(dir, name);
            if (directory ? Directory.Exists(exact) : File.Exists(exact)) return exact;
            if (!Directory.Exists(dir)) return null;
            IEnumerable<string> entries = directory ? Directory.EnumerateDirectories(dir) : Directory.EnumerateFiles(dir);
            foreach (string entry in entries)
                if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase)) return entry;
            return null;
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            var key = (path.ToLowerInvariant(), type);
            if (loaded.TryGetValue(key, out Object cached) && !Object.IsNull(cached)) return cached;

            // Unity's Load gives null for any path with no asset. This stub gives null only for a
            // missing TextAsset or a type it cannot build, and otherwise a blank placeholder, so a
            // null check after Load does not catch missing art here.
            Object asset;
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path, TextExtensions);
                if (file != null) asset = LoadText(file);
                else if (type == typeof(TextAsset)) return null;
                // the game keeps its sounds under Sound/: missing ones are blank clips, the rest blank prefabs
                else asset = Placeholder(path, path.Replace('\\', '/').StartsWith("Sound/", StringComparison.OrdinalIgnoreCase) ? typeof(AudioClip) : typeof(GameObject));
            }
            else asset = Placeholder(path, type);
            if (asset != null) loaded[key] = asset;
            return asset;
        }

        static TextAsset LoadText(string file)
            => new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };

        // Missing art: a blank object of the asked type; a prefab (or a component of one) is a blank GameObject
        // outside the scene, which Instantiate copies into it.
        static Object Placeholder(string path, Type type)
        {
            string name = path.Replace('\\', '/').TrimEnd('/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            if (type == typeof(GameObject)) return new GameObject(name, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || type == typeof(Component)) return null;
                var go = new GameObject(name, true);
                return type == typeof(Transform) ? go.transform : go.AddComponent(type);
            }
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var asset = (Object)Serialization.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        // The text assets of the folder (and its subfolders), in name order.
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var result = new List<Object>();
            // Unity returns every asset of the asked type in the folder. This stub returns only
            // text files, and an empty array when asked for any type other than TextAsset or
            // Object.
            if (systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object)) return result.ToArray();
            string dir = Root;
            foreach (string part in path.Replace('\\', '/').Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                dir = FindEntry(dir, part, true);
                if (dir == null) return result.ToArray();
            }
            var files = new List<string>(Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
                if (Array.IndexOf(TextExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0) result.Add(LoadText(file));
            return result.ToArray();
        }

        internal static void Reset() => loaded.Clear();
    }
}
