// Stand-in for the engine's player loop and its static services: Player (the loop, this stand-in's
// own seam), Time, Input, KeyCode, Touch, TouchPhase, Application, RuntimePlatform, Screen,
// PlayerPrefs, Resources and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs scenes one fixed frame at a time for tests. Boot resets time, input, screen size and
    /// the log, then loads a scene, whose Awake calls follow its build. Each Frame starts new
    /// scripts, runs FixedUpdate and physics only while timeScale is above zero, then Update, due
    /// coroutines and LateUpdate, removes destroyed objects, and last performs any scene load that
    /// Application.LoadLevel requested. Log stamps each line with game time and drops lines written
    /// while a scene is being built.
    /// </summary>
    public static class Player
    {
        public static List<Action> Scenes = new List<Action>();
        public static List<string> Output = new List<string>();
        public static bool Echo = true;
        internal static int FrameCount;
        internal static int RequestedScene = -1;

        public static void Log(string text)
        {
            if (UnityEngine.Scene.Building)
                return;
            string line = Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + text;
            if (Echo)
                Console.WriteLine(line);
            Output.Add(line);
        }

        public static void Boot(int scene)
        {
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            FrameCount = 0;
            Input.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            Output.Clear();
            RequestedScene = -1;
            Load(scene);
        }

        static void Load(int scene)
        {
            Log("load " + scene);
            UnityEngine.Scene.Clear();
            Physics.Contacts.Clear();
            Application.loadedLevel = scene;
            UnityEngine.Scene.Building = true;
            try
            {
                Scenes[scene]();
            }
            finally
            {
                UnityEngine.Scene.Building = false;
            }
            foreach (GameObject go in UnityEngine.Scene.Objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                        mb.DoAwake();
        }

        // The scripts to call in one pass: those of live, active objects, in creation order.
        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (GameObject go in UnityEngine.Scene.Objects.ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!go.pendingDestroy && go.activeInHierarchy && mb.enabled && mb.awoken && go.components.Contains(mb))
                        yield return mb;
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started)
                    UnityEngine.Scene.Send(mb, message);
        }

        public static void Frame()
        {
            FrameCount++;
            // Every frame lasts exactly 1/60 s scaled by timeScale, and FixedUpdate runs once per
            // frame. In Unity, deltaTime follows real frame time and FixedUpdate runs on its own
            // fixed step, zero or more times per frame.
            Time.deltaTime = (1f / 60) * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Edges();
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started)
                    continue;
                mb.started = true;
                UnityEngine.Scene.Send(mb, "Start");
            }
            if (Time.timeScale > 0)
            {
                Pass("FixedUpdate");
                Physics.Step();
            }
            Pass("Update");
            foreach (GameObject go in UnityEngine.Scene.Objects.ToList())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    foreach (Coroutine c in mb.coroutines.ToList())
                        if (c.Due && go.activeInHierarchy)
                            c.Step();
            Pass("LateUpdate");
            foreach (GameObject go in UnityEngine.Scene.ToDestroy.ToList())
            {
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                UnityEngine.Scene.Remove(go);
            }
            UnityEngine.Scene.ToDestroy.Clear();
            if (RequestedScene >= 0)
            {
                int scene = RequestedScene;
                RequestedScene = -1;
                Load(scene);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        L = 108,
        S = 115,
        W = 119,
        JoystickButton0 = 330,
        JoystickButton2 = 332,
        Joystick1Button0 = 350
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Device state, set by the host before a frame.
        public static HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static bool MouseHeld;
        public static Vector3 MousePosition;
        public static Dictionary<int, Vector2> Fingers = new Dictionary<int, Vector2>();
        public static Dictionary<string, float> Axes = new Dictionary<string, float>();

        static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();
        static Touch[] currentTouches = new Touch[0];

        internal static void Reset()
        {
            Held.Clear();
            MouseHeld = false;
            MousePosition = Vector3.zero;
            Fingers.Clear();
            Axes.Clear();
            held.Clear();
            down.Clear();
            up.Clear();
            mouseHeld = mouseDown = mouseUp = false;
            fingers.Clear();
            currentTouches = new Touch[0];
        }

        // Early in each frame: the edges between the last frame's device state and this one's.
        internal static void Edges()
        {
            down = new HashSet<KeyCode>(Held.Where(k => !held.Contains(k)));
            up = new HashSet<KeyCode>(held.Where(k => !Held.Contains(k)));
            held = new HashSet<KeyCode>(Held);
            mouseDown = MouseHeld && !mouseHeld;
            mouseUp = !MouseHeld && mouseHeld;
            mouseHeld = MouseHeld;
            var touches = new List<Touch>();
            foreach (KeyValuePair<int, Vector2> finger in Fingers)
            {
                TouchPhase phase = !fingers.TryGetValue(finger.Key, out Vector2 last) ? TouchPhase.Began
                    : last != finger.Value ? TouchPhase.Moved : TouchPhase.Stationary;
                touches.Add(new Touch { fingerId = finger.Key, position = finger.Value, phase = phase });
            }
            foreach (KeyValuePair<int, Vector2> finger in fingers)
                if (!Fingers.ContainsKey(finger.Key))
                    touches.Add(new Touch { fingerId = finger.Key, position = finger.Value, phase = TouchPhase.Ended });
            fingers = new Dictionary<int, Vector2>(Fingers);
            currentTouches = touches.ToArray();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 is modelled; other buttons always read false here, unlike Unity, which
        /// reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static Vector3 mousePosition { get { return MousePosition; } }
        public static int touchCount { get { return currentTouches.Length; } }
        public static Touch[] touches { get { return currentTouches; } }

        public static float GetAxis(string axisName)
        {
            // An unknown axis gives 0 in this stub, unlike Unity, which throws for an axis that is
            // not set up.
            return Axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string dataPath;

        public static int targetFrameRate;
        public static int loadedLevel { get; internal set; }
        public static int levelCount { get { return Player.Scenes.Count; } }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Settable here to point saves at a chosen folder; in Unity this property is
            // read-only.
            set { dataPath = value; }
        }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Player.Scenes.Count)
            {
                Player.Log("Level " + index + " couldn't be loaded");
                return;
            }
            Player.RequestedScene = index;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Player.Log("resolution " + width + "x" + height);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        // Read on first use, and again when the data folder has changed.
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, int>();
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v))
                                values[line.Substring(0, eq)] = v;
                        }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Every SetInt writes the file at once, whereas Unity writes PlayerPrefs on Save or
            // when the application quits.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }

        // Seam: takes the object and its children out of the scene into the asset store.
        public static void Add(string path, GameObject prefab)
        {
            TakeOut(prefab);
            prefabs[path] = prefab;
        }

        static void TakeOut(GameObject go)
        {
            go.inScene = false;
            UnityEngine.Scene.Objects.Remove(go);
            foreach (Transform child in go.transform.children)
                TakeOut(child.gameObject);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Player.Log(message == null ? "Null" : message.ToString());
        }
    }
}
