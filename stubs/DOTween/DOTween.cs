// Stand-in for DOTween (DG.Tweening): the tweens that the game's scripts start. Each runs linearly
// over the engine's frames from the value it starts at, then calls its OnComplete; a tween whose
// target was destroyed is dropped, and one that throws is logged and dropped.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Unlike DOTween's Kill, this takes no optional complete argument, which in DOTween first
        /// sends the tween to its end value.
        /// </summary>
        public static void Kill(this Tween t)
        {
            DOTween.tweens.Remove(t);
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Start(UnityEngine.Object target, float duration, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        /// <summary>Advances every tween by dt; a finished one is set to its end and calls back.</summary>
        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                if ((object)t.target != null && t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += dt;
                bool done = t.elapsed >= t.duration - 1e-5f;
                if (done) tweens.Remove(t);
                try
                {
                    // Progress here is linear, unlike DOTween, whose default ease is OutQuad.
                    t.apply(done ? 1 : t.elapsed / t.duration);
                    if (done && t.onComplete != null) t.onComplete();
                }
                catch (Exception e)
                {
                    tweens.Remove(t);
                    Debug.LogException(e);
                }
            }
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = getter();
            return Start(null, duration, p => setter(from + (endValue - from) * p));
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = target.alpha;
            return DOTween.Start(target, duration, p => target.alpha = Mathf.Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            Color from = target.color, to = new Color(from.r, from.g, from.b, endValue);
            return DOTween.Start(target, duration, p => target.color = Color.Lerp(from, to, p));
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color from = target.color;
            return DOTween.Start(target, duration, p => target.color = Color.Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.Start(target, duration, p => target.localScale = Vector3.Lerp(from, endValue, p));
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 done = Vector3.zero;
            return DOTween.Start(target, duration, p =>
            {
                target.localScale += byValue * p - done;
                done = byValue * p;
            });
        }

        /// <summary>
        /// The snapping argument is ignored here; in DOTween, true rounds the tweened values to
        /// whole numbers.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.localPosition.x;
            return DOTween.Start(target, duration, p => target.localPosition = new Vector3(Mathf.Lerp(from, endValue, p), target.localPosition.y, target.localPosition.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = target.localPosition.y;
            return DOTween.Start(target, duration, p => target.localPosition = new Vector3(target.localPosition.x, Mathf.Lerp(from, endValue, p), target.localPosition.z));
        }

        /// <summary>Moves to endValue while hopping numJumps times, each jumpPower high.</summary>
        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // DOTween's DOLocalJump returns a Sequence rather than a Tweener, and it honours
            // snapping, which this stub ignores.
            Vector3 from = target.localPosition;
            return DOTween.Start(target, duration, p =>
            {
                float hop = numJumps * p % 1;
                target.localPosition = Vector3.Lerp(from, endValue, p) + Vector3.up * (p >= 1 ? 0 : jumpPower * Mathf.Sin(Mathf.PI * hop));
            });
        }
    }
}
