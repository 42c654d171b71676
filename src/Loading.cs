using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen (prefabs "Loading" and "Loading2"). Kept across the load: waits delay, loads
/// nextScene, stays until the new page has preloaded and run Init, then goes and lets the page
/// start.
/// </summary>
public class Loading : MonoBehaviour
{
	public static Loading current;

	public string nextScene;
	public float delay = 0.5f;
	// When false the screen goes as soon as the page is ready; when true it shows at least
	// MIN_SHOW_TIME after the scene load.
	public bool showLoadingAlways = true;

	const float MIN_SHOW_TIME = 1f;

	private Action m_onRemoved;

	void Awake()
	{
		current = this;
		DontDestroyOnLoad(gameObject);
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(delay);
		float loadTime = Time.time;
		SceneManager.LoadScene(nextScene);
		while (m_onRemoved == null)
		{
			yield return null;
		}
		if (showLoadingAlways)
		{
			while (Time.time < loadTime + MIN_SHOW_TIME)
			{
				yield return null;
			}
		}
		if (current == this)
		{
			current = null;
		}
		Destroy(gameObject);
		m_onRemoved();
	}

	/// <summary>
	/// Called by the new page after its Init.
	/// </summary>
	public void PageReady(Action onLoadingRemoved)
	{
		m_onRemoved = onLoadingRemoved;
	}
}
