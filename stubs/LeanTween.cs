// Stand-in for the LeanTween tweening library: tweens advance on the engine's frame clock, apply
// their values and end value, and run their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuint, easeOutBack, easeOutCubic, easeInOutQuad, punch }

public class LTDescr
{
    internal float time, passed, delay;
    internal Action<float> apply;
    internal Action onComplete;
    internal Action<float> onUpdate;
    internal int loop; // 0 once, 1 ping-pong, 2 clamp
    internal bool cancelled;
    internal GameObject target;

    /// <summary>
    /// The ease type is ignored, so every tween here moves linearly, whereas LeanTween shapes the
    /// motion with the chosen curve.
    /// </summary>
    public LTDescr setEase(LeanTweenType type) => this;
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnUpdate(Action<float> a) { onUpdate = a; return this; }
    public LTDescr setLoopPingPong() { loop = 1; return this; }
    public LTDescr setLoopClamp() { loop = 2; return this; }
    public void cancel() { cancelled = true; }
}

public static class LeanTween
{
    static readonly List<LTDescr> _tweens = new List<LTDescr>();

    static LTDescr Add(GameObject target, float time, Action<float> apply)
    {
        LTDescr d = new LTDescr { time = time, apply = apply, target = target };
        _tweens.Add(d);
        return d;
    }

    static Action<float> Lerp(Vector3 from, Vector3 to, Action<Vector3> set) => t => set(Vector3.Lerp(from, to, t));

    public static LTDescr move(RectTransform rt, Vector3 to, float time)
    {
        Vector3 from = rt.anchoredPosition;
        return Add(rt.gameObject, time, Lerp(from, to, v => rt.anchoredPosition = v));
    }
    public static LTDescr move(RectTransform rt, Vector2 to, float time) => move(rt, (Vector3)to, time);
    public static LTDescr scale(RectTransform rt, Vector3 to, float time)
    {
        Vector3 from = rt.localScale;
        return Add(rt.gameObject, time, Lerp(from, to, v => rt.localScale = v));
    }
    public static LTDescr rotate(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.eulerAngles;
        return Add(go, time, Lerp(from, to, v => go.transform.eulerAngles = v));
    }
    public static LTDescr rotateAroundLocal(RectTransform rt, Vector3 axis, float degrees, float time)
    {
        Vector3 from = rt.eulerAngles;
        return Add(rt.gameObject, time, Lerp(from, from + axis * degrees, v => rt.eulerAngles = v));
    }
    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        LTDescr d = Add(go, time, null);
        d.apply = t => d.onUpdate?.Invoke(from + (to - from) * t);
        return d;
    }
    public static LTDescr color(RectTransform rt, Color to, float time)
    {
        UnityEngine.UI.Graphic g = rt.gameObject.GetComponent<UnityEngine.UI.Graphic>();
        // The color is set only once the tween ends, whereas LeanTween blends the color over the
        // tween's time.
        return Add(rt.gameObject, time, t => { if (g != null && t >= 1) g.color = to; });
    }
    public static LTDescr textAlpha(RectTransform rt, float to, float time)
    {
        UnityEngine.UI.Text txt = rt.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();
        float from = txt != null ? txt.color.a : 1;
        return Add(rt.gameObject, time, t => { if (txt != null) txt.color.a = from + (to - from) * t; });
    }
    public static LTDescr delayedCall(float delay, Action a)
    {
        LTDescr d = Add(null, 0, null);
        d.delay = delay;
        d.onComplete = a;
        return d;
    }

    /// <summary>Called once a frame by the engine stand-in.</summary>
    public static void Advance(float dt)
    {
        foreach (LTDescr d in _tweens.ToArray())
        {
            if (d.cancelled || (d.target != null && !d.target)) { _tweens.Remove(d); continue; }
            if (d.delay > 0) { d.delay -= dt; if (d.delay > 0) continue; }
            d.passed += dt;
            float t = d.time <= 0 ? 1 : Math.Min(1, d.passed / d.time);
            if (d.loop == 1 && d.passed >= d.time) t = ((int)(d.passed / d.time) % 2 == 0) ? (d.passed % d.time) / d.time : 1 - (d.passed % d.time) / d.time;
            if (d.loop == 2) t = (d.passed % d.time) / d.time;
            d.apply?.Invoke(t);
            if (d.loop == 0 && t >= 1)
            {
                _tweens.Remove(d);
                d.onComplete?.Invoke();
            }
        }
    }

    /// <summary>True while any one-shot tween is still running.</summary>
    public static bool busy => _tweens.Exists(d => d.loop == 0 && !d.cancelled);
}
