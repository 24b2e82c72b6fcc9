/*
 * Renders a shadow texture each frame with a disabled camera shaped like the Projector on the same
 * object, and feeds that texture to the projector's material as _ShadowTex. The object follows
 * trfTarget at a fixed offset, so the shadow moves with the target. Awake needs a Projector
 * component on the object, and Start sizes the temporary render texture from the width and height
 * that Awake filled in.
 */
using UnityEngine;

public class SimpleShadowProjector : MonoBehaviour
{
    public Transform trfTarget;
    /// <summary>
    /// Left at 0, these take the screen size in Awake: the screen may not be read while the
    /// component is created.
    /// </summary>
    public int projectorWidth;
    public int projectorHeight;
    /// <summary>
    /// Euler angles in degrees, applied only by UpdateAngle, which Start calls once.
    /// </summary>
    public Vector3 projectorAngle = new Vector3(145, 45, 0);
    /// <summary>
    /// Applied in the object's local space after rotation, so the offset lies along the projector's
    /// view.
    /// </summary>
    public Vector3 offsetPos = Vector3.back * 10;
    private Transform _trf;
    private Camera _pjCamera;
    private RenderTexture _shadowRT;
    private Projector _projector;
    private Material _pjMaterial;
    /// <summary>
    /// Clear colour of the shadow texture: white with zero alpha.
    /// </summary>
    private Color _color = new Color(1f, 1f, 1f, 0f);

    void Awake()
    {
        _trf = transform;
        if (projectorWidth == 0) projectorWidth = Screen.width;
        if (projectorHeight == 0) projectorHeight = Screen.height;
        _projector = gameObject.GetComponent<Projector>();
        _pjMaterial = _projector.material;
        _pjCamera = gameObject.AddComponent<Camera>();
        // Disabled so that it renders only when Update calls Render.
        _pjCamera.enabled = false;
    }

    void Start()
    {
        // A temporary texture, released in OnDestroy.
        _shadowRT = RenderTexture.GetTemporary(projectorWidth, projectorHeight, 0, RenderTextureFormat.ARGB32);
        _shadowRT.hideFlags = HideFlags.DontSaveInEditor;
        _pjCamera.targetTexture = _shadowRT;
        _pjCamera.clearFlags = CameraClearFlags.SolidColor;
        _pjCamera.backgroundColor = _color;
        // Copying the projector's clip planes, projection and aspect makes the camera see the same
        // volume the projector covers.
        _pjCamera.farClipPlane = _projector.farClipPlane;
        _pjCamera.nearClipPlane = _projector.nearClipPlane;
        _pjCamera.orthographic = _projector.orthographic;
        _pjCamera.fieldOfView = _projector.fieldOfView;
        _pjCamera.aspect = _projector.aspectRatio;
        _pjCamera.orthographicSize = _projector.orthographicSize;
        _pjCamera.depthTextureMode = DepthTextureMode.None;
        _pjCamera.renderingPath = RenderingPath.Forward;
        UpdateAngle();
        UpdatePos();
    }

    void OnDestroy()
    {
        if (_shadowRT != null)
        {
            RenderTexture.ReleaseTemporary(_shadowRT);
            _shadowRT = null;
        }
    }

    void Update()
    {
        UpdatePos();
        // Set on every frame, and Render then redraws into the same texture.
        _pjMaterial.SetTexture("_ShadowTex", _shadowRT);
        _pjCamera.Render();
    }

    /// <summary>
    /// Only objects in the mask's layers appear in the shadow texture.
    /// </summary>
    public void SetCullingMask(int mask)
    {
        _pjCamera.cullingMask = mask;
    }

    public void UpdatePos()
    {
        if (trfTarget == null)
            return;
        _trf.position = trfTarget.position;
        // Translate works in local space by default, so offsetPos is rotated by the current
        // rotation. The default back offset of 10 places the object 10 units behind the target,
        // looking towards it.
        _trf.Translate(offsetPos);
    }

    public void UpdateAngle()
    {
        _trf.rotation = Quaternion.Euler(projectorAngle);
    }
}
