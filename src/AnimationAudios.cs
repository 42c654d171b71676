using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Plays its voice clips one after another, each for its length, and reports the index of the
/// clip playing through onChange, then -1 when the last one has ended.
/// </summary>
public class AnimationAudios : MonoBehaviour
{
    public AudioClip[] audios;

    public Action<int> onChange;

    IEnumerator Start()
    {
        // One frame first, so the listeners bind in their own Start.
        yield return null;

        for (int i = 0; i < audios.Length; i++)
        {
            AudioManager.Instance.PlaySoundEffect(audios[i]);
            Report(i);
            yield return new WaitForSeconds(audios[i].length);
        }
        Report(-1);
    }

    void Report(int index)
    {
        if (onChange != null)
        {
            onChange(index);
        }
    }
}
