/*
 * Keeps every renderer under this object, inactive ones included, at a render queue offset above a
 * UI widget's draw call, or else above the nearest parent UIPanel's starting queue. AddAnchor
 * attaches or reuses the component and applies the queue at once. LateUpdate then reapplies it
 * every frame.
 */
using UnityEngine;

/// <summary>
/// 让特效的渲染队列保持在界面控件之上 offset 处;没有控件时跟随所在的面板
/// </summary>
public class EffectUIDepthAnchor : MonoBehaviour
{
    public UIWidget target;
    public int offset;

    public static void AddAnchor(GameObject go, UIWidget target, int offset)
    {
        EffectUIDepthAnchor anchor = go.GetComponent<EffectUIDepthAnchor>();
        if (anchor == null)
            anchor = go.AddComponent<EffectUIDepthAnchor>();
        anchor.target = target;
        anchor.offset = offset;
        anchor.UpdateQueue();
    }

    void LateUpdate()
    {
        UpdateQueue();
    }

    void UpdateQueue()
    {
        int queue;
        if (target != null && target.drawCall != null)
        {
            queue = target.drawCall.renderQueue;
        }
        else
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            // With neither a drawn widget nor a parent panel, existing queues are left as they
            // are.
            if (panel == null)
                return;
            queue = panel.startingRenderQueue;
        }
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
        {
            // For example, queue 3000 and offset 5 set 3005. Unity's material property gives each
            // renderer its own material copy.
            if (r.sharedMaterial != null)
                r.material.renderQueue = queue + offset;
        }
    }
}
