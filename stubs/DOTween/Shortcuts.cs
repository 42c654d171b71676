// Stands in for DOTween (DG.Tweening): the shortcut, settings and control extensions, and DOTweenAnimation.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(object target, Func<Vector4> get, Action<Vector4> set, Vector4 end, float duration)
        {
            return DOTween.Add(new Tweener(target, get, set, end, duration));
        }

        static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return To(target, () => new Vector4(get(), 0, 0, 0), v => set(v.x), new Vector4(end, 0, 0, 0), duration);
        }

        static Vector4 C(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
        static Color C(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
        static Color A(Color c, float a) { c.a = a; return c; }

        // Transform
        public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(new Vector3(end, end, end), duration); }
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) { return To(t, () => t.localScale, v => t.localScale = v, end, duration); }
        public static Tweener DOMove(this Transform t, Vector3 end, float duration) { return To(t, () => t.position, v => t.position = v, end, duration); }
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) { return To(t, () => t.localPosition, v => t.localPosition = v, end, duration); }
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration)
        {
            return To(t, () => t.localPosition.x, x => { Vector3 p = t.localPosition; p.x = x; t.localPosition = p; }, end, duration);
        }
        // Fast takes the shortest way to each angle; FastBeyond360 turns by end - start as given.
        public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tw = To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration);
            tw.shortestAngles = mode == RotateMode.Fast;
            return tw;
        }

        // RectTransform
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration)
        {
            return To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, end, duration);
        }
        public static Tweener DOAnchorPosX(this RectTransform t, float end, float duration)
        {
            return To(t, () => t.anchoredPosition.x, x => { Vector2 p = t.anchoredPosition; p.x = x; t.anchoredPosition = p; }, end, duration);
        }
        public static Tweener DOAnchorPosY(this RectTransform t, float end, float duration)
        {
            return To(t, () => t.anchoredPosition.y, y => { Vector2 p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, end, duration);
        }

        // Colour and alpha
        public static Tweener DOFade(this Graphic g, float end, float duration) { return To(g, () => g.color.a, a => g.color = A(g.color, a), end, duration); }
        public static Tweener DOColor(this Graphic g, Color end, float duration) { return To(g, () => C(g.color), v => g.color = C(v), C(end), duration); }
        public static Tweener DOFade(this Material m, float end, float duration) { return To(m, () => m.color.a, a => m.color = A(m.color, a), end, duration); }
        public static Tweener DOColor(this Material m, Color end, float duration) { return To(m, () => C(m.color), v => m.color = C(v), C(end), duration); }
        public static Tweener DOFade(this SpriteRenderer r, float end, float duration) { return To(r, () => r.color.a, a => r.color = A(r.color, a), end, duration); }

        // Kills the tweens whose target this is (not those inside a Sequence).
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        // -1 loops forever; 0 counts as 1.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            // Loops below -1 are kept here, so -3 stays -3. DOTween turns them into -1.
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        // The duration given to the shortcut becomes a speed in units per second.
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween { t.speedBased = isSpeedBased; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { t.isPlaying = true; return t; }
    }

    // DOTween's inspector-set tween component: nothing of it is called.
    public class DOTweenAnimation : MonoBehaviour { }
}
