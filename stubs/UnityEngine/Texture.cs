// Stands in for Unity's textures and sprites: sizes and a pixel buffer that painters read and write.
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, ETC_RGB4 = 34 }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum SpriteMeshType { FullRect, Tight }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
        public int anisoLevel = 1;
    }

    public class Texture2D : Texture
    {
        Color32[] m_Pixels;
        Color32 m_Fill;
        public TextureFormat format = TextureFormat.RGBA32;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
            this.format = format;
        }

        // A loaded image: the size comes from the PNG header; pixels are not decoded and read as opaque white.
        internal static Texture2D FromImage(byte[] data, string name)
        {
            Texture2D t = new Texture2D(8, 8);
            t.LoadImage(data);
            t.name = name;
            return t;
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P') return false;
            m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            m_Pixels = null;
            m_Fill = new Color32(255, 255, 255, 255);
            return true;
        }

        Color32[] Pixels
        {
            get
            {
                if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height)
                {
                    m_Pixels = new Color32[m_Width * m_Height];
                    if (m_Fill.a != 0) for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = m_Fill;
                }
                return m_Pixels;
            }
        }

        int Wrap(int v, int n)
        {
            if (wrapMode == TextureWrapMode.Repeat) return ((v % n) + n) % n;
            return v < 0 ? 0 : v >= n ? n - 1 : v;
        }

        public Color GetPixel(int x, int y) { return Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)]; }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) Pixels[y * m_Width + x] = color;
        }
        public Color GetPixelBilinear(float u, float v)
        {
            return GetPixel(Mathf.FloorToInt(u * m_Width), Mathf.FloorToInt(v * m_Height));
        }

        public Color[] GetPixels() { return GetPixels(0, 0, m_Width, m_Height); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, m_Width, m_Height, colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }
        public void SetPixels32(Color32[] colors) { Array.Copy(colors, Pixels, Math.Min(colors.Length, Pixels.Length)); }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = null; return true; }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit;
        Vector4 m_Border;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100, uint extrude = 0,
            SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default(Vector4))
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit;
            s.m_Border = border;
            if (texture != null) s.name = texture.name;
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Rect textureRect { get { return m_Rect; } }
        public Vector2 pivot { get { return m_Pivot; } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
        public Vector4 border { get { return m_Border; } }
        public bool packed { get { return false; } }

        // Local bounds in units: the rect around the pivot.
        public Bounds bounds
        {
            get
            {
                Vector2 size = m_Rect.size / m_PixelsPerUnit;
                Vector2 c = (m_Rect.size * 0.5f - m_Pivot) / m_PixelsPerUnit;
                return new Bounds(c, size);
            }
        }
    }
}
