/*
 * Persistent singleton that switches scenes. GotoScene stores the map id and callback and starts a
 * coroutine that shows the Loading scene, optionally loads the scene's update bundle, then loads
 * the target scene additively with activation held back while reporting progress from 0 to 1.
 * After activation is allowed, Update waits until Unity is no longer loading a level and calls the
 * callback once with the map id. A later GotoScene before that point replaces the pending
 * callback.
 */
using System;
using GameLogic;
using UnityEngine;
using System.Collections;
using Core.Utilities;
using Core;

public class SceneLoader : MonoBehaviour {

    private static SceneLoader _instance;
    public static SceneLoader instance
    {
        get
        {
            return _instance;
        }
    }
    protected void Awake()
    {
        if (_instance != null)
        {
            // Removes only this component from a duplicate, not its GameObject.
            Destroy(this);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(this);
    }

    private WaitForEndOfFrame _waitForEndOfFrame=new WaitForEndOfFrame();
    private AsyncOperation asyncObject;
    private float process;
    private GameObject _goLight=null;
    /// <summary>
    /// 场景加载后回调
    /// </summary>
    private Action<int> loadingAction;
    /// <summary>
    /// 开始检测场景
    /// </summary>
    private bool checkLoading;
    private int _mapId;
    private void Update()
    {
        if (checkLoading)
        {
            if (!Application.isLoadingLevel)
            {
                if (loadingAction!=null)
                {
                    loadingAction(_mapId);
                    loadingAction = null;

                }
                checkLoading = false;
            }

        }
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="levelName"></param>
    /// <param name="callBack">加载回调</param>
    /// <param name="mapId">地图ID </param>
    public void GotoScene(string levelName,Action<int> callBack,Action<float> onProgress,int mapId)
    {
        loadingAction = callBack;
        _mapId = mapId;
        StartCoroutine(_LoadScene(levelName, onProgress));
    }

    IEnumerator _LoadScene(string levelName, Action<float> onProgress)
    {
        yield return _waitForEndOfFrame;
        // The synchronous Loading scene load replaces the current scene before the target is added
        // on top of it.
        Application.LoadLevel("Loading");
        yield return null;

        //是更新模式
        float flg = 1.0f;
        if (!GameConfig.instance.useLocalAssets)
        {
            AssetMgr.instance.DestroyLastScene();
            yield return null;

            float progress = 0.0f;
            // In update mode the bundle download fills the first half of the reported progress and
            // the scene load the second half.
            flg = 0.5f;

            bool completed = false;
            AssetMgr.instance.LoadUpdateScene(levelName, (gress) =>
            {
                progress = gress;
            },
            obj =>
            {
                completed = true;
            });
            while (!completed)
            {
                if (null != onProgress)
                {
                    onProgress(progress * flg);
                }
                yield return _waitForEndOfFrame;
            }
            yield return _waitForEndOfFrame;
        }
        asyncObject = Application.LoadLevelAdditiveAsync(levelName);

        int displayProgress = 0;
        int toProgress = 0;
        asyncObject.allowSceneActivation = false;
        // With allowSceneActivation false, Unity's progress stops at 0.9, so this loop ends
        // without the scene being activated.
        while (asyncObject.progress < 0.9f)
        {
            toProgress = (int)(asyncObject.progress * 100);
            while (displayProgress < toProgress)
            {
                // The shown value climbs one percent per frame toward the real progress; with flg
                // 0.5, displayProgress 40 maps to 0.4 * 0.5 + 0.5 = 0.7.
                ++displayProgress;
                var p = displayProgress / 100.0f;
                if (flg != 1.0f)
                {
                    p = p * (1.0f - flg) + flg;
                }
                if (null != onProgress)
                {
                    onProgress(p);
                }
                yield return _waitForEndOfFrame;
            }
            yield return _waitForEndOfFrame;
        }

        if (null != onProgress)
        {
            onProgress(1);
        }


        yield return _waitForEndOfFrame;

        asyncObject.allowSceneActivation = true;

        // Update fires the callback once Application.isLoadingLevel turns false.
        checkLoading = true;
        yield return _waitForEndOfFrame; 
        yield return _waitForEndOfFrame;
        if (flg != 1.0f)
        {
            // Scene bundles are cleaned only in update mode, where flg is 0.5.
            AssetMgr.instance.CleanSceneBundle();
        }

        yield return _waitForEndOfFrame;
        CombineGO(GameObject.Find("Scene"));
        yield return _waitForEndOfFrame;

        AssetMgr.instance.GC(true);
    }

    public void CombineGO(GameObject go)
    {
        if (go)
        {
            StaticBatchingUtility.Combine(go);
        }
    }

    public void SetLightActive(bool active)
    {
        // The light prefab is fetched only when first activated; deactivating before that does
        // nothing.
        if (_goLight==null&&active)
        {
            _goLight = Resourcer.Get("Prefabs/Others", "Directional_light");
        }
        if (_goLight!=null)
        {
            _goLight.SetActive(active);
        }
    }
}
