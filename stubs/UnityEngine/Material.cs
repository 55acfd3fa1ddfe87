// Stand-in for the Unity engine's Material and Shader: nothing is drawn, but a material keeps its
// shader and its named colours, floats, textures and texture offsets/scales.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        /// <summary>Any shader by name: they all draw nothing alike.</summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        /// <summary>The queue the engine's shaders default to: Geometry.</summary>
        internal int renderQueue = 2000;
    }

    public sealed class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        private int m_RenderQueue = -1;

        public Shader shader { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader ?? Shader.Find("Diffuse");
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_RenderQueue = source.m_RenderQueue;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        /// <summary>A material with a shader given as ShaderLab source; the shader takes the name the source gives it.</summary>
        public Material(string contents)
        {
            Match m = Regex.Match(contents ?? "", "Shader\\s*\"([^\"]*)\"");
            shader = Shader.Find(m.Success ? m.Groups[1].Value : "");
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        /// <summary>The shader's queue unless set (-1 puts it back to the shader's).</summary>
        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : shader != null ? shader.renderQueue : 2000; }
            set { m_RenderQueue = value; }
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) { Texture t; return textures.TryGetValue(propertyName, out t) ? t : null; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureScale(string propertyName) { Vector2 v; return scales.TryGetValue(propertyName, out v) ? v : Vector2.one; }

        /// <summary>Readies a pass of its shader for drawing: there is one pass, and nothing draws.</summary>
        public bool SetPass(int pass) { return pass == 0; }
    }
}
