// Replacement for the iTween tweening library: Hash, MoveTo, ScaleTo, ValueTo (its onupdate message
// each frame) and AudioTo, run on the engine stand-in's simulated clock and ending exactly on the
// target. Written here from its callers; not the library's code.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween {
    private class tween {
        public GameObject target;
        public string kind;
        public Func<float, object> at;
        public object end;
        public Action<object> apply;
        public Func<float, float> ease;
        public float time;
        public float elapsed;
    }

    private static readonly List<tween> s_tweens = new List<tween>();

    /// <summary>
    /// iTween's Hash logs an error when given an odd number of arguments; here a trailing key
    /// without a value is silently dropped.
    /// </summary>
    public static Hashtable Hash(params object[] aArgs) {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < aArgs.Length; i += 2) {
            table[aArgs[i]] = aArgs[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject aTarget, Hashtable aArgs) {
        Transform t = aTarget.transform;
        bool local = aArgs.ContainsKey("islocal") && (bool)aArgs["islocal"];
        Vector3 from = local ? t.localPosition : t.position;
        Vector3 to = (Vector3)aArgs["position"];
        add(aTarget, "move", aArgs, to, k => Vector3.Lerp(from, to, k), v => {
            if (local) {
                t.localPosition = (Vector3)v;
            } else {
                t.position = (Vector3)v;
            }
        });
    }

    public static void ScaleTo(GameObject aTarget, Hashtable aArgs) {
        Transform t = aTarget.transform;
        Vector3 from = t.localScale;
        Vector3 to = (Vector3)aArgs["scale"];
        add(aTarget, "scale", aArgs, to, k => Vector3.Lerp(from, to, k), v => t.localScale = (Vector3)v);
    }

    public static void ValueTo(GameObject aTarget, Hashtable aArgs) {
        float from = Convert.ToSingle(aArgs["from"]);
        float to = Convert.ToSingle(aArgs["to"]);
        string message = (string)aArgs["onupdate"];
        add(aTarget, "value", aArgs, to, k => from + (to - from) * k, v => aTarget.SendMessage(message, v));
    }

    public static void AudioTo(GameObject aTarget, Hashtable aArgs) {
        AudioSource source = (AudioSource)aArgs["audiosource"];
        float from = source.volume;
        float to = Convert.ToSingle(aArgs["volume"]);
        add(aTarget, "audio", aArgs, to, k => from + (to - from) * k, v => source.volume = (float)v);
    }

    /// <summary>
    /// A new tween replaces a running one of the same kind on the same object.
    /// </summary>
    private static void add(GameObject aTarget, string aKind, Hashtable aArgs, object aEnd, Func<float, object> aAt, Action<object> aApply) {
        s_tweens.RemoveAll(t => t.target == aTarget && t.kind == aKind);
        // iTween defaults to easeOutExpo and reads keys such as delay and oncomplete; here a
        // missing easetype, or any name but the two cubic ones, gives linear easing, and only time
        // and easetype are read.
        s_tweens.Add(new tween {
            target = aTarget, kind = aKind, at = aAt, end = aEnd, apply = aApply,
            ease = easing(aArgs.ContainsKey("easetype") ? (string)aArgs["easetype"] : "linear"),
            time = aArgs.ContainsKey("time") ? Convert.ToSingle(aArgs["time"]) : 1f
        });
    }

    private static Func<float, float> easing(string aName) {
        switch (aName) {
            case "easeInOutCubic":
                return k => k < 0.5f ? 4f * k * k * k : 1f - (float)Math.Pow(-2f * k + 2f, 3) / 2f;
            case "easeOutCubic":
                return k => 1f - (float)Math.Pow(1f - k, 3);
            default:
                return k => k;
        }
    }

    internal static void step(float aDeltaTime) {
        foreach (tween t in s_tweens.ToArray()) {
            if (t.target == null) {
                s_tweens.Remove(t);
                continue;
            }
            t.elapsed += aDeltaTime;
            bool done = t.elapsed >= t.time - 1e-6f;
            try {
                t.apply(done ? t.end : t.at(t.ease(t.elapsed / t.time)));
            } catch (Exception e) {
                Debug.LogException(e);
            }
            if (done) {
                s_tweens.Remove(t);
            }
        }
    }

    internal static void clear() {
        s_tweens.Clear();
    }
}
