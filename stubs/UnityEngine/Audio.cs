// Stands in for Unity's audio: silent clips; a source prints `music <clip>` for Play, `sound <clip>` for PlayOneShot, `stop <clip>` for Stop.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1;
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        static AudioListener() { Engine.onReset += () => { volume = 1; }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        bool m_Playing;

        void Print(string what, AudioClip c) { Engine.Print(what + " " + c.name); }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true;
            Print("music", clip);
        }

        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c != null) Print("sound", c);
        }

        public void Stop()
        {
            if (m_Playing && clip != null) Print("stop", clip);
            m_Playing = false;
        }
    }
}
