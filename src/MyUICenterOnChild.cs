using UnityEngine;

/// <summary>
/// Centres the scroll view on a child of its grid and, once centred, tells onFinished the
/// child's name.
/// </summary>
public class MyUICenterOnChild : UICenterOnChild
{
    public delegate void OnFinishedCallback(string childName);

    public float springStrength = 8f;
    public OnFinishedCallback onFinished;
    public GameObject centeredObject;

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null)
            return;
        // The panel moves by the child's distance from the middle of the clip region and the
        // clip region moves back by as much, so the view stays where it is.
        Vector4 region = panel.finalClipRegion;
        Vector3 offset = panel.transform.InverseTransformPoint(target.position) - new Vector3(region.x, region.y, 0f);
        SpringPanel.Begin(panel.gameObject, panel.transform.localPosition - offset, springStrength);
        panel.clipOffset += new Vector2(offset.x, offset.y);
        centeredObject = target.gameObject;
        if (onFinished != null)
            onFinished(target.name);
    }
}
