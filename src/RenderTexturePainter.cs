using UnityEngine;

/// <summary>
/// Paints into a canvas texture the size of sourceTexture: a stroke reveals the source's pixels
/// (or clears them, when isErase) in a round brush. The canvas is shown by the SpriteRenderer, or
/// else the Renderer's material, on this object, at 100 pixels a unit with the pivot in the centre.
/// </summary>
public class RenderTexturePainter : MonoBehaviour
{
    public Texture2D sourceTexture;
    public bool isErase;
    /// <summary>
    /// While set, the canvas starts with the whole source shown (Init).
    /// </summary>
    public bool isShowSource;

    // Brush radius in canvas pixels.
    const float BRUSH_SIZE = 25f;

    /// <summary>
    /// Serialized so that a copy of the object (Instantiate) keeps the painting.
    /// </summary>
    [SerializeField]
    private Texture2D m_Canvas;
    private Vector2 m_LastPixel;
    private bool m_HasLast;

    public bool isInited
    {
        get { return m_Canvas != null; }
    }

    /// <summary>
    /// A copy goes on painting on a canvas of its own, so the painting it was copied from stays.
    /// </summary>
    void Awake()
    {
        if (m_Canvas)
        {
            Texture2D canvas = new Texture2D(m_Canvas.width, m_Canvas.height);
            canvas.SetPixels(m_Canvas.GetPixels());
            canvas.Apply();
            ShowCanvas(canvas);
        }
    }

    public void Init()
    {
        if (!sourceTexture)
        {
            return;
        }
        ShowCanvas(new Texture2D(sourceTexture.width, sourceTexture.height));
        if (isShowSource)
        {
            ShowScribbleComplete();
        }
        else
        {
            ClearCanvas();
        }
    }

    void ShowCanvas(Texture2D canvas)
    {
        m_Canvas = canvas;
        m_Canvas.wrapMode = TextureWrapMode.Clamp;
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr)
        {
            sr.sprite = Sprite.Create(m_Canvas, new Rect(0, 0, m_Canvas.width, m_Canvas.height), Vector2.one * 0.5f, 100f);
        }
        else
        {
            Renderer rd = GetComponent<Renderer>();
            if (rd)
            {
                rd.material.mainTexture = m_Canvas;
            }
        }
    }

    /// <summary>
    /// Strokes are joined from the previous point of the same stroke, so a fast drag leaves no gaps.
    /// </summary>
    public void Drawing(Vector3 screenPos)
    {
        if (!isInited)
        {
            Init();
            if (!isInited)
            {
                return;
            }
        }
        Vector3 local = transform.InverseTransformPoint(Camera.main.ScreenToWorldPoint(screenPos));
        Vector2 pixel = new Vector2(local.x * 100f + m_Canvas.width * 0.5f, local.y * 100f + m_Canvas.height * 0.5f);
        Vector2 from = m_HasLast ? m_LastPixel : pixel;
        int count = Mathf.CeilToInt(Vector2.Distance(from, pixel) / (BRUSH_SIZE * 0.5f));
        for (int i = 0; i <= count; i++)
        {
            Stamp(count == 0 ? pixel : Vector2.Lerp(from, pixel, i / (float)count));
        }
        m_Canvas.Apply();
        m_LastPixel = pixel;
        m_HasLast = true;
    }

    void Stamp(Vector2 center)
    {
        int r = Mathf.CeilToInt(BRUSH_SIZE);
        int x0 = Mathf.Max(0, (int)center.x - r), x1 = Mathf.Min(m_Canvas.width - 1, (int)center.x + r);
        int y0 = Mathf.Max(0, (int)center.y - r), y1 = Mathf.Min(m_Canvas.height - 1, (int)center.y + r);
        for (int x = x0; x <= x1; x++)
        {
            for (int y = y0; y <= y1; y++)
            {
                float dx = x - center.x, dy = y - center.y;
                if (dx * dx + dy * dy <= BRUSH_SIZE * BRUSH_SIZE)
                {
                    m_Canvas.SetPixel(x, y, isErase || !sourceTexture ? Color.clear : SourcePixel(x, y));
                }
            }
        }
    }

    /// <summary>
    /// The source may have been swapped for one of another size; it is read stretched to the canvas.
    /// </summary>
    Color SourcePixel(int x, int y)
    {
        return sourceTexture.GetPixel(x * sourceTexture.width / m_Canvas.width, y * sourceTexture.height / m_Canvas.height);
    }

    public void EndDraw()
    {
        m_HasLast = false;
    }

    public void ClearCanvas()
    {
        Fill(false);
    }

    public void ShowScribbleComplete()
    {
        Fill(sourceTexture);
    }

    void Fill(bool fromSource)
    {
        if (!isInited)
        {
            Init();
            if (!isInited)
            {
                return;
            }
        }
        for (int x = 0; x < m_Canvas.width; x++)
        {
            for (int y = 0; y < m_Canvas.height; y++)
            {
                m_Canvas.SetPixel(x, y, fromSource ? SourcePixel(x, y) : Color.clear);
            }
        }
        m_Canvas.Apply();
    }
}
