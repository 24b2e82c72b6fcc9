// NGUI stand-in: rects, widgets, labels, sprites, textures, atlases, panels and the UI root; they keep their values and draw nothing.
// The values a prefab holds are serialized as in NGUI, so copies keep them.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public delegate void OnAnchorFinishCallBack();

    public GameObject cachedGameObject { get { return gameObject; } }

    // The nearest UIRect above this one.
    public UIRect parent
    {
        get
        {
            Transform p = transform.parent;
            return p == null ? null : NGUITools.FindInParents<UIRect>(p.gameObject);
        }
    }

    // No anchors here: nothing to update.
    public void UpdateAnchors()
    {
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public delegate void OnDimensionsChanged();
    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, List<Vector3> verts, List<Vector2> uvs, List<Color> cols);
    public delegate bool HitCheck(Vector3 worldPos);

    [field: SerializeField] public int width { get; set; } = 100;
    [field: SerializeField] public int height { get; set; } = 100;
    [field: SerializeField] public int depth { get; set; }
    [field: SerializeField] public Pivot pivot { get; set; } = Pivot.Center;
    [field: SerializeField] public Color color { get; set; } = Color.white;
    [field: SerializeField] public Texture mainTexture { get; set; }

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    // Widgets are never drawn, so they have no draw call.
    public UIDrawCall drawCall { get { return null; } }

    public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent }

    public delegate string ModifierFunc(string s);

    [field: SerializeField] public string text { get; set; } = "";
    [field: SerializeField] public int spacingX { get; set; }
    [field: SerializeField] public int spacingY { get; set; }
    [field: SerializeField] public Overflow overflowMethod { get; set; }
    [field: SerializeField] public NGUIText.Alignment alignment { get; set; }

    // Loads this label's spacing into NGUIText; lines wrap at the label's width.
    public void UpdateNGUIText()
    {
        NGUIText.spacingX = spacingX;
        NGUIText.spacingY = spacingY;
        NGUIText.regionWidth = width;
    }

    // Moves positions printed from the top left to the label's pivot; returns the offset.
    public Vector2 ApplyOffset(List<Vector3> verts, int start)
    {
        int p = (int)pivot;
        Vector2 offset = new Vector2(-width * (p % 3) * 0.5f, height * (p / 3) * 0.5f);
        for (int i = start; i < verts.Count; i++)
            verts[i] += (Vector3)offset;
        return offset;
    }
}

public class UIBasicSprite : UIWidget
{
    [field: SerializeField] public float fillAmount { get; set; } = 1f;
}

public class UISprite : UIBasicSprite
{
    [field: SerializeField] public UIAtlas atlas { get; set; }
    [field: SerializeField] public string spriteName { get; set; }

    public UISpriteData GetAtlasSprite()
    {
        return atlas == null ? null : atlas.spriteList.Find(s => s.name == spriteName);
    }
}

public class UITexture : UIBasicSprite
{
    [field: SerializeField] public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
}

[System.Serializable]
public class UISpriteData
{
    public string name;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public BetterList<string> GetListOfSprites()
    {
        BetterList<string> names = new BetterList<string>();
        foreach (UISpriteData s in spriteList)
            names.Add(s.name);
        return names;
    }
}

public class BetterList<T> : List<T>
{
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, SoftClip }

    public delegate void OnRenderCallback(Material mat);
    public delegate void OnCreateDrawCall(UIDrawCall dc, MeshFilter filter, MeshRenderer ren);

    public int renderQueue { get; set; }
}

// Clips nothing; the clip region is kept as given: baseClipRegion is centre (x, y) and size (z, w).
public class UIPanel : UIRect
{
    public delegate void OnGeometryUpdated();
    public delegate void OnClippingMoved(UIPanel panel);
    public delegate Material OnCreateMaterial(UIWidget widget, Material mat);

    [field: SerializeField] public int depth { get; set; }
    [field: SerializeField] public int startingRenderQueue { get; set; } = 3000;
    [field: SerializeField] public UIDrawCall.Clipping clipping { get; set; }
    [field: SerializeField] public Vector4 baseClipRegion { get; set; }
    [field: SerializeField] public Vector2 clipOffset { get; set; }

    public Vector4 finalClipRegion
    {
        get { Vector4 r = baseClipRegion; return new Vector4(r.x + clipOffset.x, r.y + clipOffset.y, r.z, r.w); }
    }

    // The clip region's corners in world space: bottom left, top left, top right, bottom right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z / 2, y0 = r.y - r.w / 2, x1 = r.x + r.z / 2, y1 = r.y + r.w / 2;
            return new[] { transform.TransformPoint(x0, y0, 0), transform.TransformPoint(x0, y1, 0),
                transform.TransformPoint(x1, y1, 0), transform.TransformPoint(x1, y0, 0) };
        }
    }

    // The clip size when clipping, else the screen's.
    public Vector2 GetViewSize()
    {
        if (clipping != UIDrawCall.Clipping.None)
            return new Vector2(baseClipRegion.z, baseClipRegion.w);
        return new Vector2(Screen.width, Screen.height);
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
