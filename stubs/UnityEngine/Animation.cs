// Stands in for Unity's Animator and ParticleSystem: they record what was asked (no animation is played).
using System;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // The last state played and the last trigger set, for the host and tests to read.
        public string state, trigger;

        public void Play(string stateName) { state = stateName; }
        public void SetTrigger(string name) { trigger = name; }
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }

        void Each(bool withChildren, Action<ParticleSystem> f)
        {
            if (!withChildren) f(this);
            else foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) f(p);
        }

        public void Play(bool withChildren = true) { Each(withChildren, p => p.m_Playing = true); }
        public void Stop(bool withChildren = true) { Each(withChildren, p => p.m_Playing = false); }
    }
}
