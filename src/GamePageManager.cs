using UnityEngine;
using System;

/// <summary>
/// Page of the game: praise sounds, the scene lock, purchase watching and Escape back to the map.
/// </summary>
public abstract class GamePageManager : BasePageManager
{
	public static GamePageManager gamePageInstance;

	// Map menu order: a scene opens once the map level reaches its place in this list.
	static readonly string[] m_sceneOrder = { "DecoraParty", "FanDiy", "Makeup", "Facepaint", "Dressup", "PartyPage" };
	static readonly string[] m_praiseSounds = { "Effect/2 - Great", "Effect/6 - Great job", "Effect/7 - Great job 2" };

	private bool m_contentUnlocked;
	private bool m_levelsUnlocked;

	public override void StartPreLoad()
	{
		gamePageInstance = this;
		base.StartPreLoad();
	}

	public void PlayRandomSound()
	{
		AudioManager.Instance.PlaySoundEffect(m_praiseSounds[UnityEngine.Random.Range(0, m_praiseSounds.Length)]);
	}

	/// <summary>
	/// Calls back at once when the scene is open; otherwise opens the shop popup and the game does
	/// not start.
	/// </summary>
	public void ShowSceneLock(string scene, Action callBack)
	{
		int level = Array.IndexOf(m_sceneOrder, scene) + 1;
		if (UnlockManager.instance.GetUnlockMapLevel() >= level || UnlockManager.instance.GetUnlockAllLevel())
		{
			callBack();
			return;
		}
		Transform popUp = Instantiate(Resources.Load<Transform>("IapPopUp"));
		popUp.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
		popUp.localScale = Vector3.one;
		popUp.localPosition = Vector3.zero;
	}

	void Update()
	{
		if (m_inited)
		{
			// Each runs once, as soon as the purchase is recorded (also when it was made before).
			if (!m_contentUnlocked && UnlockManager.instance.GetUnlockAllContent())
			{
				m_contentUnlocked = true;
				OnUnlockContents();
			}
			if (!m_levelsUnlocked && UnlockManager.instance.GetUnlockAllLevel())
			{
				m_levelsUnlocked = true;
				OnUnlockLevels();
			}
		}
		if (Loading.current == null && Input.GetKeyDown(KeyCode.Escape) && BackMapAlertPopController.instance == null)
		{
			BackMapAlertPopController alert = BackMapAlertPopController.CreateAlert();
			if (alert)
			{
				BackMapAlertPopController.instance = alert;
				alert.Show((bool result) =>
				{
					if (result)
					{
						AudioManager.Instance.StopAllCoroutines();
						Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
						loading.nextScene = "MapPage";
					}
				});
			}
		}
	}

	protected abstract void OnUnlockContents();

	protected abstract void OnUnlockLevels();
}
