// Stand-in for the Unity engine (UnityEngine): an orthographic Camera, renderers, materials, textures, meshes, GL and particles that draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                foreach (var c in allCameras)
                    if (c.go.tag == "MainCamera")
                        return c;
                return null;
            }
        }

        public static Camera[] allCameras
        {
            get
            {
                var list = new List<Camera>();
                foreach (var go in Host.scene)
                    if (go.activeInHierarchy)
                        foreach (var c in go.GetComponents<Camera>())
                            if (c.enabled)
                                list.Add(c);
                return list.ToArray();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x - rect.x * Screen.width) / (rect.width * Screen.width) * 2f - 1f;
            float y = (position.y - rect.y * Screen.height) / (rect.height * Screen.height) * 2f - 1f;
            // Camera rotation is ignored here; Unity maps through the camera's full transform.
            return transform.position + new Vector3(x * orthographicSize * aspect, y * orthographicSize, position.z);
        }

        internal Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            float x = (d.x / (orthographicSize * aspect) + 1f) / 2f;
            float y = (d.y / orthographicSize + 1f) / 2f;
            return new Vector3((rect.x + x * rect.width) * Screen.width, (rect.y + y * rect.height) * Screen.height, d.z);
        }
    }

    public class Renderer : Component
    {
        Material mat;

        public bool enabled { get; set; } = true;

        public Material material
        {
            // Unity gives a per-renderer copy of the shared material; here a new shaderless
            // material is made on first read.
            get { return mat ?? (mat = new Material(null)); }
            set { mat = value; }
        }

        /// <summary>
        /// A box of size lossyScale around the position, whatever mesh is attached; Unity measures
        /// the mesh itself.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Mesh : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here; Unity returns null for a shader it can't find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { objectName = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; } = 2000;

        public Texture mainTexture
        {
            get { return textures.TryGetValue("_MainTex", out var t) ? t : null; }
            set { textures["_MainTex"] = value; }
        }

        public bool SetPass(int pass) { return true; }

        public bool HasProperty(string name) { return name == "_MainTex" || name == "_Color" || textures.ContainsKey(name); }

        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public static class GL
    {
        public const int QUADS = 7;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }
}
