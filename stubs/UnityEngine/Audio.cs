// Stands in for Unity's audio: silent clips; a source prints `music <clip>` for Play, `sound <clip>` for PlayOneShot, `stop <clip>` for Stop.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1;
        public int frequency = 44100, channels = 2;
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
        public int samples { get { return (int)(length * frequency); } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
        public static bool pause;
        static AudioListener() { Engine.onReset += () => { volume = 1; pause = false; }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute, playOnAwake = true;
        bool m_Playing;
        float m_Start;

        public bool isPlaying
        {
            get { return m_Playing && clip != null && (loop || Time.time - m_Start < clip.length / Mathf.Max(pitch, 0.01f)); }
        }

        public float time { get { return m_Playing && clip != null ? (Time.time - m_Start) % clip.length : 0; } }

        void Print(string what, AudioClip c) { Engine.Print(what + " " + c.name); }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true;
            m_Start = Time.time;
            Print("music", clip);
        }

        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c != null) Print("sound", c);
        }

        public void Stop()
        {
            if (m_Playing && clip != null) Print("stop", clip);
            m_Playing = false;
        }

        public void Pause() { m_Playing = false; }
        public void UnPause() { if (clip != null) m_Playing = true; }
    }
}
