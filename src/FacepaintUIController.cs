/*
 * Drives the face-paint menus, all moved with DOTween anchor tweens. There is a first icon bar,
 * and a second bar into which one icon panel at a time is reparented. There are also two draggable
 * paint tools and a finish button. Setting paint1d or paint2d stores the chosen design and has the
 * view controller show it. ShowPaint1ColorIcons or ShowPaint2ColorIcons then build color icons for
 * that design; clicking one loads a texture into the matching tool and slides the tool in.
 * m_CurrTool remembers the tool last shown so HideTool can send it away.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class FacepaintUIController : MonoBehaviour
{
	public Button buttonFinish;

	public RectTransform firstIconBar;
	public RectTransform firstContent;

	public RectTransform secondIconBar;
	public RectTransform secondContent;


	/// <summary>
	/// Cloned once per color icon by the ShowPaint…ColorIcons methods.
	/// </summary>
	public RectTransform IconPrefab;

	public RectTransform facepaint_1_d_Icons;
	public RectTransform facepaint_1_c_Icons;

	public RectTransform facepaint_2_d_Icons;
	public RectTransform facepaint_2_c_Icons;

	public RectTransform facepaint3Icons;

	public MakeupTool paint1Tool;
	public MakeupTool paint2Tool;
	/// <summary>
	/// Set by ShowFacepaint1Tool and ShowFacepaint2Tool, and cleared by HideTool's completion
	/// callback.
	/// </summary>
	RectTransform m_CurrTool;

	/// <summary>
	/// The design numbers start at 1. They are read when icon sprite keys and tool texture paths
	/// are built.
	/// </summary>
	int m_Paint1D = 1;
	int m_Paint2D = 1;

	/// <summary>
	/// Write-only. Setting it also loads the design, e.g. paint1d = 3 makes the view load
	/// module4/facepaint1/facepaint_1_3_0.png.
	/// </summary>
	public int paint1d{
		set{
			m_Paint1D = value;
			FacepaintManager.Instance.viewController.ShowPaint1 (value);
		}
	}

	public int paint2d{
		set{ 
			m_Paint2D = value;
			FacepaintManager.Instance.viewController.ShowPaint2 (value);
		}
	}

	/// <summary>
	/// Makes the diamond sound play only the first time facepaint3Icons is shown.
	/// </summary>
	bool m_PlayedDiamondSound;
	/// <summary>
	/// All panels and both tools start inactive. ShowSecondIconBar or a Show…Tool call activates
	/// them later.
	/// </summary>
	void Awake ()
	{
		facepaint_1_d_Icons.gameObject.SetActive (false);
		facepaint_1_c_Icons.gameObject.SetActive (false);

		facepaint_2_d_Icons.gameObject.SetActive (false);
		facepaint_2_c_Icons.gameObject.SetActive (false);

		paint1Tool.gameObject.SetActive (false);
		paint2Tool.gameObject.SetActive (false);
		facepaint3Icons.gameObject.SetActive (false);
	}

	public void ShowFinishBtn()
	{
		// The button is disabled while it slides to x = -60 and is re-enabled only when it
		// arrives. DOKill first stops any hide tween still running.
		buttonFinish.enabled = false;
		buttonFinish.transform.DOKill ();
		(buttonFinish.transform as RectTransform).DOAnchorPosX (-60f, .5f).SetEase (Ease.OutCubic).OnComplete(()=>{buttonFinish.enabled = true;});
	}

	public void HideFinishBtn()
	{
		buttonFinish.enabled = false;
		buttonFinish.transform.DOKill ();
		(buttonFinish.transform as RectTransform).DOAnchorPosX (60f, .5f).SetEase (Ease.InCubic);
	}

	public void OnClickFinish()
	{
		AudioManager.Instance.PlaySoundEffect ("UI/menu_close");
		(buttonFinish.transform as RectTransform).DOAnchorPosX (60f, 0.5f).SetEase (Ease.InBack);
		buttonFinish.enabled = false;
		firstIconBar.DOKill ();
		firstIconBar.DOAnchorPosX (-90f, .5f).SetEase (Ease.InCubic);
		secondIconBar.DOKill ();
		secondIconBar.DOAnchorPosX (-150, .5f).OnComplete (() => {
			secondIconBar.gameObject.SetActive(false);
		});

		// Only raises the map level, never lowers it. A current level of 7 is left unchanged,
		// while 3 becomes 5 both in sharedData and in UnlockManager.
		if (UnlockManager.instance.GetUnlockMapLevel () < 5) {
			BasePageManager.sharedData ["UnlockedMap"] = 5;
			UnlockManager.instance.SetMapLevel (5);
		}
	
		FacepaintManager.Instance.viewController.Save ();
	

		// Spawns the Loading prefab from Resources, set to go to MapPage after a 0.5 s delay.
		Loading loading = (Instantiate (Resources.Load ("Loading")) as GameObject).GetComponent<Loading> ();
		loading.nextScene = "MapPage";
		loading.delay = 0.5f;

	}

	public void ShowPaint1ColorIcons ()
	{
		// The old icons are collected first and destroyed afterwards, because destroying children
		// while walking childCount would shift the indices.
		List<GameObject> childs = new List<GameObject> ();
		for (int i = 0; i < facepaint_1_c_Icons.childCount; i++) {
			childs.Add (facepaint_1_c_Icons.GetChild (i).gameObject);
		}
		for (int i = 0; i < childs.Count; i++) {
			DestroyImmediate (childs [i]);
		}
		ToggleGroup group = facepaint_1_c_Icons.GetComponent<ToggleGroup> ();
		// Builds seven icons, i = 1 to 7. With m_Paint1D = 2 and i = 5, the sprite key is
		// facepaint_1_2_5. Even-numbered icons get LockType.None; odd ones keep the prefab's lock
		// type.
		for (int i = 1; i < 8; i++) {
			string url = "facepaint_1_" + m_Paint1D + "_" + i;
			Sprite sp = BasePageManager.cacheSprite [url];
			RectTransform icon = Instantiate (IconPrefab);
			icon.name = i + "";
			icon.SetParent (facepaint_1_c_Icons);
			icon.localScale = Vector3.one;
			icon.GetComponent<Toggle> ().group = group;

			Image image = icon.FindChild ("Icon").GetComponent<Image> ();
			image.sprite = sp;
			image.SetNativeSize ();
	

			ToolIconButton iconBtn = icon.GetComponent<ToolIconButton>();
			iconBtn.id = url;
			if (i % 2 == 0) {
				iconBtn.lockType = ToolIconButton.LockType.None;
			}
			// The icon's name holds i, and m_Paint1D is read when the icon is clicked. So the
			// texture path follows the design chosen at click time, e.g.
			// module4/facepaint1/facepaint_1_2_5.png.
			iconBtn.onClickEvent.AddListener (() => {
				string url_1 = "module4/facepaint1/facepaint_1_" + m_Paint1D + "_" + iconBtn.name + ".png";

				StartCoroutine (ChangeToolSourceTex (url_1,paint1Tool));
				ShowFacepaint1Tool ();
			});
		}
		ShowSecondIconBar (facepaint_1_c_Icons);
	}

	public void ShowPaint2ColorIcons ()
	{
		// Same rebuild as ShowPaint1ColorIcons, but for the second paint, m_Paint2D and
		// paint2Tool.
		List<GameObject> childs = new List<GameObject> ();
		for (int i = 0; i < facepaint_2_c_Icons.childCount; i++) {
			childs.Add (facepaint_2_c_Icons.GetChild (i).gameObject);
		}
		for (int i = 0; i < childs.Count; i++) {
			DestroyImmediate (childs [i]);
		}
		ToggleGroup group = facepaint_2_c_Icons.GetComponent<ToggleGroup> ();
		for (int i = 1; i < 8; i++) {
			string url = "facepaint_2_" + m_Paint2D + "_" + i;
			Sprite sp = BasePageManager.cacheSprite [url];
			RectTransform icon = Instantiate (IconPrefab);
			icon.name = i + "";
			icon.SetParent (facepaint_2_c_Icons);
			icon.localScale = Vector3.one;
			icon.GetComponent<Toggle> ().group = group;

			Image image = icon.FindChild ("Icon").GetComponent<Image> ();
			image.sprite = sp;
			image.SetNativeSize ();


			ToolIconButton iconBtn = icon.GetComponent<ToolIconButton> ();
			iconBtn.id = url;
			if (i % 2 == 0) {
				iconBtn.lockType = ToolIconButton.LockType.None;
			}
			iconBtn.onClickEvent.AddListener (() => {
				string url_2 = "module4/facepaint2/facepaint_2_" + m_Paint2D + "_" + iconBtn.name + ".png";

				StartCoroutine (ChangeToolSourceTex (url_2,paint2Tool));
				ShowFacepaint2Tool ();
			});

		}
		ShowSecondIconBar (facepaint_2_c_Icons);
	}




	public void ShowFirstIconBar ()
	{
		// Slides the first bar in to x = 70 and brings back the finish button.
		AudioManager.Instance.PlaySoundEffect ("UI/menu_open");
		firstIconBar.DOKill ();
		firstIconBar.DOAnchorPosX (70f, .5f).SetEase (Ease.OutCubic);
		ShowFinishBtn ();
	}

	public void HideFirstIconBar ()
	{
		firstIconBar.DOKill ();
		firstIconBar.DOAnchorPosX (-90f, .5f).SetEase (Ease.InCubic);
	}

	public void ShowSecondIconBar (RectTransform bar)
	{
		// The finish button and the first bar leave while the second bar comes in.
		HideFinishBtn();
		if (!m_PlayedDiamondSound && bar == facepaint3Icons) {
			AudioManager.Instance.PlaySoundEffect ("InGame/FacePaint/AddDiamodsOn");
			m_PlayedDiamondSound = true;
		}

		AudioManager.Instance.PlaySoundEffect ("UI/menu_open");
		HideFirstIconBar ();
		secondIconBar.gameObject.SetActive (true);
		// Only one panel sits in secondContent at a time; the previous one is parked before the
		// new bar is reparented.
		ClearSecondbar ();
		bar.gameObject.SetActive (true);
		bar.SetParent (secondContent);
		// The bar starts one bar-height above its place and drops to y = 0 after a 0.4 s delay.
		// For a 600-high bar it goes from y 600 to 0. secondContent is resized to that height.
		bar.anchoredPosition = new Vector2 (0, bar.sizeDelta.y);
		secondContent.sizeDelta = new Vector2 (secondContent.sizeDelta.x, bar.sizeDelta.y);
		secondContent.anchoredPosition = Vector2.zero;
		secondIconBar.DOKill ();
		secondIconBar.DOAnchorPosX (55f, .5f).SetEase (Ease.OutCubic);

		bar.DOKill ();
		bar.DOAnchorPosY (0f, .5f).SetDelay (.4f);
	}

	void ClearSecondbar ()
	{
		// Only child 0 is moved out. It is kept under this object, far off at (2000, 2000) and
		// inactive, so ShowSecondIconBar can reuse it later.
		if (secondContent.childCount > 0) {
			RectTransform oldIcon = secondContent.GetChild (0) as RectTransform;
			oldIcon.SetParent (transform);
			oldIcon.anchoredPosition = new Vector2 (2000f, 2000f);
			oldIcon.gameObject.SetActive (false);
		}
	}

	public void HideSecondBar ()
	{
		
		// Goes back to the first bar and also slides away whichever tool is showing.
		AudioManager.Instance.PlaySoundEffect ("UI/menu_close");
		secondIconBar.DOKill ();
		secondIconBar.DOAnchorPosX (-150, .5f).OnComplete (() => {
			secondIconBar.gameObject.SetActive(false);
		});
		ShowFirstIconBar ();

		HideTool ();
	}


	IEnumerator ChangeToolSourceTex (string url,MakeupTool tool)
	{
		// After the request finishes, the tool's previous texture is destroyed before the new one
		// is assigned with clamp wrapping. Any error text is printed, and the request is always
		// disposed.
		WWW www = new WWW(FileUtil.streamingAssetPath + url);
		yield return www;
		if (www.isDone) {
			if (tool.sourceTex) {
				DestroyImmediate (tool.sourceTex, false);
			}
			Texture2D tex = www.textureNonReadable;
			tex.wrapMode = TextureWrapMode.Clamp;
			tool.sourceTex = tex;

		}
		if (www.error != null && www.error.Length > 0) {
			print (www.error);
		}
		www.Dispose ();
	}

	public void UnlockIcons ()
	{
		// Passing true includes inactive children, so panels that are currently hidden get
		// unlocked as well.
		ToolIconButton[] btns = facepaint_1_d_Icons.GetComponentsInChildren<ToolIconButton> (true);
		for (int i = 0; i < btns.Length; i++) {
			btns [i].Unlock ();
		}

		btns = facepaint_1_c_Icons.GetComponentsInChildren<ToolIconButton> (true);
		for (int i = 0; i < btns.Length; i++) {
			btns [i].Unlock ();
		}

		btns = facepaint_2_d_Icons.GetComponentsInChildren<ToolIconButton> (true);
		for (int i = 0; i < btns.Length; i++) {
			btns [i].Unlock ();
		}

		btns = facepaint_2_c_Icons.GetComponentsInChildren<ToolIconButton> (true);
		for (int i = 0; i < btns.Length; i++) {
			btns [i].Unlock ();
		}

		btns = facepaint3Icons.GetComponentsInChildren<ToolIconButton> (true);
		for (int i = 0; i < btns.Length; i++) {
			btns [i].Unlock ();
		}

	}

	public void UnlockLevels ()
	{
		// Unlocks only the buttons under firstContent.
		ToolIconButton[] btns = firstContent.GetComponentsInChildren<ToolIconButton> (true);
		for (int i = 0; i < btns.Length; i++) {
			btns [i].Unlock ();
		}
	}

	public void ShowFacepaint1Tool ()
	{
		// The first call activates the tool and slides it to x = -88 over 0.7 s, with dragging off
		// until it arrives. Later calls while it is active only play the jump animation.
		m_CurrTool = paint1Tool.transform as RectTransform;
		if (paint1Tool.gameObject.activeSelf == false) {
			paint1Tool.gameObject.SetActive (true);
			paint1Tool.GetComponent<UGUIDrag> ().enabled = false;

			AudioManager.Instance.PlaySoundEffect ("UI/pop_up_open");
			(paint1Tool.transform as RectTransform).DOAnchorPosX (-88f, 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
				paint1Tool.GetComponent<UGUIDrag> ().enabled = true;
			});
		} else {
			paint1Tool.PlayJumpAnim ();
		}
	}



	public void ShowFacepaint2Tool ()
	{
		// Same as ShowFacepaint1Tool, but for paint2Tool.
		m_CurrTool = paint2Tool.transform as RectTransform;
		if (paint2Tool.gameObject.activeSelf == false) {
			paint2Tool.gameObject.SetActive (true);
			paint2Tool.GetComponent<UGUIDrag> ().enabled = false;

			AudioManager.Instance.PlaySoundEffect ("UI/pop_up_open");
			(paint2Tool.transform as RectTransform).DOAnchorPosX (-88f, 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
				paint2Tool.GetComponent<UGUIDrag> ().enabled = true;
			});
		} else {
			paint2Tool.PlayJumpAnim ();
		}
	}




	public void HideTool ()
	{
		// Does nothing when no tool is current.
		if (m_CurrTool) {
			m_CurrTool.DOKill ();
			m_CurrTool.GetComponent<UGUIDrag> ().enabled = false;
			// The tool is copied to a local so the completion callback deactivates the tool that
			// actually slid out. m_CurrTool is cleared only if no other tool was shown in the
			// meantime.
			RectTransform tool = m_CurrTool;
			m_CurrTool.DOAnchorPosX (120, .5f).SetEase (Ease.InBack).OnComplete (() => {
				tool.gameObject.SetActive (false);
				if (m_CurrTool == tool) {
					m_CurrTool = null;
				}
			});
		}
	}
}
