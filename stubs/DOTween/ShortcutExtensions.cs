// Stand-in for DOTween's shortcut extension methods (DG.Tweening): each tweens one value of a
// Unity component from where it stands when the tween starts to the end value, linearly.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static float Lerp(float a, float b, float t) { return a + (b - a) * t; }

        private static Tweener FloatTween(UnityEngine.Object target, Func<float> get, Action<float> set, float endValue, float duration)
        {
            float from = 0;
            // Progress t feeds Lerp directly, so these tweens move at a constant rate; DOTween
            // itself applies its default ease, OutQuad, unless another ease is set.
            return new Tweener(target, duration, () => from = get(), t => set(Lerp(from, endValue, t)));
        }

        /// <summary>Kills every tween that targets this component; with complete, each jumps to its end first.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenComponent.KillAll(target, complete);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return FloatTween(target, () => target.anchoredPosition.y, y =>
            {
                Vector2 p = target.anchoredPosition;
                p.y = y;
                target.anchoredPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return FloatTween(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration)
        {
            return FloatTween(target, () => target.horizontalNormalizedPosition, v => target.horizontalNormalizedPosition = v, endValue, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return FloatTween(target, () => target.alpha, v => target.alpha = v, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return FloatTween(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration);
        }

        /// <summary>Turns the local Euler angles to endValue the short way round each axis.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, delta = Vector3.zero;
            return new Tweener(target, duration, () =>
            {
                from = target.localEulerAngles;
                delta = new Vector3(ShortDelta(from.x, endValue.x), ShortDelta(from.y, endValue.y), ShortDelta(from.z, endValue.z));
            }, t => target.localEulerAngles = from + delta * t);
        }

        private static float ShortDelta(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Moves the world position from where it stands through the points in order, at an even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
        {
            Vector3[] points = null;
            float[] lengths = null;
            float total = 0;
            return new Tweener(target, duration, () =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = target.position;
                Array.Copy(path, 0, points, 1, path.Length);
                lengths = new float[path.Length];
                total = 0;
                for (int i = 0; i < lengths.Length; i++)
                {
                    lengths[i] = (points[i + 1] - points[i]).magnitude;
                    total += lengths[i];
                }
            }, t =>
            {
                if (t >= 1f || total <= 0f) { target.position = points[points.Length - 1]; return; }
                float along = t * total;
                int i = 0;
                while (i < lengths.Length - 1 && along > lengths[i]) { along -= lengths[i]; i++; }
                float f = lengths[i] > 0 ? along / lengths[i] : 1f;
                target.position = points[i] + (points[i + 1] - points[i]) * f;
            });
        }
    }
}
