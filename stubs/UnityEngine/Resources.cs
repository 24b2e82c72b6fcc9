// Engine stand-in: Resources and AssetBundle read files: a prefab description becomes a GameObject template,
// a placeholder description ({"type": "Texture", "name": "icon"}, the type one of the kinds below) that blank asset,
// other bytes a TextAsset; Material, Shader, Texture, AudioClip, AnimationClip and Font are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // Assets/Resources/<path>.<any extension> under Application.dataPath.
        static string FindFile(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir))
                return null;
            string[] found = Directory.GetFiles(dir, file + ".*");
            Array.Sort(found, StringComparer.Ordinal);
            foreach (string f in found)
                if (Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta"))
                    return f;
            return File.Exists(full) ? full : null;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            return file == null ? null : AssetReader.Read(cache, file, () => File.ReadAllBytes(file), Path.GetFileNameWithoutExtension(file), systemTypeInstance);
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            // The asset is loaded synchronously inside this call and the request comes back
            // already done. In Unity, a ResourceRequest finishes on a later frame instead.
            return new ResourceRequest { loaded = Load(path, typeof(T)), done = true };
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> e in new List<KeyValuePair<string, Object>>(cache))
                if (ReferenceEquals(e.Value, assetToUnload))
                    cache.Remove(e.Key);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This frees nothing, and the Resources cache keeps every entry, so later loads give
            // back the same objects. The returned operation is already done. Unity instead unloads
            // the assets that nothing references any more.
            return new AsyncOperation { done = true };
        }
    }

    internal static class AssetReader
    {
        static readonly Type[] Placeholders = { typeof(Material), typeof(Shader), typeof(Texture), typeof(AudioClip), typeof(AnimationClip), typeof(Font) };

        // The same key and kind give the same asset object.
        internal static Object Read(Dictionary<string, Object> cache, string key, Func<byte[]> bytes, string name, Type type)
        {
            Type placeholder = Placeholder(type);
            string k = key + "|" + (placeholder == null ? "" : placeholder.FullName);
            if (!cache.TryGetValue(k, out Object asset) || asset == null)
            {
                if (placeholder != null)
                {
                    asset = Blank(placeholder, name);
                }
                else
                {
                    byte[] b = bytes();
                    asset = PrefabLoader.IsPrefab(b) ? (Object)PrefabLoader.Build(b) : Described(b) ?? new TextAsset(b, name);
                }
                cache[k] = asset;
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        // An image loaded as a Texture is a Texture2D.
        static Type Placeholder(Type type)
        {
            return Array.Exists(Placeholders, p => p.IsAssignableFrom(type)) ? (type == typeof(Texture) ? typeof(Texture2D) : type) : null;
        }

        static Object Blank(Type placeholder, string name)
        {
            Object asset = (Object)Activator.CreateInstance(placeholder, true);
            asset.name = name;
            return asset;
        }

        // The blank asset of a placeholder description, else null.
        static Object Described(byte[] b)
        {
            JsonElement? r = PrefabLoader.Json(b);
            JsonElement type, name;
            Type t = r.HasValue && r.Value.TryGetProperty("type", out type) && type.ValueKind == JsonValueKind.String ? Array.Find(Placeholders, p => p.Name == type.GetString()) : null;
            return t != null && r.Value.TryGetProperty("name", out name) && name.ValueKind == JsonValueKind.String ? Blank(Placeholder(t), name.GetString()) : null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        internal TextAsset(byte[] bytes, string name)
        {
            _bytes = bytes;
            this.name = name;
        }

        public byte[] bytes { get { return _bytes; } }

        public string text
        {
            get
            {
                int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class ScriptableObject : Object
    {
        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            FrameLoop.Send(so, "Awake", null, false);
            FrameLoop.Send(so, "OnEnable", null, false);
            return so;
        }
    }

    public partial class Material : Object { }

    public partial class Shader : Object { }

    public partial class Texture : Object { }

    public partial class Texture2D : Texture { }

    public partial class AudioClip : Object { }

    public partial class AnimationClip : Object { }

    public partial class Font : Object { }

    // A bundle file holds one asset, read with the same rule as Resources; Load answers only for the asset's name.
    public partial class AssetBundle : Object
    {
        readonly byte[] _bytes;
        readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        AssetBundle(byte[] bytes, string name)
        {
            _bytes = bytes;
            this.name = name;
        }

        public static AssetBundle CreateFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle(File.ReadAllBytes(path), Path.GetFileNameWithoutExtension(path)) : null;
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return binary == null ? null : new AssetBundle(binary, "");
        }

        public Object mainAsset { get { return AssetReader.Read(_loaded, "", () => _bytes, name, typeof(Object)); } }

        public Object Load(string name)
        {
            return Load(name, typeof(Object));
        }

        public Object Load(string name, Type type)
        {
            Object asset = mainAsset;
            return asset != null && asset.name == name && type.IsInstanceOfType(asset) ? asset : null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in _loaded.Values)
                    FrameLoop.DestroyNow(o);
            // After the cache is cleared, later Load and mainAsset calls build new objects from
            // the bytes this bundle still holds. In Unity, an unloaded bundle can no longer load
            // assets.
            _loaded.Clear();
        }
    }
}
