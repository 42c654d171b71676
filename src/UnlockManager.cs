using UnityEngine;

/// <summary>
/// Product ids and what is unlocked. Bought products are read from PlayerPrefs under their id
/// (1 = bought); nothing here makes a purchase. The map level and the rated flag are kept there
/// too.
/// </summary>
public class UnlockManager
{
	// Set by LaunchManager for the store in use.
	public static string full_version = "full_version";
	public static string all_content = "all_content";
	public static string all_level = "all_level";
	public static string no_ads = "no_ads";
	public static string downloadLink = string.Empty;

	private static UnlockManager m_instance;

	public static UnlockManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new UnlockManager();
			}
			return m_instance;
		}
	}

	public bool IsBought(string productId)
	{
		return PlayerPrefs.GetInt(productId, 0) == 1;
	}

	public bool GetUnlockAllContent()
	{
		return IsBought(all_content) || IsBought(full_version);
	}

	public bool GetUnlockAllLevel()
	{
		return IsBought(all_level) || IsBought(full_version);
	}

	/// <summary>
	/// 1 = only the first map menu is open.
	/// </summary>
	public int GetUnlockMapLevel()
	{
		return PlayerPrefs.GetInt("UnlockMapLevel", 1);
	}

	public void SetMapLevel(int level)
	{
		PlayerPrefs.SetInt("UnlockMapLevel", level);
		PlayerPrefs.Save();
	}

	public bool GetRateused()
	{
		return PlayerPrefs.GetInt("RateUsed", 0) == 1;
	}

	public void SetRateused()
	{
		PlayerPrefs.SetInt("RateUsed", 1);
		PlayerPrefs.Save();
	}
}
