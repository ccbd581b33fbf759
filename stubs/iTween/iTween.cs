// Stand-in for the iTween library (global class iTween): ScaleTo with an argument Hashtable, run on the
// DOTween stand-in's runner (Driver.Tick), so it starts at the next frame and stops if its object is destroyed.
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        linear,
        easeInOutExpo
    }

    public enum LoopType
    {
        none,
        pingPong
    }

    // keys: scale (Vector3), time (seconds, default 1), delay (seconds), easeType (EaseType or its name),
    // loopType (LoopType or its name; pingPong goes back and forth for ever)
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        object scale = Arg(args, "scale");
        Vector3 to = scale is Vector3 ? (Vector3)scale : t.localScale;
        object time = Arg(args, "time");
        object delay = Arg(args, "delay");
        Vector3 from = default(Vector3);
        Tweener tween = Tweener.Make(target, time == null ? 1f : Convert.ToSingle(time), () => from = t.localScale, p =>
            t.localScale = p >= 1f ? to : new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p));
        tween.delay = delay == null ? 0f : Convert.ToSingle(delay);
        tween.ease = Parse(Arg(args, "easeType"), EaseType.linear) == EaseType.easeInOutExpo ? (Func<float, float>)InOutExpo : Linear;
        if (Parse(Arg(args, "loopType"), LoopType.none) == LoopType.pingPong)
        {
            tween.SetLoops(-1, DG.Tweening.LoopType.Yoyo);
        }
    }

    static object Arg(Hashtable args, string key)
    {
        foreach (DictionaryEntry e in args)
        {
            if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase))
            {
                return e.Value;
            }
        }
        return null;
    }

    static T Parse<T>(object value, T fallback) where T : struct
    {
        if (value is T)
        {
            return (T)value;
        }
        T parsed;
        if (value != null && Enum.TryParse(value.ToString(), true, out parsed))
        {
            return parsed;
        }
        return fallback;
    }

    static float Linear(float p)
    {
        return p;
    }

    static float InOutExpo(float p)
    {
        if (p <= 0f)
        {
            return 0f;
        }
        if (p >= 1f)
        {
            return 1f;
        }
        return p < 0.5f ? 0.5f * (float)Math.Pow(2.0, 20.0 * p - 10.0) : 1f - 0.5f * (float)Math.Pow(2.0, -20.0 * p + 10.0);
    }
}
