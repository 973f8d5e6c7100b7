// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), coroutines and messages, run headless in simulated time by Engine.
// Written from what src/ calls and ../shared/STAND-INS.md; no Unity code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o is null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original);
        public static Object Instantiate(Object original) => Engine.Instantiate(original);
        /// <summary>
        /// Objects are queued here and removed in EndOfFrame. Passing a Transform has no effect in
        /// this stub, whereas Unity logs an error for it.
        /// </summary>
        public static void Destroy(Object obj) { if (!(obj is null)) Engine.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            // Unity keeps only root objects and warns when given a child. This stub instead climbs
            // to the root and marks the whole tree as kept.
            go = go.transform.root.gameObject;
            foreach (GameObject g in go.Tree()) g.scene = Engine.DontDestroyScene;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed) return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal string scene;
        public Transform transform { get; private set; }
        /// <summary>
        /// This stub accepts any string as a tag. Unity raises an error when a tag that is not
        /// defined in its tag list is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene = Engine.loadingScene ?? Engine.activeScene;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.go = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
            else if (was && !activeInHierarchy) Engine.Deactivated(this);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public void SendMessage(string methodName) => Engine.SendMessage(this, methodName);
        /// <summary>
        /// Only an exact match of the whole name is found. Unity also accepts a path, such as a
        /// parent's name, a slash and a child's name, which finds nothing here unless an object has
        /// that literal name.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        [NonSerialized] internal bool awoken, started;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!awoken || !go.activeInHierarchy) return;
                Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true; }
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Pending(this, methodName, Time.time + time, Engine.frame));
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos, localEuler, localScl = Vector3.one;
        internal Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localEulerAngles
        {
            get => new Vector3(Quaternion.Norm(localEuler.x), Quaternion.Norm(localEuler.y), Quaternion.Norm(localEuler.z));
            set { localEuler = value; localRot = Quaternion.Euler(value); }
        }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        internal Quaternion rotationQ => parentT is null ? localRot : parentT.rotationQ * localRot;
        public Vector3 position
        {
            get => parentT is null ? localPos : parentT.TransformPoint(localPos);
            set => localPos = parentT is null ? value : parentT.InverseTransformPoint(value);
        }
        public Vector3 eulerAngles
        {
            get => parentT is null ? localEulerAngles : rotationQ.ToEuler();
            set { if (parentT is null) localEulerAngles = value; else SetLocalRotation(parentT.rotationQ.Inverse * Quaternion.Euler(value)); }
        }
        public Vector3 lossyScale => parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        internal void SetLocalRotation(Quaternion q) { localRot = q; localEuler = q.ToEuler(); }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT is null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 v = localRot.Inverse * ((parentT is null ? world : parentT.InverseTransformPoint(world)) - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }
        static float Div(float a, float b) => Math.Abs(b) < 1e-12f ? 0 : a / b;

        public Transform parent
        {
            get => parentT;
            set
            {
                if (ReferenceEquals(parentT, value)) return;
                bool was = go.activeInHierarchy;
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotationQ;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = pos;
                SetLocalRotation(value is null ? rot : value.rotationQ.Inverse * rot);
                Vector3 ps = value is null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(ps.x == 0 ? localScl.x : scale.x / ps.x, ps.y == 0 ? localScl.y : scale.y / ps.y, ps.z == 0 ? localScl.z : scale.z / ps.z);
                if (!was && go.activeInHierarchy) Engine.Activated(go);
                else if (was && !go.activeInHierarchy) Engine.Deactivated(go);
            }
        }
        public Transform root => parentT is null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double resumeAt;
        internal int yieldFrame;
        internal Coroutine waitFor;
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    /// <summary>
    /// The headless engine: frames in simulated time, input, physics messages, scene loads. A host
    /// (tests, example) calls Reset, builds objects, sets the pointer and keys, and runs frames.
    /// </summary>
    public static class Engine
    {
        public const string DontDestroyScene = "DontDestroyOnLoad";
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(string name, bool additive, bool unload)> sceneQueue = new List<(string, bool, bool)>();
        /// <summary>Fills a scene by name when it loads, as the scene file would.</summary>
        public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        public static readonly List<string> loadedScenes = new List<string>();
        public static readonly List<string> logs = new List<string>();
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitCalled;
        public static string activeScene = "";
        internal static string loadingScene;
        public static int frame;
        internal static double time;
        public static float deltaTime = 0.02f;
        internal static Vector3 mouse;
        internal static bool mouseHeld, mouseWasHeld, mouseDown, mouseUp;
        internal static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static GameObject mouseTarget;
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        public static int screenWidth = 1280, screenHeight = 720;

        internal sealed class Pending
        {
            public MonoBehaviour owner; public string method; public double at; public int frame;
            public Pending(MonoBehaviour owner, string method, double at, int frame) { this.owner = owner; this.method = method; this.at = at; this.frame = frame; }
        }

        /// <summary>Clears every object, scene, timer, input and saved value: a fresh engine.</summary>
        public static void Reset(string scene = "Main")
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); sceneQueue.Clear();
            sceneBuilders.Clear(); loadedScenes.Clear(); logs.Clear(); openedUrls.Clear(); contacts.Clear();
            keysPending.Clear(); keysDown.Clear();
            quitCalled = false; frame = 0; time = 0; mouse = Vector3.zero;
            mouseHeld = mouseWasHeld = mouseDown = mouseUp = false; mouseTarget = null;
            activeScene = scene; loadingScene = null; loadedScenes.Add(scene);
            screenWidth = 1280; screenHeight = 720;
            PlayerPrefs.DeleteAll();
            Random.Reset();
            UI.Graphic.fades.Clear();
            ConsoliAds.Reset();
            ConsoliPELDERIXUtills.Reset();
        }

        public static void SetMouse(float x, float y) => mouse = new Vector3(x, y, 0);
        public static void SetMouseButton(bool held) => mouseHeld = held;
        /// <summary>The key reads as pressed (GetKeyDown) during the next frame.</summary>
        public static void PressKey(KeyCode key) => keysPending.Add(key);

        /// <summary>Runs frames for the given simulated seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / deltaTime));
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            time += deltaTime;
            mouseDown = mouseHeld && !mouseWasHeld;
            mouseUp = !mouseHeld && mouseWasHeld;
            mouseWasHeld = mouseHeld;
            keysDown.Clear(); keysDown.UnionWith(keysPending); keysPending.Clear();

            foreach (Rigidbody rb in Live<Rigidbody>()) rb.transform.position += rb.velocity * deltaTime;
            Triggers();
            MouseMessages();
            foreach (Behaviour b in Live<Behaviour>()) if (b.awoken && !b.started && b.enabled && b.go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Live<Behaviour>()) if (b.started && b.enabled && b.go.activeInHierarchy && !b.destroyed) Call(b, "Update");
            UI.Graphic.StepFades();
            foreach (Coroutine c in coroutines.ToList()) if (!c.done && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Pending p in invokes.ToList())
                if (p.frame < frame && time >= p.at - 1e-6)
                {
                    invokes.Remove(p);
                    if (!p.owner.destroyed) Call(p.owner, p.method);
                }
            EndOfFrame();
        }

        static List<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        static void EndOfFrame()
        {
            foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            foreach (var (name, additive, unload) in sceneQueue.ToList())
            {
                if (unload)
                {
                    foreach (GameObject go in objects.Where(g => g.scene == name).ToList()) DestroyNow(go);
                    loadedScenes.Remove(name);
                    Debug.Log("Unloaded scene " + name);
                    continue;
                }
                if (!additive)
                {
                    foreach (GameObject go in objects.Where(g => g.scene != DontDestroyScene).ToList()) DestroyNow(go);
                    loadedScenes.Clear();
                    activeScene = name;
                }
                loadedScenes.Add(name);
                Debug.Log("Loaded scene " + name + (additive ? " (additive)" : ""));
                loadingScene = name;
                if (sceneBuilders.TryGetValue(name, out Action build)) build();
                loadingScene = null;
            }
            sceneQueue.Clear();
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivated(go);
                foreach (GameObject g in go.Tree().ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.go.activeInHierarchy) Call(b, "OnDisable");
                c.destroyed = true;
                c.go.components.Remove(c);
                foreach (Coroutine co in coroutines) if (co.owner == c) co.done = true;
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activated(GameObject root)
        {
            foreach (GameObject g in root.Tree().ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList())
                        if (c is Behaviour b && !c.destroyed && g.activeInHierarchy) Wake(b);
        }

        internal static void Deactivated(GameObject root)
        {
            foreach (GameObject g in root.Tree().ToList())
                foreach (Component c in g.components.ToList())
                    if (c is Behaviour b && b.awoken && b.enabled && !c.destroyed)
                    {
                        Call(b, "OnDisable");
                        foreach (Coroutine co in coroutines) if (co.owner == b) co.done = true;
                    }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methodCache[key] = m;
        }

        /// <summary>Calls a message method if the behaviour has it; one returning IEnumerator starts as a coroutine.</summary>
        internal static bool Call(Behaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return false;
            object result;
            try { result = m.Invoke(b, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }

        internal static void SendMessage(GameObject go, string name, params object[] args)
        {
            bool found = false;
            if (go.activeInHierarchy)
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && !c.destroyed) found |= Call(mb, name, args);
            if (!found) Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, root = routine };
            // Starting a coroutine on an inactive object silently returns a finished coroutine in
            // this stub. Unity logs an error and does not start it.
            if (routine == null || !owner.go.activeInHierarchy) { c.done = true; return c; }
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c) =>
            c.owner.destroyed ? (c.done = true) && false :
            c.waitFor != null ? c.waitFor.done : c.yieldFrame < frame && time >= c.resumeAt - 1e-6;

        static void Step(Coroutine c)
        {
            c.waitFor = null;
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext()) { c.stack.Pop(); continue; }
                object y = top.Current;
                c.yieldFrame = frame;
                c.resumeAt = 0;
                if (y is WaitForSeconds w) c.resumeAt = time + w.seconds;
                else if (y is Coroutine inner) c.waitFor = inner;
                else if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                return;
            }
            c.done = true;
        }

        static void MouseMessages()
        {
            if (mouseDown)
            {
                mouseTarget = null;
                Camera cam = Camera.main;
                if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mouse), out RaycastHit hit))
                {
                    mouseTarget = hit.collider.gameObject;
                    SendMouse("OnMouseDown");
                }
            }
            else if (mouseHeld) SendMouse("OnMouseDrag");
            else if (mouseUp) { SendMouse("OnMouseUp"); mouseTarget = null; }
        }

        static void SendMouse(string name)
        {
            if (mouseTarget == null || !mouseTarget.activeInHierarchy) return;
            foreach (Component c in mouseTarget.components.ToList())
                if (c is MonoBehaviour mb && !c.destroyed && mb.enabled) Call(mb, name);
        }

        static void Triggers()
        {
            List<Collider> cols = Live<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].go != cols[j].go && cols[i].Overlaps(cols[j])) now.Add(Pair(cols[i], cols[j]));
            foreach (var p in now.Where(p => !contacts.Contains(p)).ToList()) { Touch(p.Item1, p.Item2, "OnTriggerEnter"); Touch(p.Item2, p.Item1, "OnTriggerEnter"); }
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList())
                if (p.Item1.enabled && p.Item2.enabled && p.Item1.go.activeInHierarchy && p.Item2.go.activeInHierarchy)
                { Touch(p.Item1, p.Item2, "OnTriggerExit"); Touch(p.Item2, p.Item1, "OnTriggerExit"); }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static (Collider, Collider) Pair(Collider a, Collider b) =>
            System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(a) < System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(b) ? (a, b) : (b, a);

        static void Touch(Collider self, Collider other, string message)
        {
            if (self.destroyed || !self.go.activeInHierarchy) return;
            foreach (Component c in self.go.components.ToList())
                if (c is MonoBehaviour mb && !c.destroyed) Call(mb, message, other);
        }

        internal static Object Instantiate(Object original)
        {
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = src.name + "(Clone)";
            copy.active = src.active;
            if (copy.activeInHierarchy) Activated(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = src.tag, active = false };
            if (src.transform is RectTransform srt) ((RectTransform)go.transform).sizeDelta = srt.sizeDelta;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            go.transform.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    nc.go = go;
                    go.components.Add(nc);
                    map[c] = nc;
                }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.active = child.gameObject.active;
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || engineField || f.IsDefined(typeof(SerializeField)))) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Array a)
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        v = na;
                    }
                    // Apart from arrays, field values are copied by reference, so a List or other
                    // serializable class held in a field is shared with the original. Unity's
                    // serialized copy gives the clone its own instance.
                    f.SetValue(to, v);
                }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts the same deltaTime, 0.02 s unless a host changes Engine.deltaTime. In
        /// Unity, deltaTime varies with the frame rate.
        /// </summary>
        public static float deltaTime => Engine.deltaTime;
        public static float time => (float)Engine.time;
    }

    /// <summary>
    /// Only these keys exist in this stub, and their numeric values differ from Unity's KeyCode
    /// values, so code that casts between ints and keys gets different results here.
    /// </summary>
    public enum KeyCode { None, Escape, A, Q, R, S }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;
        /// <summary>
        /// Only button 0 is ever reported; buttons 1 and 2 always read false, unlike in Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width => Engine.screenWidth;
        /// <summary>
        /// Screen size is whatever the host set, 1280 by 720 after Reset, instead of the real
        /// window size that Unity reports.
        /// </summary>
        public static int height => Engine.screenHeight;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.logs.Add(message?.ToString() ?? "Null"); Console.WriteLine(message?.ToString() ?? "Null"); }
        public static void LogError(object message) { Engine.logs.Add("Error: " + message); Console.WriteLine("Error: " + message); }
        /// <summary>
        /// This draws nothing. Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are cleared by Engine.Reset. Unity keeps PlayerPrefs
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        /// <summary>No assets here: a blank placeholder named by the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // This always returns a new blank object. Unity returns null when no asset exists at
            // the path.
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path;
            return asset;
        }
    }

    public static class Application
    {
        /// <summary>
        /// The URL is recorded and logged, but nothing is opened. Unity opens it with the system's
        /// handler, such as a browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.openedUrls.Add(url); Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only the flag and the log entry mark the call, and frames keep running afterwards. A
        /// built Unity player exits instead.
        /// </summary>
        public static void Quit() { Engine.quitCalled = true; Debug.Log("Application.Quit"); }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }
}
