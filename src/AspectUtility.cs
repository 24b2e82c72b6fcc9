using UnityEngine;

/// <summary>
/// Keeps the screen size the UI is laid out for and the scene's UIRoot (the first one found).
/// </summary>
public class AspectUtility : MonoBehaviour
{
    private static UIRoot _uiRoot;

    public static int screenWidth
    {
        get { return Screen.width; }
    }

    public static int screenHeight
    {
        get { return Screen.height; }
    }

    public static UIRoot uiRoot
    {
        get
        {
            if (_uiRoot == null)
            {
                _uiRoot = FindObjectOfType<UIRoot>();
            }
            return _uiRoot;
        }
    }
}
