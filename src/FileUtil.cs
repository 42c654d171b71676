using UnityEngine;

public static class FileUtil
{
	// WWW url of the streaming assets folder, ending with "/".
	public static string streamingAssetPath
	{
		get { return "file://" + Application.streamingAssetsPath + "/"; }
	}
}
