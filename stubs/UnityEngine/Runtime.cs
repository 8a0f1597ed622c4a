// Stand-in for Unity: time, input, screen, application, resources, console and coroutine waits.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>A frame lasts 1/60 s; deltaTime is that times timeScale.</summary>
    public static class Time
    {
        const float Frame = 1f / 60f;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Frame;
            deltaTime = Frame * timeScale;
            unscaledTime += unscaledDeltaTime;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        Return = 13,
        I = 105,
        O = 111,
        P = 112,
        KeypadEnter = 271,
        LeftShift = 304,
        Mouse0 = 323,
    }

    /// <summary>Holds what the host feeds; Down and Up are true in the one frame where the state changed.</summary>
    public static class Input
    {
        internal static bool mouse, lastMouse;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        /// <summary>
        /// Only button 0 can ever read as pressed, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !lastMouse; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && lastMouse; }
        public static bool GetKey(KeyCode key) { return Held(key, keys, mouse); }
        public static bool GetKeyDown(KeyCode key) { return Held(key, keys, mouse) && !Held(key, lastKeys, lastMouse); }
        public static bool GetKeyUp(KeyCode key) { return !Held(key, keys, mouse) && Held(key, lastKeys, lastMouse); }

        static bool Held(KeyCode key, HashSet<KeyCode> held, bool button)
        {
            return key == KeyCode.Mouse0 ? button : held.Contains(key);
        }

        internal static void EndFrame()
        {
            lastMouse = mouse;
            lastKeys = new HashSet<KeyCode>(keys);
        }

        internal static void Reset()
        {
            mouse = lastMouse = false;
            keys = new HashSet<KeyCode>();
            lastKeys = new HashSet<KeyCode>();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;

        /// <summary>The level loads at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Resources
    {
        /// <summary>A prefab the host registered under path, else Resources/PATH.json or .txt beside the program, else null.</summary>
        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab))
            {
                return prefab;
            }
            foreach (string extension in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }

        /// <summary>Draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }

    public class YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
    }

    /// <summary>Resumes a coroutine after that much scaled time.</summary>
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public enum TextAnchor { UpperLeft, MiddleRight }
}
