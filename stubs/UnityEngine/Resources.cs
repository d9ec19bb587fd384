// Stand-in for Resources, TextAsset, PlayerPrefs and JsonUtility: assets come from the files under
// the game's Resources folder and from the prefabs host/ registers; PlayerPrefs live in the data
// folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] data;
        public string text => System.Text.Encoding.UTF8.GetString(data ?? new byte[0]).TrimStart('\uFEFF');
        public byte[] bytes => data;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Resources() { Engine.ResetSubsystems += () => { prefabs.Clear(); cache.Clear(); }; }

        static readonly string[] TextExt = { ".txt", ".json", ".bytes", ".csv", ".xml" };
        static readonly string[] ImageExt = { ".png", ".jpg" };
        static readonly string[] AudioExt = { ".wav", ".mp3", ".ogg" };
        static readonly string[] FontExt = { ".ttf", ".otf" };

        static string[] Extensions(Type t)
        {
            if (t == typeof(TextAsset)) return TextExt;
            if (t == typeof(Sprite) || t == typeof(Texture2D) || t == typeof(Texture)) return ImageExt;
            if (t == typeof(AudioClip)) return AudioExt;
            if (t == typeof(Font)) return FontExt;
            if (t == typeof(Object)) { var all = new List<string>(TextExt); all.AddRange(ImageExt); all.AddRange(AudioExt); return all.ToArray(); }
            return new string[0];
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (prefabs.TryGetValue(path, out var p) && type.IsInstanceOfType(p)) return p;
            foreach (var ext in Extensions(type))
            {
                string file = Path.Combine(Device.ResourcesFolder, path + ext);
                if (File.Exists(file)) return FromFile(file, type);
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var result = new List<T>();
            string prefix = path.TrimEnd('/') + "/";
            foreach (var pair in prefabs) if ((pair.Key.StartsWith(prefix) || path == "") && pair.Value is T t) result.Add(t);
            string dir = Path.Combine(Device.ResourcesFolder, path);
            if (Directory.Exists(dir))
            {
                var exts = new HashSet<string>(Extensions(typeof(T)));
                var files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (var f in files)
                    if (exts.Contains(Path.GetExtension(f).ToLowerInvariant()) && FromFile(f, typeof(T)) is T t) result.Add(t);
            }
            return result.ToArray();
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (type == typeof(Object)) type = Array.IndexOf(TextExt, ext) >= 0 ? typeof(TextAsset) : Array.IndexOf(AudioExt, ext) >= 0 ? typeof(AudioClip) : typeof(Sprite);
            string key = file + "|" + type.Name;
            if (cache.TryGetValue(key, out var o)) return o;
            string name = Path.GetFileNameWithoutExtension(file);
            byte[] data = File.ReadAllBytes(file);
            if (type == typeof(TextAsset)) o = new TextAsset { data = data, name = name };
            else if (type == typeof(AudioClip)) o = new AudioClip { name = name, seconds = Wav.Length(data) };
            else if (type == typeof(Font)) o = new Font { name = name };
            else
            {
                var tex = new Texture2D(1, 1) { name = name };
                if (!tex.LoadImage(data) && Png.Size(data, out int w, out int h)) tex.Allocate(w, h);
                o = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
                o.name = name;
            }
            cache[key] = o;
            return o;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static PlayerPrefs() { Engine.ResetSubsystems += () => values = null; }
        static string FilePath => Path.Combine(Device.DataFolder, "PlayerPrefs.json");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                }
                return values;
            }
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Device.DataFolder);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>No text (a failed download) gives no object, as in Unity.</summary>
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}

namespace StandIn
{
    /// <summary>host/'s side of Resources: the prefabs a scene project keeps under Resources, registered by path.</summary>
    public static class Assets
    {
        public static void Register(string path, UnityEngine.Object asset) => UnityEngine.Resources.prefabs[path] = asset;
    }

    /// <summary>The length of a WAV file from its header (0 for a blank clip).</summary>
    public static class Wav
    {
        public static float Length(byte[] d)
        {
            if (d.Length < 44 || d[0] != 'R' || d[8] != 'W') return 0f;
            int byteRate = BitConverter.ToInt32(d, 28);
            for (int p = 12; p + 8 <= d.Length;)
            {
                int len = BitConverter.ToInt32(d, p + 4);
                if (d[p] == 'd' && d[p + 1] == 'a' && d[p + 2] == 't' && d[p + 3] == 'a') return byteRate > 0 ? (float)len / byteRate : 0f;
                p += 8 + len;
            }
            return 0f;
        }
    }
}
