// Engine stand-in: Camera settings and projection (from the camera's transform and Screen), and frustum planes (GeometryUtility).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's CameraClearFlags also has Depth = 3, which this enum lacks.
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Color = 2,
        Nothing = 4
    }

    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        Forward = 1
    }

    // Draws nothing: Render and RenderWithShader do nothing.
    public partial class Camera
    {
        float? _aspect;

        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0f);
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

        // Width over height of the pixel rect unless set.
        public float aspect
        {
            get { Rect r = pixelRect; return _aspect ?? (r.height > 0 ? r.width / r.height : 1f); }
            set { _aspect = value; }
        }

        // rect scaled to the target texture, or to the screen.
        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                Rect r = rect;
                return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
            }
        }

        public void Render() { }

        public void RenderWithShader(Shader shader, string replacementTag) { }

        // Takes the other camera's settings, its transform's position and rotation, and its layer.
        public void CopyFrom(Camera other)
        {
            cullingMask = other.cullingMask;
            eventMask = other.eventMask;
            rect = other.rect;
            targetTexture = other.targetTexture;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            fieldOfView = other.fieldOfView;
            depth = other.depth;
            depthTextureMode = other.depthTextureMode;
            renderingPath = other.renderingPath;
            _aspect = other._aspect;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
            gameObject.layer = other.gameObject.layer;
        }

        // Half height and half width of the view at distance 1 (perspective) or of the box (orthographic).
        void HalfExtents(out float h, out float w)
        {
            h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            w = h * aspect;
        }

        // The camera looks along its transform's +z; scale is ignored.
        Vector3 ToView(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        Vector3 FromView(Vector3 view)
        {
            return transform.position + transform.rotation * view;
        }

        // x, y in 0..1 across the camera's rect; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = ToView(position);
            HalfExtents(out float h, out float w);
            float d = orthographic ? 1f : v.z;
            return new Vector3((v.x / (d * w) + 1) * 0.5f, (v.y / (d * h) + 1) * 0.5f, v.z);
        }

        /// <summary>
        /// Private here, whereas in Unity ViewportToWorldPoint is public.
        /// </summary>
        Vector3 ViewportToWorldPoint(Vector3 position)
        {
            HalfExtents(out float h, out float w);
            float d = orthographic ? 1f : position.z;
            return FromView(new Vector3((position.x * 2 - 1) * d * w, (position.y * 2 - 1) * d * h, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 vp = WorldToViewportPoint(position);
            Rect r = pixelRect;
            return new Vector3(r.x + vp.x * r.width, r.y + vp.y * r.height, vp.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return ViewportToWorldPoint(new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z));
        }

        // Left, right, bottom, top, near, far; normals point into the frustum.
        internal Plane[] FrustumPlanes()
        {
            HalfExtents(out float h, out float w);
            Vector3[] n, p;
            if (orthographic)
            {
                n = new[] { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, -1, 0) };
                p = new[] { new Vector3(-w, 0, 0), new Vector3(w, 0, 0), new Vector3(0, -h, 0), new Vector3(0, h, 0) };
            }
            else
            {
                n = new[] { new Vector3(1, 0, w), new Vector3(-1, 0, w), new Vector3(0, 1, h), new Vector3(0, -1, h) };
                p = new[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
            }
            Quaternion rot = transform.rotation;
            Plane[] planes = new Plane[6];
            for (int i = 0; i < 4; i++)
                planes[i] = new Plane(rot * n[i], FromView(p[i]));
            planes[4] = new Plane(rot * Vector3.forward, FromView(new Vector3(0, 0, nearClipPlane)));
            planes[5] = new Plane(rot * Vector3.back, FromView(new Vector3(0, 0, farClipPlane)));
            return planes;
        }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            return camera.FrustumPlanes();
        }

        // False when the box lies wholly on the outer side of any plane.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 c = bounds.center, e = bounds.extents;
            foreach (Plane pl in planes)
            {
                Vector3 n = pl.normal;
                float r = e.x * Math.Abs(n.x) + e.y * Math.Abs(n.y) + e.z * Math.Abs(n.z);
                if (pl.GetDistanceToPoint(c) + r < 0)
                    return false;
            }
            return true;
        }
    }
}
