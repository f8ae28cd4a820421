// Stand-in for DOTween (DG.Tweening): the tween objects, their settings (OnComplete, SetUpdate,
// Kill, DOKill), DOTween.To and the hidden "[DOTween]" object whose Update advances every running tween
// linearly, frame by frame, on scaled time (or unscaled after SetUpdate(true)).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>A running animation. Made by the DO... shortcuts and DOTween.To.</summary>
    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool isIndependentUpdate;
        internal bool started;
        internal bool active = true;
        internal TweenCallback onComplete;
        internal bool hasTarget;
        internal UnityEngine.Object target;
        internal Action begin;         // reads the start value, at the first step
        internal Action<float> apply;  // sets the value for a progress 0..1

        /// <summary>Advances by dt; returns false once the tween is over (completed, killed or its target gone).</summary>
        internal bool Step(float dt)
        {
            if (!active) return false;
            if (hasTarget && target == null) { active = false; return false; }
            if (!started) { started = true; begin(); }
            elapsed += dt;
            float t = duration > 0 ? Math.Min(1f, elapsed / duration) : 1f;
            apply(t);
            if (t < 1f) return true;
            Complete();
            return false;
        }

        internal void Complete()
        {
            active = false;
            TweenCallback callback = onComplete;
            onComplete = null;
            if (callback != null) callback();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.hasTarget = !ReferenceEquals(target, null);
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTweenComponent.Add(this);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Runs action once when the tween reaches its end.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>true: the tween runs on unscaled time (Time.unscaledDeltaTime).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete, jumps to its end and runs OnComplete first. Does nothing on null.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete)
            {
                if (t.hasTarget && t.target == null) { t.active = false; return; }
                if (!t.started) { t.started = true; t.begin(); }
                t.apply(1f);
                t.Complete();
            }
            t.active = false;
        }
    }

    public static class DOTween
    {
        /// <summary>Tweens a Vector2 read through getter and written through setter to endValue.</summary>
        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            Vector2 from = Vector2.zero;
            return new Tweener(null, duration, () => from = getter(),
                t => setter(from + (endValue - from) * t));
        }
    }

    /// <summary>The hidden "[DOTween]" object's behaviour: advances the running tweens every frame.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        /// <summary>Kills every running tween whose target is target; returns how many.</summary>
        internal static int KillAll(UnityEngine.Object target, bool complete)
        {
            int killed = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.active || !ReferenceEquals(tween.target, target)) continue;
                tween.Kill(complete);
                killed++;
            }
            return killed;
        }

        private void Update()
        {
            // A snapshot: OnComplete callbacks may add tweens, which start on the next frame.
            Tween[] running = tweens.ToArray();
            foreach (Tween tween in running)
            {
                bool goOn;
                try
                {
                    goOn = tween.Step(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    tween.active = false;
                    goOn = false;
                    Debug.LogError("DOTween: a tween failed and was killed: " + e);
                }
                if (!goOn) tweens.Remove(tween);
            }
        }
    }
}
