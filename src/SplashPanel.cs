/*
 * Startup splash logic. Awake builds an alpha-blended material for full-screen fade quads and
 * reads localized strings; Start selects update or local asset mode and initializes
 * AssetsBehaviour, which Update steps every frame. The config path runs VersionManager.LoadVersion
 * into _OnConfigComplete, which loads the bundles of level zero or lower through BundleManager;
 * either failure shows an alert whose OK button retries that stage. _Fade chains fade-in, a wait
 * and fade-out, and the bundle helpers report completion and size-weighted progress over every
 * loader BundleManager holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using Core;

/// <summary>
/// Localized splash strings, read by SplashPanel's Awake from the MAIN/splash_localize text asset.
/// </summary>
public class SplashLocalize
{
    public string language;
    public string loadingConfigError;
    public string loadingBundleError;
    public string[] tips;
}

public class SplashPanel : MonoBehaviour
{
    public string GUI_ALERT = "GUI_ALERT_OK";
    public string SPLASH_LOCALIZE = "splash_localize";
    public const string BUNDLE_CONFIG_VERSION = "bundle_config_version";
    public const float BUNDLE_PROGRESS_DELAY = 1f;
    /// <summary>
    /// These wrappers throw when there is no splash_localize text asset.
    /// </summary>
    private string[] _tips { get { return _localize.tips;} }
    private string _loadingConfigError { get { return _localize.loadingConfigError;} }
    private string _loadingBundleError { get { return _localize.loadingBundleError;} }

    public float fadeInOutTime = 1.0f;
    public float waitTime = 2.0f;
    private Material _material;
    private GameObject _alertPanel;
    private SplashLocalize _localize;
    private void Awake()
    {
        // Blends by source alpha with depth writes, culling and fog off, so the quads from
        // _DrawQuad overlay the frame with vertex color transparency.
        _material = new Material("Shader \"Plane/No zTest\" { SubShader { Pass { Blend SrcAlpha OneMinusSrcAlpha ZWrite Off Cull Off Fog { Mode Off } BindChannels { Bind \"Color\",color } } } }");
        TextAsset localize = SplashPanelHelper.GetTextAsset(SPLASH_LOCALIZE);
        if (localize != null)
        {
            _localize = AlvaNia.Json.JsonMapper.ToObject<SplashLocalize>(localize.text);
        }
    }

    // Use this for initialization
    void Start()
    {
        AssetMgr.useUpdate = !GameConfig.instance.useLocalAssets;
        AssetsBehaviour.instance.Init(!GameConfig.instance.useLocalAssets);
    }

    //---Config Complete Error
    private void _OnConfigError()
    {
        _alertPanel = SplashPanelHelper.GetUI(GUI_ALERT);
        UIPanel panel = _alertPanel.GetComponent<UIPanel>();
        // Depth 10 draws the alert above panels with lower depth.
        panel.depth = 10;
        SplashPanelHelper.GetChildByName<UILabel>(_alertPanel, "txtContent").text = _loadingConfigError;
        UIEventListener.Get(SplashPanelHelper.GetChildByName<UIButton>(_alertPanel, "btnOK").gameObject).onClick += _OnClickConfigErrorBtnOK;
    }

    void _OnClickConfigErrorBtnOK(GameObject go)
    {
        // Unhooking before destroying the alert leaves no handler on the listener; the retry calls
        // LoadVersion with the same callbacks, so each failure shows a new alert.
        UIEventListener.Get(go).onClick -= _OnClickConfigErrorBtnOK;
        SplashPanelHelper.DestroyUI(_alertPanel);
        _alertPanel = null;
        VersionManager.instance.LoadVersion(_OnConfigComplete, _OnConfigError);
    }
    //-----------------------------


    void _OnConfigComplete()
    {

        VersionBundle[] bundles = Array.FindAll(VersionManager.instance.shouldLoadBundles,
            it =>
            {
                // Only bundles with level 0 or below load here, e.g. levels 0, 1 and -1 give two
                // bundles.
                return it.level <= 0;
            });

        if (bundles.Length > 0)
        {
            BundleManager.instance.Loads(new List<VersionBundle>(bundles), _OnBundleComplete, _OnBundleError);
        }
        else
        {
            // With nothing to load the completion path runs at once.
            _OnBundleComplete();
        }
    }

    //---Bundle Complete Error
    private void _OnBundleError()
    {
        _alertPanel = SplashPanelHelper.GetUI("GUI_ALERT_OK");
        UIPanel panel = _alertPanel.GetComponent<UIPanel>();
        panel.depth = 10;
        SplashPanelHelper.GetChildByName<UILabel>(_alertPanel, "txtContent").text = _loadingBundleError;
        UIEventListener.Get(SplashPanelHelper.GetChildByName<UIButton>(_alertPanel, "btnOK").gameObject).onClick += _OnClickBundleErrorBtnOK;
    }

    void _OnClickBundleErrorBtnOK(GameObject go)
    {
        UIEventListener.Get(go).onClick -= _OnClickBundleErrorBtnOK;
        SplashPanelHelper.DestroyUI(_alertPanel);
        _alertPanel = null;
        // Retrying reruns the level filter and reloads the same bundle set.
        _OnConfigComplete();
    }
    //-----------------------------

    void _OnBundleComplete()
    {
        Debug.Log("Bundle Load Complete!");
    }

    IEnumerator _Fade()
    {
        yield return StartCoroutine(_FadeIn());
        yield return new WaitForSeconds(waitTime);
        yield return StartCoroutine(_FadeOut());
        AssetsBehaviour.instance.Init(!GameConfig.instance.useLocalAssets);
    }

    void Update()
    {
        AssetsBehaviour.instance.Step();
    }

    private bool _IsAllLoaded()
    {
        var bundleLoaders = BundleManager.instance.GetAllBundleLoader();
        // An empty loader set counts as all loaded.
        foreach (var loader in bundleLoaders.Values)
        {
            if (!loader.isLoadComplete)
            {
                return false;
            }
        }
        return true;
    }

    private float _GetProcess()
    {
        var bundleLoaders = BundleManager.instance.GetAllBundleLoader();
        uint size = 0;
        float loadedSize = 0f;
        foreach (var loader in bundleLoaders.Values)
        {
            size += loader.versionBundle.size;
            // Each bundle is weighted by its size, e.g. sizes 100 and 300 at progress 1 and 0.5
            // give (100 + 150) / 400 = 0.625; a zero total returns 0.
            loadedSize += loader.versionBundle.size * loader.GetProgress();
        }
        return size > 0 ? loadedSize / size : 0f;
    }

    /// <summary>
    /// 闪烁进入
    /// </summary>
    /// <returns></returns>
    IEnumerator _FadeIn()
    {
        // t is the overlay alpha, falling toward 0 by deltaTime / fadeInOutTime per frame; Clamp01
        // brings a start value above 1 down to 1 on the first frame.
        float t = fadeInOutTime;
        while (t > 0)
        {
            // Drawing after WaitForEndOfFrame puts the quad over the already rendered frame.
            yield return new WaitForEndOfFrame();
            t = Mathf.Clamp01(t - Time.deltaTime / fadeInOutTime);

            _DrawQuad(Color.black, t);
        }
    }

    /// <summary>
    /// 闪烁离开
    /// </summary>
    /// <returns></returns>
    IEnumerator _FadeOut()
    {
        float t = 0;
        while (t < 1)
        {
            yield return new WaitForEndOfFrame();
            // Clamped to 1, so the loop ends after fadeInOutTime seconds.
            t = Mathf.Clamp01(t + Time.deltaTime / fadeInOutTime);
            _DrawQuad(Color.black, t);
        }
    }

    /// <summary>
    /// 画个四方的一个闪烁状态图片
    /// </summary>
    /// <param name="aColor"></param>
    /// <param name="aAlpha"></param>
    private void _DrawQuad(Color aColor, float aAlpha)
    {
        aColor.a = aAlpha;
        _material.SetPass(0);
        GL.Color(aColor);
        GL.PushMatrix();
        // LoadOrtho maps 0..1 to the whole screen, so these four vertices cover it; PushMatrix and
        // PopMatrix restore the previous matrices.
        GL.LoadOrtho();
        GL.Begin(GL.QUADS);
        GL.Vertex3(0, 0, -1);
        GL.Vertex3(0, 1, -1);
        GL.Vertex3(1, 1, -1);
        GL.Vertex3(1, 0, -1);
        GL.End();
        GL.PopMatrix();
    }

    private void _ScaleForScreen(UITexture tex)
    {
        var scale = Vector3.one;
        // Cross-multiplied aspect test: true when the screen is taller relative to its width than
        // the texture. E.g. a 1280x720 screen and a 1024x1024 texture give 737280 > 1310720,
        // false, so width scaling applies.
        if (AspectUtility.screenHeight * tex.width > AspectUtility.screenWidth * tex.height)
        {
            // Scales so the texture height matches the UI height.
            scale *= GameConfig.instance.uiSize.y / (float)tex.height;
        }
        else
        {
            // Scales so the texture width matches the UI width.
            scale *= GameConfig.instance.uiSize.x / (float)tex.width;
        }
        tex.transform.localScale = scale;
    }
}
