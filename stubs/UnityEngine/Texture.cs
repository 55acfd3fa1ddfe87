// Stand-in for the Unity engine's Texture and Texture2D: nothing is drawn, but a texture keeps its
// size, settings and pixels.
using System;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        RGB565 = 7,
    }

    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        private readonly Color[] pixels;
        private readonly int w, h;

        /// <summary>A w x h ARGB32 texture.</summary>
        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            w = width;
            h = height;
            this.format = format;
            pixels = new Color[width * height];
        }

        public override int width { get { return w; } }
        public override int height { get { return h; } }
        public TextureFormat format { get; private set; }

        public void SetPixel(int x, int y, Color color)
        {
            // Outside the texture, coordinates wrap or clamp as its wrap mode says.
            pixels[Wrap(y, h) * w + Wrap(x, w)] = color;
        }

        private int Wrap(int i, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp) return Math.Max(0, Math.Min(size - 1, i));
            i %= size;
            return i < 0 ? i + size : i;
        }

        /// <summary>Sets all pixels, row by row from the bottom left.</summary>
        public void SetPixels(Color[] colors)
        {
            if (colors.Length < pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data in texture");
            Array.Copy(colors, pixels, pixels.Length);
        }

        /// <summary>Sets a block of pixels from its bottom left corner (x, y), row by row.</summary>
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
                throw new ArgumentException("Texture2D.SetPixels: rectangle is out of the texture's bounds");
            if (colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data in texture");
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(colors, row * blockWidth, pixels, (y + row) * w + x, blockWidth);
        }

        /// <summary>Uploads the pixels to the graphics card: there is none.</summary>
        public void Apply() { }
    }
}
