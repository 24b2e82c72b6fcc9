using LuaInterface;
using UnityEngine;

/// <summary>
/// 把 NGUI 的点击和按下事件转给 Lua 函数
/// </summary>
public class LuaUIEventListener : MonoBehaviour
{
    public LuaFunction onClick;
    public LuaFunction onPress;

    void OnClick()
    {
        if (onClick != null)
            onClick.Call(gameObject);
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
            onPress.Call(gameObject, isPressed);
    }
}
