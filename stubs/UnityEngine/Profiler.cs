// Stand-in for the Unity engine's Profiler: the memory an object's data takes.
namespace UnityEngine
{
    public static class Profiler
    {
        /// <summary>Bytes of a texture's pixels (by its format) or a mesh's arrays; 0 for other objects.</summary>
        public static int GetRuntimeMemorySize(Object o)
        {
            var t = o as Texture2D;
            if (t != null)
            {
                int bpp;
                switch (t.format)
                {
                    case TextureFormat.Alpha8: bpp = 1; break;
                    case TextureFormat.ARGB4444: case TextureFormat.RGB565: bpp = 2; break;
                    case TextureFormat.RGB24: bpp = 3; break;
                    default: bpp = 4; break;
                }
                return t.width * t.height * bpp;
            }
            var m = o as Mesh;
            if (m != null) return m.vertices.Length * 12 + m.normals.Length * 12 + m.uv.Length * 8 + m.triangles.Length * 4;
            return 0;
        }
    }
}
