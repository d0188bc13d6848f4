// Stand-in for the Unity engine (value types and small statics): Vector2/3, Color, Rect, Mathf, Random, Debug, Application, attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    [Serializable]
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    [Serializable]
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

        public static Color white => new Color(1, 1, 1, 1);
    }

    [Serializable]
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
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;

        public static int Abs(int value) => Math.Abs(value);
    }

    /// <summary>Seeded differently each start, as in Unity; EngineLoop.Reset sets a fixed seed, so test runs repeat.</summary>
    public static class Random
    {
        private const int Seed = 1;
        private static System.Random _random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => minInclusive < maxExclusive ? _random.Next(minInclusive, maxExclusive) : minInclusive;

        internal static void Reset() => _random = new System.Random(Seed);
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard output, and warnings and errors go to standard error, rather than to
        /// the Unity Console with a stack trace.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        /// <summary>An exception thrown by a script: logged, and the frame goes on, as in Unity.</summary>
        internal static void Report(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>Every URL that OpenURL was asked to open.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        /// <summary>
        /// Always reports a local network connection, whereas Unity reports the device's current
        /// state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Points at a folder beside the running binary, not at Unity's project or player data
        /// folder.
        /// </summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Sets EngineLoop.QuitRequested; the start ends its loop.</summary>
        public static void Quit() => EngineLoop.QuitRequested = true;

        public static void OpenURL(string url)
        {
            // Only records and logs the URL; Unity hands it to the system to open.
            OpenedURLs.Add(url);
            Debug.Log("OpenURL " + url);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true)]
    public abstract class PropertyAttribute : Attribute
    {
    }
}
