using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Kept singleton that plays clips loaded from Resources: sound effects as one-shots (a delayed
/// one waits in a coroutine, so StopAllCoroutines cancels it) and music on one source a path.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager m_instance;

	public static AudioManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("AudioManager");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<AudioManager>();
				m_instance.m_effectSource = go.AddComponent<AudioSource>();
			}
			return m_instance;
		}
	}

	// Scales the volume of music played as background music.
	public float bgMusicVolume = 1f;

	private AudioSource m_effectSource;
	private Dictionary<string, AudioSource> m_musicSources = new Dictionary<string, AudioSource>();

	public void PlaySoundEffect(string path, float volume = 1, float delay = 0)
	{
		PlaySoundEffect(Resources.Load<AudioClip>(path), volume, delay);
	}

	public void PlaySoundEffect(AudioClip clip, float volume = 1, float delay = 0)
	{
		if (delay > 0)
		{
			StartCoroutine(PlayLater(clip, volume, delay));
		}
		else
		{
			m_effectSource.PlayOneShot(clip, volume);
		}
	}

	IEnumerator PlayLater(AudioClip clip, float volume, float delay)
	{
		yield return new WaitForSeconds(delay);
		m_effectSource.PlayOneShot(clip, volume);
	}

	/// <summary>
	/// Plays on the source kept for this path, restarting it if it already plays.
	/// </summary>
	public void PlayMusic(string path, float volume, bool loop, bool isBgMusic)
	{
		AudioSource source;
		if (!m_musicSources.TryGetValue(path, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			m_musicSources[path] = source;
		}
		source.clip = Resources.Load<AudioClip>(path);
		source.loop = loop;
		source.volume = isBgMusic ? volume * bgMusicVolume : volume;
		source.Play();
	}

	public void StopMusicByPath(string path)
	{
		AudioSource source;
		if (m_musicSources.TryGetValue(path, out source))
		{
			source.Stop();
		}
	}
}
