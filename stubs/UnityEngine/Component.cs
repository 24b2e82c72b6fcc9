// Engine stand-in: Component, Behaviour and MonoBehaviour (messages, coroutines and Invoke run by FrameLoop).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject _gameObject;
        internal bool awoken;

        internal void Attach(GameObject go)
        {
            _gameObject = go;
        }

        public GameObject gameObject { get { return _gameObject; } }

        public Transform transform { get { return _gameObject == null ? null : _gameObject.transform; } }

        public override string name
        {
            get { return _gameObject == null ? base.name : _gameObject.name; }
            set { if (_gameObject == null) base.name = value; else _gameObject.name = value; }
        }

        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public Component GetComponent(string type) { return _gameObject.GetComponent(type); }

        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        internal bool enableSent;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value)
                        FrameLoop.Activate(this);
                    else
                        FrameLoop.Deactivate(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return FrameLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            object r = FrameLoop.Call(this, methodName, null);
            return r is IEnumerator e ? FrameLoop.StartCoroutine(this, e, methodName) : null;
        }

        public void StopCoroutine(string methodName)
        {
            FrameLoop.StopCoroutines(this, c => c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            FrameLoop.StopCoroutines(this, c => true);
        }

        public void Invoke(string methodName, float time)
        {
            FrameLoop.invokes.Add(new FrameLoop.Invocation { owner = this, name = methodName, due = Time.time + time, rate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            FrameLoop.invokes.Add(new FrameLoop.Invocation { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke()
        {
            FrameLoop.invokes.RemoveAll(i => i.owner == (object)this);
        }

        public void CancelInvoke(string methodName)
        {
            FrameLoop.invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return FrameLoop.invokes.Exists(i => i.owner == (object)this && i.name == methodName);
        }
    }

    public partial class Camera : Behaviour
    {
        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.gameObject.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        // The enabled cameras of active GameObjects.
        public static Camera[] allCameras
        {
            get { return Array.FindAll(FindObjectsOfType<Camera>(), c => c.enabled); }
        }
    }
}
