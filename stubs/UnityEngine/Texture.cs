// Stands in for Unity's textures and sprites: sizes and a pixel buffer that painters read and write;
// a loaded PNG's pixels are decoded for real.
using System;
using StbImageSharp;

namespace UnityEngine
{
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

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color32[width * height];
        }

        // A loaded image: its pixels decoded from the PNG.
        internal static Texture2D FromImage(byte[] data, string name)
        {
            Texture2D t = new Texture2D(8, 8);
            t.LoadImage(data);
            t.name = name;
            return t;
        }

        // Decodes the PNG with StbImageSharp; its rows run top-down, Unity's y = 0 is the bottom row.
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            m_Width = image.Width;
            m_Height = image.Height;
            m_Pixels = new Color32[m_Width * m_Height];
            for (int y = 0; y < m_Height; y++)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    int i = ((m_Height - 1 - y) * m_Width + x) * 4;
                    m_Pixels[y * m_Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            }
            return true;
        }

        int Wrap(int v, int n)
        {
            if (wrapMode == TextureWrapMode.Repeat) return ((v % n) + n) % n;
            return v < 0 ? 0 : v >= n ? n - 1 : v;
        }

        public Color GetPixel(int x, int y) { return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)]; }
        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color;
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
        /// <summary>
        /// Does nothing here, since SetPixel writes straight into the array GetPixel reads. Unity's
        /// Apply is needed to upload changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit;

        /// <summary>
        /// extrude, meshType and border are ignored here, while Unity uses them to build the
        /// sprite's mesh and set its nine-slice border.
        /// </summary>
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
        /// <summary>
        /// Always false here, whereas Unity reports true for a sprite packed into an atlas.
        /// </summary>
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
