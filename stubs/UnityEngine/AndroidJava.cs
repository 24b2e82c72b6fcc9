// Engine stand-in: the Android Java bridge; there is no Java here, so every call does nothing and returns the default value (for a Java object, a blank one that does the same).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject() { }

        public void Call(string methodName, params object[] args) { }

        public T Call<T>(string methodName, params object[] args) { return Blank<T>(); }

        public T GetStatic<T>(string fieldName) { return Blank<T>(); }

        public void Dispose() { }

        static T Blank<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
