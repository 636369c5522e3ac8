// Stand-in for Unity's value types, transforms and assets (UnityEngine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    /// <summary>
    /// Unlike Unity's four-part unit quaternion, this one only stores a Euler vector, and AngleAxis
    /// just scales the axis by the angle.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 euler;
        public static Quaternion identity => new Quaternion();
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion { euler = axis * angle };
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color clear => new Color(0, 0, 0, 0);
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object o) => o is Color c && c == this;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition, position, localScale = Vector3.one, eulerAngles;
        public Quaternion rotation;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        /// <summary>
        /// worldPositionStays is ignored and neither position nor localPosition changes on
        /// reparenting; in Unity the two are linked through the parent, but here they are
        /// independent fields.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            if (was != gameObject.activeInHierarchy && !gameObject.destroyed) Engine.ActiveChanged(gameObject, gameObject.activeInHierarchy);
        }
        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta = new Vector2(100, 100);
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
    }

    /// <summary>Art is a blank placeholder that keeps its path as its name.</summary>
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { public string text; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying, loop;
        public AudioClip lastOneShot;
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { lastOneShot = c; }
    }

    public static class Resources
    {
        static string PathOf(string path) => Path.Combine(Application.resourcesPath, path);

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            Type t = typeof(T);
            if (typeof(Component).IsAssignableFrom(t))
            {
                return (T)(object)Prefabs.Asset(t, Path.GetFileName(path));
            }
            // Unlike Unity, which gives null for a path with no asset, a sprite or clip named
            // after the file is made for any path, without looking on disk.
            if (t == typeof(Sprite)) return (T)(object)new Sprite { name = Path.GetFileName(path) };
            if (t == typeof(AudioClip)) return (T)(object)new AudioClip { name = Path.GetFileName(path) };
            string file = Directory.Exists(Path.GetDirectoryName(PathOf(path)) ?? "")
                ? Directory.GetFiles(Path.GetDirectoryName(PathOf(path)), Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            return (T)(object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        /// <summary>A sprite sheet is a text file listing its sprite names, one a line.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            TextAsset sheet = Load<TextAsset>(path);
            if (sheet == null) return new T[0];
            return sheet.text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)
                .Select(n => (T)(object)new Sprite { name = n }).ToArray();
        }
    }
}
