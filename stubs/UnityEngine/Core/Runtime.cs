// Stand-in for Unity's Time, Input, KeyCode, PlayerPrefs, Application and SceneManagement.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Frame and scaled time. A timeScale of 0 pauses scaled time.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get { return Engine.FixedStep; } }
        public static float timeSinceLevelLoad { get; internal set; }
        /// <summary>
        /// A plain field takes any value, negative ones included, whereas Unity rejects a timeScale
        /// outside 0 to 100.
        /// </summary>
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            // The host's step is used uncapped, while Unity limits deltaTime to
            // Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }

        internal static void Reset()
        {
            time = deltaTime = timeSinceLevelLoad = 0;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// Only four of Unity's key codes are declared; their numbers match Unity's.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        Mouse0 = 323
    }

    /// <summary>Keys pressed and released by the host, seen during the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }

        /// <summary>Host: the key goes down in the next frame.</summary>
        public static void Press(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        /// <summary>Host: the key comes up in the next frame.</summary>
        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
                up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
        }
    }

    /// <summary>Saved preferences, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>The running player.</summary>
    public static class Application
    {
        /// <summary>Set once Quit has been called.</summary>
        public static bool quitRequested;

        public static string loadedLevelName { get { return Engine.activeScene; } }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void Quit()
        {
            // Only the flag is raised and the process keeps running, unlike a Unity player, which
            // closes.
            quitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>Loads the scenes the host registered, by name.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(sceneName, op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene, buildIndex = Engine.SceneIndex(Engine.activeScene) };
        }
    }
}
