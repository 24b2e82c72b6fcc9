/*
 * Unity transform helpers: a name lookup that searches a whole hierarchy depth-first, a typed
 * variant that fetches a component from the match, reparenting that resets the child's local pose
 * and copies the parent's layer down the subtree, and a distance measured on the ground plane.
 */
using UnityEngine;

namespace AlvaNia.Utils
{
    public class GameUtility
    {
        public GameUtility()
        {
        }
        public static Transform FindChild(GameObject _target, string _childName)
        {
            // Transform.Find looks only at direct children; when it misses, the search descends
            // into each child in order and returns the first hit, or null when no descendant
            // matches.
            Transform tf = _target.transform.Find(_childName);
            if (tf == null)
            {
                foreach (Transform trans in _target.transform)
                {
                    tf = FindChild(trans.gameObject, _childName);
                    if (tf != null)
                    {
                        return tf;
                    }
                }
            }
            return tf;
        }

        public static T FindChild<T>(GameObject _target, string _childName) where T : UnityEngine.Component
        {
            Transform tf = FindChild(_target, _childName);
            if (tf != null)
            {
                // Gives null both when no child has the name and when the found object has no T.
                return tf.gameObject.GetComponent<T>();
            }
            return null;
        }

        /// <summary>
        /// 添加一个子对象到父对象里面
        /// </summary>
        public static void AddChildToTarget(Transform target, Transform child)
        {
            child.parent = target;
            // Local values are reset after parenting so the child sits at the parent's origin with
            // unit scale and no rotation.
            child.localScale = Vector3.one;
            child.localPosition = Vector3.zero;
            child.localEulerAngles = Vector3.zero;

            SetChildLayer(child, target.gameObject.layer);
        }

        public static void SetChildLayer(Transform target, int layer)
        {
            target.gameObject.layer = layer;
            for (int i = 0; i < target.childCount; i++)
            {
                Transform childTrans = target.GetChild(i);
                childTrans.gameObject.layer = layer;
                SetChildLayer(childTrans, layer);
            }
        }
        /// <summary>
        /// 计算两物体距离
        /// </summary>
        public static float Distance(Transform source, Transform target)
        {
            Vector3 a = source.position;
            Vector3 b = target.position;
            // Only x and z count, so height is ignored: (0,5,0) to (3,0,4) gives 5.
            return Mathf.Sqrt(Mathf.Pow(a.x - b.x, 2) + Mathf.Pow(a.z - b.z, 2));
        }
    }
}
