// Stand-in for Unity's UI (Image, Text, Slider, Button, RectTransform, CanvasRenderer), its events
// and the EventSystem raycast: plain state in screen pixels, fades run in simulated time. No Unity code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A screen-pixel rect: centred on position, sizeDelta wide and high.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;
        public float GetAlpha() => alpha;
        public void SetAlpha(float value) => alpha = value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls.ToList()) c(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        internal sealed class AlphaFade { public Graphic graphic; public float from, to, duration; public double start; }
        internal static readonly List<AlphaFade> fades = new List<AlphaFade>();

        public CanvasRenderer canvasRenderer => gameObject.GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        /// <summary>Tweens canvasRenderer's alpha from where it stands to alpha over duration seconds.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fades.RemoveAll(f => f.graphic == this);
            if (duration <= 0) { canvasRenderer.SetAlpha(alpha); return; }
            // ignoreTimeScale is ignored and the fade always runs on Time.time, while Unity
            // honours it.
            fades.Add(new AlphaFade { graphic = this, from = canvasRenderer.GetAlpha(), to = alpha, duration = duration, start = Time.time });
        }

        internal static void StepFades()
        {
            foreach (AlphaFade f in fades.ToList())
            {
                if (f.graphic.destroyed) { fades.Remove(f); continue; }
                float t = Mathf.Clamp01((float)((Time.time - f.start) / f.duration) + 1e-5f);
                f.graphic.canvasRenderer.SetAlpha(f.from + (f.to - f.from) * t);
                if (t >= 1) fades.Remove(f);
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        public float minValue = 0f, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class PointerEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) { }
    }

    public class EventSystem
    {
        /// <summary>
        /// Always has an instance here, while Unity's EventSystem.current is null when the scene
        /// holds no EventSystem.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>Each active, enabled Image or Text whose rect holds the pointer.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            // Results come in Engine.objects order with no depth sort, while Unity sorts them
            // front to back.
            foreach (GameObject go in Engine.objects.ToList())
            {
                if (!go.activeInHierarchy || !(go.transform is RectTransform rt)) continue;
                if (!go.GetComponents<UI.Graphic>().Any(g => g.enabled && (g is UI.Image || g is UI.Text))) continue;
                Vector3 p = rt.position;
                if (Math.Abs(eventData.position.x - p.x) <= rt.sizeDelta.x / 2 && Math.Abs(eventData.position.y - p.y) <= rt.sizeDelta.y / 2)
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }
}
