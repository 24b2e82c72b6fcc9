/*
 * Shows and hides registered scene objects by testing their bounds against the camera frustum. Two
 * parallel lists hold the registrations: _gos holds the objects, and _actives holds their cached
 * bounds, type and flags at the same indices, so any removal must take the same index from both.
 * Update and UpdateAll recompute the frustum planes, which the TestPlanesAABB helpers then reuse.
 * A handler registered for a type replaces the default SetActive toggling for that type. Entries
 * whose object has been destroyed are pruned during these passes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LuaInterface;
using UnityEngine;

namespace Core
{
    public class CameraActiveMgr
    {
        /// <summary>
        /// AddActive refuses new objects once this count is reached; AddActives only logs when past
        /// it.
        /// </summary>
        public static int maxActive = 512;
        private static Camera _cameraer = null;
        /// <summary>
        /// Filled by the most recent Update or UpdateAll call and null until then.
        /// </summary>
        private static Plane[] planes = null;

        /// <summary>
        /// This is a struct, so entries read from the list are copies, and any change must be
        /// written back to keep it.
        /// </summary>
        private struct ActiveInfo : IClear
        {
            internal Bounds bounds;
            internal bool enable;
            internal int type;
            /// <summary>
            /// When true, trf is cached and the bounds are re-centred on its position at each
            /// update.
            /// </summary>
            internal bool canMove;
            internal GameObject go;
            internal Transform trf;

            public void Clear()
            {
                go = null;
                trf = null;
            }
        }

        /// <summary>
        /// Kept in the same order as _actives.
        /// </summary>
        private static List<GameObject> _gos = new List<GameObject>();
        private static List<ActiveInfo> _actives = new List<ActiveInfo>();
        private static Dictionary<int, Action<GameObject, bool>> _handlers = new Dictionary<int, Action<GameObject, bool>>();


        /// <summary>
        /// Prefers the main camera. Failing that, it takes the last camera with a skybox clear in
        /// the FindObjectsOfType result, scanning from the end.
        /// </summary>
        public static void InitScene()
        {
            if (null == _cameraer)
            {
                SetCamera(Camera.main);
            }

            if (null == _cameraer)
            {
                Camera[] cms = UnityEngine.Object.FindObjectsOfType<Camera>();
                for (int ii = cms.Length - 1; ii >= 0; ii--)
                {
                    if (cms[ii].clearFlags == CameraClearFlags.Skybox)
                    {
                        SetCamera(cms[ii]);
                        break;
                    }
                }
            }
        }

        public static void SetCamera(Camera c)
        {
            _cameraer = c;
        }

        /// <summary>
        /// A null handler removes the type's handler, so objects of that type fall back to
        /// SetActive.
        /// </summary>
        public static void SetHandler(int type, Action<GameObject, bool> handler)
        {
            if (null == handler)
            {
                _handlers.Remove(type);
            }
            else
            {
                if (_handlers.ContainsKey(type))
                    _handlers[type] = handler;
                else
                    _handlers.Add(type, handler);
            }
        }

        /// <summary>
        /// Walks the Lua table from its length down to index 1, since Lua tables are 1-based. A
        /// duplicate object stops the walk with an error log, and entries added before it stay
        /// registered. The cap is not enforced here; past maxActive, the error lists each object
        /// name with its count.
        /// </summary>
        public static void AddActives(LuaTable gs, int type, bool canMove)
        {
            List<ActiveInfo> actives = _actives;
            List<GameObject> gos = _gos;

            for (int ii = gs.Length; ii > 0; ii--)
            {
                GameObject go = gs[ii] as GameObject;

                if (gos.Contains(go))
                {
                    Debug.LogError(string.Format("AddActives Exists, go={0}", go));
                    return;
                }

                ActiveInfo item = GetActiveInfo(go, type, canMove);
                actives.Add(item);
                gos.Add(go);
            }

            if (gos.Count > maxActive)
            {
                Debug.LogError(string.Format("AddActives max,outprintGos={0}", outprintGos(gos)));
            }
        }

        /// <summary>
        /// Counts registrations by name, with destroyed objects counted as "null". For example, two
        /// "Tree" entries and one destroyed entry give pairs such as "Tree-2,null-1,".
        /// </summary>
        private static string outprintGos(List<GameObject> gs)
        {
            Dictionary<string, int> mapCountName = new Dictionary<string, int>();
            for (int ii = gs.Count - 1; ii >= 0; --ii)
            {
                GameObject item = gs[ii];
                int count = 0;
                string name = item ? item.name : "null";
                if (mapCountName.TryGetValue(name, out count))
                {
                    mapCountName[name] = count + 1;
                }
                else
                {
                    mapCountName.Add(name, 1);
                }
            }

            StringBuilder sb = new StringBuilder();
            List<string> names = new List<string>(mapCountName.Keys);
            for (int ii = names.Count - 1; ii >= 0; --ii)
            {
                sb.Append(names[ii]).Append('-').Append(mapCountName[names[ii]]).Append(',');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Silently skips missing or destroyed objects, duplicates, and any registration once the
        /// cap is reached.
        /// </summary>
        public static void AddActive(GameObject go, int type, bool canMove)
        {
            if (!go)
            {
                return;
            }

            if (_gos.Contains(go))
            {
                return;
            }

            if (_gos.Count >= maxActive)
            {
                return;
            }

            ActiveInfo item = GetActiveInfo(go, type, canMove);
            _actives.Add(item);
            _gos.Add(go);
        }

        /// <summary>
        /// Removes the last matching entry, taking the same index from both lists.
        /// </summary>
        public static void RemoveActive(GameObject go)
        {
            if (!go)
            {
                return;
            }

            List<ActiveInfo> actives = _actives;
            for (int ii = actives.Count - 1; ii >= 0; ii--)
            {
                if (actives[ii].go == go)
                {
                    actives.RemoveAt(ii);
                    _gos.RemoveAt(ii);
                    return;
                }
            }
        }

        /// <summary>
        /// Bounds are taken once at registration, so for non-moving objects they are never
        /// refreshed.
        /// </summary>
        private static ActiveInfo GetActiveInfo(GameObject go, int type, bool canMove)
        {
            ActiveInfo info = new ActiveInfo();
            info.bounds = GetBounds(go);
            info.enable = true;
            info.type = type;
            info.canMove = canMove;
            if (canMove)
            {
                info.trf = go.transform;
            }
            info.go = go;

            return info;
        }

        /// <summary>
        /// Tries the renderer on the object, then one in its children. Renderer bounds are used
        /// only when both centre and size are non-zero; otherwise the BoxCollider is tried. The box
        /// centre is the position plus the collider's local centre, unrotated and unscaled, and the
        /// size is multiplied by lossyScale, so size (2,1,2) at scale 3 becomes (6,3,6). With
        /// neither, the result is a unit cube at the position.
        /// </summary>
        public static Bounds GetBounds(GameObject go)
        {
            Renderer rdr = go.GetComponent<Renderer>();
            if (!rdr)
            {
                rdr = go.GetComponentInChildren<Renderer>();
            }
            if (rdr)
            {
                var bounds = rdr.bounds;
                if (bounds.center != Vector3.zero && bounds.size != Vector3.zero)
                {
                    return bounds;
                }
            }

            BoxCollider co = go.GetComponent<BoxCollider>();
            if (co)
            {
                Transform trf = go.transform;
                Vector3 center = trf.position + co.center;
                Vector3 size = co.size;
                Vector3 scale = trf.lossyScale;
                size.x *= scale.x;
                size.y *= scale.y;
                size.z *= scale.z;
                return new Bounds(center, size);
            }

            return new Bounds(go.transform.position, Vector3.one);
        }

        /// <summary>
        /// Sets enable on every entry of the type, so a disabled type is skipped by later updates.
        /// It also shows or hides the objects at once, through the handler or SetActive.
        /// </summary>
        public static void EnableType(int type, bool val)
        {
            GameObject go;
            List<ActiveInfo> actives = _actives;
            Action<GameObject, bool> handler = null;
            bool bhandle = _handlers.TryGetValue(type, out handler);

            for (int ii = actives.Count - 1; ii >= 0; ii--)
            {
                ActiveInfo item = actives[ii];
                if (item.type != type)
                {
                    continue;
                }

                go = item.go;
                if (go)
                {
                    item.enable = val;
                    // Written back because item is a copy of the struct.
                    actives[ii] = item;

                    if (bhandle)
                    {
                        handler(go, val);
                    }
                    else if (go.activeSelf != val)
                    {
                        go.SetActive(val);
                    }
                }
                else
                {
                    // Destroyed objects are pruned here; the backward loop keeps the remaining
                    // indices valid after a removal.
                    actives.RemoveAt(ii);
                    _gos.RemoveAt(ii);
                }
            }
        }

        /// <summary>
        /// Recomputes the planes from the current camera, then tests every enabled entry regardless
        /// of type.
        /// </summary>
        public static void UpdateAll()
        {
            planes = GeometryUtility.CalculateFrustumPlanes(_cameraer);

            List<ActiveInfo> actives = _actives;
            Action<GameObject, bool> handler = null;

            for (int ii = actives.Count - 1; ii >= 0; ii--)
            {
                ActiveInfo item = actives[ii];
                if (!item.enable)
                {
                    continue;
                }

                GameObject go = item.go;
                if (go)
                {
                    if (item.canMove)
                    {
                        // Only the copy changes, and each pass re-centres it again, so the
                        // registration-time size is kept around the current position.
                        item.bounds.center = item.trf.position;
                    }
                    bool val = GeometryUtility.TestPlanesAABB(planes, item.bounds);

                    // Looked up per entry because entries of different types share this pass.
                    if (_handlers.TryGetValue(item.type, out handler))
                    {
                        handler(item.go, val);
                    }
                    else if (go.activeSelf != val)
                    {
                        go.SetActive(val);
                    }
                }
                else
                {
                    actives.RemoveAt(ii);
                    _gos.RemoveAt(ii);
                }
            }
        }

        /// <summary>
        /// Works like UpdateAll but only on entries of one type, with the handler looked up once.
        /// </summary>
        public static void Update(int type)
        {
            planes = GeometryUtility.CalculateFrustumPlanes(_cameraer);

            List<ActiveInfo> actives = _actives;
            Action<GameObject, bool> handler = null;
            bool bhandle = _handlers.TryGetValue(type, out handler);

            for (int ii = actives.Count - 1; ii >= 0; ii--)
            {
                ActiveInfo item = actives[ii];
                if (!item.enable || item.type != type)
                {
                    continue;
                }

                GameObject go = item.go;
                if (go)
                {
                    if (item.canMove)
                    {
                        item.bounds.center = item.trf.position;
                    }
                    bool val = GeometryUtility.TestPlanesAABB(planes, item.bounds);

                    if (bhandle)
                    {
                        handler(go, val);
                    }
                    else if (go.activeSelf != val)
                    {
                        go.SetActive(val);
                    }
                }
                else
                {
                    actives.RemoveAt(ii);
                    _gos.RemoveAt(ii);
                }
            }
        }

        /// <summary>
        /// Uses the planes from the most recent Update or UpdateAll, with bounds computed fresh for
        /// the object.
        /// </summary>
        public static bool TestPlanesAABB(GameObject go)
        {
            if (!go)
            {
                return false;
            }

            return GeometryUtility.TestPlanesAABB(planes, GetBounds(go));
        }

        public static bool TestPlanesAABB(Bounds bounds)
        {
            return GeometryUtility.TestPlanesAABB(planes, bounds);
        }

        /// <summary>
        /// Handlers survive Clear. InitScene or SetCamera must set a camera again before the next
        /// update computes planes.
        /// </summary>
        public static void Clear()
        {
            _cameraer = null;
            _actives.Clear();
            _gos.Clear();
        }
    }
}
