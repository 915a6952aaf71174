// Stand-in for the LeanTween plug-in: tweens that run on the engine's frames and really move,
// rotate, scale and count over their time, with ease types, loops, delays and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeInQuad, easeOutBack, easeInOutExpo, clamp, pingPong, once }

public class LTDescr
{
    internal GameObject Target;
    internal float Time, Delay, Passed;
    internal LeanTweenType Ease = LeanTweenType.linear;
    internal LeanTweenType Loop = LeanTweenType.once;
    internal int LoopsLeft = 0;
    internal bool Reversed;
    internal Func<float> From;
    internal float FromValue, ToValue;
    internal Action<float> Apply;
    internal Action OnComplete;
    internal Action<float> OnUpdateFloat;
    internal Action<Color> OnUpdateColor;
    internal Color FromColor, ToColor;
    internal bool IsColor, Started;

    public LTDescr setEase(LeanTweenType ease) { Ease = ease; return this; }
    public LTDescr setOnComplete(Action onComplete) { OnComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { OnUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdate(Action<Color> onUpdate) { OnUpdateColor = onUpdate; return this; }
    public LTDescr setDelay(float delay) { Delay = delay; return this; }
    public LTDescr setFrom(float from) { From = () => from; return this; }
    public LTDescr setLoopPingPong() => setLoopPingPong(-1);
    public LTDescr setLoopPingPong(int loops) { Loop = LeanTweenType.pingPong; LoopsLeft = loops < 0 ? -1 : loops * 2; return this; }
    public LTDescr setLoopClamp() { Loop = LeanTweenType.clamp; if (LoopsLeft == 0) LoopsLeft = -1; return this; }
    public LTDescr setLoopType(LeanTweenType type) { Loop = type; if (LoopsLeft == 0) LoopsLeft = -1; return this; }
    public LTDescr setLoopCount(int count) { LoopsLeft = count; if (Loop == LeanTweenType.once) Loop = LeanTweenType.clamp; return this; }
    public LTDescr setRepeat(int count) { LoopsLeft = count; if (Loop == LeanTweenType.once) Loop = LeanTweenType.clamp; return this; }
}

public static class LeanTween
{
    private static readonly List<LTDescr> Tweens = new List<LTDescr>();
    private static bool _hooked;

    private static LTDescr Add(GameObject target, float time, Func<float> from, float to, Action<float> apply)
    {
        if (!_hooked) { Engine.FrameUpdate += Update; _hooked = true; }
        var d = new LTDescr { Target = target, Time = time, From = from, ToValue = to, Apply = apply };
        Tweens.Add(d);
        return d;
    }

    private static LTDescr AddVector(GameObject target, float time, Func<Vector3> get, Vector3 to, Action<Vector3> set)
    {
        Vector3 start = Vector3.zero;
        return Add(target, time, () => { start = get(); return 0f; }, 1f, t => set(Vector3.LerpUnclamped(start, to, t)));
    }

    public static LTDescr move(GameObject go, Vector3 to, float time)
        => AddVector(go, time, () => go.transform.position, to, v => go.transform.position = v);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
        => AddVector(go, time, () => go.transform.localPosition, to, v => go.transform.localPosition = v);

    /// <summary>
    /// This stub walks the array as straight legs between its points. The real LeanTween reads a
    /// point array given to moveLocal as a Bezier path, taking the points in groups of four.
    /// </summary>
    public static LTDescr moveLocal(GameObject go, Vector3[] path, float time) => moveSpline(go, path, time, true);

    public static LTDescr moveLocalX(GameObject go, float to, float time)
        => Add(go, time, () => go.transform.localPosition.x, to, x => { var p = go.transform.localPosition; p.x = x; go.transform.localPosition = p; });

    public static LTDescr moveLocalY(GameObject go, float to, float time)
        => Add(go, time, () => go.transform.localPosition.y, to, y => { var p = go.transform.localPosition; p.y = y; go.transform.localPosition = p; });

    /// <summary>Moves through the points in turn, each leg taking an equal share of the time.</summary>
    public static LTDescr moveSpline(GameObject go, Vector3[] path, float time) => moveSpline(go, path, time, false);

    /// <summary>
    /// The path is made of straight lines here. The real LeanTween moveSpline follows a curved
    /// spline whose first and last points act as control points that are not reached.
    /// </summary>
    private static LTDescr moveSpline(GameObject go, Vector3[] path, float time, bool local)
    {
        return Add(go, time, () => 0f, 1f, t =>
        {
            if (path.Length == 0) return;
            float f = Mathf.Clamp01(t) * (path.Length - 1);
            int i = Math.Min((int)f, path.Length - 2);
            var v = path.Length == 1 ? path[0] : Vector3.LerpUnclamped(path[i], path[i + 1], f - i);
            if (local) go.transform.localPosition = v; else go.transform.position = v;
        });
    }

    public static LTDescr scale(GameObject go, Vector3 to, float time)
        => AddVector(go, time, () => go.transform.localScale, to, v => go.transform.localScale = v);

    public static LTDescr rotate(GameObject go, Vector3 to, float time)
        => AddVector(go, time, () => Signed(go.transform.eulerAngles), to, v => go.transform.eulerAngles = v);

    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
        => AddVector(go, time, () => Signed(go.transform.localEulerAngles), to, v => go.transform.localEulerAngles = v);

    public static LTDescr rotateZ(GameObject go, float to, float time)
        => Add(go, time, () => Signed(go.transform.localEulerAngles).z, to, z => { var e = go.transform.localEulerAngles; e.z = z; go.transform.localEulerAngles = e; });

    public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float add, float time)
    {
        Quaternion start = Quaternion.identity;
        return Add(go, time, () => { start = go.transform.localRotation; return 0f; }, add,
            a => go.transform.localRotation = start * Quaternion.AngleAxis(a, axis));
    }

    public static LTDescr value(GameObject go, float from, float to, float time) => Add(go, time, () => from, to, null);

    public static LTDescr value(GameObject go, Color from, Color to, float time)
    {
        var d = Add(go, time, () => 0f, 1f, null);
        d.IsColor = true; d.FromColor = from; d.ToColor = to;
        return d;
    }

    public static void cancel(GameObject go) => cancel(go, false);

    public static void cancel(GameObject go, bool callOnComplete)
    {
        foreach (var d in Tweens.Where(t => ReferenceEquals(t.Target, go)).ToList())
        {
            Tweens.Remove(d);
            if (callOnComplete) d.OnComplete?.Invoke();
        }
    }


    private static Vector3 Signed(Vector3 e) => new Vector3(S(e.x), S(e.y), S(e.z));
    private static float S(float a) => a > 180f ? a - 360f : a;

    private static void Update()
    {
        foreach (var d in Tweens.ToList())
        {
            if (!Tweens.Contains(d)) continue;
            if (d.Target == null) { Tweens.Remove(d); continue; }
            if (d.Delay > 0) { d.Delay -= Time.deltaTime; continue; }
            if (!d.Started) { d.Started = true; d.FromValue = d.From(); }
            d.Passed += Time.deltaTime;
            float ratio = d.Time <= 0 ? 1f : Mathf.Clamp01(d.Passed / d.Time);
            Set(d, d.Reversed ? 1f - ratio : ratio);
            if (ratio < 1f) continue;
            if (d.Loop != LeanTweenType.once && d.LoopsLeft != 0)
            {
                if (d.LoopsLeft > 0) d.LoopsLeft--;
                if (d.LoopsLeft != 0)
                {
                    d.Passed = 0;
                    if (d.Loop == LeanTweenType.pingPong) d.Reversed = !d.Reversed;
                    continue;
                }
            }
            Tweens.Remove(d);
            d.OnComplete?.Invoke();
        }
    }

    private static void Set(LTDescr d, float ratio)
    {
        float t = Ease(d.Ease, ratio);
        if (d.IsColor) { d.OnUpdateColor?.Invoke(Color.Lerp(d.FromColor, d.ToColor, t)); return; }
        float v = d.FromValue + (d.ToValue - d.FromValue) * t;
        d.Apply?.Invoke(v);
        d.OnUpdateFloat?.Invoke(v);
    }

    private static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutBack:
                const float s = 1.70158f;
                t -= 1f;
                return t * t * ((s + 1) * t + s) + 1f;
            case LeanTweenType.easeInOutExpo:
                if (t <= 0f || t >= 1f) return t;
                return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
            default: return t;
        }
    }
}
