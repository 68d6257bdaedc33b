// Stand-in for Unity's value types, maths, logging, attributes and the plain components the game
// uses: Renderer and Material, Collider, Camera, Resources with TextAsset, and silent audio.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// In this stub, a Color prints as bracketed channels through Engine.Format, such as (1, 1, 1,
    /// 1). Unity's Color.ToString prints "RGBA(" with each channel to three decimals. The tests
    /// match this stub's text.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 size { get { return new Vector2(width, height); } }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }

        /// <summary>The colour taken from gamma (sRGB) to linear space, channel by channel.</summary>
        public Color linear { get { return new Color(ToLinear(r), ToLinear(g), ToLinear(b), a); } }

        public static Color LerpUnclamped(Color from, Color to, float t)
        {
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }

        public override string ToString()
        {
            return "(" + Engine.Format(r) + ", " + Engine.Format(g) + ", " + Engine.Format(b) + ", " + Engine.Format(a) + ")";
        }

        private static float ToLinear(float c)
        {
            return c <= 0.04045f ? c / 12.92f : (float)Math.Pow((c + 0.055f) / 1.055f, 2.4f);
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Ceil(float f)
        {
            return (float)Math.Ceiling(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the process's standard output, which Play redirects into a StringWriter. Unity
        /// sends the message to its own console and log instead.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is discarded here. Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    public class Material
    {
        private readonly System.Collections.Generic.Dictionary<string, Vector2> offsets = new System.Collections.Generic.Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return offsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();

        internal override string Describe()
        {
            Vector2 offset = sharedMaterial.GetTextureOffset("_MainTex");
            return "offset=(" + Engine.Format(offset.x) + ", " + Engine.Format(offset.y) + ")";
        }
    }

    public class Collider : Component
    {
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>The camera of the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        internal override string Describe()
        {
            return "size=" + Engine.Format(orthographicSize);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/path.txt beside the program, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only a TextAsset is built, so any other T gives null. Unity loads any asset type
            // from the project's Resources folders.
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = path } as T : null;
        }
    }

    /// <summary>A sound; it has only a name here.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Plays nothing audible.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }
    }
}
