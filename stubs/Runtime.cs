// Stand-in for the rest of the UnityEngine namespace that the game's scripts call: Time, Input,
// Application, Debug, PlayerPrefs, Screen, Animator, AudioSource, Camera, Texture2D, Sprite and the
// serialization attributes. It is not Unity: nothing is drawn or played, and what a device would do
// (open a URL, quit) is reported to the host through Engine.Report.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        Space = 32,
        P = 112
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        // True in the frame after the host pressed the key (Engine.PressKey).
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static void OpenURL(string url)
        {
            Engine.Report("[url] " + url);
        }

        public static void Quit()
        {
            Engine.Report("[quit]");
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Report(message + string.Empty);
        }

        public static void LogException(Exception exception)
        {
            Engine.Report(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }
    }

    // Ints by key, kept in the file at FilePath (set by the host) so that progress survives a restart.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;
        static bool dirty;

        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                dirty = false;
                if (!File.Exists(file)) return;
                foreach (var line in File.ReadAllLines(file))
                {
                    int tab = line.LastIndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            dirty = true;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            dirty |= values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
            dirty = true;
        }

        // The engine saves at the end of each frame.
        public static void Save()
        {
            if (!dirty || file == null) return;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
            dirty = false;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
    }

    // Bool parameters, and clips that the host gives it: a state is a bool parameter (or null for the
    // default state, which plays while no bool state does), with a length and events. The state's clip
    // loops, and each event is sent to the scripts on the object as it is passed.
    public class Animator : Behaviour
    {
        sealed class Clip
        {
            public string parameter;
            public float length;
            public AnimationEvent[] events;
        }

        private readonly List<Clip> clips = new List<Clip>();
        [NonSerialized]
        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        [NonSerialized]
        private Clip current;
        [NonSerialized]
        private float clipTime;

        public void AddClip(string parameter, float length, params AnimationEvent[] events)
        {
            clips.Add(new Clip { parameter = parameter, length = length, events = events });
        }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }

        // The parameter names set to true.
        public IEnumerable<string> TrueBools { get { return parameters.Where(p => p.Value).Select(p => p.Key); } }

        Clip State()
        {
            return clips.FirstOrDefault(c => c.parameter != null && GetBool(c.parameter)) ?? clips.FirstOrDefault(c => c.parameter == null);
        }

        // Deactivation resets parameters and state, as Unity does.
        internal void Rewind()
        {
            parameters.Clear();
            current = null;
        }

        internal void Advance(float dt)
        {
            Clip state = State();
            if (state != current)
            {
                current = state;
                clipTime = -1e-6f;
            }
            if (state == null || dt <= 0) return;
            float from = clipTime, to = clipTime + dt;
            clipTime = to;
            var due = new List<(float at, AnimationEvent e)>();
            for (int k = (int)Math.Floor(Math.Max(from, 0) / state.length); k * state.length <= to; k++)
            {
                foreach (var e in state.events)
                {
                    float at = k * state.length + e.time;
                    if (at > from && at <= to) due.Add((at, e));
                }
            }
            foreach (var (at, e) in due.OrderBy(d => d.at))
            {
                Engine.Send(gameObject, e.functionName, e.intParameter);
                if (State() != state || !isActiveAndEnabled) break;
            }
        }
    }

    // Plays nothing: there is no sound device.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { }
        public void Stop() { }
    }

    // A blank clip of the given length.
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    // A blank picture: there is no renderer to read pixels from.
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    // Blank art, known by its name.
    public class Sprite : Object
    {
    }
}
