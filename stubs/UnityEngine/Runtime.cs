// Stand-in for the Unity engine (UnityEngine): the player's settings store, the application, input,
// cameras, and the art and sound components, kept as plain state (nothing is drawn or heard).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        // The store is read again whenever the data folder changes.
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom))
                        foreach (string line in File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        /// <summary>
        /// Writes the whole store to disk on every call, unlike Unity, which keeps changes in
        /// memory until PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            lock (gate)
            {
                Values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
            }
        }

        static string Get(string key)
        {
            lock (gate) { return Values.TryGetValue(key, out string v) ? v : null; }
        }

        public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        internal static Dictionary<string, string> All() { lock (gate) { return new Dictionary<string, string>(Values); } }
    }

    public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whereas Unity reports the platform the game actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// A fixed relative path; Unity returns an absolute path.
        /// </summary>
        public static string streamingAssetsPath { get { return "Assets/StreamingAssets"; } }
        public static string persistentDataPath
        {
            get
            {
                // An environment variable can override this folder, unlike Unity, which chooses it
                // itself.
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ??
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "Tanks");
            }
        }
        public static string productName { get { return "Tanks"; } }
        public static string identifier { get { return "com.example.tanks"; } }
        /// <summary>
        /// Only logs the address; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080, unlike Unity, which gives the current screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input as the host sets it for the coming frame.</summary>
    public static class Input
    {
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        public static List<Touch> touches = new List<Touch>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp, mouseHeld;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported in this stub; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        internal static void EndFrame() { keysDown.Clear(); mouseDown = mouseUp = false; touches.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.prefabs.TryGetValue(path, out GameObject go) ? go : null; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float nx = (pos.x - Screen.width / 2f) / (Screen.height / 2f), ny = (pos.y - Screen.height / 2f) / (Screen.height / 2f);
            if (orthographic)
                return new Ray(transform.position + transform.right * nx * orthographicSize + transform.up * ny * orthographicSize, transform.forward);
            float tan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(transform.position, transform.forward + transform.right * nx * tan + transform.up * ny * tan);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false by itself when a
        /// non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        // The animation clips that move something, by state name, as the scene gives them.
        public Dictionary<string, Action> clips = new Dictionary<string, Action>();
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            if (clips.TryGetValue(stateName, out Action clip)) clip();
        }
    }

    public class Light : Behaviour { }
    public class Mesh : Object { }
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal void Resize(int w, int h) { width = w; height = h; }
    }
    public static class ImageConversion
    {
        // Reads the size from a PNG header; other data leaves the texture as it was.
        public static bool LoadImage(Texture2D tex, byte[] data)
        {
            // Nothing is decoded here and JPEG data is refused; Unity decodes PNG and JPEG into
            // the texture.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            tex.Resize(data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19], data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23]);
            return true;
        }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Rect and pivot are ignored, unlike Unity, which keeps them on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
    public class MeshRenderer : Behaviour
    {
        public Material[] sharedMaterials { get; set; } = { new Material() };
        /// <summary>
        /// Copies the array but keeps the same Material objects, whereas Unity gives the renderer
        /// its own copies of its materials.
        /// </summary>
        public Material[] materials { get { return sharedMaterials.ToArray(); } set { sharedMaterials = value.ToArray(); } }
    }
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>Reads a local file at once; there is no network.</summary>
    public class WWW : YieldInstruction
    {
        public string text { get; private set; }
        public string error { get; private set; }
        public WWW(string url)
        {
            try { text = File.ReadAllText(url); }
            catch (Exception e) { error = e.Message; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
        // The load happens at the end of the frame; until then progress stands at 0.9.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { progress = 0.9f };
            Engine.pendingLoads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }
    }
}

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
    public class Button : Selectable { }
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
        public float fillAmount { get; set; } = 1;
    }
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
    public class Slider : Behaviour
    {
        public float value { get; set; }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Named by a using directive in the menu script; nothing in it is called.</summary>
    public static class Analytics { }
}

namespace UnityEngine.Networking
{
    /// <summary>Named by a using directive in the menu script; nothing in it is called.</summary>
    public static class UnityWebRequest { }
}
