// Stand-in for UnityEngine.Mathf, Color, Rect, Bounds, Ray, LayerMask and Random (Unity 4 API):
// plain value types and float helpers; Random.Range(int, int) excludes max, Range(float, float)
// includes it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Mathf
    {
        public const float PI = MathF.PI;
        internal const float Deg2Rad = MathF.PI / 180f;
        internal const float Rad2Deg = 180f / MathF.PI;

        public static float Max(float a, float b) { return a > b ? a : b; }

        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Min(float a, float b) { return a < b ? a : b; }

        public static int Min(int a, int b) { return a < b ? a : b; }

        public static float Abs(float f) { return Math.Abs(f); }

        public static int Abs(int value) { return Math.Abs(value); }

        public static float Sin(float f) { return MathF.Sin(f); }

        public static float Cos(float f) { return MathF.Cos(f); }

        public static float Acos(float f) { return MathF.Acos(f); }

        public static float Pow(float f, float p) { return MathF.Pow(f, p); }

        public static float Round(float f) { return MathF.Round(f); }

        public static int RoundToInt(float f) { return (int)MathF.Round(f); }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float Clamp01(float value)
        {
            return Clamp(value, 0f, 1f);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public static Color red { get { return new Color(1f, 0f, 0f); } }

        public static Color green { get { return new Color(0f, 1f, 0f); } }

        public static Color blue { get { return new Color(0f, 0f, 1f); } }

        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public static Color black { get { return new Color(0f, 0f, 0f); } }

        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }

        public static Color cyan { get { return new Color(0f, 1f, 1f); } }

        public static Color magenta { get { return new Color(1f, 0f, 1f); } }

        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public struct Rect
    {
        public Rect(float left, float top, float width, float height)
        {
            x = left;
            y = top;
            this.width = width;
            this.height = height;
        }

        public float x { get; set; }

        public float y { get; set; }

        public float width { get; set; }

        public float height { get; set; }

        public float xMin { get { return x; } }

        public float yMin { get { return y; } }

        public float xMax { get { return x + width; } }

        public float yMax { get { return y + height; } }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 center { get; set; }

        public Vector3 size { get; set; }

        internal Vector3 extents
        {
            get { return size * 0.5f; }
        }

        internal Vector3 min
        {
            get { return center - extents; }
        }

        internal Vector3 max
        {
            get { return center + extents; }
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }

        /// <summary>
        /// Setting direction stores the vector exactly as given, while the constructor normalizes
        /// it. Unity's direction setter normalizes too, so code that assigns an unnormalized
        /// direction behaves differently here.
        /// </summary>
        public Vector3 direction { get; set; }
    }

    public struct LayerMask
    {
        // Unity's built-in layers; a project layer gets the next free index the first time it is named.
        private static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        public int value { get; set; }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.value = intVal;
            return mask;
        }

        /// <summary>
        /// Unity returns -1 for any name not defined in the project. This stub instead hands each
        /// new name the next index: with the five built-ins held, the first new name gets 3 + 5 =
        /// 8, then 9 and so on up to 26. Once 24 names are held it returns -1.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            lock (s_Layers)
            {
                int layer;
                if (!s_Layers.TryGetValue(layerName, out layer))
                {
                    layer = s_Layers.Count < 24 ? 3 + s_Layers.Count : -1;
                    if (layer >= 0)
                    {
                        s_Layers[layerName] = layer;
                    }
                }
                return layer;
            }
        }
    }

    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>
        /// Only a setter here; Unity's seed can also be read. Each assignment replaces the
        /// generator, so the same seed replays the same sequence.
        /// </summary>
        public static int seed
        {
            set { s_Random = new System.Random(value); }
        }

        public static float value
        {
            get { return (float)s_Random.NextDouble(); }
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(s_Random.Next(0, 0x1000001) / (double)0x1000000);
        }
    }
}
