// Stand-in for the game engine's value types and small components (Unity's UnityEngine), not a rebuild:
// only the members that the game's scripts call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.pressed == key;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize;
    }

    public class BoxCollider : Component
    {
        public bool enabled = true;
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>
        /// The format and mipmap arguments are ignored in this stub; Unity uses them to choose the
        /// texture's storage format and whether it has mipmaps.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

        /// <summary>Takes the image's size from its PNG header; false for data that is not a PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            // Unity's LoadImage decodes PNG or JPG data into the texture's pixels, but this stub
            // keeps no pixels, refuses JPG, and reads only width and height from a PNG header.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            return true;
        }

        static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }

    public static class LayerMask
    {
        /// <summary>The engine's built-in layers, and the project's own MapBackGround as 15; -1 for other names.</summary>
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "MapBackGround": return 15;
                default: return -1;
            }
        }
    }
}
