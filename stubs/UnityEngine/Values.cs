// Stand-in for Unity's engine API (UnityEngine): value types, time, random numbers, maths and the log.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds plain values under Unity's member names. Time changes only when Advance is called, and
    /// realtimeSinceStartup moves by the same step as time.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color red => new Color(1, 0, 0);
        /// <summary>
        /// Compares each channel exactly, where Unity's Color equality allows a small tolerance.
        /// </summary>
        public static bool operator ==(Color a, Color b) => a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
        public static bool operator !=(Color a, Color b) => !(a == b);
        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public enum KeyCode { None, Escape }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian, Unknown }

    /// <summary>Game time advances by the host's fixed frame step, not the wall clock.</summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Reset() => time = deltaTime = realtimeSinceStartup = frameCount = 0;

        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step;
            time += step;
            realtimeSinceStartup += step;
        }
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) => source = new System.Random(seed);

        /// <summary>The top is excluded; a top not above the bottom gives the bottom.</summary>
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);

        /// <summary>Both ends included; a top not above the bottom gives the bottom.</summary>
        public static float Range(float min, float max) => max <= min ? min : Math.Min(max, min + (float)source.NextDouble() * (max - min) * (1 + 1e-7f));
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static int Abs(int value) => Math.Abs(value);
        public static float Abs(float value) => Math.Abs(value);
        public static float Log10(float value) => (float)Math.Log10(value);
    }

    public static class Debug
    {
        /// <summary>Off by default: the host prints what the player sees, not the game's log.</summary>
        public static bool Enabled = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
        public static void Log(object message)
        {
            if (Enabled) Console.Error.WriteLine(message);
        }
    }
}
