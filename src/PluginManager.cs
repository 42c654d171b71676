/*
 * Lazily created singleton: ads count as removed when either the no-ads or the full-version
 * purchase is recorded, and QuitGame closes the application.
 */
using UnityEngine;

public class PluginManager
{
	private static PluginManager m_instance;

	public static PluginManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new PluginManager();
			}
			return m_instance;
		}
	}

	public bool IsAdRemovedByIAP
	{
		get { return UnlockManager.instance.IsBought(UnlockManager.no_ads) || UnlockManager.instance.IsBought(UnlockManager.full_version); }
	}

	public void QuitGame()
	{
		Application.Quit();
	}
}
