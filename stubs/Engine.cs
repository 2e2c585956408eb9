// Stand-in for the Unity engine (UnityEngine): objects, components and the frame loop. Nothing is
// drawn. The host (example/) builds a scene's objects in code and runs the frames through
// Host.Frame; Awake, Start, Update, LateUpdate, coroutines, OnMouseOver/OnMouseExit and
// OnLevelWasLoaded are sent as Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Only the bool conversion treats a destroyed object as null here; Unity also overloads == and
    /// !=, whereas in this stub obj == null is a plain reference test and is false for a destroyed
    /// object.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>False for null and for a destroyed object, as in Unity.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        /// <summary>A copy of a GameObject (or of a component's GameObject) with its components and children.</summary>
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = Host.Clone(source, null);
            copy.name = source.name + "(Clone)";
            return original is GameObject ? copy : (Object)copy.GetComponent(original.GetType());
        }

        /// <summary>
        /// Destroy acts at once in this stub and sends no OnDestroy, unlike Unity, which removes
        /// the object at the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj) { Host.Destroy(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }

        /// <summary>The first component of the type on an active object, as in Unity.</summary>
        public static Object FindObjectOfType(Type type)
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return Host.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal string scene;

        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Add(this);
        }

        public bool activeSelf { get { return active; } }

        /// <summary>Active itself and under active parents; a destroyed object is never active.</summary>
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable, and runs a pending
        /// Awake when the object first becomes active.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>Awake runs at once.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            // Awake runs here even on an inactive object, unlike Unity, which holds Awake back
            // until the object is first active.
            Host.Awake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>Depth first, on active objects only, as Unity's.</summary>
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject g, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            found.AddRange(g.components.OfType<T>());
            foreach (Transform child in g.transform.children.ToArray())
                Collect(child.gameObject, includeInactive, found);
        }

        /// <summary>Active objects only; null when none has the name.</summary>
        public static GameObject Find(string name)
        {
            // Matches the plain name only; Unity's Find also takes a path such as Parent/Child.
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        /// <summary>Active objects only; null when none has the tag.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null in this stub, unlike Unity, which throws.
            return Host.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal Component CopyTo(GameObject target)
        {
            // MemberwiseClone is shallow, so lists and other references are shared with the
            // original, and references to objects in the source hierarchy still point there;
            // Unity's Instantiate copies serialized fields and redirects such references to the
            // copy.
            var copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour m) m.started = false;
            target.Attach(copy);
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            // The world position is the parent's position plus the local offset, ignoring the
            // parent's rotation and scale, which Unity applies.
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>The world position stays when the parent changes.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
    }

    public class YieldInstruction { }

    /// <summary>Waits in game time, scaled by Time.timeScale.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal double resumeAt;
        internal Coroutine waitFor;
        internal bool done;
    }

    /// <summary>
    /// The stand-in's own: the frame loop that Unity runs. The host builds objects, then calls
    /// Frame once for each step of game time.
    /// </summary>
    public static partial class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, LoadSceneMode>> loads = new List<KeyValuePair<string, LoadSceneMode>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static GameObject pointed;
        static string loadingScene;
        internal static double now;

        /// <summary>Builds the objects of a scene that the game asks for (LoadScene).</summary>
        public static Action<string, LoadSceneMode> SceneLoader;
        /// <summary>The object under the mouse pointer, or null.</summary>
        public static GameObject PointerOver;
        public static bool QuitRequested;
        public static string ActiveScene = "";

        /// <summary>Clears every object, coroutine, tween and input, and the clock.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Destroy(g);
            behaviours.Clear();
            coroutines.Clear();
            loads.Clear();
            LeanTween.Clear();
            now = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Screen.width = 1280;
            Screen.height = 720;
            Input.Clear();
            Input.mousePosition = Vector3.zero;
            Input.deviceOrientation = DeviceOrientation.Unknown;
            PointerOver = pointed = null;
            QuitRequested = false;
            ActiveScene = "";
        }

        /// <summary>Loads a scene at once, as at the start of a run.</summary>
        public static void Load(string scene)
        {
            SceneManager.LoadScene(scene);
            ProcessLoads();
        }

        /// <summary>One frame of dt seconds of game time.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (pointed != PointerOver)
            {
                if (pointed) SendAll(pointed, "OnMouseExit");
                pointed = PointerOver;
            }
            if (pointed && pointed.activeInHierarchy) SendAll(pointed, "OnMouseOver");
            RunAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) Finish(c);
                else if ((c.waitFor == null || c.waitFor.done) && now >= c.resumeAt) Step(c);
            }
            LeanTween.Tick(Time.deltaTime);
            RunAll("LateUpdate");
            Input.Clear();
            ProcessLoads();
        }

        static void RunAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        static void SendAll(GameObject g, string message)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Send(b, message);
        }

        /// <summary>Calls a message method, public or not; an IEnumerator that it returns runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            MethodInfo method = Find(b.GetType(), message);
            if (method == null) return;
            try
            {
                if (method.Invoke(b, null) is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Find(Type type, string message)
        {
            if (!messages.TryGetValue(type, out var known)) messages[type] = known = new Dictionary<string, MethodInfo>();
            if (known.TryGetValue(message, out MethodInfo method)) return method;
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return known[message] = method;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs a coroutine to its next yield; a nested IEnumerator runs first, and its caller goes on when it ends.</summary>
        static void Step(Coroutine c)
        {
            c.waitFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (yielded is WaitForSeconds wait) c.resumeAt = now + wait.seconds;
                else if (yielded is Coroutine other) c.waitFor = other;
                return;
            }
            Finish(c);
        }

        static void Finish(Coroutine c)
        {
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void Add(GameObject g)
        {
            g.scene = loadingScene ?? ActiveScene;
            objects.Add(g);
        }

        /// <summary>Takes an object out of the scene, as a prefab that only Instantiate copies.</summary>
        internal static void Detach(GameObject g)
        {
            objects.Remove(g);
            behaviours.RemoveAll(b => b.gameObject == g);
        }

        internal static void Awake(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            Send(b, "Awake");
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            foreach (Component c in source.components.ToArray())
                if (!(c is Transform)) Awake(c.CopyTo(copy));
            foreach (Transform child in source.transform.children.ToArray())
                Clone(child.gameObject, copy.transform);
            return copy;
        }

        internal static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                Detach(g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            if (!ReferenceEquals(o, null)) o.destroyed = true;
        }

        internal static void RequestLoad(string scene, LoadSceneMode mode)
        {
            loads.Add(new KeyValuePair<string, LoadSceneMode>(scene, mode));
        }

        internal static void Unload(string scene)
        {
            foreach (GameObject g in objects.Where(g => g.scene == scene && g.transform.parent == null).ToArray()) Destroy(g);
        }

        /// <summary>Scenes load at the end of the frame; a single load first clears what DontDestroyOnLoad does not keep.</summary>
        static void ProcessLoads()
        {
            while (loads.Count > 0)
            {
                KeyValuePair<string, LoadSceneMode> load = loads[0];
                loads.RemoveAt(0);
                if (load.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject g in objects.Where(g => !g.keep && g.transform.parent == null).ToArray()) Destroy(g);
                    ActiveScene = load.Key;
                }
                loadingScene = load.Key;
                try { SceneLoader?.Invoke(load.Key, load.Value); }
                finally { loadingScene = null; }
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (b.isActiveAndEnabled) Send(b, "OnLevelWasLoaded");
            }
        }
    }
}
