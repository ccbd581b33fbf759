// Stand-in for DOTween's shortcut extensions (DG.Tweening): the DO... methods on Unity's Transform,
// RectTransform, Camera, Image, Text and SpriteRenderer that the game's scripts call.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Transform

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = default(Vector3);
            Vector3 to = new Vector3(endValue, endValue, endValue);
            return Tweener.Make(target, duration, () => from = target.localScale, p => target.localScale = Lerp(from, to, p));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return Tweener.Make(target, duration, () => from = target.position, p => target.position = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.localPosition.x, p =>
            {
                Vector3 v = target.localPosition;
                target.localPosition = new Vector3(TweenMath.Lerp(from, endValue, p), v.y, v.z);
            });
        }

        // turns each euler angle the short way round
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            Vector3 to = default(Vector3);
            return Tweener.Make(target, duration, () =>
            {
                from = target.eulerAngles;
                to = new Vector3(from.x + DeltaAngle(from.x, endValue.x), from.y + DeltaAngle(from.y, endValue.y),
                    from.z + DeltaAngle(from.z, endValue.z));
            }, p => target.eulerAngles = p >= 1f ? endValue : Lerp(from, to, p));
        }

        // jumps between vibrato random points (in x and y, fading out) and ends back on the start position
        public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness)
        {
            // Unlike DOTween, where vibrato and randomness default to 10 and 90 and fade-out can
            // be switched off, both must be given here, and the shake always fades out.
            Vector3 from = default(Vector3);
            Vector3[] points = null;
            Tweener t = Tweener.Make(target, duration, () =>
            {
                from = target.localPosition;
                int n = Math.Max(1, vibrato);
                points = new Vector3[n + 2];
                points[0] = Vector3.zero;
                points[n + 1] = Vector3.zero;
                double angle = TweenRunner.random.NextDouble() * 360.0;
                for (int i = 1; i <= n; i++)
                {
                    double r = angle * Math.PI / 180.0;
                    float s = strength * (1f - (i - 1f) / n);
                    points[i] = new Vector3((float)Math.Cos(r) * s, (float)Math.Sin(r) * s, 0f);
                    angle += 180.0 + (TweenRunner.random.NextDouble() * 2.0 - 1.0) * randomness;
                }
            }, p =>
            {
                if (p >= 1f)
                {
                    target.localPosition = from;
                    return;
                }
                float x = p * (points.Length - 1);
                int k = Math.Min((int)x, points.Length - 2);
                Vector3 o = Lerp(points[k], points[k + 1], x - k);
                target.localPosition = new Vector3(from.x + o.x, from.y + o.y, from.z + o.z);
            });
            t.ease = TweenMath.Linear;
            return t;
        }

        // RectTransform

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = default(Vector2);
            return Tweener.Make(target, duration, () => from = target.anchoredPosition, p =>
                target.anchoredPosition = new Vector2(Snap(TweenMath.Lerp(from.x, endValue.x, p), snapping),
                    Snap(TweenMath.Lerp(from.y, endValue.y, p), snapping)));
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.anchoredPosition.x, p =>
                target.anchoredPosition = new Vector2(Snap(TweenMath.Lerp(from, endValue, p), snapping), target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.anchoredPosition.y, p =>
                target.anchoredPosition = new Vector2(target.anchoredPosition.x, Snap(TweenMath.Lerp(from, endValue, p), snapping)));
        }

        // Camera

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.orthographicSize,
                p => target.orthographicSize = TweenMath.Lerp(from, endValue, p));
        }

        public static Tweener DOColor(this Camera target, Color endValue, float duration)
        {
            Color from = default(Color);
            return Tweener.Make(target, duration, () => from = target.backgroundColor, p => target.backgroundColor = Lerp(from, endValue, p));
        }

        // colours: DOColor tweens the whole colour, DOFade only its alpha

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = default(Color);
            return Tweener.Make(target, duration, () => from = target.color, p => target.color = Lerp(from, endValue, p));
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            Color from = default(Color);
            return Tweener.Make(target, duration, () => from = target.color, p => target.color = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.color.a, p => target.color = Alpha(target.color, from, endValue, p));
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.color.a, p => target.color = Alpha(target.color, from, endValue, p));
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0f;
            return Tweener.Make(target, duration, () => from = target.color.a, p => target.color = Alpha(target.color, from, endValue, p));
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(TweenMath.Lerp(a.x, b.x, p), TweenMath.Lerp(a.y, b.y, p), TweenMath.Lerp(a.z, b.z, p));
        }

        static Color Lerp(Color a, Color b, float p)
        {
            return new Color(TweenMath.Lerp(a.r, b.r, p), TweenMath.Lerp(a.g, b.g, p), TweenMath.Lerp(a.b, b.b, p), TweenMath.Lerp(a.a, b.a, p));
        }

        static Color Alpha(Color c, float from, float to, float p)
        {
            return new Color(c.r, c.g, c.b, TweenMath.Lerp(from, to, p));
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
