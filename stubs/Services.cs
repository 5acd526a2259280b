// Stand-in for the Unity engine's services (UnityEngine): time, input, the console, gizmos, the
// application, the screen, JSON, sound sources and coroutine waits. Nothing is drawn or heard; the state
// a screen or speaker would show is kept. It leaves out every member no script calls.
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;

        /// <summary>A frame is 1/50 s of scaled time.</summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)now;

        /// <summary>Whether the time has come, frames of 0.02 s adding up as exact fiftieths.</summary>
        internal static bool Reached(double at) => now + 1e-6 >= at;
    }

    public enum KeyCode
    {
        None, W, A, S, D, E, F, Q, X, Space, Escape, Mouse0, Mouse1
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new();
        static HashSet<KeyCode> before = new();

        internal static void Hold(KeyCode[] keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True on the frame the key goes down.</summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Application
    {
        /// <summary>Set by the host: the folder the game's data goes in.</summary>
        public static string persistentDataPath = "";

        /// <summary>Host side: whether the game asked to quit.</summary>
        public static bool QuitAsked { get; set; }

        public static void Quit() => QuitAsked = true;
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }

    /// <summary>Public fields to and from JSON, through System.Text.Json.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new() { IncludeFields = true };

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

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays nothing: a one-shot makes it busy for the clip's length (0 for a blank clip); so does Play with its clip, or until Stop when it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float spatialBlend;
        double until;

        public bool isPlaying => Time.now < until;

        public void Play() => until = clip == null ? 0 : loop ? double.MaxValue : Time.now + clip.length;

        public void PlayOneShot(AudioClip clip) => until = Time.now + (clip == null ? 0 : clip.length);

        public void Stop() => until = 0;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }
}
