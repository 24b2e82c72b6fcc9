using UnityEngine;

namespace Core.Common
{
    /// <summary>
    /// Lua界面的根节点,由 UIUtil 从资源池取出与回收
    /// </summary>
    public class LuaPanel : MonoBehaviour
    {
        /// <summary>
        /// 回收时放回资源池,否则销毁
        /// </summary>
        public bool canPool = true;

        /// <summary>
        /// 回收前的引擎操作:停掉协程和Invoke,位置复原
        /// </summary>
        public void OnRecycle()
        {
            StopAllCoroutines();
            CancelInvoke();
            transform.localPosition = Vector3.zero;
        }
    }
}
