// Engine stand-in: UnityEngine.Object, the base of every component and asset. A destroyed object equals null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null. Destroy queues the object for FrameLoop to
    /// destroy later, and the find methods walk FrameLoop's active GameObjects and their
    /// components.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// The value is dropped and cannot be read back, unlike Unity, where hideFlags keeps the
        /// flags it is given.
        /// </summary>
        public HideFlags hideFlags { set { } }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        // Destroyed at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
                FrameLoop.pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            FrameLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            Transform t = (obj as GameObject)?.transform ?? (obj as Component)?.transform;
            if (t == null)
                return;
            while (t.parent != null)
                t = t.parent;
            t.gameObject.dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object o in FindAll(typeof(T)))
                return (T)o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in FindAll(typeof(T)))
                list.Add((T)o);
            return list.ToArray();
        }

        // Active GameObjects of the scene and their components.
        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject go in FrameLoop.gameObjects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        yield return c;
            }
        }
    }

    public enum HideFlags
    {
        DontSaveInEditor = 4
    }
}
