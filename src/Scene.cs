/*
 * Keeps one scene-wide component that finds the main camera and the 2D UI camera, exposes the UI
 * panel parents, and controls rendering, touch input and the skybox. Awake registers the instance,
 * Start locates the cameras, and a coroutine then waits one frame and keeps the UI root alive
 * across scene loads. Touch disabling is a static counter shared by all callers, and the UI
 * camera's event mask follows whether that counter is above zero. ClearCamera and RevertCamera
 * save and restore the culling masks of both cameras.
 */
using UnityEngine;
using Core.Utilities;
using System.Collections;

public class Scene : MonoBehaviour
{
    public struct Tags
    {
        public const string Map = "Map";
        public const string Layer = "Layer";
        public const string Tile = "Tile";
        public const string Overlay = "Overlay";
        public const string UICamera2D = "UICamera2D";
    }

    private Camera _mainCamera;
    private Camera _uiCamera2D;
    private Camera _uiCameraFx;
    private Transform _uiLayer2D;
    private Transform _uiLayer2DTop;
    private Transform _uiNameParent;
    private Transform _uiDropParent;
    private Transform _uiHurtNumParent;
    private Transform _uiLayerFx;
    public Skybox _skybox;
    private int uiCameraMask;
    private int mainMask;

    private string _skyBoxPath = string.Empty;//场景天空盒路径

    private int _notLayer;

    public Camera mainCamera { get { return _mainCamera; } }
    public Camera uiCamera2D {get { return _uiCamera2D; }}
    public Camera uiCameraFx {get { return _uiCameraFx; }}
    public Transform uiLayer2D { get { return _uiLayer2D; } }
    public Transform uiLayer2DTop { get { return _uiLayer2DTop; } }
    public Transform uiNameParent { get { return _uiNameParent; } }
    public Transform uiDropParent { get { return _uiDropParent; } }
    public Transform uiHurtNumParent { get { return _uiHurtNumParent; } }
    public Transform uiLayerFx { get { return _uiLayerFx; } }

    private Skybox skybox {
        get {
            // Looked up lazily on the main camera, so it needs Start to have run unless _skybox
            // was assigned in the Inspector.
            if (_skybox == null) {
                _skybox = mainCamera.GetComponent<Skybox> ();
            }
            return _skybox;
        }
    }

    private static Scene _instance = null;
    public static Scene instance { get { return _instance; } }

    public int notLayer { get { return _notLayer; } }
    private int _defaltLayer;
    public int defaltLayer { get { return _defaltLayer; } }
    void Awake()
    {
        // A newer Scene replaces the current one, and Destroy on the old instance removes only
        // that component, not its GameObject.
        if (_instance != null)
            Destroy(_instance);
        _instance = this;

        // These masks are given to the UI event receiver: _notLayer while touch is disabled, and
        // _defaltLayer otherwise.
        _notLayer = LayerMask.GetMask("Nothing");
        _defaltLayer = LayerMask.GetMask("UnActiveUI","UI");
    }

    /// <summary>
    /// 清除界面层以及情景层渲染
    /// </summary>
    public void ClearCamera()
    {
        if (uiCamera2D)
        {
            // The mask is saved before it is zeroed, so calls must alternate with RevertCamera,
            // because a second ClearCamera in a row would save the zeroed mask.
            uiCameraMask = uiCamera2D.cullingMask;
            uiCamera2D.cullingMask = 0;
        }
        if (_mainCamera)
        {
            this.mainMask = _mainCamera.cullingMask;
            this._mainCamera.cullingMask = 0;
        }
    }

    /// <summary>
    /// 恢复界面层以及情景层渲染
    /// </summary>
    public void RevertCamera()
    {
        if (uiCamera2D)
        {
            uiCamera2D.cullingMask = uiCameraMask;
        }
        if (_mainCamera) {
            _mainCamera.cullingMask = this.mainMask;
        }
    }


