// Stand-in for Unity's engine (not the engine): the frame loop and lifecycle messages (Engine, host side), Time, SceneManager, Application, PlayerPrefs, Gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // Stand-in only: the host drives the frames. Awake/OnEnable wait while a scene is built, while Instantiate copies,
    // and while no frame runs (the host builds objects, sets fields, then steps); each frame starts by catching up.
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static int hold, frame;
        private static bool inFrame;
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        private static bool Deferring => hold > 0 || !inFrame;

        // One frame: scene load, Awake/OnEnable caught up, Start, FixedUpdate, physics, Update, coroutines,
        // LateUpdate, OnGUI, end-of-frame destruction.
        public static void Step()
        {
            inFrame = true;
            try
            {
                Input.BeginFrame();
                if (SceneManager.pending >= 0)
                {
                    LoadScene();
                }
                CatchUp();
                foreach (MonoBehaviour mb in Live())
                {
                    CallStart(mb);
                }
                // FixedUpdate and the physics step run exactly once per frame in this stub, unlike
                // Unity, which runs them zero or more times per frame to keep pace with
                // fixedDeltaTime.
                Phase("FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
                Phase("Update");
                foreach (MonoBehaviour mb in Behaviours())
                {
                    foreach (Coroutine co in mb.routines.ToArray())
                    {
                        if (!co.done && co.Ready && mb.go.activeInHierarchy && !mb.IsDestroyed)
                        {
                            co.Advance();
                        }
                    }
                }
                Phase("LateUpdate");
                Event.current = Input.KeyEvent();
                // OnGUI is sent once per frame here, with the key event taken from Input; Unity
                // instead calls OnGUI several times per frame, once for each GUI event such as
                // Layout and Repaint.
                Phase("OnGUI");
                while (doomed.Count > 0)
                {
                    Object[] list = doomed.ToArray();
                    doomed.Clear();
                    foreach (Object o in list)
                    {
                        if (o is GameObject go)
                        {
                            Kill(go);
                        }
                        else if (o is Component c)
                        {
                            KillComponent(c);
                        }
                    }
                }
            }
            finally
            {
                inFrame = false;
                frame++;
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
            {
                Step();
            }
        }

        // Destroys every object (kept ones too), clears pending input and scene, registered scenes and the
        // physics world, and sets the time to 0.
        public static void Reset()
        {
            foreach (GameObject go in all.Concat(prefabs).ToArray())
            {
                foreach (GameObject g in go.Tree())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            all.Clear();
            prefabs.Clear();
            doomed.Clear();
            hold = frame = 0;
            Input.Clear();
            SceneManager.Clear();
            Physics2D.ClearWorld();
            Application.HasQuit = false;
            AudioSource.OneShots.Clear();
            Event.current = new Event();
        }

        // As the editor would: "OnValidate", "OnDrawGizmosSelected" to the object's behaviours.
        public static void EditorMessage(GameObject go, string message)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.IsDestroyed)
                {
                    Call(mb, message);
                }
            }
        }

        private static void LoadScene()
        {
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            foreach (GameObject go in all.ToArray())
            {
                if (go.transform.parent is null && !go.kept)
                {
                    Kill(go);
                }
            }
            SceneManager.active = index;
            hold++;
            try
            {
                SceneManager.scenes[index].build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                hold--;
            }
        }

        // Awake/OnEnable for what became active while they waited.
        private static void CatchUp()
        {
            foreach (GameObject go in all.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        Wake(mb);
                    }
                }
            }
        }

        internal static void Activate(GameObject go)
        {
            if (Deferring || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        // Awake once, then OnEnable, when the component is active in the hierarchy.
        internal static void Wake(MonoBehaviour mb)
        {
            if (Deferring || !mb.go.activeInHierarchy || mb.IsDestroyed)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledField && !mb.onEnabled && mb.go.activeInHierarchy && !mb.IsDestroyed)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        // OnDisable, and the coroutines of the object and those below it stop.
        internal static void Deactivate(GameObject go)
        {
            foreach (GameObject g in go.Tree())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb)
                    {
                        mb.StopAllCoroutines();
                        Disable(mb);
                    }
                }
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.enabledField)
            {
                Wake(mb);
            }
            else
            {
                Disable(mb);
            }
        }

        private static void Kill(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            foreach (GameObject g in go.Tree().ToArray())
            {
                g.destroying = true;
                foreach (Component c in g.components.ToArray())
                {
                    KillComponent(c);
                }
                g.destroyed = true;
                all.Remove(g);
            }
            go.transform.parentTransform?.children.Remove(go.transform);
        }

        private static void KillComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            c.destroying = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                Disable(mb);
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
            if (!(c is Transform) && !c.go.destroying)
            {
                c.go.components.Remove(c);
            }
        }

        private static void CallStart(MonoBehaviour mb)
        {
            if (!mb.started && mb.onEnabled && !mb.IsDestroyed)
            {
                mb.started = true;
                Call(mb, "Start");
            }
        }

        // The message to every enabled, active behaviour in creation order; Start first if it is still due.
        private static void Phase(string message)
        {
            foreach (MonoBehaviour mb in Live())
            {
                CallStart(mb);
                if (mb.onEnabled && !mb.IsDestroyed)
                {
                    Call(mb, message);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in all)
            {
                list.AddRange(go.components.OfType<MonoBehaviour>());
            }
            return list;
        }

        private static List<MonoBehaviour> Live() => Behaviours().FindAll(mb => mb.onEnabled && !mb.IsDestroyed);

        // Sends OnApplicationQuit to the active behaviours.
        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Live())
            {
                Call(mb, "OnApplicationQuit");
            }
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (!methods.TryGetValue((type, name, parameters), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
                }
                methods[(type, name, parameters)] = m;
            }
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name) => Invoke(mb, Method(mb.GetType(), name, 0), null);

        // The method with one parameter that takes the (non-null) value, else the one with none.
        internal static void Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = value == null ? null : Method(mb.GetType(), name, 1);
            if (m != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
            {
                Invoke(mb, m, new[] { value });
            }
            else
            {
                Invoke(mb, Method(mb.GetType(), name, 0), null);
            }
        }

        // An exception thrown by a message is logged and the frame goes on.
        private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in this stub, unlike Unity, where deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        /// <summary>
        /// Read-only and fixed in this stub, unlike Unity, where fixedDeltaTime can also be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Now;
        /// <summary>
        /// Time moves only when the host steps a frame, 0.02 seconds per step, so 50 steps give a
        /// time of 1. Unity's time follows the real clock, scaled by timeScale.
        /// </summary>
        internal static double Now => Engine.frame * 0.02;
    }

    public static class Application
    {
        // Stand-in only: Quit was called.
        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// In this stub Quit only sends OnApplicationQuit and sets HasQuit, and frames keep running
        /// whenever the host steps. A Unity player shuts down instead.
        /// </summary>
        public static void Quit()
        {
            Engine.Quit();
            HasQuit = true;
        }
    }

    // Kept in a plain key=value file, written on every change.
    public static class PlayerPrefs
    {
        private static string path = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        // Stand-in only: the file.
        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                values = null;
            }
        }

        private static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        // Stand-in only: what DrawCube drew last.
        public static Color LastColor { get; private set; }
        public static Vector3 LastCenter { get; private set; }
        public static Vector3 LastSize { get; private set; }

        /// <summary>
        /// Draws nothing in this stub: it only records the color and arguments, where Unity renders
        /// a cube in the Scene view.
        /// </summary>
        public static void DrawCube(Vector3 center, Vector3 size)
        {
            LastColor = color;
            LastCenter = center;
            LastSize = size;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    // Loads at the start of the next frame: objects not kept by DontDestroyOnLoad are destroyed, then the scene is built.
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int pending = -1, active = -1;

        // Stand-in only: registers the next build index.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " is not registered");
                return;
            }
            pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' is not registered");
                return;
            }
            pending = index;
        }

        public static Scene GetActiveScene() =>
            new Scene { buildIndex = active, name = active >= 0 && active < scenes.Count ? scenes[active].name : "" };

        internal static void Clear()
        {
            scenes.Clear();
            pending = active = -1;
        }
    }
}
