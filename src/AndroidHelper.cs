using UnityEngine;

public static class AndroidHelper
{
	/// <summary>
	/// The Android IAP plugin's manager; its static "platformCode" names the store.
	/// </summary>
	public static AndroidJavaObject getIapManagerAndroidObject()
	{
		return new AndroidJavaObject("com.studio.plugin.iap.IapManager");
	}
}
