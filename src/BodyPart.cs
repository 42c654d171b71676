using UnityEngine;

/// <summary>
/// Sits on the character's root: the paint canvases and clothing renderers that the makeup, face
/// paint and dress-up views change, so a saved copy of the character carries them along.
/// </summary>
public class BodyPart : MonoBehaviour
{
    [Header("Makeup")]
    public RenderTexturePainter brow;
    public RenderTexturePainter blusher;
    public RenderTexturePainter eyeline;
    public RenderTexturePainter eyelash;
    public RenderTexturePainter eyeshadow_c;
    public RenderTexturePainter eyeShadow;
    public RenderTexturePainter lipstick_u;
    public RenderTexturePainter lipstick_d;

    [Header("Facepaint")]
    public RenderTexturePainter facepaint1;
    public RenderTexturePainter facepaint2;
    public SpriteRenderer facepaint3;

    [Header("Dress")]
    public SpriteRenderer hair;
    // The scene's own hair pieces, hidden while a chosen hair is worn.
    public Transform[] otherHairs;
    public SpriteRenderer headwear;
    public SpriteRenderer earring;
    public SpriteRenderer necklace;
    public SpriteRenderer cloth;
    public SpriteRenderer dress;
    public SpriteRenderer shoe;
    public SpriteRenderer tippet;

    [Header("Fan")]
    public SpriteRenderer keel;
    public SpriteRenderer sector;
    public SpriteRenderer pendant;

    /// <summary>
    /// True when any renderer of this character, hidden ones included, shows the sprite.
    /// </summary>
    public bool CheckSameSprite(Sprite sprite)
    {
        foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>(true))
        {
            if (sr.sprite && sr.sprite == sprite)
            {
                return true;
            }
        }
        return false;
    }
}
