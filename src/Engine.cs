using UnityEngine;

/// <summary>
/// The game root: starts the game after the update, hosts coroutines, relays pause and resume and
/// keeps the error log.
/// </summary>
public class Engine : MonoBehaviour
{
    public delegate void OnActionDelegate();
    public delegate void LogCallBack(string log);
}
