using UnityEngine;

public class PluginManager
{
	private static PluginManager s_instance;

	public static PluginManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new PluginManager();
			}
			return s_instance;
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
