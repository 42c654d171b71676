/*
 * Slides the page's icon bars and finish button in and out with DOTween anchor tweens. Picking a
 * category hides the first bar, pans the view to a zone and moves that category's icon group into
 * the second bar; closing the second bar brings the first back. Finishing saves the scene, raises
 * the map unlock level to at least 2 and creates a Loading object bound for MapPage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DecoraPartyUIController : MonoBehaviour 
{
	public Button buttonFinish;
	public RectTransform firstIconBar;
	public RectTransform firstContent;
	public RectTransform secondIconBar;
	public RectTransform secondContent;

	public RectTransform boardIcons;
	public RectTransform cakesIcons;
	public RectTransform carpetIcons;
	public RectTransform decoraIcons;
	public RectTransform lightingIcons;
	public RectTransform smallrugsIcons;
	public RectTransform sofaIcons;
	public RectTransform tableIcons;
	public RectTransform stationIcons;

	/// <summary>
	/// Every icon group starts hidden and is shown only when ShowSecondIconBar moves it into the
	/// second bar.
	/// </summary>
	void Awake()
	{
		boardIcons.gameObject.SetActive(false);
		cakesIcons.gameObject.SetActive(false);
		carpetIcons.gameObject.SetActive(false);
		decoraIcons.gameObject.SetActive(false);
		lightingIcons.gameObject.SetActive(false);
		smallrugsIcons.gameObject.SetActive(false);
		sofaIcons.gameObject.SetActive(false);
		tableIcons.gameObject.SetActive(false);
		stationIcons.gameObject.SetActive(false);
	}

	public void ShowFinishBtn()
	{
		// The button stays disabled while it slides in, so it cannot be clicked mid-tween, and is
		// re-enabled on completion.
		buttonFinish.enabled = false;
		// Killing any running tween first keeps a show and a hide from fighting over the same
		// position.
		buttonFinish.transform.DOKill();
		(buttonFinish.transform as RectTransform).DOAnchorPosX(-60f,0.5f).SetEase(Ease.OutCubic).OnComplete(() => {
			buttonFinish.enabled = true;
		});
	}

	public void HideFinishBtn()
	{
		// Nothing re-enables the button here; it stays disabled until the next ShowFinishBtn.
		buttonFinish.enabled = false;
		buttonFinish.transform.DOKill();
		(buttonFinish.transform as RectTransform).DOAnchorPosX(60f,0.5f).SetEase(Ease.InCubic);
	}

	public void OnClickFinish()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_close");
		(buttonFinish.transform as RectTransform).DOAnchorPosX(60f,0.5f).SetEase(Ease.InBack);
		buttonFinish.enabled = false;
		firstIconBar.DOKill();
		firstIconBar.DOAnchorPosX(-90f,0.5f).SetEase(Ease.InCubic);
		secondIconBar.DOKill();
		secondIconBar.DOAnchorPosX(-150f,0.5f).OnComplete(() => {
			secondIconBar.gameObject.SetActive(false);
		});
		DecoraPartyManager.Instance.ViewController.SaveChanged();
		DecoraPartyManager.Instance.ViewController.ScrollShowScene();

		// The level is only ever raised, never lowered. The UnlockedMap entry is read once by
		// MapViewController.Start to play the unlock effect for map 2.
		if (UnlockManager.instance.GetUnlockMapLevel() < 2)
		{
			BasePageManager.sharedData["UnlockedMap"] = 2;
			UnlockManager.instance.SetMapLevel(2);
		}
		Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
		loading.nextScene = "MapPage";
		loading.delay = 5.5f;
	}

	public void ShowFirstIconBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_open");
		firstIconBar.DOKill();
		firstIconBar.DOAnchorPosX(70f,0.5f).SetEase(Ease.OutCubic);
		ShowFinishBtn();
	}

	public void HideFirstIconBar()
	{
		firstIconBar.DOKill();
		firstIconBar.DOAnchorPosX(-90f,0.5f).SetEase(Ease.InCubic);
	}

	public void ShowSecondIconBar(RectTransform bar)
	{
		HideFinishBtn();
		// Decora, smallrugs and station go to zone 2; table, board and cakes go to zone 3; any
		// other bar (carpet, lighting, sofa) goes to zone 4.
		if (bar == decoraIcons || bar == smallrugsIcons || bar == stationIcons)
			DecoraPartyManager.Instance.ViewController.MoveToZone2();
		else if (bar == tableIcons || bar == boardIcons || bar == cakesIcons)
			DecoraPartyManager.Instance.ViewController.MoveToZone3();
		else 
			DecoraPartyManager.Instance.ViewController.MoveToZone4();
		AudioManager.Instance.PlaySoundEffect("UI/menu_open");
		HideFirstIconBar();
		secondIconBar.gameObject.SetActive(true);
		// Clearing first keeps exactly one group under secondContent, which is why ClearSecondbar
		// only needs to look at child 0.
		ClearSecondbar();
		bar.gameObject.SetActive(true);
		bar.SetParent(secondContent);
		// The group starts one bar-height above its rest position and drops to y 0 after 0.4 s,
		// once the second bar has begun sliding in. For example, a 600-high group starts at y 600.
		bar.anchoredPosition = new Vector2(0f,bar.sizeDelta.y);
		// The content height is set to match the group so the scroll area fits it, and the
		// position is reset to the top.
		secondContent.sizeDelta = new Vector2(secondContent.sizeDelta.x,bar.sizeDelta.y);
		secondContent.anchoredPosition = Vector2.zero;
		secondIconBar.DOKill();
		secondIconBar.DOAnchorPosX(55f,0.5f).SetEase(Ease.OutCubic);
		bar.DOKill();
		bar.DOAnchorPosY(0f,0.5f).SetDelay(0.4f);
	}

	/// <summary>
	/// Parks the current group back under this object, far off-screen at 2000,2000, and hides it.
	/// </summary>
	void ClearSecondbar()
	{
		if (secondContent.childCount > 0)
		{
			RectTransform barToRemove = secondContent.GetChild(0) as RectTransform;
			barToRemove.SetParent(transform);
			barToRemove.anchoredPosition = new Vector2(2000f,2000f);
			barToRemove.gameObject.SetActive(false);
		}
	}

	public void HideSecondBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_close");
		secondIconBar.DOKill();
		// The bar is deactivated only when the slide completes. DOKill in ShowSecondIconBar
		// cancels this callback if a new category opens mid-slide.
		secondIconBar.DOAnchorPosX(-150f,0.5f).OnComplete(() => {
			secondIconBar.gameObject.SetActive(false);
		});
		ShowFirstIconBar();
	}

	public void UnlockIcons()
	{
		// Passing true includes inactive children, which matters because Awake hides every group.
		foreach(var x in boardIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in cakesIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in carpetIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in decoraIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in lightingIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in smallrugsIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in sofaIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in tableIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
		foreach(var x in stationIcons.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
	}

	public void UnlockLevels()
	{
		// Only the first bar's buttons are unlocked here, not the icon groups.
		foreach(var x in firstContent.GetComponentsInChildren<ToolIconButton>(true))
		{
			x.Unlock();
		}
	}
}
