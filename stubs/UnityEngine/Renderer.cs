// Stand-in for the Unity engine's Renderer, MeshRenderer, MeshFilter and Mesh: nothing is drawn,
// but the state is kept. Art is a blank placeholder here, so a renderer starts with one blank
// material and a mesh filter with an empty mesh, where the asset would have given them theirs.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] shared = { new Material((Shader)null) { name = "Default-Material" } };
        private bool instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { SetFirst(value); instanced = false; }
        }

        /// <summary>This renderer's own copy of its materials, made on first use, as in the engine.</summary>
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { SetFirst(value); instanced = true; }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])shared.Clone(); }
            set { shared = value == null ? new Material[0] : (Material[])value.Clone(); instanced = true; }
        }

        private void SetFirst(Material m)
        {
            if (shared.Length == 0) shared = new Material[1];
            shared[0] = m;
        }

        private void Instance()
        {
            if (instanced) return;
            for (int i = 0; i < shared.Length; i++)
                if (shared[i] != null)
                    shared[i] = new Material(shared[i]) { name = shared[i].name + " (Instance)" };
            instanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh = new Mesh();
        private bool instanced;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; instanced = false; }
        }

        /// <summary>This filter's own copy of its mesh (a new one when it has none).</summary>
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) m_Mesh = new Mesh();
                else if (!instanced) m_Mesh = m_Mesh.Copy();
                instanced = true;
                return m_Mesh;
            }
            set { m_Mesh = value; instanced = true; }
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            triangles = new int[0];
        }

        internal Mesh Copy()
        {
            return new Mesh
            {
                name = name + " Instance",
                vertices = (Vector3[])vertices.Clone(),
                normals = (Vector3[])normals.Clone(),
                uv = (Vector2[])uv.Clone(),
                triangles = (int[])triangles.Clone(),
            };
        }
    }
}
