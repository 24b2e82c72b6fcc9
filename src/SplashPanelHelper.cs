/*
 * Static asset helpers for the splash stage. Init stores an optional AssetBundle; Get, GetAudio
 * and GetTextAsset look there first and fall back to Resources under MAIN/. GetUI loads through
 * Resourcer instead and parents the copy under the camera tagged UICamera2D. Dispose unloads the
 * bundle together with the objects loaded from it.
 */
using UnityEngine;

public class SplashPanelHelper
{
    public const string UICamera2D = "UICamera2D";
    private static AssetBundle _bundle;
    private static Transform _uiLayer2D;
    public static void Init(AssetBundle bundle)
    {
        _bundle = bundle;
    }
    public static Transform uiLayer2D
    {
        get
        {
            // Rescanned on every access; the first enabled camera with the tag wins, and with none
            // the UI is placed at the scene root.
            var cameras = Camera.allCameras;
            foreach (var cam in cameras)
            {
                if (cam.gameObject.CompareTag(UICamera2D))
                {
                    return cam.transform;
                }
            }
            return null;
        }
    }
    public static GameObject GetUI(string name)
    {
        GameObject go = null;
        if (go == null)
        {
            go = Core.Utilities.Resourcer.GetAsset<GameObject>(name);
        }
        if (go==null)
        {
            Debug.LogError(name+"找不到文件");
        }
        var ui = Object.Instantiate(go) as GameObject;
        ui.transform.parent = uiLayer2D;
        ui.transform.localPosition = Vector3.zero;
        ui.transform.localRotation = Quaternion.identity;
        // The local transform is reset so the copy sits at its parent's origin with unit scale.
        ui.transform.localScale = Vector3.one;
        return ui;
    }
    public static GameObject Get(string name)
    {
        GameObject go = null;
        if (_bundle != null)
        {
            // The bundle is searched by bare name, but the Resources fallback adds MAIN/.
            go = _bundle.Load(name) as GameObject;
        }
        if (go == null)
        {
            go = Resources.Load<GameObject>(string.Concat("MAIN/", name));
        }
        // Null when neither the bundle nor Resources has the asset.
        if (go == null)
        {
            return null;
        }
        return Object.Instantiate(go) as GameObject;
    }

    public static AudioClip GetAudio(string name)
    {
        AudioClip clip = null;
        if (_bundle != null)
        {
            // Here the bundle path also carries the MAIN/ prefix.
            clip = _bundle.Load(string.Concat("MAIN/", name)) as AudioClip;
        }
        if (clip == null)
        {
            clip = Resources.Load<AudioClip>(string.Concat("MAIN/", name));
        }
        return clip;
    }

    public static TextAsset GetTextAsset(string name)
    {
        TextAsset ta = null;
        if (_bundle != null)
        {
            ta = _bundle.Load(string.Concat("MAIN/", name)) as TextAsset;
        }
        if (ta == null)
        {
            ta = Resources.Load<TextAsset>(string.Concat("MAIN/", name));
        }
        return ta;
    }

    public static T GetChildByName<T>(GameObject go, string name) where T : Component
    {
        // Only direct children are searched; a child with the right name but no T is skipped and
        // the search goes on.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            var child = go.transform.GetChild(i);
            if (child.gameObject.name == name)
            {
                var component = child.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
        }
        return null;
    }
    public static void DestroyUI(GameObject go)
    {
        Object.Destroy(go);
    }
    public static void Dispose()
    {
        if (_bundle != null)
        {
            // Unload(true) also destroys objects already loaded from the bundle.
            _bundle.Unload(true);
            _bundle = null;
        }
    }
    
}
