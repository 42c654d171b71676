using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace Stars
{
    /// <summary>
    /// Dresses the character under jamsime with pictures loaded from module5, puts a designed fan in
    /// her hand, and keeps a hidden copy of the finished look across scene loads. Head items zoom
    /// the container in on the head (its origin), the rest show her whole.
    /// </summary>
    public class DressupViewController : MonoBehaviour
    {
        public Transform jamsime;
        public Transform container;

        private BodyPart m_Part;
        private BodyPart m_SavePart;

        private const float HEAD_ZOOM = 2f;

        public void Init()
        {
            m_Part = jamsime.GetComponentInChildren<BodyPart>();

            if (GameManager.Instance.savedJasmine != null)
            {
                // The scene's own character gives way to a copy of the saved look; m_SavePart
                // points into the saved original so the sprites it still shows are kept.
                Destroy(jamsime.GetChild(0).gameObject);
                m_SavePart = GameManager.Instance.savedJasmine.GetComponentInChildren<BodyPart>(true);

                GameObject jasmine = Instantiate(GameManager.Instance.savedJasmine);
                m_Part = jasmine.GetComponentInChildren<BodyPart>(true);
                jasmine.transform.parent = jamsime;
                jasmine.transform.localScale = Vector3.one;
                jasmine.transform.localPosition = Vector3.zero;
                jasmine.SetActive(true);
            }

            // Starts off to the right and hidden; StartGame slides it in.
            Vector3 pos = jamsime.localPosition;
            pos.x = 8f;
            jamsime.localPosition = pos;
            jamsime.gameObject.SetActive(false);
        }

        public void ChangeHeadwear(string i)
        {
            Wear("headwear", i, m_Part.headwear, HEAD_ZOOM);
        }

        public void ChangeNecklace(string i)
        {
            Wear("necklace", i, m_Part.necklace, HEAD_ZOOM);
        }

        public void ChangeEarring(string i)
        {
            Wear("earring", i, m_Part.earring, HEAD_ZOOM);
        }

        public void ChangeCloth(string i)
        {
            Wear("cloth", i, m_Part.cloth, 1f);
        }

        public void ChangeDress(string i)
        {
            Wear("dress", i, m_Part.dress, 1f);
        }

        public void ChangeShoe(string i)
        {
            Wear("shoe", i, m_Part.shoe, 1f);
        }

        public void ChangeTippet(string i)
        {
            Wear("tippet", i, m_Part.tippet, 1f);
        }

        /// <summary>
        /// Pictures live at module5/BAR/BAR_i.png.
        /// </summary>
        void Wear(string bar, string i, SpriteRenderer sr, float zoom)
        {
            StartCoroutine(LoadTextureAndReplace("module5/" + bar + "/" + bar + "_" + i + ".png", sr));
            GamePageManager.gamePageInstance.PlayRandomSound();
            Zoom(zoom, 0.5f);
        }

        /// <summary>
        /// Puts diyFans[index] in her hand: the keel, sector and pendant pictures of FanDiy. A fan
        /// without a pendant leaves the pendant empty.
        /// </summary>
        public void ChangeFan(int index)
        {
            GameManager.DIYFan fan = GameManager.Instance.diyFans[index];

            StartCoroutine(LoadTextureAndReplace("module2/keel/keel" + fan.keelStyle + "_" + fan.keelColor + ".png", m_Part.keel));
            StartCoroutine(LoadTextureAndReplace("module2/sector/sector" + fan.sectorStyle + "_" + fan.sectorColor + ".png", m_Part.sector));
            if (string.IsNullOrEmpty(fan.pendant))
            {
                DestroySprite(m_Part.pendant);
                m_Part.pendant.sprite = null;
            }
            else
            {
                StartCoroutine(LoadTextureAndReplace("module2/pendant/pendant_" + fan.pendant + ".png", m_Part.pendant));
            }

            GamePageManager.gamePageInstance.PlayRandomSound();
            Zoom(1f, 0.5f);
        }

        /// <summary>
        /// Back from a close-up to the whole look, for the finish.
        /// </summary>
        public void ZoomIn()
        {
            Zoom(1f, 1f);
        }

        void Zoom(float scale, float duration)
        {
            container.DOKill();
            container.DOScale(scale, duration).SetEase(Ease.OutCubic);
        }

        /// <summary>
        /// The old sprite is freed unless packed or still shown by the saved copy.
        /// </summary>
        void DestroySprite(SpriteRenderer sr)
        {
            if (sr.sprite && !sr.sprite.packed && sr.sprite.texture && (m_SavePart == null || !m_SavePart.CheckSameSprite(sr.sprite)))
            {
                DestroyImmediate(sr.sprite.texture, false);
                DestroyImmediate(sr.sprite, false);
            }
        }

        IEnumerator LoadTextureAndReplace(string url, SpriteRenderer sr)
        {
            var www = new WWW(FileUtil.streamingAssetPath + url);

            yield return www;

            if (www.isDone)
            {
                if (www.error == null || www.error.Length == 0)
                {
                    DestroySprite(sr);

                    Texture2D tex = www.textureNonReadable;
                    tex.wrapMode = TextureWrapMode.Clamp;
                    tex.name = url;
                    sr.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100, 0, SpriteMeshType.FullRect);
                }
                else
                {
                    print(www.error);
                }
            }

            www.Dispose();
        }

        public void Save()
        {
            if (GameManager.Instance.savedJasmine != null)
            {
                Destroy(GameManager.Instance.savedJasmine);
            }

            // Back to the idle pose before the copy is made.
            m_Part.GetComponentInChildren<Animator>().SetTrigger("jasmine_breath");

            StartCoroutine(_DelaySave());
        }

        IEnumerator _DelaySave()
        {
            yield return new WaitForSeconds(0.5f);

            // The copy is hidden, moved off-screen and kept for the next scenes.
            GameManager.Instance.savedJasmine = Instantiate(m_Part.gameObject);
            GameManager.Instance.savedJasmine.name = "jasmine";
            m_SavePart = GameManager.Instance.savedJasmine.GetComponentInChildren<BodyPart>(true);
            GameManager.Instance.savedJasmine.SetActive(false);
            GameManager.Instance.savedJasmine.transform.localPosition = new Vector3(3000, 0, 0);

            DontDestroyOnLoad(GameManager.Instance.savedJasmine);
        }
    }
}
