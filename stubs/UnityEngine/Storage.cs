// Stand-in for the Unity engine (UnityEngine): PlayerPrefs kept in a file, Resources read from the Resources folder
// beside the build, JsonUtility over System.Text.Json, and the asset types. Art and sound files are loaded as blank
// placeholders named after their files. A plain stand-in, not a rebuild of the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Values kept in a JSON file, written on Save. UNITY_PLAYERPREFS names the file (default: PlayerPrefs.json
    /// beside the build).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> Data => data ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        internal static void Reload() => data = null;

        static string Get(string key, char type) => Data.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;
        static void Set(string key, char type, string value) => Data[key] = type + ":" + value;

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void DeleteAll() => Data.Clear();
        /// <summary>
        /// Values reach the file only through this call; the engine also writes them out when the
        /// application quits.
        /// </summary>
        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Register(string path, Object asset) => registered[path] = asset;
        internal static void Clear()
        {
            registered.Clear();
            loaded.Clear();
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object asset)) return type.IsInstanceOfType(asset) ? asset : null;
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).OrderBy(f => f).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            return file == null ? null : Asset(file, type);
        }

        /// <summary>Every asset in the folder at path, or the single asset at path.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new[] { Load<T>(path) }.Where(a => a != null).ToArray();
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f => Asset(f, typeof(T)) as T).Where(a => a != null).ToArray();
        }

        static Object Asset(string file, Type type)
        {
            if (loaded.TryGetValue((file, type), out Object cached)) return cached;
            Type[] kinds = Path.GetExtension(file).ToLowerInvariant() switch
            {
                ".json" => new[] { typeof(TextAsset) },
                ".wav" => new[] { typeof(AudioClip) },
                ".png" => new[] { typeof(Texture2D), typeof(Sprite) },
                ".mat" => new[] { typeof(Material) },
                _ => new Type[0]
            };
            Type kind = kinds.FirstOrDefault(type.IsAssignableFrom);
            if (kind == null) return null;
            var asset = kind == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(kind);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return loaded[(file, type)] = asset;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json fills public properties as well as public fields and skips private
        /// fields, whereas the engine's JsonUtility fills only serialized fields, including private
        /// ones marked SerializeField, and ignores properties.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Material : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Stand-in asset: its length is set directly.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }
}
