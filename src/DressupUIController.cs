/*
 * Drives the dress-up screen's side menus with DOTween. A first icon bar and a finish button slide
 * in and out, and a second bar holds one item group at a time, borrowed from the hidden groups
 * under this object. Init fills a fan list from GameManager's saved fans, and each fan's click
 * hands its index to DressupManager's view controller. Finishing saves the view, raises the map
 * unlock to at least 6 and starts a loading object for MapPage.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class DressupUIController : MonoBehaviour
{
	public Button buttonFinish;


	[Header("IconBars")]
	public RectTransform firstIconBar;
	public RectTransform firstContent;
	public RectTransform secondIconBar;
	public RectTransform secondContent;
	
	public RectTransform headwearIcons;
	public RectTransform necklaceIcons;
	public RectTransform earringIcons;
	public RectTransform clothIcons;
	public RectTransform dressIcons;
	public RectTransform shoeIcons;
	public RectTransform tippetIcons;
	public RectTransform diyFanIcons;
	public RectTransform fanIconPrefab;

	// Use this for initialization	
	void Awake () {

		// The seven item groups start hidden, and ShowSecondIconBar activates one at a time. The
		// fan group is not listed here; Init shows it while filling it, then hides it.
		headwearIcons.gameObject.SetActive(false);
		necklaceIcons.gameObject.SetActive(false);
		earringIcons.gameObject.SetActive(false);
		clothIcons.gameObject.SetActive(false);
		dressIcons.gameObject.SetActive(false);
		shoeIcons.gameObject.SetActive(false);
		tippetIcons.gameObject.SetActive(false);
	}



	public void Init()
	{
		diyFanIcons.gameObject.SetActive(true);
		// The list is one row of 90 taller than the fan count, so 3 fans give a height of 360.
		diyFanIcons.sizeDelta = new Vector2(diyFanIcons.sizeDelta.x,(GameManager.Instance.diyFans.Count + 1)*90 );		
		// When there are no saved fans, the first existing child is destroyed.
		if (GameManager.Instance.diyFans.Count == 0 && diyFanIcons.childCount > 0)
		{
			Destroy(diyFanIcons.GetChild(0).gameObject);
		}

		ToggleGroup fanGroup = diyFanIcons.GetComponent<ToggleGroup> ();
				
		for (int i = 0; i < GameManager.Instance.diyFans.Count; ++i)
		{
			GameManager.DIYFan diyFan = GameManager.Instance.diyFans[i];
			
			// Sprite keys are built from the fan's fields, so sectorStyle 2 and sectorColor 5 look
			// up "sector2_5_s".
			string query = "sector" + diyFan.sectorStyle + "_" + diyFan.sectorColor;
			query += "_s";
			
			Sprite iconSprite = BasePageManager.cacheSprite[query];

			RectTransform fanIcon = Instantiate(fanIconPrefab);
			// The name is the fan's index, which the click listener parses back with int.Parse.
			fanIcon.name = i + string.Empty;
			fanIcon.SetParent(diyFanIcons);
			fanIcon.localScale = Vector3.one;

			Toggle fanToggle = fanIcon.GetComponent<Toggle>();
			fanToggle.group = fanGroup;

			Image iconImg = fanIcon.FindChild("Sector").GetComponent<Image>();
			iconImg.sprite = iconSprite;
			iconImg.SetNativeSize();

			query = "keel" + diyFan.keelStyle + "_" + diyFan.keelColor;
			query += "_s";

			iconSprite = BasePageManager.cacheSprite[query];
			iconImg = fanIcon.FindChild("Keel").GetComponent<Image>();
			iconImg.sprite = iconSprite;
			iconImg.SetNativeSize();
			
			// The pendant child keeps its prefab sprite when the fan has no pendant.
			if(!string.IsNullOrEmpty(diyFan.pendant))
			{
				query = "pendant_" + diyFan.pendant;
				iconSprite = BasePageManager.cacheSprite[query];
				iconImg = fanIcon.FindChild("Pendant").GetComponent<Image>();
				iconImg.sprite = iconSprite;
				iconImg.SetNativeSize();
			}
			
			//按钮回调函数
			ToolIconButton sectorToolIcon = fanIcon.GetComponent<ToolIconButton>();

			sectorToolIcon.onClickEvent.AddListener(
				() => { DressupManager.Instance.viewController.ChangeFan(int.Parse( sectorToolIcon.name));
				});


		}
		
		diyFanIcons.gameObject.SetActive(false);
	}
	
	
	

	public void ShowFinishBtn()
	{
		buttonFinish.enabled = false;
		// DOKill(false) stops the running tween without completing it, so an earlier OnComplete
		// does not fire. The button is re-enabled only after this 0.5 s slide to x = -60 finishes.
		buttonFinish.transform.DOKill(false);

		(buttonFinish.transform as RectTransform).DOAnchorPosX(-60,0.5f).SetEase(Ease.OutCubic)
			.OnComplete(()=>{
				buttonFinish.enabled = true;
		});
	}





	public void HideFinishBtn()
	{
		// The button stays disabled after hiding, until the next ShowFinishBtn completes.
		buttonFinish.enabled = false;
		buttonFinish.transform.DOKill(false);

		(buttonFinish.transform as RectTransform).DOAnchorPosX(60,0.5f).SetEase(Ease.InCubic);
	}

	public void OnClickFinish()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_close");
		(buttonFinish.transform as RectTransform).DOAnchorPosX(60,0.5f).SetEase(Ease.InBack);
		buttonFinish.enabled = false;
		firstIconBar.DOKill(false);
		firstIconBar.DOAnchorPosX(-90,0.5f)
			.SetEase(Ease.InCubic);
		secondIconBar.DOKill(false);
		secondIconBar.DOAnchorPosX(-150,0.5f)
			.OnComplete(()=>{
				secondIconBar.gameObject.SetActive(false);
			});


		//以后会默认解锁一个关卡
			if(UnlockManager.instance.GetUnlockMapLevel()<6)
			{			
				// Any map unlock level below 6 is raised to 6, both in sharedData and in
				// UnlockManager.
				BasePageManager.sharedData["UnlockedMap"]=6;
				UnlockManager.instance.SetMapLevel(6);
			}


		// The view is saved before the loading object is created for the scene change.
		DressupManager.Instance.viewController.Save();
		var loading = Instantiate(Resources.Load<Loading>("Loading"));
		loading.nextScene = "MapPage";

		// A container scaled above 1.8 gets a 1.5 s loading delay instead of 0.5 s.
		if(DressupManager.Instance.viewController.container.localScale.x > 1.8f)
		{
			loading.delay = 1.5f;
		}
		else
		{

			loading.delay = 0.5f;
		}

		DressupManager.Instance.viewController.ZoomIn();
	}

	public void ShowFirstIconBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_open");
		firstIconBar.DOKill(false);
		firstIconBar.DOAnchorPosX(70,0.5f)
			.SetEase(Ease.OutCubic);
		ShowFinishBtn();

	}



	public void HideFirstIconBar()
	{
		firstIconBar.DOKill(false);
		firstIconBar.DOAnchorPosX(-90,0.5f)
			.SetEase(Ease.InCubic);
	}

	public void ShowSecondIconBar(RectTransform bar)
	{
		HideFinishBtn();

		AudioManager.Instance.PlaySoundEffect("UI/menu_open");

		HideFirstIconBar();

		secondIconBar.gameObject.SetActive(true);

		// The previous group is parked back under this object before the new one is added. This
		// keeps secondContent at a single child, which ClearSecondbar relies on.
		ClearSecondbar();
		bar.gameObject.SetActive(true);
		bar.SetParent(secondContent);
		// The group starts one height below its final place. It slides to y = 0 after a 0.4 s
		// delay, near the end of the bar's 0.5 s slide-in.
		bar.anchoredPosition = new Vector2(0,bar.sizeDelta.y);
		// Content height matches the group and its position resets, so every group opens scrolled
		// to the top.
		secondContent.sizeDelta = new Vector2(secondContent.sizeDelta.x,bar.sizeDelta.y);
		secondContent.anchoredPosition = Vector2.zero;
		secondIconBar.DOKill(false);
		secondIconBar.DOAnchorPosX(55,0.5f)
			.SetEase(Ease.OutCubic);

		bar.DOKill(false);
		bar.DOAnchorPosY(0,0.5f).SetDelay(0.4f);


	}

	void ClearSecondbar()
	{
		// Only child 0 is handled, because ShowSecondIconBar keeps at most one group here.
		if(secondContent.childCount > 0)
		{
			var bar = secondContent.GetChild(0) as RectTransform;
			bar.SetParent(this.transform);
			// The group is moved to 2000,2000 as well as deactivated.
			bar.anchoredPosition = new Vector2(2000,2000);
			bar.gameObject.SetActive(false);
		}
	}
	public void HideSecondBar()
	{
		AudioManager.Instance.PlaySoundEffect("UI/menu_close");

		secondIconBar.DOKill(false);
		secondIconBar.DOAnchorPosX(-150,0.5f)
			.OnComplete(()=>{
				secondIconBar.gameObject.SetActive(false);
			});

		// This also plays the open sound and starts the finish button's slide-in, so both close
		// and open sounds play.
		ShowFirstIconBar();

	}

	IEnumerator ChangeToolSourceTex(string url,ScribbleTool tool)
	{
		var www = new WWW(FileUtil.streamingAssetPath + url);
		yield return www;

		if(www.isDone)
		{
			if(tool.sourceTex)
				DestroyImmediate(tool.sourceTex,false);
			
			Texture2D t2d = www.textureNonReadable;
			t2d.wrapMode = TextureWrapMode.Clamp;
			
			tool.sourceTex = t2d;
		}
		
		if(www.error != null && www.error.Length > 0)
		{
			print(www.error);
		}
		
		www.Dispose();
	}

	public void UnlockIcons()
	{
		// Passing true includes inactive children, which matters because Awake hides these groups.
		// The fan icons are not unlocked here.
		ToolIconButton[] allIcons = headwearIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}
		
		allIcons = necklaceIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}
		
		allIcons = earringIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}
		
		allIcons = clothIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}
		
		allIcons = dressIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}

		allIcons = shoeIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}

		allIcons = tippetIcons.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}

	}

	public void UnlockLevels()
	{
		// This unlocks every ToolIconButton under the first bar's content, inactive ones included.
		ToolIconButton[] allIcons = firstContent.GetComponentsInChildren<ToolIconButton>(true);
		for(int i = 0;i < allIcons.Length;i++)
		{
			allIcons[i].Unlock();
		}
	}




}
