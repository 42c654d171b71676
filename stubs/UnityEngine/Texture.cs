// Stands in for Unity's textures and sprites: sizes and a pixel buffer that painters read and write.
namespace UnityEngine
{
    public enum TextureFormat { RGBA32 = 4 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum SpriteMeshType { FullRect, Tight }

    public class Texture : Object
    {
        protected int m_Width, m_Height;
        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color32[] m_Pixels;
        Color32 m_Fill;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = width;
            m_Height = height;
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
        public void Apply() { }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100, uint extrude = 0,
            SpriteMeshType meshType = SpriteMeshType.Tight, Vector4 border = default(Vector4))
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit;
            if (texture != null) s.name = texture.name;
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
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
