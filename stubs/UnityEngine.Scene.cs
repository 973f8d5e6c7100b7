// Stand-in for Unity's camera, physics (colliders, raycasts, triggers, Rigidbody), rendering state
// (materials, sprites, lights), audio, animation, particles and scene management: plain state a
// test can read, with just enough geometry to aim the pointer at objects. No Unity code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabled && !c.destroyed) return cam;
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;
        float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = transform.rotationQ.Inverse * (p - transform.position);
            float hy = HalfHeight(l.z), hx = hy * aspect;
            return new Vector3((l.x / hx + 1) / 2 * Screen.width, (l.y / hy + 1) / 2 * Screen.height, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float hy = HalfHeight(s.z), hx = hy * aspect;
            var l = new Vector3((s.x / Screen.width * 2 - 1) * hx, (s.y / Screen.height * 2 - 1) * hy, s.z);
            return transform.position + transform.rotationQ * l;
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.rotationQ * Vector3.forward);
            // The ray starts at the camera's position here, while Unity's perspective
            // ScreenPointToRay starts it on the near clip plane.
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(s.x, s.y, 1)) - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Vector2 textureCoord;
        public Transform transform => collider.transform;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public abstract Bounds bounds { get; }
        internal abstract bool Raycast(Ray ray, out RaycastHit hit);

        internal bool Overlaps(Collider other)
        {
            Bounds a = bounds, b = other.bounds;
            const float e = 1e-5f;
            return Math.Abs(a.center.x - b.center.x) <= (a.size.x + b.size.x) / 2 + e
                && Math.Abs(a.center.y - b.center.y) <= (a.size.y + b.size.y) / 2 + e
                && Math.Abs(a.center.z - b.center.z) <= (a.size.z + b.size.z) / 2 + e;
        }
    }

    /// <summary>A box in world space: centre and size scaled by the transform (rotation left out).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Bounds b = bounds;
            // tMin starts at 0, so a ray whose origin is inside the box hits it at distance 0,
            // while Unity's Physics.Raycast does not detect colliders that contain the ray's
            // origin.
            float tMin = 0, tMax = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.center.x - b.size.x / 2, b.center.y - b.size.y / 2, b.center.z - b.size.z / 2 };
            float[] hi = { b.center.x + b.size.x / 2, b.center.y + b.size.y / 2, b.center.z + b.size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax) return false;
            }
            hit = new RaycastHit { collider = this, distance = tMin, point = ray.origin + ray.direction * tMin };
            return true;
        }
    }

    public class Mesh : Object { }

    /// <summary>Unity's unit Quad in its local XY plane; a hit's textureCoord is the local hit point + 0.5.</summary>
    public class MeshCollider : Collider
    {
        /// <summary>
        /// sharedMesh is never read, so the collider is always the unit quad whatever mesh is
        /// assigned, while Unity's MeshCollider tests the mesh it holds.
        /// </summary>
        public Mesh sharedMesh = new Mesh();

        public override Bounds bounds
        {
            get
            {
                Vector3[] c = { new Vector3(-.5f, -.5f), new Vector3(.5f, -.5f), new Vector3(-.5f, .5f), new Vector3(.5f, .5f) };
                Vector3[] w = c.Select(p => transform.TransformPoint(p)).ToArray();
                var lo = new Vector3(w.Min(p => p.x), w.Min(p => p.y), w.Min(p => p.z));
                var hi = new Vector3(w.Max(p => p.x), w.Max(p => p.y), w.Max(p => p.z));
                return new Bounds((lo + hi) / 2, hi - lo);
            }
        }

        internal override bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            if (Math.Abs(d.z) < 1e-9f) return false;
            float t = -o.z / d.z;
            if (t < 0) return false;
            Vector3 p = o + d * t;
            if (Math.Abs(p.x) > 0.5f || Math.Abs(p.y) > 0.5f) return false;
            Vector3 world = transform.TransformPoint(p);
            hit = new RaycastHit { collider = this, point = world, distance = Vector3.Distance(world, ray.origin), textureCoord = new Vector2(p.x + 0.5f, p.y + 0.5f) };
            return true;
        }
    }

    /// <summary>Moves its transform by velocity each frame; no gravity, no collisions.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.MaxValue)
        {
            hitInfo = default;
            bool found = false;
            foreach (GameObject go in Engine.objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled && !c.destroyed && col.Raycast(ray, out RaycastHit h)
                            && h.distance <= maxDistance && (!found || h.distance < hitInfo.distance))
                        { hitInfo = h; found = true; }
            return found;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material() { name = "Material"; }
        public Material(string name) { this.name = name; }
        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        public void SetTexture(string propertyName, Texture value) => textures[propertyName] = value;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class Sprite : Object
    {
        public Bounds bounds;
        public Sprite() : this(1, 1) { }
        /// <summary>Engine hook: a blank sprite of the given size in world units.</summary>
        public Sprite(float width, float height) { bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0)); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even when clip is null, while Unity's AudioSource does
        /// not play without a clip and clears isPlaying when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioListener : Behaviour { }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Always returns true, while Unity's Animation.Play returns false when there is no default
        /// clip to play.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public class Animator : Behaviour { }

    /// <summary>Plays when its object is enabled, as with Play On Awake; Stop stops it.</summary>
    public class ParticleSystem : Behaviour
    {
        public bool isPlaying { get; private set; }
        void OnEnable() { isPlaying = true; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public class AsyncOperation : YieldInstruction { }

    /// <summary>Loads and unloads take effect at frame end; Engine.sceneBuilders fill a scene by name.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.sceneQueue.Add((sceneName, mode == LoadSceneMode.Additive, false));
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            LoadScene(sceneName, mode);
            return new AsyncOperation();
        }
        public static bool UnloadScene(string sceneName)
        {
            Engine.sceneQueue.Add((sceneName, false, true));
            return true;
        }
    }
}
