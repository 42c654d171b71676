// Stands in for Unity's Animator and ParticleSystem: they record what was asked (no animation is played).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1;
        public bool applyRootMotion;
        // The last state played and the last trigger set, for the host and tests to read.
        public string state, trigger;
        Dictionary<string, object> m_Params = new Dictionary<string, object>();

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
        public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
        public void SetTrigger(string name) { trigger = name; m_Params[name] = true; }
        public void ResetTrigger(string name) { m_Params.Remove(name); if (trigger == name) trigger = null; }
        public void SetBool(string name, bool value) { m_Params[name] = value; }
        public void SetInteger(string name, int value) { m_Params[name] = value; }
        public void SetFloat(string name, float value) { m_Params[name] = value; }
        public bool GetBool(string name) { object v; return m_Params.TryGetValue(name, out v) && v is bool && (bool)v; }
        public int GetInteger(string name) { object v; return m_Params.TryGetValue(name, out v) && v is int ? (int)v : 0; }
        public float GetFloat(string name) { object v; return m_Params.TryGetValue(name, out v) && v is float ? (float)v : 0; }
    }

    public class ParticleSystem : Component
    {
        bool m_Playing;

        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }

        void Each(bool withChildren, Action<ParticleSystem> f)
        {
            if (!withChildren) f(this);
            else foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) f(p);
        }

        public void Play(bool withChildren = true) { Each(withChildren, p => p.m_Playing = true); }
        public void Stop(bool withChildren = true) { Each(withChildren, p => p.m_Playing = false); }
        public void Pause(bool withChildren = true) { Each(withChildren, p => p.m_Playing = false); }
        public void Clear(bool withChildren = true) { }
        public void Emit(int count) { }
    }
}
