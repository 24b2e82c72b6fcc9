using UnityEngine;

/// <summary>
/// 界面事件监听组件,Lua 按名字添加(UIUtil)
/// </summary>
public class LuaUIEventListener : MonoBehaviour
{
}
