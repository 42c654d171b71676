/*
 * Lets the player restyle a fan's sector, keel and pendant. Each change loads a replacement image
 * from streaming assets in a coroutine, while a particle effect and a random sound play at once.
 * The chosen style, colour and pendant strings are stored as each change starts. Save packs them
 * into a GameManager.DIYFan placed at the front of a history kept to eight entries.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class FanDecoraViewController : MonoBehaviour {

    public Transform fan;
    public SpriteRenderer sector;
    public SpriteRenderer pendant;
    public SpriteRenderer keel;
    /// <summary>
    /// Null until a pendant is chosen, and saved as null if none is. Sector values of "0" mean
    /// nothing chosen; Save turns them into "1".
    /// </summary>
    string m_Pendant;
    string m_SectorStyle = "0";
    string m_SectorColor = "0";

    string m_KeelStyle = "1";
    string m_KeelColor = "1";

    public string sectorColor { get { return m_SectorColor; } }
    public string keelColor { get { return m_KeelColor; } }

    void Start () {
		
	}
    /// <summary>
    /// The keel starts on a cached sprite, which the first keel load replaces without destroying.
    /// </summary>
    public void Init() {
        keel.sprite = BasePageManager.cacheSprite["module2/keel/keel0_0.png"];
    }

    /// <summary>
    /// The caller supplies the relative url along with the style and colour it stands for. Each of
    /// the three renderers needs a ParticleSystem in itself or a child, since the lookup's result
    /// is used without a check.
    /// </summary>
    public void ChangeKeel(string style,string color,string url)
    {
        m_KeelStyle = style;
        m_KeelColor = color;
        StartCoroutine(LoadTextureAndReplace(url,keel));

        keel.GetComponentInChildren<ParticleSystem>().Play();

        FanDiyManager.Instance.PlayRandomSound();
    }

    public void ChangeSector(string style, string color, string url)
    {
        m_SectorStyle = style;
        m_SectorColor = color;
        StartCoroutine(LoadTextureAndReplace(url, sector));
        sector.GetComponentInChildren<ParticleSystem>().Play();

        FanDiyManager.Instance.PlayRandomSound();
    }

    public void ChangePendant(string i)
    {
        m_Pendant = i;
        string url = "module2/pendant/pendant_" + i + ".png";
        StartCoroutine(LoadTextureAndReplace(url, pendant));
        pendant.GetComponentInChildren<ParticleSystem>().Play();

        FanDiyManager.Instance.PlayRandomSound();
    }

    IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr, System.Action<bool> callBack = null)
    {
        WWW www = new WWW(FileUtil.streamingAssetPath + url);

        yield return www;
        if (www.isDone) {
            // Packed sprites are skipped, because their texture is a shared atlas rather than one
            // made by this loader, and so is the page's cached sprite. After a failed load the old
            // sprite stays.
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && !BasePageManager.cacheSprite.ContainsValue(sr.sprite) && (www.error == null || www.error.Length == 0)) {
                UnityEngine.Object.DestroyImmediate(sr.sprite.texture, false);
                UnityEngine.Object.DestroyImmediate(sr.sprite, false);
            }//释放掉原来的 图片 占用的 内存
            if (www.error == null || www.error.Length == 0) {
                Texture2D tex = www.textureNonReadable;
                tex.wrapMode = TextureWrapMode.Clamp;
                sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100f);
                // The texture is named after its relative path.
                tex.name = url;
                if (callBack != null) {
                    callBack.Invoke(true);
                }
            } else{
                print(www.error);
                if (callBack != null) {
                    callBack.Invoke(false);
                }
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// The "0" to "1" swap writes back to the fields, so later saves from this component keep "1".
    /// </summary>
    public void Save()
    {
        GameManager.DIYFan diyFan = new GameManager.DIYFan();
        if (m_SectorStyle == "0") {
            m_SectorStyle = "1";
        }
        if (m_SectorColor == "0") {
            m_SectorColor = "1";
        }
        diyFan.sectorStyle = m_SectorStyle;
        diyFan.sectorColor = m_SectorColor;
        diyFan.keelStyle = m_KeelStyle;
        diyFan.keelColor = m_KeelColor;
        diyFan.pendant = m_Pendant;
        // Newest first. With eight fans stored, the insert makes nine and the oldest, now last, is
        // dropped, keeping the count at eight.
        GameManager.Instance.diyFans.Insert(0, diyFan);
        if (GameManager.Instance.diyFans.Count > 8) {
            GameManager.Instance.diyFans.RemoveAt(GameManager.Instance.diyFans.Count - 1);
        }

    }
}
