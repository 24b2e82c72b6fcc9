// NGUI stand-in: grids place their children in cells when repositioned; tables, scroll views, spring panels, wrap and centre helpers keep values.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public delegate void OnReposition();

    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool repositionNow;

    // Lays the active children out left to right in cells, maxPerLine to a row (0: one row), rows going down.
    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf)
                continue;
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
            i++;
        }
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public OnDragNotification onDragFinished;

    // Content bounds are not measured here: nothing moves.
    public void ResetPosition()
    {
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    // Moves go to the local position pos at once.
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        go.transform.localPosition = pos;
        return NGUITools.AddMissingComponent<SpringPanel>(go);
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
}
