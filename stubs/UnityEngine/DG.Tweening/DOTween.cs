// Stand-in for DOTween (DG.Tweening): tweens that carry a value to its end over game time, stepped each frame
// by a runner component on a kept "[DOTween]" object, as DOTween does.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, InQuint, OutExpo, OutQuad }

    public class Tweener
    {
        internal Object target;
        internal float duration, elapsed, distance;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;
        public Tweener SetEase(Ease e) { ease = e; return this; }
        /// <summary>The duration given was a speed in units per second; at speed 0 the tween stays where it is until killed.</summary>
        public Tweener SetSpeedBased() { duration = duration > 0 ? distance / duration : float.PositiveInfinity; return this; }
        public Tweener Restart() { elapsed = 0; Runner.Add(this); return this; }
    }

    class Runner : MonoBehaviour
    {
        static Runner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener t)
        {
            if (runner == null || !Host.components.Contains(runner))
            {
                bool asset = Host.buildingAsset; Host.buildingAsset = false;
                var g = new GameObject("[DOTween]");
                Host.buildingAsset = asset;
                g.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(g);
                runner = g.AddComponent<Runner>();
            }
            if (!runner.tweens.Contains(t)) runner.tweens.Add(t);
        }
        internal static Tweener To(Object target, float duration, float distance, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, distance = Math.Abs(distance), apply = apply };
            Add(t);
            return t;
        }
        internal static int Kill(Object target) { return runner == null ? 0 : runner.tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                t.apply(Eval(t.ease, p));
                if (p >= 1) tweens.Remove(t);
            }
        }
        static float Eval(Ease e, float p)
        {
            switch (e)
            {
                case Ease.InBack: return p * p * (2.70158f * p - 1.70158f);
                case Ease.InQuint: return p * p * p * p * p;
                case Ease.OutExpo: return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
                case Ease.OutQuad: return p * (2 - p);
                default: return p;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = t.localScale;
            return Runner.To(t, duration, (to - from).magnitude, p => t.localScale = Vector3.LerpUnclamped(from, to, p));
        }
        public static Tweener DOScale(this Transform t, float to, float duration) { return t.DOScale(new Vector3(to, to, to), duration); }
        public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = t.localPosition;
            return Runner.To(t, duration, (to - from).magnitude, p => t.localPosition = Vector3.LerpUnclamped(from, to, p));
        }
        public static Tweener DOMoveX(this Transform t, float to, float duration)
        {
            float from = t.position.x;
            return Runner.To(t, duration, to - from, p => { Vector3 v = t.position; v.x = from + (to - from) * p; t.position = v; });
        }
        public static Tweener DOLocalMoveX(this Transform t, float to, float duration, bool snapping)
        {
            float from = t.localPosition.x;
            return Runner.To(t, duration, to - from, p =>
            {
                Vector3 v = t.localPosition;
                v.x = from + (to - from) * p;
                if (snapping) v.x = (float)Math.Round(v.x);
                t.localPosition = v;
            });
        }
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 to, float duration)
        {
            Vector3 from = t.anchoredPosition3D;
            return Runner.To(t, duration, (to - from).magnitude, p => t.anchoredPosition3D = Vector3.LerpUnclamped(from, to, p));
        }
        public static Tweener DOFade(this CanvasGroup g, float to, float duration)
        {
            float from = g.alpha;
            return Runner.To(g, duration, to - from, p => g.alpha = from + (to - from) * p);
        }
        public static int DOKill(this Component target) { return Runner.Kill(target); }
    }
}
namespace DG.Tweening.Plugins.Options { public struct VectorOptions { } }
