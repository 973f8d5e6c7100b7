// Stand-in for the iTween plug-in: Hash, MoveTo, RotateTo and ScaleTo, run as a behaviour on the
// target in simulated time (every ease type runs linear). Written from src/'s calls; no iTween code.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    string kind;
    Vector3 from, target;
    float time = 1f, delay, elapsed;
    bool isLocal, running;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        // An odd number of arguments silently drops the last key here, whereas iTween.Hash logs an
        // error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "position", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotation", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        // Only a Vector3 under the kind's own key is read, and all other keys but time, delay and
        // islocal are ignored; iTween also accepts a Transform there.
        tween.target = (Vector3)args[kind];
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        tween.isLocal = kind == "scale" || (args.ContainsKey("islocal") && (bool)args["islocal"]);
    }

    Vector3 Current
    {
        get => kind == "position" ? (isLocal ? transform.localPosition : transform.position)
             : kind == "rotation" ? (isLocal ? transform.localEulerAngles : transform.eulerAngles)
             : transform.localScale;
        set
        {
            if (kind == "position") { if (isLocal) transform.localPosition = value; else transform.position = value; }
            else if (kind == "rotation") { if (isLocal) transform.localEulerAngles = value; else transform.eulerAngles = value; }
            else transform.localScale = value;
        }
    }

    void Update()
    {
        if (kind == null) return;
        elapsed += Time.deltaTime;
        if (!running)
        {
            if (elapsed < delay - 1e-5f) return;
            // A starting tween ends the running one of the same kind on this object.
            foreach (iTween other in GetComponents<iTween>())
                if (other != this && other.running && other.kind == kind) { other.kind = null; Destroy(other); }
            running = true;
            elapsed -= delay;
            from = Current;
            if (kind == "rotation")
                target = new Vector3(from.x + Mathf.DeltaAngle(from.x, target.x), from.y + Mathf.DeltaAngle(from.y, target.y), from.z + Mathf.DeltaAngle(from.z, target.z));
        }
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time + 1e-5f);
        Current = t >= 1 ? target : Vector3.Lerp(from, target, t);
        if (t >= 1) { kind = null; Destroy(this); }
    }
}
