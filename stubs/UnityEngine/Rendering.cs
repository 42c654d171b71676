// Stands in for Unity's renderers, meshes, materials and shaders: data holders, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            Shader s;
            // Any name gives a shader here, made and cached on first call; Unity returns null for
            // a name it does not know.
            if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture t; return m_Textures.TryGetValue(name, out t) ? t : null; }
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) { Color c; return m_Colors.TryGetValue(name, out c) ? c : Color.white; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[1];
        bool m_Instanced;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        // Like Unity: the first use of material(s) gives this renderer its own copies.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    // Copies keep the source's name here; Unity appends " (Instance)" to each
                    // instanced material's name.
                    for (int i = 0; i < m_Materials.Length; i++) if (m_Materials[i] != null) m_Materials[i] = new Material(m_Materials[i]);
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
        }

        public Material material
        {
            get { return m_Materials.Length > 0 ? materials[0] : null; }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        static Material s_Default;

        public SpriteRenderer()
        {
            if (s_Default == null) s_Default = new Material(Shader.Find("Sprites/Default")) { name = "Sprites-Default" };
            sharedMaterial = s_Default;
        }

        // The sprite's bounds placed by the transform's position and lossy scale.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Bounds b = sprite.bounds;
                Vector3 s = transform.lossyScale;
                Vector3 c = b.center, z = b.size;
                return new Bounds(transform.position + new Vector3(c.x * s.x, c.y * s.y, 0), new Vector3(Mathf.Abs(z.x * s.x), Mathf.Abs(z.y * s.y), 0));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh
        {
            // Returns sharedMesh itself, so edits reach every filter sharing it; Unity gives the
            // filter its own copy on first access.
            get { if (sharedMesh == null) sharedMesh = new Mesh(); return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
