// Stand-in for the game engine (Unity), which cannot be had here: the frame loop that sends the
// engine's messages, Invoke and coroutines, trigger boxes, time, input, saved preferences and the
// log. A start (example/) builds the scene and drives it with Run and Step. See README.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public const float StepSeconds = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }

        public static bool running { get; private set; }

        // Exceptions thrown by scripts are logged, as the engine does, and kept here.
        public static readonly List<string> Errors = new List<string>();

        class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
        class Routine { public MonoBehaviour owner; public IEnumerator body; public double resumeAt; }

        static List<Invocation> invokes = new List<Invocation>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
        // As in the engine, Destroy takes effect at the end of the frame.
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Marks an object that the start makes only to be copied: it is never run.
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            return go;
        }

        // Loads the scene: Awake and OnEnable of every active object; Start comes before the first Update.
        public static void Run()
        {
            running = true;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy)
                    Activation(go, true);
        }

        public static void Step()
        {
            Input.BeginStep();
            // deltaTime is a fixed 1/60 s times timeScale each step, unlike Unity, where it is the
            // measured length of the last frame; at timeScale 2 every step moves scaledTime by
            // 1/30 s.
            Time.deltaTime = StepSeconds * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            // realtimeSinceStartup grows by exactly 1/60 s a step whatever the wall clock does,
            // unlike Unity, which reads real elapsed time.
            Time.realtimeSinceStartup += StepSeconds;
            foreach (var b in Behaviours())
                if (!b.started && b.live)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var inv in invokes.ToArray())
            {
                if (Time.scaledTime < inv.due || !invokes.Contains(inv))
                    continue;
                if (inv.rate > 0)
                    inv.due += inv.rate;
                else
                    invokes.Remove(inv);
                Call(inv.owner, inv.method);
            }
            foreach (var r in routines.ToArray())
                if (routines.Contains(r) && Time.scaledTime >= r.resumeAt)
                    Resume(r);
            // No FixedUpdate is sent in any step, unlike Unity, which calls it on each script that
            // defines it.
            foreach (var b in Behaviours())
                if (b.started && b.live)
                    Call(b, "Update");
            foreach (var b in Behaviours())
                if (b.started && b.live)
                    Call(b, "LateUpdate");
            Triggers();
            foreach (var go in doomed.ToArray())
                DestroyObject(go);
            doomed.Clear();
            Input.EndStep();
        }

        // Removes every object, timer and coroutine; the time, the input and the log start again.
        public static void Clear()
        {
            foreach (var go in objects)
                go.isDestroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            overlaps.Clear();
            doomed.Clear();
            Errors.Clear();
            running = false;
            Time.timeScale = 1;
            Time.scaledTime = 0;
            Time.realtimeSinceStartup = 0;
            Input.mouseHeld = false;
            Input.EndStep();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is MonoBehaviour)
                            list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void Activation(GameObject go, bool active)
        {
            if (!running)
                return;
            foreach (var c in go.components.ToArray())
            {
                if (go.activeInHierarchy != active)
                    return;
                if (!(c is MonoBehaviour b))
                    continue;
                if (active)
                    Wake(b);
                else
                {
                    Disable(b);
                    routines.RemoveAll(r => r.owner == b);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activation(child.gameObject, active);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isEnabled && !b.live && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.live)
                return;
            b.live = false;
            Call(b, "OnDisable");
        }

        internal static void Doom(GameObject go)
        {
            doomed.Add(go);
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.isDestroyed)
                return;
            if (go.activeInHierarchy)
                Activation(go, false);
            foreach (var child in go.transform.children.ToArray())
                DestroyObject(child.gameObject);
            foreach (var c in go.components)
                if (c is MonoBehaviour b && b.awoken)
                    Call(b, "OnDestroy");
            go.isDestroyed = true;
            objects.Remove(go);
            invokes.RemoveAll(i => i.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            go.transform.SetParentRaw(null);
        }

        internal static MethodInfo Find(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args)
                        found = m;
            return methods[key] = found;
        }

        internal static object Call(Component target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Errors.Add(e.ToString());
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.scaledTime + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            // A coroutine on an inactive object is dropped silently here, whereas Unity logs an
            // error for it.
            if (body == null || !owner.gameObject.activeInHierarchy)
                return;
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        // yield return null and WaitForFixedUpdate wait one step; WaitForSeconds waits in scaled time.
        static void Resume(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            var wait = r.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, a nested IEnumerator included, resumes
            // on the next step, unlike Unity, which waits for a nested coroutine to finish.
            r.resumeAt = wait != null ? Time.scaledTime + wait.seconds : 0;
        }

        // Every pair of active colliders on different objects whose boxes have started to overlap
        // gets OnTriggerEnter on the scripts of each side's object.
        static void Triggers()
        {
            // Unlike Unity, no Rigidbody is needed on either side, and neither OnTriggerStay nor
            // OnTriggerExit is ever sent.
            var colliders = new List<Collider>();
            foreach (var go in objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider col && col.enabled)
                            colliders.Add(col);
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.go == b.go || !Overlap(a, b))
                        continue;
                    now.Add((a, b));
                    if (!overlaps.Contains((a, b)) && !overlaps.Contains((b, a)))
                        entered.Add((a, b));
                }
            overlaps = now;
            foreach (var (a, b) in entered)
            {
                Touch(a, b);
                Touch(b, a);
            }
        }

        static void Touch(Collider self, Collider other)
        {
            if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
                return;
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour)
                    Call(c, "OnTriggerEnter", other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            // Boxes are compared axis-aligned with size taken as is: the transform's rotation and
            // scale are ignored, unlike Unity's box colliders, which turn and grow with them.
            Vector3 d = (a.transform.position + a.center) - (b.transform.position + b.center);
            Vector3 s = (a.size + b.size) / 2;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    // Each step is 1/60 s of game time; deltaTime and Invoke follow timeScale, realtimeSinceStartup does not.
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime = Engine.StepSeconds;
        internal static double scaledTime;
        public static float time { get { return (float)scaledTime; } }
        public static float realtimeSinceStartup;
    }

    public enum KeyCode { A, D, Q, T, W, LeftArrow, RightArrow, UpArrow }

    // Set by the start; a step sees what was set for it.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static bool wasHeld, down, up;

        internal static void BeginStep()
        {
            down = mouseHeld && !wasHeld;
            up = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
        }

        internal static void EndStep()
        {
            down = up = false;
            wasHeld = mouseHeld;
            keysDown.Clear();
            keysUp.Clear();
        }

        /// <summary>
        /// Only button 0 is tracked; any other button reads false, unlike Unity, which also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    // Kept in a file under Application.persistentDataPath, written by Save.
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data.strings.Remove(key);
            Data.ints[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data.ints.Remove(key);
            Data.strings[key] = value;
        }

        public static void DeleteAll()
        {
            store = new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Application
    {
        /// <summary>
        /// Step never looks at targetFrameRate, so setting it changes nothing here, unlike Unity,
        /// which uses it to cap the frame rate.
        /// </summary>
        public static int targetFrameRate = -1;
        /// <summary>
        /// Always false, unlike Unity, where it is true while the game runs in the Editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }

        // The folder named by GAME_DATA_PATH, else one under the user's local application data.
        public static string persistentDataPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EndlessRoad");
            }
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Nothing reads vSyncCount in this stub, while Unity syncs frames to the display with it.
        /// </summary>
        public static int vSyncCount = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
