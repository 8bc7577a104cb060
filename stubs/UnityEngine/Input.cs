// Stand-in for Unity's input (one touch, mirrored as the mouse, as a phone does) and PlayerPrefs
// (kept in a file under persistentDataPath). The host feeds the input through Press, Move, Release and Key.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only these keys, numbered from 0 in this order; Unity's KeyCode has many more, with values
    /// such as Escape = 27 and Space = 32, so a key cast from or saved as an int means something
    /// else here.
    /// </summary>
    public enum KeyCode { None, Escape, Space, Return, Backspace, Alpha0, Alpha1, Alpha2, A, D, S, W, UpArrow, DownArrow, LeftArrow, RightArrow }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static bool held, down, up, moved;
        static Vector2 pointer, last;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysNow = new HashSet<KeyCode>();

        /// <summary>
        /// Setting this changes nothing here: there is never more than one touch.
        /// </summary>
        public static bool multiTouchEnabled = true;

        /// <summary>A finger goes down at a screen point.</summary>
        public static void Press(float x, float y)
        {
            held = down = true;
            last = pointer = new Vector2(x, y);
        }
        /// <summary>The finger moves while down.</summary>
        public static void Move(float x, float y)
        {
            pointer = new Vector2(x, y);
            moved = true;
        }
        /// <summary>The finger lifts.</summary>
        public static void Release() { up = held; }
        public static void Key(KeyCode key) { keys.Add(key); }

        internal static void BeginFrame()
        {
            keysNow.Clear();
            keysNow.UnionWith(keys);
            keys.Clear();
        }

        internal static void EndFrame()
        {
            if (up) held = false;
            down = up = moved = false;
            last = pointer;
        }

        public static int touchCount { get { return held ? 1 : 0; } }
        /// <summary>
        /// The index is ignored, and a touch is given even when touchCount is 0; Unity throws for
        /// an index past touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch
            {
                fingerId = 0,
                position = pointer,
                deltaPosition = pointer - last,
                phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary
            };
        }

        public static Vector3 mousePosition { get { return pointer; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }
    }

    /// <summary>Saved values, one "key=value" line each, in prefs.txt under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = new Dictionary<string, string>();
                if (File.Exists(loadedFrom))
                    foreach (string line in File.ReadAllLines(loadedFrom))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = Unescape(line.Substring(eq + 1));
                    }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\\\", "\\"); }

        static void Set(string key, string value) { Values[key] = value; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int r) ? r : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float r) ? r : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        /// <summary>Writes the file; Unity also does when the app pauses or quits.</summary>
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.OrderBy(p => p.Key, System.StringComparer.Ordinal).Select(p => p.Key + "=" + Escape(p.Value)));
        }

        /// <summary>The saved keys and values, for the host to show.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All { get { return Values.OrderBy(p => p.Key, System.StringComparer.Ordinal); } }
    }
}
