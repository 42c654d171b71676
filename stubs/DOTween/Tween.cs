// Stands in for DOTween (DG.Tweening): tweens, sequences and their updater, over the engine stand-in's frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // The In/Out/InOut power families keep this order: EaseValue derives power and kind from it.
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, OutCirc, OutExpo, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        public object target;
        public TweenCallback onComplete;
        internal float duration, delay, elapsed, elapsedDelay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool speedBased, started, delayDone, isComplete, isPlaying = true, active = true;
        internal Sequence parent;

        internal float fullDuration { get { return delay + duration * Math.Max(loops, 1); } }

        // Reads start values on the first run, after the delay.
        protected virtual void Startup() { }

        // Applies the eased position k (0 start, 1 end; beyond for overshooting eases).
        protected abstract void Apply(float k);

        internal void Advance(float dt)
        {
            if (!delayDone)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                delayDone = true;
            }
            Goto(elapsed + dt);
        }

        // t: time since the end of the delay.
        internal void Goto(float t)
        {
            if (!active || isComplete) return;
            UnityEngine.Object o = target as UnityEngine.Object;
            if ((object)o != null && o == null) { Kill(); return; }
            if (!started) { started = true; Startup(); }
            elapsed = t;
            if (loops >= 0 && t >= duration * loops - 1e-4f)
            {
                isComplete = true;
                Apply(Eased(loops - 1, duration));
                if (parent == null) active = false;
                if (onComplete != null) onComplete();
                return;
            }
            int loop = duration > 0 ? (int)(t / duration) : 0;
            Apply(Eased(loop, t - loop * duration));
        }

        float Eased(int loop, float p)
        {
            float k = duration > 0 ? Math.Min(p / duration, 1f) : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
            return EaseValue(ease, k);
        }

        internal static float EaseValue(Ease e, float t)
        {
            const float s = 1.70158f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.OutCirc: t -= 1; return (float)Math.Sqrt(Math.Max(0f, 1 - t * t));
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.Unset: e = Ease.OutQuad; break;
            }
            int i = e - Ease.InQuad, n = 2 + i / 3;
            switch (i % 3)
            {
                case 0: return (float)Math.Pow(t, n);
                case 1: return 1 - (float)Math.Pow(1 - t, n);
                default: return t < 0.5f ? (float)Math.Pow(2 * t, n) / 2 : 1 - (float)Math.Pow(2 - 2 * t, n) / 2;
            }
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && !isComplete && loops >= 0) { delayDone = true; Goto(duration * loops); }
            active = false;
            OnKill();
        }

        internal virtual void OnKill() { }

        public CustomYieldInstruction WaitForCompletion() { return new TweenWait(this); }

        sealed class TweenWait : CustomYieldInstruction
        {
            readonly Tween m_Tween;
            public TweenWait(Tween t) { m_Tween = t; }
            public override bool keepWaiting { get { return m_Tween.active && !m_Tween.isComplete; } }
        }
    }

    // A tween of up to four floats between a getter and a setter (vectors, colours, single axes).
    public class Tweener : Tween
    {
        readonly Func<Vector4> m_Get;
        readonly Action<Vector4> m_Set;
        Vector4 m_Start, m_End;
        internal bool shortestAngles;

        internal Tweener(object target, Func<Vector4> get, Action<Vector4> set, Vector4 end, float duration)
        {
            this.target = target;
            m_Get = get;
            m_Set = set;
            m_End = end;
            this.duration = duration;
        }

        protected override void Startup()
        {
            m_Start = m_Get();
            Vector4 s = m_Start;
            if (shortestAngles)
                m_End = new Vector4(s.x + Mathf.DeltaAngle(s.x, m_End.x), s.y + Mathf.DeltaAngle(s.y, m_End.y), s.z + Mathf.DeltaAngle(s.z, m_End.z), 0);
            if (speedBased)
            {
                Vector4 d = m_End - s;
                float dist = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z + d.w * d.w);
                // This runs at the tween's first update, after Append has already sized its slot
                // in a Sequence from the speed value, whereas DOTween ignores the speed-based
                // setting on tweens inside a Sequence.
                duration = duration > 0 ? dist / duration : 0;
            }
        }

        protected override void Apply(float k) { m_Set(m_Start + (m_End - m_Start) * k); }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> m_Items = new List<Tween>();
        readonly List<float> m_Starts = new List<float>();

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t)
        {
            t.parent = this;
            m_Starts.Add(duration);
            m_Items.Add(t);
            duration += t.fullDuration;
            return this;
        }

        protected override void Apply(float k)
        {
            float time = k * duration;
            for (int i = 0; i < m_Items.Count; i++)
            {
                float t = time - m_Starts[i] - m_Items[i].delay;
                // An item that has completed ignores every later Goto, so when a looping or yoyo
                // Sequence runs again its finished items are neither replayed nor rewound, unlike
                // DOTween, which plays nested tweens on each loop.
                if (t >= 0) m_Items[i].Goto(t);
            }
        }

        internal override void OnKill() { foreach (Tween t in m_Items) t.active = false; }
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static Updater s_Updater;

        static DOTween() { Engine.onReset += () => { s_Tweens.Clear(); s_Updater = null; }; }

        internal static T Add<T>(T t) where T : Tween
        {
            if (s_Updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Updater = go.AddComponent<Updater>();
            }
            s_Tweens.Add(t);
            return t;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in s_Tweens.ToArray())
                if (t.active && t.parent == null && ReferenceEquals(t.target, targetOrId)) { t.Kill(complete); n++; }
            return n;
        }

        static void Update(float dt)
        {
            foreach (Tween t in s_Tweens.ToArray())
                if (t.active && t.parent == null && t.isPlaying) t.Advance(dt);
            s_Tweens.RemoveAll(t => !t.active || t.parent != null);
        }

        // DOTween's hidden, kept component that runs every live tween once a frame.
        internal sealed class Updater : MonoBehaviour
        {
            void Update() { DOTween.Update(Time.deltaTime); }
        }
    }
}