    private void _InitLayer()
    {
        // Each camera tagged UICamera2D overwrites any earlier match, so the last one found wins.
        // Its parent serves as both the 2D layer and the top layer, and the panels are found by
        // child name.
        foreach (Camera camera in Camera.allCameras)
        {
            if (camera.gameObject.CompareTag(Tags.UICamera2D))
            {
                _uiCamera2D = camera;
                _uiLayer2D = _uiCamera2D.transform.parent;
                _uiLayer2DTop = _uiCamera2D.transform.parent;
                _uiHurtNumParent = _uiLayer2D.Find("HurtNumPanel");
                _uiDropParent = _uiLayer2D.Find("DropPanel");
                _uiNameParent = _uiLayer2D.Find("NamePanel");
            }
        }
    }

    void Start()
    {
        // Start needs Camera.main and a UICamera2D-tagged camera to exist, and it copies the main
        // camera's viewport rect to the UI camera.
        _mainCamera = Camera.main;
        DontDestroyOnLoad(_mainCamera.gameObject);
        _InitLayer();

        _uiCamera2D.rect = _mainCamera.rect;

        if (_uiCameraFx != null)
        {
            _uiCameraFx.rect = _mainCamera.rect;
        }
        
        StartCoroutine(_DelayUpdateLayout());
    }

    IEnumerator _DelayUpdateLayout()
    {
        // Waits one frame before reaching the UIRoot on the UI camera's parent.
        yield return null;
        _UpdateLayout();
    }

    void _UpdateLayout()
    {
        UIRoot uniRoot = _uiCamera2D.transform.parent.transform.GetComponent<UIRoot>();
        DontDestroyOnLoad(uniRoot.gameObject);
    }

    private static int _disableTimes = 0;
    static public bool disableTouch {
        get
        {
            return _disableTimes > 0;
        }
        set
        {
            // For example, setting true twice and then false once leaves the count at 1, so touch
            // stays disabled, and extra false values stop at zero.
            _disableTimes += value ? 1 : -1;
            if (_disableTimes < 0)
            {
                _disableTimes = 0;
            }
            // Needs a live Scene instance, because the event mask is updated on every change.
            instance._AdjustEventSystem();
        }

    }

    /// <summary>
    /// 重置禁用触摸事件计数
    /// </summary>
    public static void ResetDisableTouch()
    {
        // Clears only the counter, and the event mask keeps its value until disableTouch is next
        // set.
        _disableTimes = 0;
    }

    /// <summary>
    /// 相机的视角操作的功能,旋转,视角拉近拉远
    /// </summary>
    /// <param name="val"></param>
    public static void EnableCameraOpreate(bool val)
    {
        CameraZoom.Enable (val);
    }

    private UICamera _eventSystem;
    private void _AdjustEventSystem()
    {
        if (_eventSystem == null)
        {
            // The UICamera component on the 2D UI camera is fetched once and cached.
            _eventSystem = uiCamera2D.GetComponent<UICamera>();
        }
        
        if (disableTouch)
        {
            _eventSystem.eventReceiverMask = _notLayer;
        }else
        {
            _eventSystem.eventReceiverMask = _defaltLayer;
        }
    }

    /// <summary>
    /// 相机的操作功能是否激活
    /// </summary>
    /// <param name="val"></param>
    public void SetJesture(bool val)
    {
        // Does the same as the static EnableCameraOpreate.
        CameraZoom.Enable(val);
    }

    public void CameraResetDefault()
    {
        CameraZoom.CameraResetDefault();
    }
        
    public void SetSkyBox(string skyBoxPath){
        // The previous skybox asset is recycled and detached first, and a null or empty new path
        // leaves the skybox with no material.
        if (!string.IsNullOrEmpty(_skyBoxPath)) {
            Resourcer.Recycle (_skyBoxPath);
            skybox.material = null;
            _skyBoxPath = string.Empty;
        }
        _skyBoxPath = skyBoxPath;
        if (!string.IsNullOrEmpty(_skyBoxPath))
        {
            skybox.material = Resourcer.GetMaterial(skyBoxPath);
        }
    }

    public void SetSkyBoxEnable(bool enable){
        skybox.enabled = enable;
    }
}
