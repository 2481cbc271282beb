// Stand-in for the Unity engine's player loop, scene loading and prefab instantiation. It is not Unity:
// a plain engine with no window and no renderer that runs the game's scripts on simulated time, calling
// their messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnTriggerEnter) by name as
// Unity does. The host (example/) drives it through the class Engine below.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The host's side of the stand-in engine: scenes, the frame loop, and what the stand-ins report.
    public static class Engine
    {
        // One frame, and one physics step, of simulated time.
        public const float FrameSeconds = 0.02f;

        // Receives every line the stand-ins report: logs, URLs, ads, shares and purchases.
        public static Action<string> Report = Console.WriteLine;

        // The project's layer names, by layer number; LayerMask reads them.
        public static readonly string[] LayerNames = new string[32];

        public static bool QuitRequested { get; internal set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<Type, (int version, Array items)> cache = new Dictionary<Type, (int, Array)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static int version;
        static int suspended;
        static int pendingScene = -1;
        internal static double time;
        internal static long frame;
        internal static Scene activeScene;

        // The scene's build index is the order in which it is added.
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        // The objects of the loaded scenes, in the order they were made.
        public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

        // Takes an object out of the scene to serve as a prefab: it never runs, and Instantiate copies it.
        public static GameObject MakePrefab(GameObject go)
        {
            MarkPrefab(go);
            objects.RemoveAll(g => g.prefab);
            version++;
            return go;
        }

        static void MarkPrefab(GameObject go)
        {
            go.prefab = true;
            foreach (var child in go.transform.children) MarkPrefab(child.gameObject);
        }

        // Forgets every object, scene and pending event, as a fresh start of the program.
        public static void Reset()
        {
            foreach (var go in objects) MarkDestroyed(go);
            objects.Clear();
            scenes.Clear();
            routines.Clear();
            doomed.Clear();
            cache.Clear();
            version++;
            time = 0;
            frame = 0;
            pendingScene = -1;
            activeScene = default(Scene);
            QuitRequested = false;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.pressed.Clear();
            Physics.Reset();
            Random.source = new System.Random(0);
        }

        // Holds the key down for the next frame.
        public static void PressKey(KeyCode key)
        {
            Input.pressed.Add(key);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameSeconds); i > 0 && !QuitRequested; i--) Step();
        }

        // One frame: Start where due, physics, Update, the player's input (as the EventSystem delivers
        // touches and clicks), coroutines, animation events, then the end of the frame
        // (WaitForEndOfFrame, destruction, saving the prefs, a requested scene load).
        public static void Step(Action input = null)
        {
            frame++;
            float dt = FrameSeconds * Time.timeScale;
            Time.deltaTime = dt;
            time += dt;
            StartPending();
            if (dt > 0)
            {
                Each("FixedUpdate");
                Physics.Step(dt);
                StartPending();
            }
            Each("Update");
            if (input != null) Deliver(input);
            RunRoutines(false);
            foreach (var animator in All<Animator>().Where(a => a.isActiveAndEnabled)) animator.Advance(dt);
            RunRoutines(true);
            Input.pressed.Clear();
            foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.target);
            }
            objects.RemoveAll(g => g.destroyed);
            PlayerPrefs.Save();
            if (pendingScene >= 0) LoadNow();
        }

        // An exception in a handler is logged, as Unity's EventSystem does.
        static void Deliver(Action input)
        {
            try
            {
                input();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        // Scripts made by another's Start are started in the same pass.
        static void StartPending()
        {
            for (int seen = -1; seen != version;)
            {
                seen = version;
                foreach (var mb in All<MonoBehaviour>())
                {
                    if (!mb.started && mb.isOn && mb.isActiveAndEnabled)
                    {
                        mb.started = true;
                        Call(mb, "Start");
                    }
                }
            }
        }

        static void Each(string message)
        {
            foreach (var mb in All<MonoBehaviour>())
            {
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, message);
            }
        }

        internal static T[] All<T>()
        {
            if (!cache.TryGetValue(typeof(T), out var entry) || entry.version != version)
            {
                entry = (version, objects.SelectMany(g => g.components).OfType<T>().ToArray());
                cache[typeof(T)] = entry;
            }
            return (T[])entry.items;
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            version++;
        }

        internal static void Added(Component c)
        {
            version++;
            if (c is MonoBehaviour mb) Wake(mb);
        }

        #region life cycle
        internal static void Activate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (suspended > 0 || mb.gameObject.prefab || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.isEnabled && !mb.isOn && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.isOn = true;
                Call(mb, "OnEnable");
            }
        }

        // Deactivating an object also stops its coroutines and rewinds its Animators, as in Unity.
        internal static void Deactivate(GameObject go)
        {
            if (suspended > 0 || go.prefab) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Sleep(mb);
                mb.StopAllCoroutines();
            }
            foreach (var animator in go.components.OfType<Animator>()) animator.Rewind();
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.isOn) return;
            mb.isOn = false;
            Call(mb, "OnDisable");
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken) return;
            if (mb.isEnabled) Wake(mb); else Sleep(mb);
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a message by name; an exception is logged and the game goes on, as in Unity.
        internal static void Call(MonoBehaviour mb, string message, object argument = null)
        {
            var m = Method(mb.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // SendMessage: every script on the object that has the method gets it.
        internal static void Send(GameObject go, string message, object argument)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, argument);
        }
        #endregion

        #region coroutines
        internal static void Resume(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            object wait = co.routine.Current;
            co.resumeFrame = frame + 1;
            co.resumeAt = 0;
            co.atEndOfFrame = wait is WaitForEndOfFrame;
            if (co.atEndOfFrame) co.resumeFrame = frame;
            // Counted on scaled time, so a time scale of 0 holds it.
            if (wait is WaitForSeconds seconds) co.resumeAt = time + seconds.seconds - 1e-6;
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var co in routines.ToList())
            {
                if (co.done || co.atEndOfFrame != endOfFrame || frame < co.resumeFrame || time < co.resumeAt) continue;
                if (co.owner.destroyed) co.done = true; else Resume(co);
            }
            routines.RemoveAll(co => co.done);
        }
        #endregion

        #region instantiate and destroy
        // Copies the hierarchy with every component's serialized fields; references to objects inside
        // the hierarchy are pointed at their copies.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            suspended++;
            try
            {
                copy = CopyTree(original, null, map);
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                }
            }
            finally
            {
                suspended--;
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) Activate(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.layer = source.layer;
            go.tag = source.tag;
            go.SetActive(source.activeSelf);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            if (source.transform is RectTransform rect) ((RectTransform)go.transform).sizeDelta = rect.sizeDelta;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // A script's fields are copied as Unity serializes them (public or [SerializeField]); the
        // engine's own components keep all but their [NonSerialized] state.
        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target).isEnabled = b.isEnabled;
            bool engine = source.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))) continue;
                    f.SetValue(target, Remap(f.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        // Destruction waits for the end of the frame, or for t seconds of scaled time.
        internal static void DestroyLater(Object target, float t)
        {
            if (!(target is null)) doomed.Add((target, time + t));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (target is Component c)
            {
                if (c is MonoBehaviour mb) Sleep(mb);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            target.destroyed = true;
            version++;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }
        #endregion

        #region scenes
        internal static void LoadScene(int buildIndex)
        {
            pendingScene = buildIndex;
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.name == name);
        }

        // Ends the current scene's objects but those kept with DontDestroyOnLoad, builds the new scene,
        // then wakes it as Unity does once a scene has loaded.
        static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (var go in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            doomed.RemoveAll(d => d.target.destroyed);
            activeScene = new Scene(scenes[index].name);
            int first = objects.Count;
            suspended++;
            try
            {
                scenes[index].build();
            }
            finally
            {
                suspended--;
            }
            foreach (var go in objects.Skip(first).Where(g => g.transform.parent is null && g.activeSelf).ToList()) Activate(go);
        }
        #endregion
    }
}
