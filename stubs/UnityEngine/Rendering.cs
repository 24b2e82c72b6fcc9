// Engine stand-in: renderers, materials, shaders, textures, meshes, projectors, skyboxes and GL; they keep their values and draw nothing.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Renderers give each renderer its own material copy the first time material or materials is
    /// read. Material keeps only the properties set on it, and Shader.Find hands out one
    /// placeholder per name.
    /// </summary>
    public enum RenderTextureFormat
    {
        ARGB32 = 0
    }

    public enum SkinQuality
    {
        Bone4 = 4
    }

    public class Renderer : Component
    {
        Material[] _materials = new Material[0];
        MaterialPropertyBlock _block;

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials.Length == 0)
                    _materials = new Material[1];
                _materials[0] = value;
            }
        }

        // Reading gives this renderer's own copy of the shared material (made once, then shared in its place).
        public Material material
        {
            // There is no setter here, unlike Unity, where assigning material replaces the first
            // material.
            get { return _materials.Length > 0 ? Own(0) : null; }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++)
                    Own(i);
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        Material Own(int i)
        {
            Material m = _materials[i];
            if (m != null && m.owner != this)
            {
                m = new Material(m) { owner = this };
                m.name = _materials[i].name + " (Instance)";
                _materials[i] = m;
            }
            return m;
        }

        // Meshes have no geometry: an empty box at the position.
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest.values.Clear();
            if (_block != null)
                foreach (KeyValuePair<string, object> e in _block.values)
                    dest.values[e.Key] = e.Value;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block = new MaterialPropertyBlock();
            if (properties != null)
                foreach (KeyValuePair<string, object> e in properties.values)
                    _block.values[e.Key] = e.Value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones { get; set; } = new Transform[0];
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public SkinQuality quality { get; set; }
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
    }

    // Keeps the properties set on it; a property exists once it has been set.
    public partial class Material
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        internal Renderer owner;

        Material() { }

        // The shader is named after the source's `Shader "name"`. A source whose fixed `Color (r,g,b,a)` is not four
        // numbers does not compile: the material gets the error shader.
        public Material(string contents)
        {
            Match m = Regex.Match(contents ?? "", "Shader\\s*\"([^\"]*)\"");
            Match c = Regex.Match(contents ?? "", "Color\\s*\\(([^)]*)\\)");
            bool compiles = !c.Success || Regex.IsMatch(c.Groups[1].Value, "^\\s*-?[0-9.]+\\s*(,\\s*-?[0-9.]+\\s*){3}$");
            shader = Shader.Find(!compiles ? "Hidden/InternalErrorShader" : m.Success ? m.Groups[1].Value : "");
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, object> e in source._values)
                _values[e.Key] = e.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public bool SetPass(int pass) { GL.pass = this; return true; }
        /// <summary>
        /// Unlike Unity, which answers from the properties the shader declares, this is true only
        /// for names set on this material.
        /// </summary>
        public bool HasProperty(string propertyName) { return _values.ContainsKey(propertyName); }

        T Get<T>(string name) { return _values.TryGetValue(name, out object v) && v is T t ? t : default(T); }

        public Color GetColor(string propertyName) { return Get<Color>(propertyName); }
        public void SetColor(string propertyName, Color color) { _values[propertyName] = color; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName); }
        public void SetTexture(string propertyName, Texture texture) { _values[propertyName] = texture; }
        public Vector4 GetVector(string propertyName) { return Get<Vector4>(propertyName); }
        public void SetVector(string propertyName, Vector4 vector) { _values[propertyName] = vector; }
        public float GetFloat(string propertyName) { return Get<float>(propertyName); }
        public void SetFloat(string propertyName, float value) { _values[propertyName] = value; }
    }

    public partial class Shader
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        // A placeholder of that name (the same one for the same name).
        public static Shader Find(string name)
        {
            // Any name gives a shader here, unlike Unity, where a name with no matching shader
            // gives null.
            if (!found.TryGetValue(name, out Shader s))
                found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public partial class Texture
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            // Each call makes a new texture and ReleaseTemporary does nothing, unlike Unity, which
            // reuses released temporary textures.
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    // No geometry.
    public class Mesh : Object
    {
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
        public float nearClipPlane { get; set; } = 0.1f;
        public float farClipPlane { get; set; } = 100f;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float aspectRatio { get; set; } = 1f;
        public float orthographicSize { get; set; } = 10f;
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    // Keeps the colour and the material whose pass was set; each Begin..End (the code draws only quads) is kept in quads, which a caller clears.
    public static class GL
    {
        public const int QUADS = 7;
        internal static Material pass;
        static Color color;
        public static readonly List<KeyValuePair<Material, Color>> quads = new List<KeyValuePair<Material, Color>>();
        public static void Color(Color c) { color = c; }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { quads.Add(new KeyValuePair<Material, Color>(pass, color)); }
        public static void Vertex3(float x, float y, float z) { }
        public static void TexCoord2(float x, float y) { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing here, unlike Unity, which combines the static meshes under the root.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
