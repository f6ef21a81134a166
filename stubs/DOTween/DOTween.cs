// Stand-in for DOTween (DG.Tweening): tweens advanced each frame by a hidden runner in the engine stand-in.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases exist in this stub, while DOTween's Ease has many more. A curve not listed
    /// here does not compile.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCirc }

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal bool hasTarget, dead;
        Func<Action<float>> begin;
        Action<float> apply;
        float duration, elapsed;
        int loops = 1, done;
        Ease ease = Ease.OutQuad;
        TweenCallback onStart, onComplete;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            hasTarget = !ReferenceEquals(target, null);
            this.duration = duration;
            this.begin = begin;
        }

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener SetLoops(int loops) { this.loops = loops; return this; }
        public Tweener OnStart(TweenCallback c) { onStart = c; return this; }
        public Tweener OnComplete(TweenCallback c) { onComplete = c; return this; }

        static void call(TweenCallback c)
        {
            if (c == null) return;
            try { c(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        float eval(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        internal void step(float dt)
        {
            if (apply == null)
            {
                apply = begin();
                call(onStart);
            }
            elapsed += dt;
            if (elapsed < duration)
            {
                apply(eval(elapsed / duration));
                return;
            }
            if (loops < 0 || ++done < loops)
            {
                elapsed = duration > 0 ? elapsed % duration : 0;
                apply(duration > 0 ? eval(elapsed / duration) : 1);
                return;
            }
            apply(1);
            dead = true;
            call(onComplete);
        }
    }

    class TweenRunner : MonoBehaviour
    {
        internal readonly List<Tweener> tweens = new List<Tweener>();

        void Update()
        {
            int n = tweens.Count;
            for (int i = 0; i < n; i++)
            {
                Tweener t = tweens[i];
                if (t.dead) continue;
                if (t.hasTarget && t.target == null) { t.dead = true; continue; }
                try { t.step(Time.deltaTime); }
                catch (Exception e) { t.dead = true; Debug.LogError(e); }
            }
            tweens.RemoveAll(t => t.dead);
        }
    }

    public static class DOTween
    {
        internal static TweenRunner runner;

        internal static TweenRunner getRunner()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            return runner;
        }

        internal static Tweener add(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            Tweener t = new Tweener(target, duration, begin);
            getRunner().tweens.Add(t);
            return t;
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return add(null, duration, () =>
            {
                Vector2 from = getter();
                return t => setter(Vector2.Lerp(from, endValue, t));
            });
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.add(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Color.Lerp(from, endValue, t);
            });
        }

        /// <summary>
        /// DOTween's DOKill returns how many tweens it killed and takes an optional complete flag.
        /// This stub returns nothing and always kills without completing.
        /// </summary>
        public static void DOKill(this Component target)
        {
            if (DOTween.runner == null) return;
            foreach (Tweener t in DOTween.runner.tweens)
                if (ReferenceEquals(t.target, target)) t.dead = true;
        }
    }
}
