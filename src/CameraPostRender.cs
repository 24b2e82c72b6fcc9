/*
 * Runs post-render effects on a camera after it renders, in priority order. AddHandler attaches
 * one CameraPostRender per camera on demand and inserts the effect into its sorted list. Every
 * instance joins a static list in Awake, so DelHandler can strip an effect from all cameras.
 * AddHandler calls DelHandler first, so an effect ends up registered on one camera only once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挂在相机上,相机渲染完后按优先级调用各个后处理效果
/// </summary>
public class CameraPostRender : MonoBehaviour
{
    /// <summary>
    /// 先小后大
    /// </summary>
    public enum PostRenderPriority
    {
        /// <summary>
        /// Lower values run first, and the declaration order sets each value.
        /// </summary>
        GuideMaskEffect,
        GuideSceneMaskEffect,
    }

    private class Handler
    {
        public PostRenderEffectBase effect;
        public PostRenderPriority priority;
    }

    private static List<CameraPostRender> _all = new List<CameraPostRender>();
    private List<Handler> _handlers = new List<Handler>();

    public static void AddHandler(Camera camera, PostRenderEffectBase effect, PostRenderPriority priority)
    {
        DelHandler(effect);
        CameraPostRender cpr = camera.GetComponent<CameraPostRender>();
        if (cpr == null)
            cpr = camera.gameObject.AddComponent<CameraPostRender>();
        // After the handlers of the same or a lower priority, so registration order holds within one.
        int i = cpr._handlers.FindIndex(h => h.priority > priority);
        // For example, with priorities [0, 0, 1] and a new 0, FindIndex gives 2, so the new
        // handler goes in before the 1.
        cpr._handlers.Insert(i < 0 ? cpr._handlers.Count : i, new Handler { effect = effect, priority = priority });
    }

    public static void DelHandler(PostRenderEffectBase effect)
    {
        foreach (CameraPostRender cpr in _all)
            cpr._handlers.RemoveAll(h => h.effect == effect);
    }

    void Awake()
    {
        _all.Add(this);
    }

    void OnDestroy()
    {
        _all.Remove(this);
    }

    void OnPostRender()
    {
        // A copy is iterated so that an effect may add or remove handlers during its own
        // PostRender.
        foreach (Handler h in _handlers.ToArray())
        {
            if (h.effect != null)
                h.effect.PostRender();
        }
    }
}
