// Stand-in for the Unity engine (not Unity): the maths, time, input, camera, 2D physics, saved
// preferences and rendering types this game calls, each doing the plain work shared/design.md gives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public Vector3(float pX, float pY, float pZ)
        {
            x = pX;
            y = pY;
            z = pZ;
        }

        public static Vector3 operator +(Vector3 pA, Vector3 pB) => new Vector3(pA.x + pB.x, pA.y + pB.y, pA.z + pB.z);
        public static Vector3 operator -(Vector3 pA, Vector3 pB) => new Vector3(pA.x - pB.x, pA.y - pB.y, pA.z - pB.z);
        public static Vector3 operator *(Vector3 pA, float pScale) => new Vector3(pA.x * pScale, pA.y * pScale, pA.z * pScale);

        public static float Distance(Vector3 pA, Vector3 pB)
        {
            Vector3 d = pA - pB;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public static class Mathf
    {
        /// <summary>
        /// Halves round to the even number, as in Unity.
        /// </summary>
        public static int RoundToInt(float pValue) => (int)Math.Round(pValue);
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        /// <summary>
        /// The top is excluded.
        /// </summary>
        public static int Range(int pMin, int pMax) => _random.Next(pMin, pMax);
    }

    /// <summary>
    /// Simulated time: every frame lasts 1/60 s.
    /// </summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => 1f / 60;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;

        public static void SetResolution(int pWidth, int pHeight, bool pFullScreen)
        {
            width = pWidth;
            height = pHeight;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ends the player after this frame.
        /// </summary>
        public static void Quit()
        {
            Engine._quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object pMessage) => Console.WriteLine(pMessage);
        public static void LogError(object pMessage) => Console.WriteLine("Error: " + pMessage);
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>
    /// Keys and mouse button 0 as the player sets them for one frame; the pointer stays where it
    /// was last moved.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        internal static bool _mouseDown;
        internal static bool _mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode pKey) => _keysDown.Contains(pKey);
        public static bool GetMouseButtonDown(int pButton) => pButton == 0 && _mouseDown;
        public static bool GetMouseButtonUp(int pButton) => pButton == 0 && _mouseUp;

        internal static void Clear()
        {
            _keysDown.Clear();
            _mouseDown = false;
            _mouseUp = false;
        }
    }

    /// <summary>
    /// Int, float and string values in a plain text file, one "key, type, value" line each, tab
    /// separated. The file is GUEST05_PLAYERPREFS, or PlayerPrefs.txt in the user's local data
    /// folder under Guest_05; it is read on first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> _values;

        private static string FilePath => Environment.GetEnvironmentVariable("GUEST05_PLAYERPREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Guest_05", "PlayerPrefs.txt");

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t', 3);
                            _values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
                                : parts[1] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                        }
                    }
                }
                return _values;
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, lines);
        }

        public static bool HasKey(string pKey) => Values.ContainsKey(pKey);
        public static void SetInt(string pKey, int pValue) => Values[pKey] = pValue;
        public static void SetFloat(string pKey, float pValue) => Values[pKey] = pValue;
        public static void SetString(string pKey, string pValue) => Values[pKey] = pValue;
        public static int GetInt(string pKey, int pDefault) => Values.TryGetValue(pKey, out object v) && v is int i ? i : pDefault;
        public static float GetFloat(string pKey, float pDefault) => Values.TryGetValue(pKey, out object v) && v is float f ? f : pDefault;
        public static string GetString(string pKey, string pDefault) => Values.TryGetValue(pKey, out object v) && v is string s ? s : pDefault;
        public static void DeleteAll() => Values.Clear();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Art is a blank placeholder: a sprite is its name only.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string pName)
        {
            name = pName;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class WaitForEndOfFrame
    {
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    /// <summary>
    /// Orthographic (size 5), looking along +z: maps screen pixels to world points.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => FindObjectOfType<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 pScreen)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 origin = transform.position;
            return new Vector3(origin.x + (pScreen.x - Screen.width / 2f) * unitsPerPixel,
                origin.y + (pScreen.y - Screen.height / 2f) * unitsPerPixel, origin.z + pScreen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 pWorld)
        {
            float pixelsPerUnit = Screen.height / (2 * orthographicSize);
            Vector3 origin = transform.position;
            return new Vector3(Screen.width / 2f + (pWorld.x - origin.x) * pixelsPerUnit,
                Screen.height / 2f + (pWorld.y - origin.y) * pixelsPerUnit, pWorld.z - origin.z);
        }

        public Ray ScreenPointToRay(Vector3 pScreen)
        {
            return new Ray { origin = ScreenToWorldPoint(new Vector3(pScreen.x, pScreen.y, 0)), direction = new Vector3(0, 0, 1) };
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// A ray along the camera's forward direction hits every box (size times scale, round its
        /// transform) that holds its point.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector3 pOrigin, Vector3 pDirection)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (BoxCollider2D box in Engine.Active<BoxCollider2D>())
            {
                Vector3 centre = box.transform.position;
                Vector3 scale = box.transform.localScale;
                if (Math.Abs(pOrigin.x - centre.x) <= box.size.x * scale.x / 2 && Math.Abs(pOrigin.y - centre.y) <= box.size.y * scale.y / 2)
                    hits.Add(new RaycastHit2D { collider = box });
            }
            return hits.ToArray();
        }
    }
}
