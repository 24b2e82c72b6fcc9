// Engine stand-in: Object.Instantiate's copy of a GameObject hierarchy with its components and their serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                Object copy = original.ShallowCopy();
                if (original is ScriptableObject)
                    CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Skeleton(go, map);
            foreach (KeyValuePair<object, object> e in new List<KeyValuePair<object, object>>(map))
                if (e.Key is Component c && !(c is Transform))
                    CopyFields(c, e.Value, map);
            clone.name = go.name + "(Clone)";
            clone.isAsset = false;
            foreach (GameObject g in Subtree(clone, new List<GameObject>()))
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        FrameLoop.Activate(c);
            return (Object)map[original];
        }

        static List<GameObject> Subtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform t in go.transform.children)
                Subtree(t.gameObject, list);
            return list;
        }

        // Builds the copy held as an asset (inactive), so no message runs before its fields are set.
        static GameObject Skeleton(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.SetActiveRaw(src.activeSelf);
            dst.dontDestroyOnLoad = false;
            Transform st = src.transform, dt = dst.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = GameObject.Construct(c.GetType());
                cc.Attach(dst);
                dst.components.Add(cc);
                if (cc is MonoBehaviour mb)
                    FrameLoop.behaviours.Add(mb);
                if (c is Behaviour b)
                    ((Behaviour)cc)._enabled = b._enabled;
                map[c] = cc;
            }
            foreach (Transform child in st.children)
            {
                GameObject cg = Skeleton(child.gameObject, map);
                cg.isAsset = false;
                cg.transform.AttachRaw(dt);
            }
            return dst;
        }

        static readonly Type[] EngineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };

        // Copies what the engine serializes: public or [SerializeField] fields of serializable types
        // (all fields of other engine types), with references into the copied hierarchy redirected.
        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && Array.IndexOf(EngineBases, t) < 0; t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && (!Serialized(f) || !Copyable(f.FieldType)))
                        continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, 0));
                }
            }
        }

        internal static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized;
        }

        static bool Copyable(Type t)
        {
            // Arrays and Lists recurse on their element type, so nested ones such as
            // List<List<int>> or int[][] pass here, though Unity's serializer does not store
            // nested collections.
            if (t.IsArray)
                return Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Copyable(t.GetGenericArguments()[0]);
            // Any value type passes, including custom structs without [Serializable], which
            // Unity's serializer leaves out.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || typeof(Delegate).IsAssignableFrom(t))
                return false;
            string ns = t.Namespace ?? "";
            return ns != "System" && !ns.StartsWith("System.");
        }

        static object Remap(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out object m) ? m : o;
            if (depth > 10)
                return null;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(Remap(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                    copy.Add(Remap(e, map, depth + 1));
                return copy;
            }
            if (!Copyable(v.GetType()))
                return v;
            object obj = v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(v.GetType(), true) : RuntimeHelpers.GetUninitializedObject(v.GetType());
            for (Type t = v.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && Copyable(f.FieldType))
                        f.SetValue(obj, Remap(f.GetValue(v), map, depth + 1));
            return obj;
        }
    }
}
