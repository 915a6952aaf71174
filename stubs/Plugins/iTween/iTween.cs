// Stand-in for the iTween plug-in: ShakeRotation shakes an object's rotation on engine frames,
// fading over its time and starting again with a loop type, until stopped.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class iTween
{
    public enum LoopType { none, loop, pingPong }

    private class Shake
    {
        public GameObject Target;
        public Quaternion Start;
        public Vector3 Amount;
        public float Time, Passed;
        public LoopType Loop;
    }

    private static readonly List<Shake> Shakes = new List<Shake>();

    static iTween() { Engine.FrameUpdate += Update; }

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Keys: x, y, z (degrees), time (seconds, default 1), looptype.</summary>
    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        // Only the x, y, z, time and looptype keys are read; any other key iTween accepts, such as
        // a delay or a completion callback, is ignored here.
        Shakes.Add(new Shake
        {
            Target = target,
            Start = target.transform.localRotation,
            Amount = new Vector3(Float(args, "x", 0f), Float(args, "y", 0f), Float(args, "z", 0f)),
            Time = Float(args, "time", 1f),
            Loop = args["looptype"] is LoopType loop ? loop : LoopType.none
        });
    }

    /// <summary>Stops the object's shakes and puts its rotation back.</summary>
    public static void Stop(GameObject target)
    {
        foreach (var s in Shakes.Where(s => ReferenceEquals(s.Target, target)).Reverse().ToList())
        {
            Shakes.Remove(s);
            if (target != null) target.transform.localRotation = s.Start;
        }
    }

    private static float Float(Hashtable args, string key, float fallback) => args[key] == null ? fallback : System.Convert.ToSingle(args[key]);

    private static void Update()
    {
        foreach (var s in Shakes.ToList())
        {
            if (s.Target == null) { Shakes.Remove(s); continue; }
            s.Passed += Time.deltaTime;
            float left = s.Time <= 0 ? 0f : 1f - Mathf.Clamp01(s.Passed / s.Time);
            var shake = new Vector3(Random.Range(-1f, 1f) * s.Amount.x, Random.Range(-1f, 1f) * s.Amount.y, Random.Range(-1f, 1f) * s.Amount.z);
            s.Target.transform.localRotation = s.Start * Quaternion.Euler(shake * left);
            if (left > 0) continue;
            // A pingPong shake starts over just as a loop shake does.
            if (s.Loop == LoopType.none) Shakes.Remove(s);
            else s.Passed = 0;
        }
    }
}
