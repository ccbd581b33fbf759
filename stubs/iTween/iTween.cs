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

    // keys: scale (Vector3), time and delay (seconds), easeType, loopType (pingPong goes back and forth for ever)
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Transform t = target.transform;
        Vector3 to = (Vector3)args["scale"];
        Vector3 from = default(Vector3);
        Tweener tween = Tweener.Make(target, Convert.ToSingle(args["time"]), () => from = t.localScale, p =>
            t.localScale = p >= 1f ? to : new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p));
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        // Without an easeType this stub runs linear, unlike iTween, which defaults to easeOutExpo.
        tween.ease = args["easeType"] is EaseType ease && ease == EaseType.easeInOutExpo ? InOutExpo : TweenMath.Linear;
        if (args["loopType"] is LoopType loop && loop == LoopType.pingPong)
        {
            tween.SetLoops(-1, DG.Tweening.LoopType.Yoyo);
        }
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
