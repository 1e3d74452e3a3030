// Stand-in for the rest of UnityEngine the scripts call: Time, Input, Application, Screen, PlayerPrefs (kept in a
// file the host names), Debug, Resources (what the host registered; unregistered art is a blank placeholder),
// WaitForSeconds, and plain holders for what only renders or plays (sprites, trails, animator, particles, audio).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { None, Escape }
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android, WP8Player }
    public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft, LandscapeRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        private static Vector2? finger;
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void SetFinger(Vector2? position) { finger = position; }
        internal static void PressKey(KeyCode key) { down.Add(key); }
        internal static void EndFrame() { down.Clear(); }

        public static int touchCount { get { return finger.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored, and every call returns the single simulated finger. Unity returns
        /// the touch at that index.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { position = finger.Value }; }
        // On a phone a touch also presses mouse button 0.
        public static bool GetMouseButton(int button) { return button == 0 && finger.HasValue; }
        public static Vector3 mousePosition { get { return finger ?? Vector2.zero; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return Engine.Platform; } }
        public static string loadedLevelName { get { return Engine.LevelName; } }
        public static void LoadLevel(string name) { Engine.LoadLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.pendingAsync = new AsyncOperation { sceneName = name };
        }
        /// <summary>
        /// This only reports the address. Unity hands it to the device's browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Report("url: " + url); }
        /// <summary>
        /// This only raises a flag for the host. Unity closes the player.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; Engine.Report("quit"); }
    }

    public static class Screen
    {
        public static int width { get { return Engine.ScreenWidth; } }
        public static int height { get { return Engine.ScreenHeight; } }
        public static ScreenOrientation orientation { get; set; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = Engine.PlayerPrefsFile != null && File.Exists(Engine.PlayerPrefsFile)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Engine.PlayerPrefsFile))
                        : new Dictionary<string, string>();
                return values;
            }
        }
        internal static void Forget() { values = null; }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void Save()
        {
            if (Engine.PlayerPrefsFile != null) File.WriteAllText(Engine.PlayerPrefsFile, JsonConvert.SerializeObject(Values));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Report("log: " + message); }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            Object o = Engine.Resource(path);
            var go = o as GameObject;
            if (!(go is null) && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            // A missing sprite or clip becomes a fresh blank object that is registered with the
            // host. Unity returns null for a path it cannot find.
            if (o is null && (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip)))
                Engine.Placeholder(path, o = (Object)Activator.CreateInstance(typeof(T)));
            return o as T;
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { public Color color = Color.white; }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Component
    {
        public float time, startWidth, endWidth;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { ints[name] = value; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop. In Unity it turns
        /// false when such a clip ends.
        /// </summary>
        public void Play() { isPlaying = true; Engine.Report("music: " + clip.name); }
        public void Stop() { isPlaying = false; Engine.Report("music stopped: " + clip.name); }
        public void PlayOneShot(AudioClip clip) { Engine.Report("sound: " + clip.name); }
    }

    public class ParticleEmitter : Component
    {
        public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
        public Vector3 rndVelocity, worldVelocity;
        /// <summary>
        /// The body is empty, so no particles advance. Unity's Simulate advances them.
        /// </summary>
        public void Simulate(float deltaTime) { }
    }
    public class ParticleRenderer : Component { public Material[] materials = { new Material() }; }
    public class ParticleAnimator : Component { public float sizeGrow; }
    public class ParticleSystem : Component { public void Simulate(float t, bool withChildren, bool restart) { } }
}
