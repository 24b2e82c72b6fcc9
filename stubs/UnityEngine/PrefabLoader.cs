// Engine stand-in: builds a GameObject template from a prefab description (JSON).
//
// Format:
//   {"name": "...", "active": true, "layer": 0, "tag": "...", "position": [x, y, z] (local),
//    "components": [{"type": "TypeName", "fields": {"field": value, ...}}],
//    "children": [ ...the same, recursively... ]}
// A prefab description is a JSON object with "name" and "components" and/or "children".
// Type names are looked up in all loaded assemblies by full name, then by short name.
// Field values (fields public or [SerializeField], or properties with a setter):
//   literal (number, string, bool, null); enums from names or numbers;
//   [x, y] / [x, y, z] / [x, y, z, w] for Vector2/3/4, Quaternion, Rect (x, y, width, height), Color ([r, g, b(, a)]);
//   {"path": "child/path"} a reference to the GameObject at that path from the root ("" = the root),
//     or, for a Component-typed field, that GameObject's component of the field's type;
//   {...fields...} an instance of a [Serializable] class or ScriptableObject with its fields set the same way;
//   [ ... ] for arrays and lists of any of these.
// The template is held inactive (no message runs on it); Object.Instantiate makes live copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static bool IsPrefab(byte[] bytes)
        {
            JsonElement? r = Json(bytes);
            return r.HasValue && r.Value.TryGetProperty("name", out _)
                && (r.Value.TryGetProperty("components", out _) || r.Value.TryGetProperty("children", out _));
        }

        // The JSON object that the bytes hold (after a BOM and blanks), else null.
        internal static JsonElement? Json(byte[] bytes)
        {
            int i = 0;
            while (i < bytes.Length && (bytes[i] <= 32 || bytes[i] == 0xEF || bytes[i] == 0xBB || bytes[i] == 0xBF))
                i++;
            if (i >= bytes.Length || bytes[i] != '{')
                return null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(new ReadOnlyMemory<byte>(bytes, i, bytes.Length - i)))
                    return doc.RootElement.Clone();
            }
            catch (JsonException)
            {
                return null;
            }
        }

        internal static GameObject Build(byte[] bytes)
        {
            int i = bytes.Length >= 3 && bytes[0] == 0xEF ? 3 : 0;
            using (JsonDocument doc = JsonDocument.Parse(new ReadOnlyMemory<byte>(bytes, i, bytes.Length - i)))
            {
                List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = Node(doc.RootElement, null, fields);
                foreach (KeyValuePair<Component, JsonElement> f in fields)
                    SetFields(f.Key, f.Value, root);
                return root;
            }
        }

        static GameObject Node(JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            GameObject go = new GameObject(Str(e, "name") ?? "GameObject", true);
            if (parent != null)
            {
                go.isAsset = false;
                go.transform.AttachRaw(parent);
            }
            if (e.TryGetProperty("active", out JsonElement a))
                go.SetActiveRaw(a.GetBoolean());
            if (e.TryGetProperty("layer", out JsonElement l))
                go.layer = l.GetInt32();
            go.tag = Str(e, "tag") ?? go.tag;
            if (e.TryGetProperty("position", out JsonElement p))
                go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
            if (e.TryGetProperty("components", out JsonElement cs))
            {
                foreach (JsonElement c in cs.EnumerateArray())
                {
                    string name = Str(c, "type");
                    Type t = FindType(name) ?? throw new ArgumentException("Prefab component type not found: " + name);
                    Component comp = go.GetComponent(t) is Transform tr ? tr : go.AddComponent(t);
                    if (c.TryGetProperty("fields", out JsonElement f))
                        fields.Add(new KeyValuePair<Component, JsonElement>(comp, f));
                }
            }
            if (e.TryGetProperty("children", out JsonElement ch))
                foreach (JsonElement c in ch.EnumerateArray())
                    Node(c, go.transform, fields);
            return go;
        }

        static string Str(JsonElement e, string key)
        {
            return e.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        internal static Type FindType(string name)
        {
            lock (types)
            {
                if (types.TryGetValue(name, out Type found))
                    return found;
                Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly asm in all)
                    found = found ?? asm.GetType(name);
                if (found == null)
                {
                    foreach (Assembly asm in all)
                    {
                        Type[] ts;
                        try { ts = asm.GetTypes(); }
                        catch (ReflectionTypeLoadException ex) { ts = ex.Types; }
                        found = found ?? Array.Find(ts, t => t != null && t.Name == name);
                    }
                }
                if (found != null)
                    types[name] = found;
                return found;
            }
        }

        static void SetFields(object target, JsonElement fields, GameObject root)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = null;
                PropertyInfo prop = null;
                for (Type t = target.GetType(); t != null && f == null && prop == null; t = t.BaseType)
                {
                    f = t.GetField(p.Name, all | BindingFlags.DeclaredOnly);
                    prop = f == null ? t.GetProperty(p.Name, all | BindingFlags.DeclaredOnly) : null;
                }
                if (f != null)
                    f.SetValue(target, Convert(p.Value, f.FieldType, root));
                else if (prop != null && prop.CanWrite)
                    prop.SetValue(target, Convert(p.Value, prop.PropertyType, root));
                else
                    throw new ArgumentException("Prefab field not found: " + target.GetType().Name + "." + p.Name);
            }
        }

        static object Convert(JsonElement v, Type t, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null)
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsEnum)
                return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(string))
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t == typeof(bool))
                return v.GetBoolean();
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText(), t, CultureInfo.InvariantCulture);
            if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty("path", out JsonElement path))
            {
                string ps = path.GetString();
                Transform tr = string.IsNullOrEmpty(ps) ? root.transform : root.transform.Find(ps);
                if (tr == null)
                    throw new ArgumentException("Prefab path not found: " + ps);
                return t.IsAssignableFrom(typeof(GameObject)) ? tr.gameObject : (object)tr.gameObject.GetComponent(t);
            }
            if (v.ValueKind == JsonValueKind.Array)
            {
                List<JsonElement> items = new List<JsonElement>(v.EnumerateArray());
                if (t.IsArray)
                {
                    Array arr = Array.CreateInstance(t.GetElementType(), items.Count);
                    for (int i = 0; i < items.Count; i++)
                        arr.SetValue(Convert(items[i], t.GetElementType(), root), i);
                    return arr;
                }
                if (typeof(IList).IsAssignableFrom(t) && t.IsGenericType)
                {
                    IList list = (IList)Activator.CreateInstance(t);
                    foreach (JsonElement item in items)
                        list.Add(Convert(item, t.GetGenericArguments()[0], root));
                    return list;
                }
                // A struct of floats (vectors, colors, rects, quaternions) in field order.
                object s = t == typeof(Color) ? Color.white : Activator.CreateInstance(t);
                FieldInfo[] fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
                for (int i = 0; i < items.Count && i < fs.Length; i++)
                    fs[i].SetValue(s, System.Convert.ChangeType(items[i].GetDouble(), fs[i].FieldType, CultureInfo.InvariantCulture));
                return s;
            }
            if (v.ValueKind == JsonValueKind.Object)
            {
                object o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : Activator.CreateInstance(t, true);
                SetFields(o, v, root);
                return o;
            }
            throw new ArgumentException("Prefab value " + v.GetRawText() + " does not fit " + t.Name);
        }
    }
}
