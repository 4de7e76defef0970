// The stand-in's own engine loop (not a Unity type): the scene's objects, the messages (Awake,
// OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke,
// deferred Destroy, Instantiate, scene loading by registered builders, the registered prefabs,
// input feeding and the frame loop. The console player and the tests drive it through the public
// members below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Every RunFrame lasts exactly FrameTime and runs, in order, queued input, Start, one
    /// FixedUpdate, the 2D and then the 3D physics step, Update, invokes, coroutines, tweens,
    /// LateUpdate, graphic rebuilds, end-of-frame coroutines, due destroys and then a pending scene
    /// load; Unity's frames vary in length and may run FixedUpdate zero or several times each.
    /// </summary>
    public static class Engine
    {
        /// <summary>One frame is 1/60 s.</summary>
        public const float FrameTime = 1f / 60f;

        internal static bool buildingAsset;
        static bool building;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeItem> invokes = new List<InvokeItem>();
        static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> inputQueue = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<Graphic> dirtyGraphics = new HashSet<Graphic>();
        static string pendingScene;
        static AsyncOperation pendingAsync;
        internal static double time;

        /// <summary>The name of the loaded scene.</summary>
        public static string sceneName { get; private set; }
        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested { get; internal set; }
        public static int frameCount { get; private set; }
        /// <summary>Every line that Debug wrote, in order.</summary>
        public static readonly List<string> log = new List<string>();

        #region the host's hooks
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static bool HasScene(string name) { return scenes.ContainsKey(name); }
        /// <summary>A prefab that Resources.Load finds under path; built once, outside the scene.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; prefabs.Remove(path); }

        /// <summary>Unloads the scene (all but the kept objects) and builds and wakes the named one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in roots.ToList())
                if (!root.keptOnLoad) DestroyNow(root);
            sceneName = name;
            int before = roots.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject root in roots.Skip(before).ToList()) Awaken(root);
        }

        /// <summary>Destroys every object and clears the loop's state, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
            inputQueue.Clear(); prefabs.Clear(); dirtyGraphics.Clear(); log.Clear();
            Physics2D.contacts.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            pendingScene = null; pendingAsync = null; sceneName = null; quitRequested = false;
            time = 0; frameCount = 0;
            Input.Clear();
        }

        public static void PointerDown(GameObject target, Vector2 screenPosition) { inputQueue.Add(() => EventSystem.Press(target, screenPosition)); }
        public static void PointerMove(Vector2 screenPosition) { inputQueue.Add(() => EventSystem.Move(screenPosition)); }
        public static void PointerUp() { inputQueue.Add(EventSystem.Release); }
        public static void Key(KeyCode key, bool down) { inputQueue.Add(() => (down ? Input.keysDown : Input.keysUp).Add(key)); }

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void RunFrame()
        {
            frameCount++;
            time += FrameTime;
            Input.NewFrame();
            foreach (Action a in inputQueue.ToList()) a();
            inputQueue.Clear();

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Exactly one FixedUpdate per frame of 1/60 s; Unity runs it every
            // Time.fixedDeltaTime, 0.02 s by default, which can be zero or several times in one
            // frame.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "FixedUpdate");
            Physics2D.Step(FrameTime);
            Physics.Step();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
            RunInvokes();
            if (pendingAsync != null) pendingAsync.Advance();
            StepCoroutines(false);
            DG.Tweening.DOTween.Step(FrameTime);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate");
            foreach (Graphic g in dirtyGraphics.ToList()) g.Rebuild();
            dirtyGraphics.Clear();
            StepCoroutines(true);
            foreach (KeyValuePair<Object, double> d in toDestroy.ToList())
            {
                if (d.Value > time + 1e-6) continue;
                toDestroy.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingAsync != null && pendingAsync.readyToLoad)
            {
                AsyncOperation op = pendingAsync;
                pendingAsync = null;
                LoadScene(op.sceneToLoad);
                op.Finish();
            }
            else if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }
        #endregion

        #region the tree
        /// <summary>The scene's top objects, the kept ones included, in order.</summary>
        public static IEnumerable<GameObject> Roots() { return roots.Where(r => !r.destroyed).ToList(); }
        internal static IEnumerable<Component> SceneComponents() { return components.Where(c => !c.destroyed).ToList(); }
        static IEnumerable<MonoBehaviour> Behaviours() { return components.OfType<MonoBehaviour>().Where(c => !c.destroyed).ToList(); }

        internal static void AddRoot(GameObject go) { if (!go.isAsset) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.isAsset) return;
            components.Add(c);
            Graphic g = c as Graphic;
            if (g != null) g.SetVerticesDirty();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !building && c.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>Makes the object's transform a RectTransform, as adding one does in the editor.</summary>
        internal static RectTransform MakeRect(GameObject go)
        {
            Transform old = go.transform;
            if (old is RectTransform) return (RectTransform)old;
            RectTransform rt = new RectTransform();
            rt.owner = go;
            rt.parentT = old.parentT;
            rt.children = old.children;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            foreach (Transform c in rt.children) c.parentT = rt;
            if (rt.parentT != null) rt.parentT.children[rt.parentT.children.IndexOf(old)] = rt;
            go.components[0] = rt;
            return rt;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.isActiveAndEnabled) Call(mb, "OnEnable");
        }

        /// <summary>Awake and OnEnable for every active object from root down.</summary>
        static void Awaken(GameObject root)
        {
            foreach (Transform t in root.transform.Walk())
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && t.gameObject.activeInHierarchy) Wake(mb);
        }

        /// <summary>The objects below go whose active state follows go's own.</summary>
        static IEnumerable<GameObject> Following(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform.children.ToList())
                if (c.gameObject.activeSelf)
                    foreach (GameObject g in Following(c.gameObject))
                        yield return g;
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was || building || go.isAsset) return;
            foreach (GameObject g in Following(go).ToList())
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now && g.activeInHierarchy) Wake(mb);
                    else if (!now && mb.awoken)
                    {
                        if (mb.enabled) Call(mb, "OnDisable");
                        Kill(c => c.owner == mb);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || building || !b.gameObject.activeInHierarchy) return;
            Call(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // The root of target's tree is kept, however deep target sits; Unity only keeps root
            // objects and logs a message when given a child.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null) return;
            toDestroy.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            List<Component> gone = go != null
                ? go.transform.Walk().SelectMany(t => t.gameObject.components).ToList()
                : new List<Component> { (Component)obj };
            foreach (MonoBehaviour mb in gone.OfType<MonoBehaviour>())
                if (mb.awoken && mb.isActiveAndEnabled) Call(mb, "OnDisable");
            foreach (MonoBehaviour mb in gone.OfType<MonoBehaviour>())
                if (mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in gone)
            {
                c.destroyed = true;
                components.Remove(c);
            }
            Kill(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            if (go != null)
            {
                foreach (Transform t in go.transform.Walk()) t.gameObject.destroyed = true;
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                roots.Remove(go);
            }
            else
            {
                obj.destroyed = true;
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        /// <summary>Instantiate: a copy of the tree, its references inside the tree pointed at the copies, then woken.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Value is Component && !(pair.Value is Transform)) CopyFields(pair.Key, pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { building = was; }
            if (!building) Awaken(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            map[source] = go;
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfFlag = source.activeSelfFlag;
            if (source.transform is RectTransform) MakeRect(go).m_SizeDelta = ((RectTransform)source.transform).m_SizeDelta;
            Transform t = go.transform, st = source.transform;
            map[st] = t;
            t.m_LocalPosition = st.m_LocalPosition;
            t.m_LocalRotation = st.m_LocalRotation;
            t.m_LocalScale = st.m_LocalScale;
            if (parent != null)
            {
                roots.Remove(go);
                t.parentT = parent;
                parent.children.Add(t);
            }
            foreach (Component c in source.components.Skip(1))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(go, cc);
                map[c] = cc;
                Added(cc);
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>Copies what the editor saves: the stand-in's own state, and the scripts' public or [SerializeField] fields.</summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type type = to.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (type.Assembly != engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = f.GetValue(from);
                    if (value is Object) value = map.ContainsKey((Object)value) ? map[(Object)value] : value;
                    else if (value is UnityEngine.Events.UnityEventBase) value = Activator.CreateInstance(f.FieldType);
                    else if (value is Array)
                    {
                        Array a = (Array)((Array)value).Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) is Object && map.ContainsKey((Object)a.GetValue(i))) a.SetValue(map[(Object)a.GetValue(i)], i);
                        value = a;
                    }
                    else if (value is IList && f.FieldType.IsGenericType)
                    {
                        IList l = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (object o in (IList)value) l.Add(o is Object && map.ContainsKey((Object)o) ? map[(Object)o] : o);
                        value = l;
                    }
                    else if (value != null && !(value is string) && !f.FieldType.IsValueType) continue;
                    f.SetValue(to, value);
                }
            }
        }

        internal static GameObject Prefab(string path)
        {
            GameObject go;
            if (prefabs.TryGetValue(path, out go)) return go;
            Func<GameObject> build;
            if (!prefabBuilders.TryGetValue(path, out build)) return null;
            buildingAsset = true;
            try { go = build(); }
            finally { buildingAsset = false; }
            go.name = path.Split('/').Last();
            prefabs[path] = go;
            return go;
        }

        internal static IEnumerable<GameObject> PrefabsIn(string folder)
        {
            return prefabBuilders.Keys.Where(k => k.StartsWith(folder + "/")).OrderBy(k => k).Select(Prefab).ToList();
        }
        #endregion

        #region messages
        static MethodInfo Method(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[key] = m;
            return m;
        }

        /// <summary>Calls a message of mb if its class (or a base class) has one; an exception is logged, as the engine does.</summary>
        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name, args.Length);
            if (m == null) return null;
            // Invoking a message declared as IEnumerator only creates its enumerator, and no
            // caller here starts it, so such a Start never runs its body; Unity runs a Start
            // declared that way as a coroutine.
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal static void SendMessage(GameObject go, string name, object arg)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, name, arg);
        }
        #endregion

        #region coroutines, Invoke, scene loads
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object routine)
        {
            Kill(c => c.owner == owner && (c == routine || c.routine == routine));
        }

        static void Kill(Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.Where(which).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (co.done || !co.routine.MoveNext()) co.done = true;
                else
                {
                    object wait = co.routine.Current;
                    if (wait is IEnumerator) wait = StartCoroutine(co.owner, (IEnumerator)wait);
                    co.wait = wait;
                    co.since = time;
                    co.frame = frameCount;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                co.done = true;
            }
            if (co.done) coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.wait;
            if (co.frame >= frameCount) return false;
            if (w is WaitForSeconds) return time - co.since >= ((WaitForSeconds)w).seconds - 1e-5;
            if (w is WaitUntil) return ((WaitUntil)w).predicate();
            if (w is Coroutine) return ((Coroutine)w).done;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            return true;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || (co.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (endOfFrame || Ready(co)) Advance(co);
            }
        }

        class InvokeItem
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float repeat;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeItem { owner = owner, method = method, at = time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeItem item in invokes.ToList())
            {
                if (item.at > time + 1e-6 || !invokes.Contains(item)) continue;
                if (item.repeat > 0) item.at += item.repeat; else invokes.Remove(item);
                Call(item.owner, item.method);
            }
        }

        internal static void RequestLoad(string name)
        {
            if (!HasScene(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingScene = name;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneToLoad = name };
            if (HasScene(name)) pendingAsync = op;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            return op;
        }
        #endregion
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double since;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    /// <summary>A scene load in the background: its progress climbs to 0.9 over two seconds, and it
    /// finishes at the end of the frame after that once allowSceneActivation is on.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneToLoad;
        public bool isDone { get; protected set; }
        public float progress { get; protected set; }
        public bool allowSceneActivation { get; set; } = true;
        internal bool readyToLoad { get { return progress >= 0.9f && allowSceneActivation; } }
        internal void Advance() { progress = Math.Min(0.9f, progress + 0.45f * Engine.FrameTime); }
        internal void Finish()
        {
            progress = 1;
            isDone = true;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Always 1/60 however long the frame's work takes, and there is no timeScale; Unity
        /// measures each real frame.
        /// </summary>
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return (float)Engine.time; } }
    }

    public enum KeyCode { None, Escape, S }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    /// <summary>The mouse and keys as the host feeds them; there is no touch screen.</summary>
    public static class Input
    {
        internal static Vector3 position;
        internal static bool buttonDown, buttonUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        internal static void NewFrame()
        {
            buttonDown = buttonUp = false;
            keysDown.Clear();
            keysUp.Clear();
        }
        internal static void Clear()
        {
            NewFrame();
            position = Vector3.zero;
            EventSystem.Reset();
        }

        public static Vector3 mousePosition { get { return position; } }
        /// <summary>
        /// Only button 0 is ever reported; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920; Unity reports the size of the window or device.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }
        /// <summary>
        /// For a scene that was not registered, an operation is still returned, and it never
        /// advances or finishes; Unity returns null then.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestLoadAsync(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
