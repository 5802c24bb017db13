// Stand-in for the engine (Unity): objects, components and behaviours, and the player loop that
// the host (the example, the tests) drives in simulated time. It keeps the engine's habits that
// the scripts rely on; what is not called is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        internal readonly long id = ++PlayerLoop.lastId;

        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool dead => destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals compares references only, so a destroyed object does not equal null here, unlike
        /// Unity, where Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id.GetHashCode();
        /// <summary>
        /// Gives only the name; Unity's ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        /// <summary>
        /// The original must be a GameObject in this stub; Unity also accepts a component, clones
        /// its object and returns the copied component, where this cast throws instead.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)PlayerLoop.Clone((GameObject)(Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)PlayerLoop.Clone((GameObject)(Object)original, parent);
        /// <summary>
        /// The rotation argument is ignored in this stub; Unity applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = PlayerLoop.Clone((GameObject)(Object)original, null);
            copy.transform.position = position;
            return (T)(Object)copy;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; any other Object, such as a component, is ignored here,
            // whereas Unity removes that component from its object.
            if (obj is GameObject go && !PlayerLoop.doomed.Contains(go)) PlayerLoop.doomed.Add(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            // The root of whatever object is given is kept in this stub; Unity keeps only root
            // objects and warns when the target is a child.
            go.transform.root.gameObject.keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal bool asset, keep;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// The default name differs from Unity's, which is "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool live => !destroyed && !transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // No OnEnable or OnDisable is sent, unlike Unity; deactivating only stops the
            // coroutines of the scripts at and below this object, and activating runs Awake where
            // it has not yet run.
            foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (!value) PlayerLoop.StopCoroutines(mb);
                else PlayerLoop.Wake(mb);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy) found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = PlayerLoop.Attach(this, type);
            if (c is MonoBehaviour mb) PlayerLoop.Wake(mb);
            return c;
        }

        // Calls the method on every script of the object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is skipped silently; Unity by default logs an error when
            // nothing receives the message.
            foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
            {
                if (value == null) PlayerLoop.Call(mb, methodName);
                else PlayerLoop.Call(mb, methodName, value);
            }
        }

        // Only active objects are found, as in the engine.
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            PlayerLoop.objects.Where(o => o.live && o.tag == tag && o.activeInHierarchy).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool dead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // World position; rotation and scale do not affect it.
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Keeps the world position.
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        // Calls the method by name, private ones too, after scaled time.
        public void Invoke(string methodName, float time) => PlayerLoop.invokes.Add((this, methodName, PlayerLoop.now + time));
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal object wait;
        internal double until;
        internal int frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Time
    {
        public static float time => (float)PlayerLoop.now;
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        internal static bool down, held, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left button (0) is simulated; any other button always reads false here.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The host's side of the engine: it loads scenes through sceneBuilder, runs frames in
    /// simulated time and sets the pointer. Each frame: scene change, Start, trigger callbacks,
    /// Update, LateUpdate, due Invokes and callbacks, coroutines, then end-of-frame destruction.
    /// </summary>
    public static class PlayerLoop
    {
        internal static long lastId;
        internal static double now;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Action> later = new List<Action>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;
        internal static string nextScene;
        internal static AsyncOperation nextLoad;

        public static Action<string> sceneBuilder;
        public static string scene { get; private set; }
        public static int frameCount { get; private set; }
        public static bool quit { get; internal set; }
        // Exceptions thrown by the scripts during a frame; the engine logs them and goes on.
        public static readonly List<Exception> errors = new List<Exception>();

        /// <summary>An object that stands for a prefab: not in the scene, only cloned.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>The scene's objects, inactive ones too, and those kept across scenes.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.live).ToList();

        /// <summary>Destroys the scene's objects (not those kept) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(go);
            scene = name;
            if (!Application.scenes.Contains(name)) Application.scenes.Add(name);
            loading = true;
            try { sceneBuilder?.Invoke(name); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToList())
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Wake(mb);
        }

        public static void Frame(float dt = 1 / 60f)
        {
            frameCount++;
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                LoadScene(name);
                nextLoad.isDone = true;
            }
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            StartPending();
            Triggers();
            foreach (MonoBehaviour mb in Running()) Call(mb, "Update");
            foreach (MonoBehaviour mb in Running()) Call(mb, "LateUpdate");
            var due = invokes.Where(i => i.time <= now + 1e-6).OrderBy(i => i.time).ToList();
            foreach (var i in due)
            {
                invokes.Remove(i);
                Call(i.owner, i.method);
            }
            var calls = later.ToList();
            later.Clear();
            foreach (Action call in calls) Guard(call);
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject go in doomed.ToList()) DestroyNow(go);
            doomed.Clear();
        }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Run(float seconds, float dt = 1 / 60f)
        {
            for (int i = 0, n = (int)Math.Round(seconds / dt); i < n && !quit; i++) Frame(dt);
        }

        /// <summary>The pointer goes down at a screen point (screen units are world units).</summary>
        public static void Press(float x, float y) => Pointer(x, y, true, true, false);
        public static void Move(float x, float y) => Pointer(x, y, false, true, false);
        public static void Release() => Pointer(Input.mousePosition.x, Input.mousePosition.y, false, false, true);

        static void Pointer(float x, float y, bool down, bool held, bool up)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = down;
            Input.held = held;
            Input.up = up;
            Frame();
            Input.down = Input.up = false;
        }

        /// <summary>Destroys everything and sets time, input and the stand-ins back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) DestroyNow(go);
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            later.Clear();
            coroutines.Clear();
            touching.Clear();
            errors.Clear();
            now = 0;
            frameCount = 0;
            nextScene = null;
            scene = null;
            quit = false;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.down = Input.held = Input.up = false;
            AudioListener.pause = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.localUser.authenticated = true;
            UnityEngine.Advertisements.Advertisement.ready = false;
            admob.Admob.ready = false;
            admob.Admob.Instance().interstitialEventHandler = null;
            GoogleMobileAds.Api.InterstitialAd.loaded = false;
            PlayerPrefs.Load();
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (loading || mb.awoken || !mb.gameObject.live || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        static void StartPending()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour mb in Behaviours().Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy))
                {
                    mb.started = true;
                    any = true;
                    Call(mb, "Start");
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static IEnumerable<MonoBehaviour> Running() =>
            Behaviours().Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy).ToList();

        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            if (mb.dead) return;
            var key = (mb.GetType(), method + "/" + args.Length);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = mb.GetType(); t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            // A method that is not found is skipped without a message; Unity logs an error when an
            // Invoke names a method that cannot be called.
            if (info != null) Guard(() => info.Invoke(mb, args));
        }

        static void Guard(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                errors.Add(inner);
                Console.WriteLine("Exception: " + inner);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more = false;
            Guard(() => more = c.routine.MoveNext());
            if (!more || c.done)
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frameCount;
            if (c.wait is WaitForSeconds w) c.until = now + w.seconds;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForSeconds _: return now + 1e-6 >= c.until;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return inner.done;
                default: return frameCount > c.frame;
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)mb)) c.done = true;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.destroyed = true;
            go.transform.SetParent(null);
            objects.Remove(go);
            // No OnDestroy is sent to the scripts here, unlike Unity, which calls it on each
            // script of a destroyed object.
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>()) StopCoroutines(mb);
            invokes.RemoveAll(i => i.owner.gameObject == (object)go);
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = CopyTree(original, map);
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (!f.IsInitOnly) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            if (parent != null)
            {
                Vector3 local = copy.transform.localPosition;
                copy.transform.SetParent(parent);
                copy.transform.localPosition = local;
            }
            foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(true)) Wake(mb);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = Attach(copy, c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
            }
            return copy;
        }

        // Own lists and arrays for the clone; references inside the cloned tree point to the clone.
        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // Trigger callbacks from overlapping boxes of active, enabled colliders, on both objects.
        static void Triggers()
        {
            List<Collider2D> all = Physics2D.Colliders().ToList();
            var current = new HashSet<(Collider2D, Collider2D)>();
            // No Rigidbody2D is needed for trigger callbacks in this stub; Unity sends them only
            // when at least one of the two colliders has a rigidbody.
            for (int i = 0; i < all.Count; i++)
                for (int j = 0; j < all.Count; j++)
                    if (all[i].isTrigger && i != j && (!all[j].isTrigger || j > i) && all[i].Overlaps(all[j]))
                        current.Add((all[i], all[j]));
            foreach (var pair in current) Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching.Where(p => !current.Contains(p)).ToList()) Send(pair, "OnTriggerExit2D");
            touching = current;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (MonoBehaviour mb in pair.a.gameObject.GetComponents<MonoBehaviour>()) Call(mb, message, pair.b);
            foreach (MonoBehaviour mb in pair.b.gameObject.GetComponents<MonoBehaviour>()) Call(mb, message, pair.a);
        }
    }
}
