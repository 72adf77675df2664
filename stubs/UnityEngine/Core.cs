// Stand-in of the Unity engine: Time, Application, SceneManager, PlayerPrefs, Random, Debug, Input,
// Screen, Resources and the attributes and yield instructions the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        /// <summary>Scaled by timeScale.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        /// <summary>
        /// The index counts scenes in the order this stub first loaded them, not in Unity's build
        /// settings order, so an index not loaded yet throws.
        /// </summary>
        public static void LoadLevel(int index) { SceneManager.LoadScene(SceneManager.names[index]); }
        /// <summary>No browser here: the URL is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
        /// <summary>
        /// Runs OnApplicationQuit on awake scripts of active objects but, unlike Unity, does not
        /// end the program.
        /// </summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Host.components.OfType<MonoBehaviour>().Where(m => m.awoken && m.gameObject.activeInHierarchy).ToList())
                Host.Call(mb, "OnApplicationQuit");
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live in memory only and are lost when the process ends, unlike Unity, which
        /// saves them to disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        /// <summary>The maximum is excluded; with max at or below min, min is returned.</summary>
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static Touch[] touches = new Touch[0];
        static KeyCode[] keysUp = new KeyCode[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        /// <summary>The stand-in's own: a host sets the next frame's touches and released keys.</summary>
        public static void SetFrame(Touch[] frameTouches, params KeyCode[] frameKeysUp)
        {
            touches = frameTouches ?? new Touch[0];
            keysUp = frameKeysUp;
        }

        internal static void Clear() { SetFrame(null); }
    }

    public static class Screen { public static int sleepTimeout; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    /// <summary>
    /// The body is empty here, whereas Unity frees unused assets and returns an AsyncOperation.
    /// </summary>
    public static class Resources { public static void UnloadUnusedAssets() { } }
    public static class RenderSettings { public static Color fogColor; }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly List<string> names = new List<string>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static string pending;

        /// <summary>Raised after a load, where the host builds the scene's objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The load happens at the next frame.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }
        /// <summary>
        /// The mode is ignored, and the whole load happens at the next frame with no AsyncOperation
        /// returned, unlike Unity's load spread over frames.
        /// </summary>
        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode) { pending = sceneName; }
        public static Scene GetActiveScene() { return active; }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            DestroyScene();
            if (!names.Contains(sceneName)) names.Add(sceneName);
            active = new Scene { name = sceneName, buildIndex = names.IndexOf(sceneName) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void DestroyScene()
        {
            foreach (GameObject root in Host.objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToList())
                Host.DestroyNow(root);
        }

        internal static void Clear()
        {
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
        }
    }
}
