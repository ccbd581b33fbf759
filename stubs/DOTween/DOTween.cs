// Stand-in for the DOTween library (namespace DG.Tweening): tweens, sequences, eases, loops and the
// settings that the game's scripts use. Every tween runs on one runner driven by the engine's
// Driver.Tick (Time.deltaTime per frame) and is cleared on Driver.WorldReset. iTween's stand-in
// runs its tweens on the same runner.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    // OutQuad is the library's default ease (tweens without SetEase); eases not listed here are not used
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            int from = 0;
            return Tweener.Make(null, duration, () => from = getter(),
                p => setter(p >= 1f ? endValue : (int)Math.Round(from + (endValue - from) * (double)p)));
        }
    }

    // A tween: waits for the next frame, then reads its start value and advances by Time.deltaTime each
    // frame until its duration (times its loops) has passed; then calls OnComplete once.
    public abstract class Tween
    {
        internal const float Eps = 1e-4f;

        internal Func<float, float> ease = TweenMath.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onComplete;
        internal float delay;
        internal bool paused, killed, complete, nested, started;
        double elapsed, loopStart;
        int loopsDone;

        internal Tween()
        {
            TweenRunner.Add(this);
        }

        // length of one loop
        internal abstract float Duration { get; }
        internal virtual bool TargetGone { get { return false; } }
        internal abstract void Startup();
        // shows the tween at a position inside one loop; forward is false while a yoyo loop plays back
        internal abstract void Render(float position, bool forward);
        internal virtual void ResetLoop()
        {
        }

        // the length a sequence counts for this tween (endless loops count once inside a sequence)
        internal float NestedLength
        {
            get { return Duration * Math.Max(loops, 1); }
        }

        internal bool Alive
        {
            get { return !killed && !complete && !nested; }
        }

        // one frame of a top-level tween
        internal void Step(float dt)
        {
            if (TargetGone)
            {
                killed = true;
                return;
            }
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > Eps)
                {
                    return;
                }
                dt = Math.Max(0f, -delay);
                delay = 0f;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            elapsed += dt;
            while (true)
            {
                float d = Duration;
                bool backward = loopType == LoopType.Yoyo && (loopsDone & 1) == 1;
                float pos = (float)(elapsed - loopStart);
                if (pos < d - Eps)
                {
                    Render(backward ? d - pos : pos, !backward);
                    return;
                }
                Render(backward ? 0f : d, !backward);
                if (killed || complete)
                {
                    return;
                }
                if (Duration > d + Eps)
                {
                    continue;       // a callback inserted more into this sequence
                }
                loopsDone++;
                loopStart += d;
                if (loops >= 0 && loopsDone >= loops)
                {
                    complete = true;
                    TweenRunner.Call(onComplete);
                    return;
                }
                ResetLoop();
                if (d <= Eps)
                {
                    return;
                }
            }
        }

        // shows a tween nested in a sequence at time t since its own start
        internal void RenderNested(float t, bool forward)
        {
            float d = Duration;
            if (d <= Eps)
            {
                Render(d, forward);
                return;
            }
            int n = Math.Max(loops, 1);
            int k;
            float pos;
            if (t >= d * n - Eps)
            {
                k = n - 1;
                pos = d;
            }
            else
            {
                k = (int)(t / d);
                pos = t - k * d;
            }
            bool backward = loopType == LoopType.Yoyo && (k & 1) == 1;
            Render(backward ? d - pos : pos, forward && !backward);
        }
    }

    // A tween of one value: startup reads the start value, apply sets the value for an eased progress 0..1
    public class Tweener : Tween
    {
        UnityEngine.Object target;
        bool hasTarget;
        float duration;
        Action startup;
        Action<float> apply;

        internal static Tweener Make(UnityEngine.Object target, float duration, Action startup, Action<float> apply)
        {
            Tweener t = new Tweener();
            t.target = target;
            t.hasTarget = !ReferenceEquals(target, null);
            t.duration = Math.Max(0f, duration);
            t.startup = startup;
            t.apply = apply;
            return t;
        }

        internal override float Duration
        {
            get { return duration; }
        }

        internal override bool TargetGone
        {
            get { return hasTarget && target == null; }
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Render(float position, bool forward)
        {
            float p = duration <= Eps ? 1f : position / duration;
            if (p >= 1f)
            {
                apply(1f);
            }
            else if (p <= 0f)
            {
                apply(0f);
            }
            else
            {
                apply(ease(p));
            }
        }
    }

    // Tweens inserted at times counted from the sequence's start; it completes after its last tween
    public class Sequence : Tween
    {
        class Item
        {
            public float at;
            public Tween tween;
            public bool started, done;
        }

        readonly List<Item> items = new List<Item>();

        internal Sequence()
        {
            ease = TweenMath.Linear;
        }

        internal override float Duration
        {
            get
            {
                float d = 0f;
                foreach (Item it in items)
                {
                    d = Math.Max(d, it.at + it.tween.NestedLength);
                }
                return d;
            }
        }

        internal override void Startup()
        {
        }

        internal override void Render(float position, bool forward)
        {
            for (int i = 0; i < items.Count; i++)   // callbacks may insert more items
            {
                Item it = items[i];
                Tween t = it.tween;
                if (t.killed || t.paused)
                {
                    continue;
                }
                if (t.TargetGone)
                {
                    t.killed = true;
                    continue;
                }
                float local = position - it.at;
                if (local < -Eps)
                {
                    if (it.started && !forward)
                    {
                        t.RenderNested(0f, false);
                    }
                    continue;
                }
                if (!it.started)
                {
                    it.started = true;
                    t.started = true;
                    t.Startup();
                }
                float len = t.NestedLength;
                local = Math.Max(0f, Math.Min(local, len));
                t.RenderNested(local, forward);
                if (forward && !it.done && local >= len - Eps)
                {
                    it.done = true;
                    TweenRunner.Call(t.onComplete);
                }
            }
        }

        internal override void ResetLoop()
        {
            foreach (Item it in items)
            {
                it.done = false;
            }
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (t == null || t == this || t.nested)
            {
                return this;
            }
            t.nested = true;        // driven by this sequence from now on, not by the runner
            items.Add(new Item { at = Math.Max(0f, atPosition), tween = t });
            return this;
        }

        public Sequence Append(Tween t)
        {
            return Insert(Duration, t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.ease = ease == Ease.Linear ? TweenMath.Linear : TweenMath.OutQuad;
            }
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null)
            {
                t.onComplete = action;
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            }
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.loopType = loopType;
            }
            return SetLoops(t, loops);
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null)
            {
                t.paused = true;
            }
            return t;
        }

        public static void Kill(this Tween t)
        {
            if (t != null)
            {
                t.killed = true;
            }
        }
    }

    internal static class TweenMath
    {
        internal static float Linear(float p)
        {
            return p;
        }

        internal static float OutQuad(float p)
        {
            return 1f - (1f - p) * (1f - p);
        }

        // exactly b at the end
        internal static float Lerp(float a, float b, float p)
        {
            return p >= 1f ? b : a + (b - a) * p;
        }
    }

    // Drives the top-level tweens once per frame; tweens made during a frame start at the next one
    internal static class TweenRunner
    {
        static readonly List<Tween> tweens = new List<Tween>();
        internal static System.Random random = new System.Random(1);

        static TweenRunner()
        {
            Driver.Tick += Tick;
            Driver.WorldReset += Reset;
        }

        internal static void Add(Tween t)
        {
            tweens.Add(t);
        }

        static void Reset()
        {
            foreach (Tween t in tweens)
            {
                t.killed = true;
            }
            tweens.Clear();
            random = new System.Random(1);
        }

        // a callback that throws is logged as a script error (Debug.LogException) and does not stop its tween
        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.Alive || t.paused)
                {
                    continue;
                }
                try
                {
                    t.Step(dt);
                }
                catch (Exception e)
                {
                    // setting the value failed: the tween stops and the error is logged; the others still run
                    t.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.Alive);
        }
    }
}
