/*
 * Drives a makeup screen's sliding UI: a first icon bar, a second bar that holds one icon panel at
 * a time, a finish button, and six drag tools that slide in when an icon is picked. Picking an
 * icon builds a file path under the streaming assets folder, loads it with WWW in a coroutine, and
 * swaps the texture into a tool slot, destroying the one it replaces. m_CurrTool tracks the tool
 * shown last, so HideTool, called when the second bar closes, slides that tool out. Finishing
 * raises the unlocked map level to at least 4, saves through MakeupManager and spawns a loader for
 * the map scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class MakeupUIController : MonoBehaviour {

    /// <summary>
    /// Slides between anchored x -60 (shown) and 60 (hidden); its Button.enabled is turned off
    /// while it moves so it can't be tapped mid-slide.
    /// </summary>
    public Button buttonFinish;
    public RectTransform firstIconBar;
    /// <summary>
    /// Holds the level buttons that UnlockLevels unlocks.
    /// </summary>
    public RectTransform firstContent;
    public RectTransform secondIconBar;
    /// <summary>
    /// Parent of the icon panel currently shown in the second bar; ShowSecondIconBar sizes it to
    /// that panel's height.
    /// </summary>
    public RectTransform secondContent;
    /// <summary>
    /// Icon panels start hidden; ShowSecondIconBar moves one into secondContent and ClearSecondbar
    /// moves it back under this transform.
    /// </summary>
    public RectTransform eyeBrowIcons;
    public RectTransform eyeShadowIcons;
    public RectTransform eyelinerIcons;
    public RectTransform eyelashIcons;
    public RectTransform bluserIcons;
    public RectTransform mouthIcons;

    public RectTransform headwearIcons;
    public RectTransform hairIcons;
    public RectTransform earringIcons;
    public RectTransform necklaceIcons;


    /// <summary>
    /// Tools start inactive; each Show*Tool method activates one and slides it in.
    /// </summary>
    public MakeupTool browTool;
    public MakeupTool blusherTool;
    public MakeupTool eyelineTool;
    public MakeupTool eyeshadowTool;
    public MakeupTool eyelashTool;
    public MakeupTool lipstickTool;

    /// <summary>
    /// Transform of the tool shown last, or null once HideTool's slide-out has finished for it.
    /// </summary>
    private RectTransform m_CurrTool;

    /// <summary>
    /// Hides every tool and panel so only what the player picks later appears.
    /// </summary>
    private void Awake() {
        browTool.gameObject.SetActive(false);
        blusherTool.gameObject.SetActive(false);
        eyelineTool.gameObject.SetActive(false);
        eyeshadowTool.gameObject.SetActive(false);
        eyelashTool.gameObject.SetActive(false);
        lipstickTool.gameObject.SetActive(false);

        eyeBrowIcons.gameObject.SetActive(false);
        eyeShadowIcons.gameObject.SetActive(false);
        eyelinerIcons.gameObject.SetActive(false);
        eyelashIcons.gameObject.SetActive(false);
        bluserIcons.gameObject.SetActive(false);
        mouthIcons.gameObject.SetActive(false);

        headwearIcons.gameObject.SetActive(false);
        hairIcons.gameObject.SetActive(false);
        earringIcons.gameObject.SetActive(false);
        necklaceIcons.gameObject.SetActive(false);
    }

    

    /// <summary>
    /// Button stays disabled until the slide to x = -60 ends; DOKill first stops a hide still in
    /// progress from fighting this tween.
    /// </summary>
    public void ShowFinishBtn() {
        buttonFinish.enabled = false;
        buttonFinish.transform.DOKill();
        (buttonFinish.transform  as RectTransform).DOAnchorPosX(-60f, 0.5f).SetEase(Ease.OutCubic).OnComplete(() => {
            buttonFinish.enabled = true;
        });
    }

    /// <summary>
    /// Leaves the button disabled; only ShowFinishBtn's completion turns it back on.
    /// </summary>
    public void HideFinishBtn() {
        buttonFinish.enabled = false;
        buttonFinish.transform.DOKill();
        (buttonFinish.transform as RectTransform).DOAnchorPosX(60f, 0.5f).SetEase(Ease.InCubic);
    }

    public void OnClickFinish() {
        AudioManager.Instance.PlaySoundEffect("UI/menu_close");
        (buttonFinish.transform as RectTransform).DOAnchorPosX(60f, 0.5f).SetEase(Ease.InBack);
        // Disabling the button keeps a second tap from saving and loading again.
        buttonFinish.enabled = false;

        firstIconBar.DOKill();
        firstIconBar.DOAnchorPosX(-90f, 0.5f).SetEase(Ease.InCubic);

        secondIconBar.DOKill();
        secondIconBar.DOAnchorPosX(-150f, 0.5f).OnComplete(() => {
            secondIconBar.gameObject.SetActive(false);
        });

        // Raises the level only when it is lower, e.g. level 2 becomes 4 in both UnlockManager and
        // the shared data, while level 5 is left as it is.
        if (UnlockManager.instance.GetUnlockMapLevel() < 4) {
            BasePageManager.sharedData["UnlockedMap"] = 4;
            UnlockManager.instance.SetMapLevel(4);
        }

        

        // Saves before the loader is created, so the saved state exists before the scene changes.
        MakeupManager.Instance.viewController.Save();

        // The loader prefab comes from Resources; its target scene and half-second delay are set
        // right after it is instantiated.
        Loading load = GameObject.Instantiate<Loading>(Resources.Load<Loading>("Loading"));
        load.nextScene = "MapPage";
        load.delay = 0.5f;


    }

    /// <summary>
    /// Slides the first bar in to x = 70 and brings the finish button back with it.
    /// </summary>
    public void ShowFirstIconBar() {
        AudioManager.Instance.PlaySoundEffect("UI/menu_open");
        firstIconBar.DOKill();
        firstIconBar.DOAnchorPosX(70f, 0.5f).SetEase(Ease.OutCubic);

        ShowFinishBtn();
    }

    /// <summary>
    /// Uses the same off-screen x of -90 as OnClickFinish.
    /// </summary>
    public void HideFirstIconBar() {
        firstIconBar.DOKill();
        firstIconBar.DOAnchorPosX(-90f, 0.5f).SetEase(Ease.InCubic);
    }

    /// <summary>
    /// Order matters: the finish button and first bar leave, the previous panel is cleared, and
    /// only then is the new panel put in, so secondContent holds one panel.
    /// </summary>
    public void ShowSecondIconBar(RectTransform bar) {
        HideFinishBtn();

        AudioManager.Instance.PlaySoundEffect("UI/menu_open");

        HideFirstIconBar();

        secondIconBar.gameObject.SetActive(true);
        ClearSecondbar();
        bar.gameObject.SetActive(true);
        bar.SetParent(secondContent);
        // Starts the panel one panel-height above its place, e.g. height 600 gives y = 600; the
        // delayed tween below drops it to 0.
        bar.anchoredPosition = new Vector2(0, bar.sizeDelta.y);
        secondContent.sizeDelta = new Vector2(secondContent.sizeDelta.x, bar.sizeDelta.y);
        // Resets any scroll offset left by the previous panel.
        secondContent.anchoredPosition = Vector2.zero;

        secondIconBar.DOKill();
        secondIconBar.DOAnchorPosX(55f, 0.5f).SetEase(Ease.OutCubic);

        bar.DOKill();
        // The 0.4 s delay lets the second bar's 0.5 s slide mostly finish before the panel drops
        // in.
        bar.DOAnchorPosY(0, 0.5f).SetDelay(0.4f);
    }

    /// <summary>
    /// Only the first child is moved out, which is enough because ShowSecondIconBar always clears
    /// before adding one panel; it is parked at (2000, 2000) and deactivated.
    /// </summary>
    private void ClearSecondbar() {
        if (secondContent.childCount > 0) {
            RectTransform child = secondContent.GetChild(0) as RectTransform;
            child.SetParent(this.transform);
            child.anchoredPosition = new Vector2(2000, 2000);
            child.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reverses ShowSecondIconBar: the second bar is deactivated once it has slid away, the first
    /// bar and finish button return, and the current tool slides out.
    /// </summary>
    public void HideSecondBar() {
        AudioManager.Instance.PlaySoundEffect("UI/menu_close");
        secondIconBar.DOKill();
        secondIconBar.DOAnchorPosX(-150f, 0.5f).OnComplete(() => {
            secondIconBar.gameObject.SetActive(false);
        });

        ShowFirstIconBar();

        HideTool();
    }


    /// <summary>
    /// The argument is appended to the file name, e.g. "3" gives module3/eyebrow/brow_3.png; the
    /// tool is shown at once while its texture arrives later.
    /// </summary>
    public void ChangeBrow(string i) {
        string url = "module3/eyebrow/brow_"+ i + ".png";
        StartCoroutine(ChangeToolSourceTex(url, this.browTool));

        ShowBrowTool();
    }

    public void ChangeBlusher(string i) {
        string url = "module3/blusher/blusher_" + i + ".png";
        StartCoroutine(ChangeToolSourceTex(url, this.blusherTool));

        ShowBlushTool();
    }

    public void ChangeEyeline(string i) {
        string url = "module3/eyeline/eyeline_" + i + ".png";
        StartCoroutine(ChangeToolSourceTex(url, this.eyelineTool));

        ShowEyelineTool();
    }

    /// <summary>
    /// Two loads fill slots 0 and 1 of the same tool; they can finish in either order because each
    /// writes only its own slot.
    /// </summary>
    public void ChangeEyeshadow(string i) {
        string url = "module3/eyeshadow/Eyeliners_c" + i + ".png";
        StartCoroutine(ChangeToolSourceTex(url, this.eyeshadowTool, 0));
        url = "module3/eyeshadow/Eyeliners_o" + i + ".png";
        StartCoroutine(ChangeToolSourceTex(url, this.eyeshadowTool, 1));

        ShowEyeShadowTool();
    }

    public void ChangeEyelash(string i) {
        string url = "module3/eyelash/eyelash_" + i + ".png";
        StartCoroutine(ChangeToolSourceTex(url, this.eyelashTool));

        ShowEyelashTool();
    }

    /// <summary>
    /// Upper and lower lip textures go to slots 0 and 1; each callback initialises its painter
    /// canvas only after its texture is assigned, and only once.
    /// </summary>
    public void ChangeLipstick(string i) {
        string url = "module3/mouth/u/" + i + "u.png";
        StartCoroutine(ChangeToolSourceTex(url, this.lipstickTool, 0, () => {

            if (!lipstickTool.painterCanvas.isInited)
                lipstickTool.painterCanvas.Init();
        }));
        url = "module3/mouth/d/" + i + "d.png";
        StartCoroutine(ChangeToolSourceTex(url, this.lipstickTool, 1, () => {

            if (!lipstickTool.painterCanvas2.isInited)
                lipstickTool.painterCanvas2.Init();
        }));

        ShowLipstickTool();

        url = "module3/lipstick/lipstick_" + i + ".png";
        // Also swaps the sprite on the tool's child "u" for the matching lipstick picture.
        StartCoroutine(ChangeToolIcon(url, lipstickTool.transform.FindChild("u").GetComponent<Image>()));
    }
  
    /// <summary>
    /// Index 0 fills sourceTex and 1 fills sourceTex2; any other index assigns nothing but the
    /// callback still runs.
    /// </summary>
    private IEnumerator ChangeToolSourceTex(string url, MakeupTool tool, int index = 0, System.Action callBack = null) {
        WWW www = new WWW(FileUtil.streamingAssetPath + url);
        yield return www;
        if (www.isDone) {

            // Destroying the replaced texture first keeps repeated picks from leaving old textures
            // in memory.
            if (index == 0 && tool.sourceTex) {// 销毁旧贴图
                GameObject.DestroyImmediate(tool.sourceTex, false);
            } else if (index == 1 && tool.sourceTex2) {
                GameObject.DestroyImmediate(tool.sourceTex2, false);
            }

            Texture2D tex = www.textureNonReadable;
            tex.wrapMode = TextureWrapMode.Clamp;// 修改掉边缘锯齿
            if (index == 0) {
                tool.sourceTex = tex;
            } else if (index == 1) {
                tool.sourceTex2 = tex;
            }

            // The callback runs only after the new texture is in its slot.
            if (callBack != null)
                callBack();
        }
        if (www.error != null && www.error.Length > 0)
            Debug.Log(www.error);

        // Disposes the request whether or not it reported an error.
        www.Dispose();
    }

    /// <summary>
    /// Replaces the icon's overrideSprite with a sprite built from the loaded texture, leaving its
    /// base sprite untouched.
    /// </summary>
    private IEnumerator ChangeToolIcon(string url, Image icon) {
        WWW www = new WWW(FileUtil.streamingAssetPath + url);
        yield return www;
        if (www.isDone) {

            // Frees the sprite that an earlier load made; the icon's own sprite stays.
            if (icon.overrideSprite != icon.sprite) {
                GameObject.DestroyImmediate(icon.overrideSprite.texture, false);
                GameObject.DestroyImmediate(icon.overrideSprite, false);
            }

            Texture2D tex = www.textureNonReadable;
            tex.wrapMode = TextureWrapMode.Clamp;
            // The rect covers the whole texture, e.g. 128x256 gives (0, 0, 128, 256), with a
            // centre pivot and 100 pixels per unit.
            icon.overrideSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.one * 0.5f, 100f, 1, SpriteMeshType.FullRect);
        }
        if (www.error != null && www.error.Length > 0)
            Debug.Log(www.error);

        www.Dispose();
    }

    /// <summary>
    /// Passing true includes inactive children, so buttons in hidden panels are unlocked too.
    /// </summary>
    public void UnlockIcons() {
        foreach (ToolIconButton button in eyeBrowIcons.GetComponentsInChildren<ToolIconButton>(true))
        {
            button.Unlock();
        }
        foreach (ToolIconButton button in eyeShadowIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in eyelinerIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in eyelashIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in bluserIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in mouthIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }

        foreach (ToolIconButton button in headwearIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in hairIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in earringIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
        foreach (ToolIconButton button in necklaceIcons.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
    }

    /// <summary>
    /// Unlocks every ToolIconButton under firstContent, inactive ones included.
    /// </summary>
    public void UnlockLevels() {
        foreach (ToolIconButton button in firstContent.GetComponentsInChildren<ToolIconButton>(true)) {
            button.Unlock();
        }
    }

    /// <summary>
    /// m_CurrTool is set first, so HideTool targets this tool even if it was already visible. A
    /// hidden tool slides in to x = -88 with dragging off until the slide ends; a visible one only
    /// plays its jump animation. Showing a tool doesn't hide the one shown before.
    /// </summary>
    public void ShowBrowTool() {
        m_CurrTool = browTool.transform as RectTransform;
        if(!browTool.gameObject.activeSelf) {
            browTool.gameObject.SetActive(true);
            browTool.GetComponent<UGUIDrag>().enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
            (browTool.transform as RectTransform).DOAnchorPosX(-88f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                browTool.GetComponent<UGUIDrag>().enabled = true;
            });
        } else {
            browTool.PlayJumpAnim();
        }
    }

    public void ShowBlushTool() {
         // Same pattern as ShowBrowTool, ending at x = -113.
         m_CurrTool = blusherTool.transform as RectTransform;
        if(!blusherTool.gameObject.activeSelf) {
            blusherTool.gameObject.SetActive(true);
            blusherTool.GetComponent<UGUIDrag>().enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
            (blusherTool.transform as RectTransform).DOAnchorPosX(-113f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                blusherTool.GetComponent<UGUIDrag>().enabled = true;
            });
        } else {
            blusherTool.PlayJumpAnim();
        }
    }

    /// <summary>
    /// Same pattern as ShowBrowTool; this and the remaining tools end at x = -90.
    /// </summary>
    public void ShowEyelineTool() {
        m_CurrTool = eyelineTool.transform as RectTransform;
        if(!eyelineTool.gameObject.activeSelf) {
            eyelineTool.gameObject.SetActive(true);
            eyelineTool.GetComponent<UGUIDrag>().enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
            (eyelineTool.transform as RectTransform).DOAnchorPosX(-90f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                eyelineTool.GetComponent<UGUIDrag>().enabled = true;
            });
        } else {
            eyelineTool.PlayJumpAnim();
        }
    }
    public void ShowEyeShadowTool() {
        m_CurrTool = eyeshadowTool.transform as RectTransform;
        if(!eyeshadowTool.gameObject.activeSelf) {
            eyeshadowTool.gameObject.SetActive(true);
            eyeshadowTool.GetComponent<UGUIDrag>().enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
            (eyeshadowTool.transform as RectTransform).DOAnchorPosX(-90f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                eyeshadowTool.GetComponent<UGUIDrag>().enabled = true;
            });
        } else {
            eyeshadowTool.PlayJumpAnim();
        }
    }
    public void ShowEyelashTool() {
        m_CurrTool = eyelashTool.transform as RectTransform;
        if(!eyelashTool.gameObject.activeSelf) {
            eyelashTool.gameObject.SetActive(true);
            eyelashTool.GetComponent<UGUIDrag>().enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
            (eyelashTool.transform as RectTransform).DOAnchorPosX(-90f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                eyelashTool.GetComponent<UGUIDrag>().enabled = true;
            });
        } else {
            eyelashTool.PlayJumpAnim();
        }
    }
    public void ShowLipstickTool() {
        m_CurrTool = lipstickTool.transform as RectTransform;
        if(!lipstickTool.gameObject.activeSelf) {
            lipstickTool.gameObject.SetActive(true);
            lipstickTool.GetComponent<UGUIDrag>().enabled = false;
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_open");
            (lipstickTool.transform as RectTransform).DOAnchorPosX(-90f, 0.7f).SetEase(Ease.OutBack).OnComplete(() => {
                lipstickTool.GetComponent<UGUIDrag>().enabled = true;
            });
        } else {
            lipstickTool.PlayJumpAnim();
        }
    }

    public void HideTool() {
        if (m_CurrTool) {
            // Killing the slide-in also drops its completion callback, so dragging isn't turned
            // back on while the tool leaves.
            m_CurrTool.DOKill();
            m_CurrTool.GetComponent<UGUIDrag>().enabled = false;
            // The completion callback hides the tool that HideTool was called for. It clears the
            // field unless another tool was shown meanwhile, so a second HideTool does nothing until
            // a tool is shown again.
            RectTransform tool = m_CurrTool;
            // Slides the tool out to x = 120 with an InBack ease over 0.5 s.
            m_CurrTool.DOAnchorPosX(120f, 0.5f).SetEase(Ease.InBack).OnComplete(delegate {
                tool.gameObject.SetActive(false);
                if (m_CurrTool == tool) {
                    m_CurrTool = null;
                }
            });
        }
        
    }
}
