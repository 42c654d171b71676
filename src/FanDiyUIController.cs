/*
 * Drives the fan-customising screen's menus: a first icon bar, a second icon bar that shows one
 * icon group at a time, a tools bar and a finish button, all slid in and out with DOTween. Style
 * setters and generated colour icons send keel and sector choices to the shared decoration view
 * controller. m_DecoraStep counts how often the finish button was brought back, and OnClickFinish
 * uses it. At step 1 it starts the decoration view. At any other step it unlocks the map, saves
 * and loads the map scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class FanDiyUIController : MonoBehaviour
{

	#region UI Declaration	
	public Button buttonFinish;
	public RectTransform firstIconBar;
	public RectTransform firstContent;
	public RectTransform secondIconBar;
	public RectTransform secondContent;
	public RectTransform toolsBar;

	public Image firstIcon_keelColor;
	public Image firtIcon_sectorColor;

	public RectTransform IconPrefab;

	/// <summary>
	/// Current style numbers; the colour icons and their click handlers build sprite IDs and file
	/// paths from them.
	/// </summary>
	private int m_KeelStyle = 1;
	private int m_SectorStyle = 1;

	/// <summary>
	/// Raised by every ShowFinishBtn call, including the ones made through ShowFirstIconBar, and
	/// read by OnClickFinish.
	/// </summary>
	private int m_DecoraStep = 0;
	/// <summary>
	/// Setting a style also resets its colour to "1". For example, value 2 loads
	/// "module2/keel/keel2_1.png" and shows sprite "keel2_1_s" on the first-bar icon.
	/// </summary>
	public int keelStyle
	{
		set
		{
			// Keel
			string file = "module2/keel/keel" + value + "_1.png";
			FanDiyManager.Instance.decoraViewController.ChangeKeel(value + string.Empty, "1",file);

			firstIcon_keelColor.sprite = BasePageManager.cacheSprite["keel" + value + "_1_s"];
			firstIcon_keelColor.SetNativeSize();

			m_KeelStyle = value;
		}
	}

	public int sectorStyle
	{
		set
		{
			// Sector
			string file = "module2/sector/sector" + value + "_1.png";
			FanDiyManager.Instance.decoraViewController.ChangeSector(value + string.Empty, "1",file);

			firtIcon_sectorColor.sprite = BasePageManager.cacheSprite["sector" + value + "_1_s"];
			firtIcon_sectorColor.SetNativeSize();

			m_SectorStyle = value;
		}
	}

	public RectTransform keelIcons;
	public RectTransform sectorIcons;
	public RectTransform pendantIcons;
	public RectTransform keelColor_Icons;
	public RectTransform sectorColor_Icons;

	#endregion

	/// <summary>
	/// Every icon group starts hidden; ShowSecondIconBar activates one group at a time when it is
	/// shown.
	/// </summary>
	private void Awake()
	{
		keelColor_Icons.gameObject.SetActive(false);
		sectorColor_Icons.gameObject.SetActive(false);
		keelIcons.gameObject.SetActive(false);
		sectorIcons.gameObject.SetActive(false);
		pendantIcons.gameObject.SetActive(false);
	}

	public void ShowKeelColorIcons()
	{
		// Children are collected first and then destroyed with DestroyImmediate, so the old icons
		// are gone at once, before the eight new ones are parented.
		List<GameObject> childrens = new List<GameObject>();
		for (int i = 0, count = keelColor_Icons.childCount; i < count; i++)
		{
			childrens.Add(keelColor_Icons.GetChild(i).gameObject);
		}
		for (int i = 0; i < childrens.Count; i++)
		{
			DestroyImmediate(childrens[i]);
		}

		ToggleGroup g = keelColor_Icons.GetComponent<ToggleGroup>();
		// Builds exactly eight colour icons named "1" to "8". An icon's toggle starts on when its
		// name equals the controller's current keelColor.
		for (int i = 0; i < 8; i++)
		{
			string spriteID = "keel" + m_KeelStyle + "_" + (i + 1) + "_s";
			Sprite sprite = BasePageManager.cacheSprite[spriteID];


			RectTransform icon = Instantiate<RectTransform>(IconPrefab);
			icon.name = (i + 1) + string.Empty;
			icon.SetParent(keelColor_Icons);
			icon.localScale = Vector3.one;

			Toggle toggle = icon.GetComponent<Toggle>();
			if (FanDiyManager.Instance.decoraViewController.keelColor == (i + 1) + string.Empty)
			{
				// isOn is set before the group is assigned, so the group never gets the chance to
				// switch another toggle off while the list is being built.
				toggle.isOn = true;
			}
			toggle.group = g;

			Image image = icon.FindChild("Icon").GetComponent<Image>();
			image.sprite = sprite;
			image.SetNativeSize();

			ToolIconButton toolIcon = icon.GetComponent<ToolIconButton>();
			toolIcon.id = spriteID;
			// Only the icons at even indices, named 1, 3, 5 and 7, get lockType None; the others
			// keep the prefab's lock type.
			if (i % 2 == 0)
			{
				toolIcon.lockType = ToolIconButton.LockType.None;
			}

			toolIcon.onClickEvent.AddListener(
				delegate
				{
					// m_KeelStyle is read when the icon is clicked, not when it is built. For
					// example, style 2 and icon "3" give "module2/keel/keel2_3.png".
					string file = "module2/keel/keel" + m_KeelStyle + "_" + toolIcon.name + ".png";
					FanDiyManager.Instance.decoraViewController.ChangeKeel(m_KeelStyle + string.Empty, toolIcon.name, file);
				}
			);
		}
			
		ShowSecondIconBar(keelColor_Icons);
	}

	/// <summary>
	/// 显示车扇颜色UI
	/// </summary>
	public void ShowSectorColorIcons()
	{
		List<GameObject> childrens = new List<GameObject>();
		for (int i = 0, count = sectorColor_Icons.childCount; i < count; i++)
		{
			childrens.Add(sectorColor_Icons.GetChild(i).gameObject);
		}
		for (int i = 0; i < childrens.Count; i++)
		{
			DestroyImmediate(childrens[i]);
		}

		ToggleGroup g = sectorColor_Icons.GetComponent<ToggleGroup>();
		for (int i = 0; i < 8; i++)
		{
			// Mirrors ShowKeelColorIcons, using the sector style, the sector colour and sector
			// paths.
			string spriteID = "sector" + m_SectorStyle + "_" + (i + 1) + "_s";
			Sprite sprite = BasePageManager.cacheSprite[spriteID];


			RectTransform icon = Instantiate<RectTransform>(IconPrefab);
			icon.name = (i + 1) + string.Empty;
			icon.SetParent(sectorColor_Icons);
			icon.localScale = Vector3.one;

			Toggle toggle = icon.GetComponent<Toggle>();
			if (FanDiyManager.Instance.decoraViewController.sectorColor == (i + 1) + string.Empty)
			{
				toggle.isOn = true;
			}
			toggle.group = g;

			Image image = icon.FindChild("Icon").GetComponent<Image>();
			image.sprite = sprite;
			image.SetNativeSize();

			ToolIconButton toolIcon = icon.GetComponent<ToolIconButton>();
			toolIcon.id = spriteID;
			if (i % 2 == 0)
			{
				toolIcon.lockType = ToolIconButton.LockType.None;
			}

			toolIcon.onClickEvent.AddListener(
				delegate
				{
					string file = "module2/sector/sector" + m_SectorStyle + "_" + toolIcon.name + ".png";
					FanDiyManager.Instance.decoraViewController.ChangeSector(m_SectorStyle + string.Empty, toolIcon.name, file);
				}
			);
		}

		ShowSecondIconBar(sectorColor_Icons);
	}

	/// <summary>
	/// 更换车扇或装饰步骤后,完成按钮重新出现
	/// </summary>
	public void ShowFinishBtn()
	{
		// The button is disabled for the whole slide-in and re-enabled only when the tween
		// completes. Killing older tweens first stops a pending hide from fighting the show.
		buttonFinish.enabled = false;
		DOTween.Kill(buttonFinish.transform);
		(buttonFinish.transform as RectTransform).DOAnchorPosX(-60f, 0.5f).SetEase(Ease.OutCubic).OnComplete(
			delegate
			{
				buttonFinish.enabled = true;
			}
		);

		m_DecoraStep++;
	}

	/// <summary>
	/// 隐藏完成按钮
	/// </summary>
	public void HideFinishBtn()
	{
		buttonFinish.enabled = false;
		DOTween.Kill(buttonFinish.transform);
		(buttonFinish.transform as RectTransform).DOAnchorPosX(60f, 0.5f).SetEase(Ease.InCubic);
	}

	/// <summary>
	/// One-time flags, so each voice line plays only the first time its bar is shown during this
	/// controller's life.
	/// </summary>
	bool m_PlayedKeelSound = false;
	bool m_PlayedSectorColorSound = false;
	public void OnClickFinish()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_close", 1f, 0f);

		(buttonFinish.transform as RectTransform).DOAnchorPosX(60f, .5f).SetEase(Ease.InBack);
		buttonFinish.enabled = false;
		// A step of exactly 1 means the first finish; any other count ends the flow and leaves the
		// scene.
		if (m_DecoraStep == 1)
		{
			toolsBar.DOKill();
			toolsBar.DOAnchorPosX(-90f,0.5f).SetEase(Ease.InCubic);

			FanDiyManager.Instance.StartDecoraView();
		}
		else
		{
			firstIconBar.DOKill();
			firstIconBar.DOAnchorPosX(-90f, .5f).SetEase(Ease.InCubic);

			secondIconBar.DOKill();
			secondIconBar.DOAnchorPosX(-150f, .5f).OnComplete(
				delegate
				{
					secondIconBar.gameObject.SetActive(false);
				}
			);

			// 解锁地图
			if(UnlockManager.instance.GetUnlockMapLevel() < 3)
			{
				BasePageManager.sharedData["UnlockedMap"] = 3;
				UnlockManager.instance.SetMapLevel(3);
			}
				
			// 保存
			FanDiyManager.Instance.decoraViewController.Save();

			// The Loading prefab is loaded from Resources and switches to "MapPage" after a 0.5
			// second delay.
			Loading loading = Instantiate<Loading>(Resources.Load<Loading>("Loading"));
			loading.nextScene = "MapPage";
			loading.delay = 0.5f;
		}
	}

	public void ShowFirstIconBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_open", 1f, 0f);

		firstIconBar.gameObject.SetActive(true);

		firstIconBar.DOKill();
		firstIconBar.DOAnchorPosX(70f, .5f).SetEase(Ease.OutCubic);

		ShowFinishBtn();
	}

	public void HideFirstIconBar()
	{
		firstIconBar.DOKill();
		firstIconBar.DOAnchorPosX(-90f, .5f).SetEase(Ease.InCubic);

	}

	/// <summary>
	/// 显示第二列Icon条
	/// </summary>
	/// <param name="bar">Bar.</param>
	public void ShowSecondIconBar(RectTransform bar)
	{
		// 隐藏完成按钮
		HideFinishBtn();

		if (!m_PlayedKeelSound && bar == keelIcons)
		{
			m_PlayedKeelSound = true;
			AudioManager.Instance.PlaySoundEffect("InGame/FanDIY/5 - choose_base_type", 1f, 0.5f);
		}

		if(!m_PlayedSectorColorSound && bar == sectorColor_Icons)
		{
			m_PlayedSectorColorSound = true;
			AudioManager.Instance.PlaySoundEffect("InGame/FanDIY/6 - Wow_so_different_colors", 1f, 0.5f);
		}

		AudioManager.Instance.PlaySoundEffect("UI/menu_open", 1f, 0f);

		HideFirstIconBar();

		secondIconBar.gameObject.SetActive(true);

		// Puts the previously shown group back before the new one is parented, so secondContent
		// holds a single bar.
		ClearSecondbar();
		
		bar.gameObject.SetActive(true);
		bar.SetParent(secondContent);
		// The bar starts one bar-height up, then drops to y 0 after a 0.4 second delay. The
		// content is resized to the bar's height, and its position is reset so the scroll starts
		// at the top.
		bar.anchoredPosition = new Vector2(0f, bar.sizeDelta.y);
		secondContent.sizeDelta = new Vector2(secondContent.sizeDelta.x, bar.sizeDelta.y);
		secondContent.anchoredPosition = Vector2.zero;

		secondIconBar.DOKill();
		secondIconBar.DOAnchorPosX(55f, .5f).SetEase(Ease.OutCubic);

		bar.DOKill();
		bar.DOAnchorPosY(0f, 0.5f).SetDelay(0.4f);
	}

	private void ClearSecondbar()
	{
		// Only the first child is handled. It is reparented back under this controller, moved
		// off-screen and deactivated, so a later ShowSecondIconBar can reuse it.
		if (secondContent.childCount > 0)
		{
			RectTransform child = secondContent.GetChild(0) as RectTransform;
			child.SetParent(transform);
			child.anchoredPosition = new Vector2(2000f, 2000f);
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 隐藏第二列Icon条
	/// </summary>
	public void HideSecondBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_close", 1f, 0f);

		secondIconBar.DOKill();
		secondIconBar.DOAnchorPosX(-150f, .5f).OnComplete(
			delegate
			{
				secondIconBar.gameObject.SetActive(false);
			}
		);
		// ShowFirstIconBar also calls ShowFinishBtn, so closing the second bar raises m_DecoraStep
		// again.
		ShowFirstIconBar();
	}

	#region Icons
	public void UnlockIcons()
	{
		// 解锁已完成的部分Icon
		// includeInactive is true so icons in hidden groups are unlocked too.
		ToolIconButton[] buttons = keelColor_Icons.GetComponentsInChildren<ToolIconButton>(true);	
		foreach(ToolIconButton ib in buttons)
		{
			ib.Unlock();
		}

		buttons = sectorColor_Icons.GetComponentsInChildren<ToolIconButton>(true);	
		foreach(ToolIconButton ib in buttons)
		{
			ib.Unlock();
		}

		buttons = pendantIcons.GetComponentsInChildren<ToolIconButton>(true);	
		foreach(ToolIconButton ib in buttons)
		{
			ib.Unlock();
		}

		buttons = sectorIcons.GetComponentsInChildren<ToolIconButton>(true);	
		foreach(ToolIconButton ib in buttons)
		{
			ib.Unlock();
		}

		buttons = keelIcons.GetComponentsInChildren<ToolIconButton>(true);	
		foreach(ToolIconButton ib in buttons)
		{
			ib.Unlock();
		}
	}

	public void UnlockLevels()
	{
		// The parameter true includes inactive icons, so hidden level icons in the first bar are
		// unlocked too.
		ToolIconButton[] buttons = firstContent.GetComponentsInChildren<ToolIconButton>(true);
		foreach (ToolIconButton ib in buttons)
		{
			ib.Unlock();
		}
	}

	#endregion

	#region tools
	public void ShowToolsBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_open", 1f, 0f);

		toolsBar.gameObject.SetActive(true);
		toolsBar.DOKill();
		toolsBar.DOAnchorPosX(70f, .5f).SetEase(Ease.OutCubic).OnComplete(
			delegate
			{
				// Runs after the slide-in finishes and shows the "Tip" on the first tool icon, if
				// that icon has one.
				Transform tip = toolsBar.FindChild("Icons").GetChild(0).FindChild("Tip");
				if(tip)
				{
					tip.gameObject.SetActive(true);
				}
			}
		);
	}
	#endregion

	#region Tool Callback
	/// <summary>
	/// The icon image is hidden while its tool is in use; OnToolEnd shows it again and resets the
	/// tool's position, rotation and scale to their defaults.
	/// </summary>
	public void OnToolPrevStart(Transform icon)
	{
		icon.FindChild("Icon").gameObject.SetActive(false);
	}

	public void OnToolEnd(Transform icon)
	{
		icon.FindChild("Icon").gameObject.SetActive(true);
		Transform tool = icon.FindChild("Tool");
		tool.gameObject.SetActive(false);
		tool.localPosition = Vector3.zero;
		tool.localEulerAngles = new Vector3(0f, 0f, 0f);
		tool.localScale = Vector3.one;
	}

	/// <summary>
	/// ToolIcon完成后,该图标显示完成标志,下一个图标显示Drag动画
	/// </summary>
	/// <param name="tool">当前Tool.</param>
	public void ToolComplete(Transform tool)
	{
		AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1f, 0f);

		// 特效
		Transform icon = Instantiate<Transform>(Resources.Load<Transform>("IconParticle"));
		icon.transform.SetParent(tool);
		icon.transform.localScale = Vector3.one * .75f;
		icon.transform.localPosition = Vector3.zero;
		// The particle effect removes itself after three seconds.
		Destroy(icon.gameObject, 3f);

		Transform okTF = tool.FindChild("OK");
		okTF.gameObject.SetActive(true);
		okTF.localScale = Vector3.zero;
		okTF.DOScale(1f, 0.5f).SetEase(Ease.OutBack);

		// Tools are chained by sibling order. Finishing tool 0 or 1 tints the next tool white,
		// enables its dragging and shows its tip. Finishing tool 2, the third, brings back the
		// finish button.
		int index = tool.GetSiblingIndex();

		if (index < 2)
		{
			Transform newTF = tool.parent.GetChild(index + 1);
			newTF.FindChild("Bg").GetComponent<Image>().DOColor(Color.white, .5f);
			newTF.FindChild("Icon").GetComponent<Image>().DOColor(Color.white, .5f);
			newTF.GetComponent<UGUIDrag>().enabled = true;
			
			Transform tipTF = newTF.FindChild("Tip");
			if(tipTF)
			{
				tipTF.gameObject.SetActive(true);
			}
		}
		else
		{
			ShowFinishBtn();
		}
	}
	#endregion
}
