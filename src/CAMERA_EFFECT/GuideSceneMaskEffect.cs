/*
 * Dims the screen during a guide step while leaving chosen objects visible. GuideMaskEffect sits
 * once on the main UI camera and hands its lifecycle to GuideMaskEffectHelper. After the UI camera
 * renders, the helper draws a translucent full-screen quad and then renders the UI again through a
 * hidden mask camera whose clip range is -28 to -8, while FocusUIObject holds each target at z
 * -11. GuideSceneMaskEffect does the same for a scene object: it moves the target to
 * DISPLAY_LAYER, renders the scene into a render texture from the main camera's OnPostRender, and
 * draws that texture over the UI camera's output. Each effect is started and stopped through
 * static methods that keep one instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.Utilities;

/// <summary>
/// Keeps its object at world z -11 while the component exists and sets z back to 0 when it is
/// destroyed. Only z changes, so x and y moves made by other code are kept.
/// </summary>
public class FocusUIObject : MonoBehaviour
{
	Transform cachedTransform;
	Vector3 pos = Vector3.zero;
	void Awake ()
	{
		cachedTransform = transform;
		pos.x = cachedTransform.position.x;
		pos.y = cachedTransform.position.y;
		pos.z = -11f;
		cachedTransform.position = pos;
	}
	/// <summary>
	/// Runs every frame, so any z change made elsewhere is undone by the next frame.
	/// </summary>
	void Update ()
	{
		pos.x = cachedTransform.position.x;
		pos.y = cachedTransform.position.y;
		pos.z = -11f;
		cachedTransform.position = pos;
	}
	void OnDestroy ()
	{
		pos.x = cachedTransform.position.x;
		pos.y = cachedTransform.position.y;
		pos.z = 0;
		cachedTransform.position = pos;
	}
}

public static class GuideMainCamera
{
	static Camera _current = null;
	public static Camera current {
		// An unset or destroyed camera, which Unity treats as null, falls back to Camera.main,
		// read again on each access.
		get { return _current == null ? Camera.main : _current; }
		set { _current = value; }
	}
}

public class GuideMaskEffect : PostRenderEffectBase
{
    /// <summary>
    /// The first apply adds the effect to the main UI camera, and later applies reuse it and only
    /// replace its targets.
    /// </summary>
    static GuideMaskEffect instance = null;

    CAMERA_EFFECT.GuideMaskEffectHelper _helper;
    /// <summary>
    /// Created on first use, which is Awake, because AddComponent runs Awake before
    /// ApplyGuideMaskEffect reaches InitEffect.
    /// </summary>
    private CAMERA_EFFECT.GuideMaskEffectHelper helper
    {
        get
        {
            if (_helper == null)
            {
                _helper = new CAMERA_EFFECT.GuideMaskEffectHelper();
            }
            return _helper;
        }
    }

    public static void ApplyGuideMaskEffect(LuaInterface.LuaTable guideTargets, bool useGreyMask = true)
    {
        ApplyGuideMaskEffect(guideTargets, useGreyMask, 0.6f);
    }

    public static void ApplyGuideMaskEffect(LuaInterface.LuaTable guideTargets, bool useGreyMask, float alpha)
    {
        if ( instance == null )
        {
            instance = UIUtil.GetMainUICamera().gameObject.AddComponent<GuideMaskEffect>();
        }

        List<GameObject> targetList = new List<GameObject>();
        // Lua tables index from 1, so element i+1 is read. Entries that are not GameObjects become
        // null here, and InitEffect skips them.
        for ( int i = 0; i < guideTargets.Length;++i )
        {
            GameObject target = guideTargets[i+1] as GameObject;
            targetList.Add(target);
        }
        instance.InitEffect(targetList.ToArray(), useGreyMask, alpha);
    }

    public static void StopGuideMaskEffect()
    {
        if ( instance != null )
        {
            // Disabling first runs OnDisable, which releases touch, removes the FocusUIObject
            // components and frees the mask objects before the component goes.
            instance.enabled = false;
			DestroyImmediate(instance);
            instance = null;
        }
    }




    void InitEffect(GameObject[] guideTargetObjArr, bool useGreyMask, float alpha = 0.3f)
    {
        helper.InitEffect(guideTargetObjArr, useGreyMask, alpha);
    }

    void Awake()
    {
        helper.Awake();
    }
    /// <summary>
    /// Awake has already built the mask UICamera, which helper.OnEnable writes to.
    /// </summary>
    void OnEnable()
    {
        helper.OnEnable();
        AddPostRenderEffect(UIUtil.GetMainUICamera().GetComponent<Camera>(), CameraPostRender.PostRenderPriority.GuideMaskEffect);
    }
    void OnDisable()
    {
        helper.OnDisable();
        DelPostRenderEffect();
    }

    void Update()
    {
       helper.Update();
    }

    protected override void DoPostRender()
    {
        helper.DrawMask();
    }
}


namespace CAMERA_EFFECT
{
    /// <summary>
    /// Holds the mask state for one GuideMaskEffect. Awake must run before OnEnable, Update and
    /// DrawMask, because they use the camera and root it creates.
    /// </summary>
    public class GuideMaskEffectHelper
    {
        public bool useGreyMask = true;

        Camera uiCamera;
        UICamera uiUICamera;

        Camera maskCamera;
        UICamera maskUICamera;
        LayerMask uiUICameraLayerMask;

        Material maskMat;

        GameObject[] guideTargetObjArr;
        GameObject effectRoot;

        public void InitEffect(GameObject[] guideTargetObjArr, bool useGreyMask, float alpha = 0.3f)
        {
            this.useGreyMask = useGreyMask;

            // Targets from an earlier call lose their FocusUIObject before the new array replaces
            // them.
            if (this.guideTargetObjArr != null)
            {
                RemoveUIAdjust();
            }

            this.guideTargetObjArr = guideTargetObjArr;
            for (int i = 0; i < guideTargetObjArr.Length; ++i)
            {
                if (guideTargetObjArr[i])
                {
                    NGUITools.AddMissingComponent<FocusUIObject>(guideTargetObjArr[i]);
                }
            }
            // The alpha is baked into the shader text, e.g. 0.6 gives "Color (0,0,0,0.6)" whatever
            // the device's number format. The material is built once, so a later call's alpha is
            // ignored until OnDisable destroys it.
            if (!maskMat)
            {
                maskMat = new Material("Shader \"Hidden/uiGrayMask\" {   SubShader {       Pass {       ZTest Always Cull Off ZWrite Off       Blend SrcAlpha OneMinusSrcAlpha       Color (0,0,0," + alpha.ToString(System.Globalization.CultureInfo.InvariantCulture) + ")       }   }}");
            }
        }

        protected void RemoveUIAdjust()
        {
            for (int i = 0; i < guideTargetObjArr.Length; ++i)
            {
                if (guideTargetObjArr[i])
                {
                    FocusUIObject uiObj = guideTargetObjArr[i].GetComponent<FocusUIObject>();
                    if (uiObj != null)
                    {
                        MonoBehaviour.DestroyImmediate(uiObj);
                    }
                }
            }
        }

        public void Awake()
        {

            // The root sits under the UI camera's parent with the same local transform, and Update
            // keeps copying that transform.
            effectRoot = new GameObject("GuideMaskEffect");
            uiUICamera = UIUtil.GetMainUICamera();
            uiCamera = uiUICamera.GetComponent<Camera>();

            effectRoot.transform.parent = uiCamera.transform.parent;
            effectRoot.transform.localPosition = uiCamera.transform.localPosition;
            effectRoot.transform.localRotation = uiCamera.transform.localRotation;
            effectRoot.transform.localScale = uiCamera.transform.localScale;
            // Kept inactive while components are added, so the UICamera does not start until
            // eventType and allowMultiTouch have been copied.
            effectRoot.SetActive(false);

            maskCamera = effectRoot.gameObject.AddComponent<Camera>();
            maskCamera.depth = -100;
            // Disabled so that it draws only when DrawMask calls Render.
            maskCamera.enabled = false;
            maskCamera.clearFlags = CameraClearFlags.Nothing;

            maskCamera.cullingMask = uiCamera.cullingMask;

            maskUICamera = effectRoot.gameObject.AddComponent<UICamera>();
            maskUICamera.eventType = uiUICamera.eventType;
            maskUICamera.allowMultiTouch = uiUICamera.allowMultiTouch;

            effectRoot.SetActive(true);
        }
        public void OnEnable()
        {
            // Touch stays disabled for as long as the effect is enabled, and the mask UICamera
            // receives events only on Scene.instance.defaltLayer.
            Scene.disableTouch = true;
            maskUICamera.eventReceiverMask = Scene.instance.defaltLayer;
        }
        public void OnDisable()
        {
            Scene.disableTouch = false;
            RemoveUIAdjust();
            DestroyEffectGo();
        }
        void DestroyEffectGo()
        {
            if (effectRoot)
            {
                UnityEngine.Object.Destroy(effectRoot);
                effectRoot = null;
            }
            if (maskMat)
            {
                MonoBehaviour.DestroyImmediate(maskMat);
                maskMat = null;
            }
        }

        public void Update()
        {
            effectRoot.transform.localPosition = uiCamera.transform.localPosition;
            effectRoot.transform.localRotation = uiCamera.transform.localRotation;
            effectRoot.transform.localScale = uiCamera.transform.localScale;
            // CopyFrom overwrites every camera setting, so depth, clip planes and clear flags are
            // set again after each copy.
            maskCamera.CopyFrom(uiCamera);
            maskCamera.depth = -100;
            maskCamera.nearClipPlane = -28;
            maskCamera.farClipPlane = -8;
            maskCamera.clearFlags = CameraClearFlags.Nothing;
        }

        public void DrawMask()
        {
            // The quad covers the whole screen in LoadOrtho's 0 to 1 coordinates and takes
            // maskMat's constant colour. The mask camera then draws on top without clearing, so UI
            // inside its clip range shows above the tint. With useGreyMask off, only the re-render
            // happens.
            if (useGreyMask && maskMat)
            {
                GL.PushMatrix();
                GL.LoadOrtho();
                maskMat.SetPass(0);
                GL.Begin(GL.QUADS);
                GL.Vertex3(0.0f, 0.0f, 0.1f);
                GL.Vertex3(1.0f, 0.0f, 0.1f);
                GL.Vertex3(1.0f, 1.0f, 0.1f);
                GL.Vertex3(0.0f, 1.0f, 0.1f);
                GL.End();
                GL.PopMatrix();
            }
            maskCamera.Render();
        }

    }



}

public class GuideSceneMaskEffect : PostRenderEffectBase
{
	/// <summary>
	/// Layer given to the target's whole hierarchy; while the effect lives, the main camera takes
	/// clicks only on this layer.
	/// </summary>
	const int DISPLAY_LAYER = 22;

	static GuideSceneMaskEffect instance = null;

	Camera cacheCamera;
	int cacheEventMask;
	Material cutoutMaskMat;
	GameObject targetObj;

	Shader sd;
	Camera CopyCamera;
	public bool useGreyMask = true;
  
	public static void ApplyGuideSceneMaskEffect(GameObject guideTargetObj, bool useGreyMask = true)
	{
	    if (instance == null)
	    {
			// Attached to the main camera so that Unity calls OnPostRender after that camera
			// renders.
			instance = Camera.main.gameObject.AddComponent<GuideSceneMaskEffect>();
	    }
	    instance.InitEffect(guideTargetObj, useGreyMask);
	}
	 
	public static void StopGuideSceneMaskEffect()
	{
	    if (instance != null)
	    {
			Destroy(instance);
			instance = null;
	    }
	}
	 
	void InitEffect(GameObject guideTargetObj, bool useGreyMask)
	{
		this.useGreyMask = useGreyMask;

		targetObj = guideTargetObj;

		Debug.Log(targetObj);

		// Every object under the target moves to DISPLAY_LAYER, which OnPostRender draws in its
		// own pass.
		Util.RecursiveSetLayer(targetObj, DISPLAY_LAYER);
	}

	void Awake()
	{
		sd = Resourcer.GetShader("Shader/DepthOnly");

		cacheCamera = GuideMainCamera.current;

		// Clicks reach only objects on DISPLAY_LAYER until OnDestroy gives the camera its own mask
		// back, and that layer must also be rendered.
		cacheEventMask = cacheCamera.eventMask;
		cacheCamera.eventMask = 1 << DISPLAY_LAYER;
		cacheCamera.cullingMask |= 1 << DISPLAY_LAYER;

		// A disabled camera that OnPostRender fills with the main camera's settings and renders by
		// hand.
		CopyCamera = new GameObject("xx").AddComponent<Camera>();
		CopyCamera.transform.parent = cacheCamera.transform.parent;
		CopyCamera.transform.localPosition = Vector3.zero;
		CopyCamera.transform.localRotation = Quaternion.identity;
		CopyCamera.transform.localScale = Vector3.one;
		CopyCamera.enabled = false;

		if ( !cutoutMaskMat ) 
		    cutoutMaskMat = new Material(Resourcer.GetShader("Shader/MaskWithCutoutTex"));
	}

    void OnEnable()
    {
        AddPostRenderEffect(UIUtil.GetMainUICamera().GetComponent<Camera>(), CameraPostRender.PostRenderPriority.GuideSceneMaskEffect);
	}

    void OnDisable()
    {
        DelPostRenderEffect();
    }

    protected override void DoPostRender()
    {
        DrawMask();
    }

	/// <summary>
	/// Reads the texture from RenderTextureMgr.instance.CreateScreenBlurRT, the same call
	/// OnPostRender renders into, and stretches it over the screen with texture coordinates 0 to 1.
	/// </summary>
	void DrawMask()
	{
        cutoutMaskMat.SetTexture("_MainTex", RenderTextureMgr.instance.CreateScreenBlurRT());

		GL.PushMatrix();
		GL.LoadOrtho();
		cutoutMaskMat.SetPass(0);
		GL.Begin(GL.QUADS);
		GL.TexCoord2(0, 0);
		GL.Vertex3(0.0f, 0.0f, 0.1f);
		GL.TexCoord2(1, 0);
		GL.Vertex3(1.0f, 0.0f, 0.1f);
		GL.TexCoord2(1, 1);
		GL.Vertex3(1.0f, 1.0f, 0.1f);
		GL.TexCoord2(0, 1);
		GL.Vertex3(0.0f, 1.0f, 0.1f);
		GL.End();
		GL.PopMatrix();

	}

	void OnDestroy()
	{
		if ( cutoutMaskMat)
		    DestroyImmediate(cutoutMaskMat);

		if (CopyCamera)
		    Destroy(CopyCamera.gameObject);

		if (cacheCamera)
		    cacheCamera.eventMask = cacheEventMask;

		// On teardown the target tree is set to layer 0.
		Util.RecursiveSetLayer(targetObj, 0);
	}

	void OnPostRender()
	{
		// Two passes go into one texture. The first draws everything except DISPLAY_LAYER with the
		// DepthOnly replacement shader over a black background of alpha 0.8. The second draws only
		// DISPLAY_LAYER with no clear, so it lands on top of the first.
		RenderTexture saveScreenRT = RenderTextureMgr.instance.CreateScreenBlurRT();
		CopyCamera.CopyFrom(cacheCamera);

		CopyCamera.cullingMask &= ~(1 << DISPLAY_LAYER);
		CopyCamera.targetTexture = saveScreenRT;
		CopyCamera.clearFlags = CameraClearFlags.Color;
		CopyCamera.backgroundColor = new Color(0f, 0f, 0f, 0.8f);
		CopyCamera.depthTextureMode = DepthTextureMode.Depth;
		CopyCamera.RenderWithShader(sd, "RenderType");
		// mask
		CopyCamera.cullingMask = 1 << DISPLAY_LAYER;
		CopyCamera.targetTexture = saveScreenRT;
		CopyCamera.clearFlags = CameraClearFlags.Nothing;
		CopyCamera.Render();
	}
}
