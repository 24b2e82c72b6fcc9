// NGUI stand-in: NGUIText lays text out plainly (a fixed advance per character at the font size) and NGUITools' helpers.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Left, Center, Right }

    public static Object bitmapFont;

    const int fontSize = 16;

    // Set by UILabel.UpdateNGUIText.
    internal static int spacingX;
    internal static int spacingY;
    internal static float regionWidth = 1000000f;

    // Width and height of the printed text.
    public static Vector2 CalculatePrintedSize(string text)
    {
        List<Vector3> verts = new List<Vector3>();
        Print(text, verts, new List<int>());
        Vector2 size = Vector2.zero;
        foreach (Vector3 v in verts)
            size = new Vector2(Mathf.Max(size.x, v.x), Mathf.Max(size.y, -v.y));
        return size;
    }

    public static void PrintApproximateCharacterPositions(string text, List<Vector3> verts, List<int> indices)
    {
        Print(text, verts, indices);
    }

    public static void PrintExactCharacterPositions(string text, List<Vector3> verts, List<int> indices)
    {
        Print(text, verts, indices);
    }

    // From the top left, y down: each character is a fontSize square advancing fontSize + spacingX; lines are
    // fontSize + spacingY apart and break at '\n' or where a character would pass regionWidth. Adds the
    // bottom-left and top-right corners and the index of each printed character.
    static void Print(string text, List<Vector3> verts, List<int> indices)
    {
        float x = 0, y = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\n')
            {
                x = 0;
                y -= fontSize + spacingY;
                continue;
            }
            if (x > 0 && x + fontSize > regionWidth)
            {
                x = 0;
                y -= fontSize + spacingY;
            }
            verts.Add(new Vector3(x, y - fontSize));
            verts.Add(new Vector3(x + fontSize, y));
            indices.Add(i);
            x += fontSize + spacingX;
        }
    }
}

public static class NGUITools
{
    // A copy of prefab under parent, at its origin, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }

    // The first camera that draws the layer.
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera c in Object.FindObjectsOfType<Camera>())
            if ((c.cullingMask & (1 << layer)) != 0)
                return c;
        return null;
    }

    public static T AddMissingComponent<T>(GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        return c != null ? c : go.AddComponent<T>();
    }

    // The component on go or the nearest of its parents.
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : go.GetComponentInParent<T>();
    }

    // Widgets look their panel and parent up when asked: nothing to refresh.
    public static void MarkParentAsChanged(GameObject go)
    {
    }
}
