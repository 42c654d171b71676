using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every page: preloads the page's pictures from the streaming assets into the shared
/// caches, then runs Init and hands over to the loading screen, which calls OnLoadingRemoved once
/// it has gone.
/// </summary>
public abstract class BasePageManager : MonoBehaviour
{
	public enum AssetType
	{
		Sprite,
		Texture2D
	}

	[Serializable]
	public class Asset
	{
		// Relative to the streaming assets folder, e.g. "module1/sofa/sofa_1.png".
		public string path;
		// Cache key; the path is used when it is empty.
		public string key;
		public AssetType type = AssetType.Sprite;
		public Vector2 pivot = Vector2.one * 0.5f;
		public SpriteMeshType meshType = SpriteMeshType.FullRect;
	}

	// Shared by all pages and kept across scene loads.
	public static Dictionary<string, Sprite> cacheSprite = new Dictionary<string, Sprite>();
	public static Dictionary<string, Texture2D> cacheTexture2D = new Dictionary<string, Texture2D>();
	public static Dictionary<string, object> sharedData = new Dictionary<string, object>();

	public List<Asset> preloadAssets = new List<Asset>();

	// True once Init has run.
	protected bool m_inited;

	/// <summary>
	/// The base work runs from Start, since the pages declare their own Awake.
	/// </summary>
	void Start()
	{
		StartPreLoad();
	}

	public virtual void StartPreLoad()
	{
		StartCoroutine(PreLoad());
	}

	public virtual void AddPreloadAssets(List<Asset> assets)
	{
		preloadAssets.AddRange(assets);
	}

	IEnumerator PreLoad()
	{
		for (int i = 0; i < preloadAssets.Count; i++)
		{
			Asset asset = preloadAssets[i];
			string key = string.IsNullOrEmpty(asset.key) ? asset.path : asset.key;
			WWW www = new WWW(FileUtil.streamingAssetPath + asset.path);
			yield return www;
			Texture2D tex = www.textureNonReadable;
			if (asset.type == AssetType.Sprite)
			{
				cacheSprite[key] = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), asset.pivot, 100, 0, asset.meshType);
			}
			else
			{
				cacheTexture2D[key] = tex;
			}
			www.Dispose();
		}
		Init();
		m_inited = true;
		// Started directly, without a loading screen, the page goes on at once.
		if (Loading.current != null)
		{
			Loading.current.PageReady(OnLoadingRemoved);
		}
		else
		{
			OnLoadingRemoved();
		}
	}

	protected abstract void Init();

	protected abstract void OnLoadingRemoved();
}
