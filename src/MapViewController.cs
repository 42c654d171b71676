/*
 * Runs the map page, whose menus entries are tinted grey when locked and white when unlocked, with
 * colliders enabled only on playable ones. Start reads the unlock level and an optional one-shot
 * UnlockedMap entry; if it is present, the newly unlocked entry stays grey and unclickable until
 * ShowMenus plays its unlock effect. Clicks go through OnClick to LoadLevel, which animates the
 * chosen entry and spawns the Loading object. Awake and OnDestroy both reset every material after
 * the first to grey.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MapViewController : MonoBehaviour 
{
	[Space]
	public Transform menuContainer;
	public GameObject jasmine;
	public SpriteRenderer menuBg;

	public Transform[] menus;
	public Material[] menuMats;
	public ParticleSystem menuParticle;

	private bool m_haveUnlockMap;
	private int m_currentUnlockMap;

	void Awake()
	{
		// Starting at 1 leaves menuMats[0] untouched.
		for (int i = 1;i < menuMats.Length;i++)
			menuMats[i].color = new Color(0.5f,0.5f,0.5f,1f);
	}

	public void Init()
	{
		menuBg.sprite = BasePageManager.cacheSprite["select/select_UI.png"];
	}

	void Start()
	{
		int currentUnlockSceneIndex = UnlockManager.instance.GetUnlockMapLevel();
		if (BasePageManager.sharedData.ContainsKey("UnlockedMap"))
		{
			m_currentUnlockMap = (int)BasePageManager.sharedData["UnlockedMap"];
			// The entry is removed so that a later visit does not replay the effect. The value is
			// clamped to menus.Length; for example, 2 disables menus[1] until UnlockMapEffect
			// re-enables it.
			BasePageManager.sharedData.Remove("UnlockedMap");
			m_haveUnlockMap = true;
			if (m_currentUnlockMap > menus.Length)
				m_currentUnlockMap = menus.Length;
			
			menus[m_currentUnlockMap-1].GetComponent<Collider2D>().enabled = false;

			// Entries before the new one that are within the unlock level turn white, and their OK
			// mark pops from 0 to 0.9 scale; the rest turn grey and unclickable.
			for (int i = 0;i < m_currentUnlockMap - 1;i++)
			{
				if (i < currentUnlockSceneIndex)
				{
					menuMats[i].color = new Color(1f,1f,1f,1f);
					Transform OK = menus[i].FindChild("OK");
					OK.gameObject.SetActive(true);
					OK.transform.localScale = Vector3.zero;
					OK.transform.DOScale(Vector3.one * 0.9f,0.3f).SetEase(Ease.OutBack);
				}
				else
				{
					menus[i].GetComponent<Collider2D>().enabled = false;
					menuMats[i].color = new Color(0.5f,0.5f,0.5f,1f);
				}
			}
			for (int i = m_currentUnlockMap - 1;i < 6;i++)
				menus[i].GetComponent<Collider2D>().enabled = false;
		}
		else
		{
			for (int i = 0;i < menus.Length;i++)
			{
				if (i < currentUnlockSceneIndex)
				{
					menuMats[i].color = new Color(1f,1f,1f,1f);
					// Every unlocked entry except the last one gets an OK mark. For example, level
					// 3 marks entries 0 and 1, leaves entry 2 white with no mark, and greys out 3
					// onward.
					if (i < currentUnlockSceneIndex - 1)
					{
						Transform OK = menus[i].FindChild("OK");
						OK.gameObject.SetActive(true);
					}
				}
				else
				{
					menus[i].GetComponent<Collider2D>().enabled = false;
					menuMats[i].color = new Color(0.5f,0.5f,0.5f,1f);
				}
			}
		}
		if (GameManager.Instance.savedJasmine)
		{
			// DestroyImmediate removes the default child at once, so the GetComponentInChildren
			// call below finds the Animator of the saved copy rather than the old one.
			DestroyImmediate(jasmine.transform.GetChild(0).gameObject);
			GameObject jasmineSave = Instantiate(GameManager.Instance.savedJasmine);
			jasmineSave.transform.parent = jasmine.transform;
			jasmineSave.transform.localScale = Vector3.one;
			jasmineSave.transform.localPosition = Vector3.zero;
			jasmineSave.SetActive(true);
		}

		jasmine.GetComponentInChildren<Animator>().Play("jasmine_breath");
	}

	public IEnumerator ShowMenus()
	{
		yield return new WaitForSeconds(0.1f);

		UnlockMapEffect();
		// RandomAnim first fires after 1 s and then every 5 s until CancelInvoke in LoadLevel.
		InvokeRepeating("RandomAnim",1f,5f);
	}

	void RandomAnim()
	{
		string name = string.Empty;
		// Above 0.8 plays standby_1, 0.6 to 0.8 plays standby_2, 0.4 to 0.6 plays standby_3, and
		// about 40% of calls play nothing.
		float rnd = Random.value;
		if (rnd > 0.8f)
			name = "standby_1";
		else if (rnd > 0.6f)
			name = "standby_2";
		else if (rnd > 0.4f)
			name = "standby_3";
		// The jasmine check skips the call once the object has been destroyed.
		if (!string.IsNullOrEmpty(name) && jasmine)
			jasmine.GetComponentInChildren<Animator>().SetTrigger(name);
	}

	void UnlockMapEffect()
	{
		if (m_haveUnlockMap)
		{
			// The material is set to grey first, so it always tweens from grey to white. The
			// collider is enabled last, making the entry clickable.
			menuMats[m_currentUnlockMap-1].color = new Color(0.5f,0.5f,0.5f,1f);
			menuMats[m_currentUnlockMap-1].DOColor(Color.white,0.5f);
			menus[m_currentUnlockMap-1].FindChild("UnlockParticle").GetComponent<ParticleSystem>().Play();
			AudioManager.Instance.PlaySoundEffect("UI/congratulations");
			menus[m_currentUnlockMap-1].GetComponent<Collider2D>().enabled = true;
		}
	}
		
	void OnClick(SpriteLayerInputManager.TouchEvent evt)
	{
		// Dispatch goes by object name; any other name is ignored.
		switch (evt.pointerOnObject.name)
		{
			case "Menu0":
				AudioManager.Instance.PlaySoundEffect("Select/party decoration");
				LoadLevel("DecoraParty",evt.pointerOnObject.transform);
				break;
			case "Menu1":
				AudioManager.Instance.PlaySoundEffect("Select/feature fan design");
				LoadLevel("FanDiy",evt.pointerOnObject.transform);
				break;
			case "Menu2":
				AudioManager.Instance.PlaySoundEffect("Select/makeup");
				LoadLevel("Makeup",evt.pointerOnObject.transform);
				break;
			case "Menu3":
				AudioManager.Instance.PlaySoundEffect("Select/mask facepaint");
				LoadLevel("Facepaint",evt.pointerOnObject.transform);
				break;
			case "Menu4":
				AudioManager.Instance.PlaySoundEffect("Select/dress up");
				LoadLevel("Dressup",evt.pointerOnObject.transform);
				break;
			case "Menu5":
				AudioManager.Instance.PlaySoundEffect("Select/party time");
				LoadLevel("PartyPage",evt.pointerOnObject.transform);
				break;
		}
	}

	void LoadLevel(string levelName,Transform btn)
	{
		AudioManager.Instance.PlaySoundEffect("UI/button_common");
		CancelInvoke();
		Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
		// That is 2.75 s before the scene switch.
		loading.delay = 1.25f + 1.5f;
		loading.nextScene = levelName;
		DestroyImmediate(menuContainer.GetComponent<Animator>());
		// Disabling every collider blocks a second selection while the transition runs.
		foreach(Transform x in menus)
		{
			x.GetComponent<Collider2D>().enabled = false;
		}
		// The chosen entry pulses to 0.7 and then 0.6, then grows to 1 while moving to the origin
		// at z -10, where the particle plays. Behind it, at local z 1, a shine sprite spins
		// forever.
		Sequence seq = DOTween.Sequence();
		seq.Append(btn.DOScale(0.7f,0.2f));
		seq.Append(btn.DOScale(0.6f,0.2f));
		seq.Play().OnComplete(() => {
			btn.DOScale(1f,1f).SetEase(Ease.OutCubic);
			btn.DOMove(new Vector3(0f,0f,-10f),1f).SetEase(Ease.InOutCubic).OnComplete(() => {
					menuParticle.Play();
					AudioManager.Instance.PlaySoundEffect("UI/blink");
				});
			GameObject obj = new GameObject();
			obj.transform.parent = btn;
			obj.transform.localPosition = new Vector3(0f,0f,1f);
			obj.transform.localScale = Vector3.zero;
			obj.transform.DOScale(Vector3.one * 0.85f,0.25f).SetEase(Ease.OutBack).SetDelay(0.5f);
			SpriteRenderer spr = obj.AddComponent<SpriteRenderer>();
			spr.sprite = BasePageManager.cacheSprite["select/Shine.png"];
			obj.transform.DOLocalRotate(new Vector3(0f,0f,360f),10f,RotateMode.FastBeyond360).SetLoops(-1,LoopType.Restart).SetEase(Ease.Linear);
		});

		// The other entries shrink away after 0.5 s, and the background fades out after 1 s.
		foreach (Transform x in menus)
		{
			if (x != btn)
			{
				x.DOScale(Vector3.zero,0.5f).SetEase(Ease.InBack).SetDelay(0.5f);
			}
		}
		menuBg.DOFade(0f, 0.5f).SetDelay(1f);
	}

	void OnDestroy()
	{
		for (int i = 1;i < menuMats.Length;i++)
			menuMats[i].color = new Color(0.5f,0.5f,0.5f,1f);
	}
}
