/*
 * Keeps a particle renderer's material in step with the clipping of its nearest parent NGUI panel.
 * A repeating invoke calls SetParticleClip every 0.5 s after a 0.1 s delay. With soft clipping, it
 * writes the panel's clip rectangle, converted to positions relative to the UI root, into the
 * material's _WorldPanelRange and sets _Clip to 1; otherwise it writes a zero range and sets _Clip
 * to 0. OnDisable cancels the invoke and clears the panel.
 */
using UnityEngine;

/// <summary>
/// Clips the particle system if it is a child of an NGUI panel with clipping enabled.
/// Attach this script to a child of a clipped NGUI panel to make the particle system clip.
/// </summary>
public class ParticleSystemClipper : MonoBehaviour
{
    private const string methodName = @"SetParticleClip";
    private const float delayTime = 0.1f;
    private const float repeatingTime = 0.5f;

    private UIPanel panel;
    /// <summary>
    /// Found once in Start; all material settings go to this renderer.
    /// </summary>
    private Renderer particleSystemRenderer;
    private Vector4 nguiArea = Vector4.zero;
    private Vector4 result = Vector4.zero;

    private void OnEnable()
    {
        if (!IsInvoking(methodName))
        {
            panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
            InvokeRepeating(methodName, delayTime, repeatingTime);
        }
    }

    void Start()
    {
        panel = NGUITools.FindInParents<UIPanel>(this.gameObject);
        particleSystemRenderer = GetComponent<Renderer>();
        InvokeRepeating(methodName, delayTime, repeatingTime);
    }

    private void OnDisable()
    {
        panel = null;
        if (IsInvoking(methodName))
        {
            CancelInvoke(methodName);
        }
    }

    private void OnDestroy()
    {
        particleSystemRenderer = null;
    }

    public void SetParticleClip()
    {
        if (panel != null)
        {
            if (panel.clipping == UIDrawCall.Clipping.SoftClip)
            {
                Vector3 panelWorldPos = panel.worldCorners[0];
                Vector3 panelEndWorldPos = panel.worldCorners[2];

                Vector4 fixedClipArea = CalcClipArea();

                if (particleSystemRenderer != null)
                {
                    // Renderer.material gives this renderer its own material instance, so only
                    // this particle system is affected.
                    particleSystemRenderer.material.SetVector(@"_WorldPanelRange", fixedClipArea);
                    particleSystemRenderer.material.SetFloat("_Clip", 1);
                }

            }
            else
            {
                SetDefaultState();
            }
        }
        else
        {
            SetDefaultState();
        }
    }

    private Vector4 CalcClipArea()
    {
        Vector4 clipRegion = panel.finalClipRegion;

        // Turns the centre/size region into min and max corners: (0, 0, 400, 300) becomes (-200,
        // -150, 200, 150).
        nguiArea.x = clipRegion.x - clipRegion.z / 2.0f;
        nguiArea.y = clipRegion.y - clipRegion.w / 2.0f;
        nguiArea.z = clipRegion.x + clipRegion.z / 2.0f;
        nguiArea.w = clipRegion.y + clipRegion.w / 2.0f;

        UIRoot root = AspectUtility.uiRoot;

        Vector3 delta = panel.transform.position - root.transform.position;

        float pixelSize = 2.0f;
        // Example: with manualHeight 720, the corner -200 becomes delta.x - 200 * 2 / 720, about
        // delta.x - 0.56.
        float ratio = pixelSize / root.manualHeight;

        result.x = delta.x + nguiArea.x * ratio;
        result.y = delta.y + nguiArea.y * ratio;
        result.z = delta.x + nguiArea.z * ratio;
        result.w = delta.y + nguiArea.w * ratio;

        return result;
    }

    private void SetDefaultState()
    {
        particleSystemRenderer.material.SetVector(@"_WorldPanelRange", Vector4.zero);
        particleSystemRenderer.material.SetFloat("_Clip", 0);
    }
}
