// Stand-in for Unity's renderers, animator, textures, audio and assets: headless, they hold the state
// that the game sets and reads (colours, what plays, sizes); art and sound are blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material instance;
        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public Gradient colorGradient = new Gradient();
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    /// <summary>Holds the state it was told to play; no clips run.</summary>
    public class Animator : Behaviour
    {
        int state;
        float startedAt;
        /// <summary>
        /// Unity's StringToHash gives the same number in every run, but string.GetHashCode on .NET
        /// Core is randomized per process, so a hash saved in one run does not match the next.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            state = stateNameHash;
            startedAt = Time.time - normalizedTime;
        }
        /// <summary>
        /// The layer is ignored, and normalizedTime here is seconds since Play rather than Unity's
        /// fraction of the state's length, where 1 is one full pass.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { fullPathHash = state, normalizedTime = Time.time - startedAt };
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }


    public enum RenderTextureFormat { ARGB32, Default, DefaultHDR }

    public class RenderTexture : Texture
    {
        public RenderTextureFormat format { get; private set; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            this.width = width;
            this.height = height;
            this.format = format;
        }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }
        public static void ReleaseTemporary(RenderTexture temp) { temp.destroyed = true; }
    }

    public static class Graphics
    {
        /// <summary>The sizes of the last copy, which is all a headless copy keeps.</summary>
        public static Vector2 lastBlit;
        public static void Blit(Texture source, RenderTexture dest) { lastBlit = new Vector2(source.width, source.height); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class Font : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The clips played once through PlayOneShot, the last last.</summary>
        public readonly List<string> shots = new List<string>();

        public void Play()
        {
            // No clip runs here, so isPlaying stays true until Stop; in Unity it turns false when
            // a clip without loop ends.
            isPlaying = clip != null;
            Debug.Log("Audio: play " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c)
        {
            shots.Add(c.name);
            Debug.Log("Audio: one shot " + c.name);
        }
    }

    /// <summary>Loads from the Resources folder next to the program: text as it is, sprites and clips as blank placeholders.</summary>
    public static class Resources
    {
        public static string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string name = System.IO.Path.GetFileName(path);
            if (type == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".txt", ".csv", ".json", ".bytes", "" })
                {
                    string file = System.IO.Path.Combine(Folder, path + ext);
                    if (System.IO.File.Exists(file)) return new TextAsset(System.IO.File.ReadAllText(file)) { name = name };
                }
                return null;
            }
            // Any path gives a sprite or a clip, even one with no asset behind it, where Unity's
            // Resources.Load returns null.
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public enum SystemLanguage { Japanese, English, Chinese, ChineseSimplified, ChineseTraditional, Korean, French, German, Spanish, Unknown }

    public static class Application
    {
        /// <summary>From the machine's culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ja": return SystemLanguage.Japanese;
                    case "en": return SystemLanguage.English;
                    case "zh": return SystemLanguage.Chinese;
                    case "ko": return SystemLanguage.Korean;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "es": return SystemLanguage.Spanish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>UNITY_PERSISTENT_DATA_PATH when set, so that runs and tests keep apart.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(AppContext.BaseDirectory, "persistent");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Both only log here: nothing opens and the process keeps running.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed and writable here, while Unity's Screen.width and height are read-only
        /// and give the current resolution.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>Unity's Random: one seeded stream.</summary>
    public static class Random
    {
        /// <summary>
        /// This uses System.Random, so a seed passed to InitState gives other numbers than Unity's
        /// generator does.
        /// </summary>
        static System.Random stream = new System.Random();
        public static void InitState(int seed) { stream = new System.Random(seed); }
        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) { return max <= min ? min : stream.Next(min, max); }
        /// <summary>Both bounds are in.</summary>
        public static float Range(float min, float max) { return min + (float)stream.NextDouble() * (max - min); }
    }

    public static class JsonUtility
    {
        /// <summary>The public and serialized fields, as Unity writes them.</summary>
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            var fields = new Dictionary<string, object>();
            foreach (var f in obj.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) fields[f.Name] = f.GetValue(obj);
            // Nested objects go through System.Text.Json, which by default writes public
            // properties rather than fields, unlike Unity's serializer.
            return System.Text.Json.JsonSerializer.Serialize(fields);
        }
        /// <summary>Fills the serialized fields named in the JSON; no constructor runs, as in Unity.</summary>
        public static T FromJson<T>(string json)
        {
            object obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
            using (var doc = System.Text.Json.JsonDocument.Parse(json))
            {
                foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
                    if (doc.RootElement.TryGetProperty(f.Name, out var value)) f.SetValue(obj, System.Text.Json.JsonSerializer.Deserialize(value, f.FieldType));
            }
            return (T)obj;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ImageEffectAllowedInSceneView : Attribute { }
}
