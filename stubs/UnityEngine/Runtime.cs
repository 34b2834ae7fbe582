// Stand-in for Unity's runtime services: Time, Input, Application, Debug, Screen, Camera, Resources, PlayerPrefs, SystemInfo and plain assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Fixed at 0.02 and hidden here; in Unity a script can read and set fixedDeltaTime.
        /// </summary>
        internal static float fixedDeltaTime { get { return 0.02f; } }
        internal static int frameCount { get; private set; }

        /// <summary>Scaled time, deltaTime and the waits stop at 0; realtimeSinceStartup does not.</summary>
        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        internal static void Advance(float frame)
        {
            frameCount++;
            realtimeSinceStartup += frame;
            deltaTime = frame * scale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            time = deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static int touchCount { get { return Engine.touches.Length; } }
        public static Touch[] touches { get { return Engine.touches.ToArray(); } }

        public static Touch GetTouch(int index) { return Engine.touches[index]; }

        /// <summary>"Fire1" is down while a finger is.</summary>
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" && touchCount > 0; }

        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }

        /// <summary>
        /// Always 0 here, so axis-driven movement never happens; Unity returns the axis value from
        /// input.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
    }

    public enum RuntimePlatform { Android }

    public enum LogType { Error, Assert, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        static LogCallback logCallback;

        /// <summary>The build the scripts were made for.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static int loadedLevel { get { return Engine.SceneIndex; } }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneNameAt(index)); }
        public static void Quit() { Engine.QuitRequested = true; }

        public static void OpenURL(string url)
        {
            // Only records and prints the address; Unity hands it to the system to open.
            Engine.LastOpenedUrl = url;
            Console.WriteLine("OpenURL " + url);
        }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        internal static void CallLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logCallback;
            if (handler != null)
                handler(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
            Application.CallLog(Convert.ToString(message), string.Empty, LogType.Log);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
            Application.CallLog(Convert.ToString(message), Environment.StackTrace, LogType.Error);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }

        /// <summary>
        /// A fixed 720 by 1280 here; Unity reports the real screen or window size, which changes
        /// with it.
        /// </summary>
        static Screen()
        {
            width = 720;
            height = 1280;
        }
    }

    /// <summary>An orthographic camera looking along its forward.</summary>
    public class Camera : Behaviour
    {
        float orthographicSize = 10f;

        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        /// <summary>Pixels from the bottom left, and the distance along the view in z.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float pixelsPerUnit = Screen.height / 2f / orthographicSize;
            return new Vector3(Screen.width / 2f + local.x * pixelsPerUnit, Screen.height / 2f + local.y * pixelsPerUnit, local.z);
        }
    }

    public static class Resources
    {
        /// <summary>What the host registered under the path, else a text file of that name (without extension) in the Resources folder beside the program.</summary>
        public static Object Load(string path)
        {
            Object registered;
            if (Engine.TryResource(path, out registered))
                return registered;
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Kept in a file (PLAYERPREFS_FILE, else one in the user's application data) so they outlive a run.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AssemblyCSharp", "playerprefs.txt");
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains("=")))
                            values[Uri.UnescapeDataString(line.Substring(0, line.IndexOf('=')))] = Uri.UnescapeDataString(line.Substring(line.IndexOf('=') + 1));
                }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value ?? string.Empty;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
    }

    public enum DeviceType { Desktop }

    public enum NPOTSupport { None }

    /// <summary>This machine where it can tell; plain values for what a machine without a GPU lacks.</summary>
    public static class SystemInfo
    {
        static string Read(string file, string fallback)
        {
            try { return File.Exists(file) ? File.ReadAllText(file).Trim() : fallback; }
            catch (Exception) { return fallback; }
        }

        static string ProcLine(string file, string key)
        {
            string line = Read(file, string.Empty).Split('\n').FirstOrDefault(l => l.StartsWith(key));
            return line == null ? string.Empty : line.Substring(line.IndexOf(':') + 1).Trim();
        }

        public static string deviceModel { get { return Read("/sys/devices/virtual/dmi/id/product_name", "PC"); } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string deviceUniqueIdentifier { get { return Read("/etc/machine-id", Environment.MachineName); } }
        /// <summary>
        /// Fixed values from here down, whatever the machine; Unity asks the actual graphics device
        /// and hardware.
        /// </summary>
        public static int graphicsDeviceID { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return string.Empty; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsPixelFillrate { get { return -1; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static NPOTSupport npotSupport { get { return NPOTSupport.None; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static string processorType
        {
            get { string model = ProcLine("/proc/cpuinfo", "model name"); return model.Length > 0 ? model : Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") ?? string.Empty; }
        }

        public static int supportedRenderTargetCount { get { return 0; } }
        public static bool supports3DTextures { get { return false; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsComputeShaders { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsInstancing { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
        public static bool supportsRenderToCubemap { get { return false; } }
        public static bool supportsShadows { get { return false; } }
        public static bool supportsSparseTextures { get { return false; } }
        public static bool supportsStencil { get { return false; } }
        public static bool supportsVibration { get { return false; } }

        /// <summary>Megabytes.</summary>
        public static int systemMemorySize
        {
            get
            {
                string kb = ProcLine("/proc/meminfo", "MemTotal").Split(' ')[0];
                long v;
                return long.TryParse(kb, out v) ? (int)(v / 1024) : 0;
            }
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are dropped here; Unity's Texture2D is created at that size and
        /// reports it.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
    }

    /// <summary>A length and no samples.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field here; Unity's Renderer.material getter hands back an instance of the
        /// material for that renderer.
        /// </summary>
        public Material material;
    }

    /// <summary>Keeps its state; no sound.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        bool paused;

        /// <summary>
        /// Stays true until Pause is called, even after the clip's length has passed; Unity's
        /// isPlaying turns false once the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }
        public void Pause() { paused = paused || isPlaying; isPlaying = false; }
        public void UnPause() { isPlaying = isPlaying || paused; paused = false; }

        /// <summary>Plays the clip from an object of its own at the point, removed once the clip has played.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject g = new GameObject("One shot audio");
            g.transform.position = position;
            AudioSource source = g.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(g, clip.length);
        }
    }
}
