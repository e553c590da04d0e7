// Stand-in for the Unity engine's player loop, scenes, coroutines, input, time and PlayerPrefs.
// Engine is the host's side of it: a host registers scenes, loads one, holds keys, clicks and runs
// frames; the scripts see only the engine's own API below it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour Owner;
            public string Name;
            public IEnumerator Body;
            public int Frame;
            public double Until;
            public Func<bool> Ready;
            public bool Dead;
        }

        internal class Pending
        {
            public MonoBehaviour Owner;
            public string Name;
            public double Due;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static double now;
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static int frame;
        static bool inFrame;
        static bool loading;
        internal static string nextScene;

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        // A fresh world: no objects, scenes, time, input or saved prefs.
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            scenes.Clear();
            now = 0;
            frame = 0;
            nextScene = null;
            Input.held.Clear();
            Input.EndFrame();
            PlayerPrefs.Open(null);
            Application.loadedLevelName = string.Empty;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // Builds the scene at once; objects made while it stands up wake together afterwards.
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                Destroy(g);
            Application.loadedLevelName = name;
            loading = true;
            scenes[name]();
            loading = false;
            foreach (GameObject g in objects.ToList())
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().Where(m => !m.woken).ToList())
                        Wake(m);
        }

        public static void UsePrefsFile(string path)
        {
            PlayerPrefs.Open(path);
        }

        public static void Hold(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        public static void Click()
        {
            Input.click = true;
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Time.deltaTime); i < n; i++)
                Frame();
        }

        public static void Frame()
        {
            inFrame = true;
            List<MonoBehaviour> scripts = objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in scripts.Where(m => m.woken && !m.started).ToList())
            {
                if (!m.isActiveAndEnabled || m.destroyed)
                    continue;
                m.started = true;
                Call(m, "Start");
            }
            // Bodies move once a frame by velocity alone, with no gravity, collisions or separate
            // fixed step, unlike Unity's physics.
            foreach (Rigidbody2D body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b))
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            foreach (MonoBehaviour m in scripts.Where(m => m.started && m.isActiveAndEnabled && !m.destroyed))
                Call(m, "Update");
            foreach (Routine r in routines.ToList())
                if (!r.Dead && frame > r.Frame && now >= r.Until - 1e-6 && (r.Ready == null || r.Ready()))
                    Step(r);
            routines.RemoveAll(r => r.Dead);
            foreach (Pending p in invokes.Where(p => now >= p.Due - 1e-6).ToList())
            {
                invokes.Remove(p);
                if (!p.Owner.destroyed)
                    Call(p.Owner, p.Name);
            }
            Input.EndFrame();
            inFrame = false;
            frame++;
            now = frame * (double)Time.deltaTime;
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                LoadScene(name);
            }
        }

        internal static void Added(Component c)
        {
            if (!loading && c is MonoBehaviour m && c.gameObject.activeInHierarchy)
                Wake(m);
        }

        internal static void Activated(GameObject g)
        {
            if (loading)
                return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!m.woken)
                    Wake(m);
                else if (m.enabled)
                    Call(m, "OnEnable");
            }
            foreach (Transform t in g.transform.children.ToList())
                if (t.gameObject.activeSelf)
                    Activated(t.gameObject);
        }

        // An object that goes inactive loses its coroutines.
        internal static void Deactivated()
        {
            StopRoutines(r => !r.Owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(GameObject g)
        {
            foreach (Transform t in g.transform.children.ToList())
                Destroy(t.gameObject);
            g.transform.parent = null;
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
            StopRoutines(r => r.Owner.destroyed);
        }

        static void Wake(MonoBehaviour m)
        {
            m.woken = true;
            Call(m, "Awake");
            if (m.enabled)
                Call(m, "OnEnable");
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator body)
        {
            if (body == null)
                return;
            Routine r = new Routine { Owner = owner, Name = name, Body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutines(Predicate<Routine> match)
        {
            foreach (Routine r in routines.Where(r => match(r)))
                r.Dead = true;
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.Body.MoveNext())
                {
                    r.Dead = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
                r.Dead = true;
                return;
            }
            // What the host starts between frames goes on in the next one.
            r.Frame = inFrame ? frame : frame - 1;
            r.Until = r.Body.Current is WaitForSeconds w ? now + w.seconds : 0;
            r.Ready = (r.Body.Current as WaitUntil)?.predicate;
        }

        // Calls a script's method by name, public or not, as the engine's messages do; an exception
        // is printed and the frame goes on.
        internal static object Call(MonoBehaviour m, string name, object value = null)
        {
            if (!methods.TryGetValue((m.GetType(), name), out MethodInfo method))
            {
                for (Type t = m.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(m.GetType(), name)] = method;
            }
            try
            {
                return method?.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
                return null;
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A coroutine that yields this resumes on the next frame like a plain yield, whereas Unity
    /// resumes it after the next physics step.
    /// </summary>
    public class WaitForFixedUpdate
    {
    }

    public class WaitUntil
    {
        internal Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // Every frame lasts a fixed 0.02 seconds here, unlike Unity, where deltaTime is the
            // measured time of the last frame.
            get { return 0.02f; }
        }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static bool click;

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && click;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            click = false;
        }
    }

    // Kept as "key=value" lines in the file the host names, so they last between runs.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Each set rewrites the whole file at once, while Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            values[key] = value;
            if (file == null)
                return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes can be set here, while Unity's Screen.width and height are read-only and
        /// report the real display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>
        /// Settable here, whereas in Unity systemLanguage is read-only and comes from the device.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadSceneAsync(string sceneName)
        {
            Engine.nextScene = sceneName;
        }
    }
}
