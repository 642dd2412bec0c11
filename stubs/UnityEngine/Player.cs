// Stand-in for the engine's statics: Time (game time that Engine.Frame advances), Input (keys,
// buttons and axes that the host feeds), Application, Debug (standard output), the scene manager
// (the host builds each scene), Resources (registered prefabs, blank art) and the attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game seconds a frame lasts (the host's frame rate).</summary>
        public static float FrameSeconds = 0.05f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledTime += FrameSeconds;
            deltaTime = FrameSeconds * timeScale;
            time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledTime = 0f; frameCount = 0; timeScale = 1f; }
    }

    public enum KeyCode
    {
        Backspace, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, Menu,
        JoystickButton0, JoystickButton1, JoystickButton5,
    }

    /// <summary>
    /// A key that the host presses is down and held for one frame. The keyboard's keys are the
    /// headset remote's; the joystick is its buttons (Submit is joystick button 0) and its axes
    /// (Horizontal, Vertical), which keep the value the host sets.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_queued = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static void Press(KeyCode key) { s_queued.Add(key); }
        public static void SetAxis(string name, float value) { s_axes[name] = value; }

        internal static void BeginFrame()
        {
            s_down.Clear();
            s_down.UnionWith(s_queued);
            s_queued.Clear();
        }
        internal static void Reset() { s_queued.Clear(); s_down.Clear(); s_axes.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetButtonDown(string name)
        {
            if (name != "Submit") throw new ArgumentException("Input Button " + name + " is not setup.");
            return GetKeyDown(KeyCode.JoystickButton0);
        }

        public static float GetAxis(string name) { return GetAxisRaw(name); }
        public static float GetAxisRaw(string name) { return s_axes.TryGetValue(name, out float v) ? v : 0f; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>Settable: the host says which phone it stands for.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    }

    public static class Debug
    {
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) { Output(Convert.ToString(message)); }
        public static void LogError(object message) { Output("Error: " + message); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> s_assets = new Dictionary<string, Func<Object>>();

        /// <summary>The host's prefabs and assets by path.</summary>
        public static void Register(string path, Func<Object> make) { s_assets[path] = make; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (s_assets.TryGetValue(path, out Func<Object> make)) return make();
            // missing art: a blank placeholder of the asked type
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1) { name = path }, new Rect(0, 0, 1, 1), Vector2.zero);
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = path };
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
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
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}
