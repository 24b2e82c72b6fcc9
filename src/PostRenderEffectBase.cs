/*
 * Base for effects drawn after a camera renders. Subclasses register with CameraPostRender for a
 * camera and priority, and PostRender forwards to their DoPostRender.
 */
using UnityEngine;
using Callback = EventDelegate.Callback;

public class PostRenderEffectBase : MonoBehaviour
{

    public void PostRender()
    {
        // A disabled component draws nothing, even while still registered.
        if (enabled)
        {
            DoPostRender();
        }
    }
    protected virtual void DoPostRender()
    {
    }

    public void AddPostRenderEffect(Camera camera, CameraPostRender.PostRenderPriority postRenderPriority)
    {
        CameraPostRender.AddHandler(camera, this, postRenderPriority);
    }

    public void DelPostRenderEffect()
    {
        CameraPostRender.DelHandler(this);
    }
}
