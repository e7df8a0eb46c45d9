// Stand-in for the Unity engine (not Unity's code): the values, services and components that the
// game's scripts call. There is no sound device, renderer or browser: what they would get is recorded
// or printed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 0 ? this / magnitude : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
        public static Vector2 operator /(Vector2 a, Vector2 b) => new Vector2(a.x / b.x, a.y / b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    /// <summary>60 frames a second of game time; inside FixedUpdate deltaTime reads the fixed step.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static bool inFixedStep;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : timeScale / 60;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        // The maximum is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
        // The maximum is included.
        public static float Range(float min, float max) => min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Tests point PERSISTENT_DATA_PATH at a temporary folder. As the engine does, the folder is made.
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "game")).FullName;
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;

        // Records the size; there is no window.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum KeyCode
    {
        K
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Loads from the Resources folder beside the program: a GameObject from its view, any other asset from a blank placeholder.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)),
                Path.GetFileName(path) + ".*").FirstOrDefault();
            if (file == null)
            {
                return null;
            }
            if (typeof(T) == typeof(GameObject))
            {
                return Engine.Parse(File.ReadAllLines(file)) as T;
            }
            T asset = Activator.CreateInstance<T>();
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    /// <summary>
    /// A plain rule, since the animation data is art the project lacks: a bool turning on, or a trigger,
    /// enters the state of that name; turning the current state's bool off returns to Idle.
    /// </summary>
    public class Animator : Behaviour
    {
        private string state = "Idle";
        private float seconds;
        private readonly System.Collections.Generic.HashSet<string> on = new System.Collections.Generic.HashSet<string>();

        public void SetBool(string name, bool value)
        {
            if (value && on.Add(name))
            {
                Enter(name);
            }
            else if (!value && on.Remove(name) && state == name)
            {
                Enter("Idle");
            }
        }

        public void SetTrigger(string name) => Enter(name);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, seconds);

        private void Enter(string name)
        {
            state = name;
            seconds = 0;
        }

        private void Update() => seconds += Time.deltaTime;

        internal override string Show() => " [" + state + "]";
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        // Seconds in the state over 1 s.
        public readonly float normalizedTime;

        public AnimatorStateInfo(string state, float seconds)
        {
            this.state = state;
            normalizedTime = seconds;
        }

        public bool IsName(string name) => name == state;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
        public string sortingLayerName = "Default";
    }

    public class Camera : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        internal override string Show() => isPlaying ? " plays " + clip.name + " at volume " + volume : "";
    }

    /// <summary>Mass 1: each fixed step adds the forces given since the last one, then moves.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 force;
        public void AddForce(Vector2 force) => this.force += force;
    }

    public enum ForceMode
    {
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    /// <summary>A box of the given size centred on its object.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>A load takes effect at the end of the frame; the build index is the order the start registered the scenes in.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
