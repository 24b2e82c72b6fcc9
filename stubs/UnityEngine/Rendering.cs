// Engine stand-in: renderer materials, material values, the camera's projection and the mesh components; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Renderer
    {
        Material _material;

        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }
    }

    public partial class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetVector(string name, Vector4 vector) { values[name] = vector; }
        public Vector4 GetVector(string name) { return values.TryGetValue(name, out object v) ? (Vector4)v : Vector4.zero; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0f; }
    }

    public partial class Camera
    {
        float? _aspect;

        public int cullingMask { get; set; } = -1;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;

        // Width over height; the screen's unless set.
        public float aspect
        {
            get { return _aspect ?? (float)Screen.width / Screen.height; }
            set { _aspect = value; }
        }

        // (0, 0) is the bottom left of the view, (1, 1) the top right; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float halfHeight = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(0.5f + p.x / (2f * halfHeight * aspect), 0.5f + p.y / (2f * halfHeight), p.z);
        }
    }

    public partial class MeshFilter : Component { }

    public partial class MeshRenderer : Renderer { }
}
