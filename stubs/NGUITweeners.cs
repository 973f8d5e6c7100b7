// Stand-in for NGUI-style tweeners (UITweener, TweenPosition, TweenRotation, TweenScale): they play
// local values from `from` to `to` over `duration` while enabled. Written from src/'s calls; no NGUI code.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    float factor;
    float direction = 1f;
    readonly List<Action> onFinished = new List<Action>();

    public void AddOnFinished(Action callback) => onFinished.Add(callback);

    protected abstract void Apply(float t);

    void Update()
    {
        // Progress is linear in Time.deltaTime and starts with no delay. NGUI's UITweener has a
        // delay field and passes its factor through an animation curve.
        factor += direction * Time.deltaTime / Math.Max(duration, 1e-5f);
        if (style == Style.Loop && factor > 1f) factor -= 1f;
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        else if (style == Style.Once && factor >= 1f - 1e-5f)
        {
            factor = 1f;
            Apply(1f);
            enabled = false;
            foreach (Action callback in onFinished.ToArray()) callback();
            return;
        }
        Apply(factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) => transform.localPosition = Vector3.Lerp(from, to, t);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) => transform.localEulerAngles = Vector3.Lerp(from, to, t);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float t) => transform.localScale = Vector3.Lerp(from, to, t);
}
