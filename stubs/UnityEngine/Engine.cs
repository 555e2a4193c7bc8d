// Stand-in for the Unity engine, not Unity: time, input, logging, the cursor, scenes and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    // each frame is 1/60 s of unscaled time
    public static class Time
    {
        public static float timeScale = 1f;
        internal static double now;
        internal static double unscaledNow;
        static int frames;

        public static float unscaledDeltaTime { get { return 1f / 60f; } }
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
        public static float time { get { return (float)now; } }
        public static int frameCount { get { return frames; } }

        internal static void Advance()
        {
            frames++;
            now += deltaTime;
            unscaledNow += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            now = 0;
            unscaledNow = 0;
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow
    }

    // the host says which keys are held and how the mouse moves
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> current = new HashSet<KeyCode>();
        static HashSet<KeyCode> previous = new HashSet<KeyCode>();
        static float mouseX;
        static float mouseY;
        static float scroll;

        public static void Hold(IEnumerable<KeyCode> keys)
        {
            held = new HashSet<KeyCode>(keys);
        }

        public static void Mouse(float x, float y, float scrollWheel)
        {
            mouseX = x;
            mouseY = y;
            scroll = scrollWheel;
        }

        internal static void NextFrame()
        {
            previous = current;
            current = new HashSet<KeyCode>(held);
        }

        internal static void Reset()
        {
            held.Clear();
            current.Clear();
            previous.Clear();
            Mouse(0, 0, 0);
        }

        public static bool GetKey(KeyCode key)
        {
            return current.Contains(key);
        }

        public static bool GetKey(string name)
        {
            return GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return current.Contains(key) && !previous.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !current.Contains(key) && previous.Contains(key);
        }

        /// <summary>
        /// Only Jump, on Space, is known; Unity throws for a button that is not set up, where this
        /// returns false.
        /// </summary>
        public static bool GetButtonDown(string name)
        {
            return name == "Jump" && GetKeyDown(KeyCode.Space);
        }

        /// <summary>
        /// Vertical jumps straight to -1, 0 or 1 here, where Unity eases the value over several
        /// frames; Horizontal and any other unlisted axis give 0, while Unity reads A, D and the
        /// arrows for Horizontal and throws for an axis it doesn't know.
        /// </summary>
        public static float GetAxis(string name)
        {
            switch (name)
            {
                case "Vertical":
                    return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
                case "Mouse X":
                    return mouseX;
                case "Mouse Y":
                    return mouseY;
                case "Mouse ScrollWheel":
                    return scroll;
                default:
                    return 0f;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Log(message);
        }

        /// <summary>
        /// Errors and warnings go to standard error just as Log does, with no level marked, unlike
        /// Unity's console.
        /// </summary>
        public static void LogError(object message)
        {
            Log(message);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "arena");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    // hands on to Newtonsoft.Json, over public fields only, as Unity serialises
    public static class JsonUtility
    {
        class PublicFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicFields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int active = -1;
        static int pending = -1;

        // the host registers each scene's builder in build order and hears of each load
        public static event Action<Scene> sceneLoaded;

        public static void AddScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.name == name);
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = scenes[active].name, buildIndex = active };
        }

        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else pending = index;
        }

        public static void LoadScene(int index)
        {
            if (index < 0 || index >= scenes.Count) Debug.LogError("Scene with build index " + index + " couldn't be loaded");
            else pending = index;
        }

        // starting a scene afresh destroys every object, the DontDestroyOnLoad ones too
        public static void Start(string name)
        {
            int index = name == null ? 0 : scenes.FindIndex(s => s.name == name);
            if (index < 0) throw new ArgumentException("no scene named " + name);
            pending = -1;
            Load(index, true);
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            Load(index, false);
        }

        static void Load(int index, bool fresh)
        {
            active = index;
            World.Build(scenes[index].build, fresh);
            sceneLoaded?.Invoke(GetActiveScene());
        }
    }
}
