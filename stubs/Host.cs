// Stand-in for the Unity engine's player loop and statics (Time, Screen, Input, PlayerPrefs,
// JsonUtility, Application, Debug, Gizmos), not Unity itself. Host is what Unity's player does:
// it builds objects (scenes through SceneManager.sceneLoaded, prefabs through Prefab) and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static string sceneToLoad;
        static bool building;

        // Keys held down, read by Input.GetKey.
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        // A prefab is no part of the scene: it is only copied by Instantiate.
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        internal static IEnumerable<GameObject> Scene() => all.Where(g => !g.destroyed && !g.transform.root.gameObject.prefab);
        internal static IEnumerable<Component> ActiveComponents() => Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components);

        static List<MonoBehaviour> Behaviours() => ActiveComponents().OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour b) => b.Alive && b.enabled && b.gameObject.activeInHierarchy;

        // Awake for every active scene object that has not had it, unless a scene is being built.
        internal static void Wake()
        {
            if (building) return;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awoken || !b.Alive || !b.gameObject.activeInHierarchy) continue;
                b.awoken = true;
                b.Send("Awake");
            }
        }

        public static void Frame()
        {
            // Every frame here lasts exactly one fixed step: deltaTime is fixedDeltaTime times
            // timeScale and FixedUpdate runs once per frame. Unity's frames vary in length and may
            // run none or several fixed steps.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            while (true)
            {
                Wake();
                List<MonoBehaviour> toStart = Behaviours().Where(b => !b.started && b.enabled && b.Alive).ToList();
                if (toStart.Count == 0) break;
                foreach (MonoBehaviour b in toStart)
                {
                    if (!Runs(b) || b.started) continue;
                    b.started = true;
                    b.Send("Start");
                }
            }
            Send("FixedUpdate");
            Physics2D.Step();
            Send("Update");

            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.behaviour) invoke.behaviour.Send(invoke.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.Due && !c.Step()) coroutines.Remove(c);
            }

            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.fixedDeltaTime;
            if (sceneToLoad != null) LoadScene();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && Runs(b)) b.Send(message);
            }
        }

        static void DestroyNow(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                all.Remove(g);
            }
        }

        static void LoadScene()
        {
            foreach (GameObject g in Scene().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
            SceneManager.active.name = sceneToLoad;
            sceneToLoad = null;
            building = true;
            try
            {
                SceneManager.Loaded();
            }
            finally
            {
                building = false;
            }
            Wake();
        }

        // Forgets every object and key: a fresh start of the player. Its PlayerPrefs and saved
        // files go too, unless keepSaved.
        public static void Reset(bool keepSaved = false)
        {
            foreach (GameObject g in all.ToList()) DestroyNow(g);
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            keys.Clear();
            sceneToLoad = null;
            SceneManager.Clear();
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Screen.width = 1920;
            Screen.height = 1080;
            if (keepSaved) return;
            PlayerPrefs.DeleteAll();
            Application.persistentDataPath = Directory.CreateTempSubdirectory("player-data").FullName;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is settable here, and Reset puts it back to 1920 by 1080; Unity's
        /// Screen.width and Screen.height can only be read.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } =
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "player-data")).FullName;
    }

    // Kept in memory only.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out, as
        /// it serializes fields only.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // There is no renderer: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        internal static Scene active;

        // Raised when a loaded scene is to be built: the host builds its objects here, and their
        // Awake runs when the handlers return.
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        public static Scene GetActiveScene() => active;

        internal static void Loaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

        internal static void Clear()
        {
            sceneLoaded = null;
            active = default;
        }
    }
}
